/*
 * Tracks two per-level goals, a score target and a meteor-kill count. ScoreScript writes the score
 * progress and BulletScript adds kills, while this class shows the amounts left in two texts. When
 * both goals are met it stops the spawners and passive score, clears the field through Player.Nuke
 * and shows the win menu. MissionUpdate and WinCheck both run each frame with the same completion
 * test; counter lets the win sequence run only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission : MonoBehaviour
{
    private bool winState;
    public Text missionOne;
    public Text missionTwo;
    public int missionOneProgress;
    public int missionTwoProgress;
    private int missionOneGoal;
    private int missionTwoGoal;
    public int levelIndex;
    public GameObject winMenu;
    /// <summary>
    /// Stays 0 until the win sequence runs, then becomes 1 and blocks repeats.
    /// </summary>
    private int counter;
    
    // Start is called before the first frame update
    void Start()
    {
        winState = false;
        winMenu.SetActive(false);
        missionOneProgress = 0;
        missionTwoProgress = 0;
        // levelIndex comes from the inspector. A value outside 0 to 6 leaves both goals at 0, so
        // progress 0 meets both and the level is won on the first frame.
        LevelMission(levelIndex);
    }

    // Update is called once per frame
    void Update()
    {
        // MissionUpdate runs first and can already trigger the win, so WinCheck then finds counter
        // at 1 and does nothing.
        MissionUpdate();
        WinCheck();
    }
    public void WinCheck()
    {
        int checkCounter = 0;
        if (missionOneProgress >= missionOneGoal)
        {
            checkCounter++;
        }
        if (missionTwoProgress >= missionTwoGoal)
        {
            checkCounter++;
        }

        if(checkCounter == 2)
        {
            winState = true;
        }
        if (winState && counter==0)
        {
            Debug.Log("Fase finalizada com sucesso");
            // Deactivating the spawner objects stops new enemies and powerups, and scorePerSecond
            // 0 halts the passive score gain.
            FindObjectOfType<EnemySpawn>().gameObject.SetActive(false);
            FindObjectOfType<PowerupSpawn>().gameObject.SetActive(false);
            FindObjectOfType<ScoreScript>().scorePerSecond = 0;
            FindObjectOfType<Player>().Nuke();
            winMenu.SetActive(true);
            
            counter++;
        }
    }
    public void LevelMission(int levelIndex)
    {
        switch (levelIndex)
        {
            
            case 0:
                missionOneGoal = 200;
                missionTwoGoal = 10;
                break;
            case 1:
                missionOneGoal = 310;
                missionTwoGoal = 17;
                break;
            case 2:
                missionOneGoal = 375;
                missionTwoGoal = 23;
                break;
            case 3:
                missionOneGoal = 450;
                missionTwoGoal = 29;
                break;
            case 4:
                missionOneGoal = 525;
                missionTwoGoal = 35;
                break;
            case 5:
                missionOneGoal = 600;
                missionTwoGoal = 41;
                break;
            case 6:
                missionOneGoal = 700;
                missionTwoGoal = 47;
                break;
        }
        // These texts show the full goals until the first MissionUpdate replaces them with
        // remaining amounts.
        missionOne.text = "Consiga " + missionOneGoal + "\npontos";
        missionTwo.text = "Destrua " + missionTwoGoal + "\nmeteoros";
    }
    public void MissionUpdate()
    {
        bool missionOneDone = false;
        bool missionTwoDone = false;
        
        // Example for level 0: score 150 and 4 kills show 50 points and 6 meteors left. Once a
        // goal is reached its text reads 0 rather than a negative remainder, and it turns dark
        // green.
        if (missionOneProgress >= missionOneGoal)
        {
            missionOne.text = "Consiga 0" + "\npontos";
            missionOne.color = new Color32(9, 73, 0, 255);
            missionOneDone = true;
        }
        if (missionTwoProgress >= missionTwoGoal)
        {
            missionTwo.text = "Destrua 0" + "\nmeteoros";
            missionTwo.color= new Color32(9, 73, 0, 255);
            missionTwoDone = true;
        }
        if (!missionOneDone)
        {
            missionOne.text = "Consiga " + (missionOneGoal-missionOneProgress)+ "\npontos";
        }
        if (!missionTwoDone)
        {
            missionTwo.text = "Destrua " + (missionTwoGoal-missionTwoProgress) + "\nmeteoros";
        }

        if(missionOneDone && missionTwoDone)
        {
            winState = true;
        }
        if (winState && counter == 0)
        {
            Debug.Log("Fase finalizada com sucesso");
            FindObjectOfType<EnemySpawn>().gameObject.SetActive(false);
            FindObjectOfType<PowerupSpawn>().gameObject.SetActive(false);
            FindObjectOfType<ScoreScript>().scorePerSecond = 0;
            FindObjectOfType<Player>().Nuke();
            
            winMenu.SetActive(true);
            // Set right after the sequence, so neither method repeats it on later frames.
            counter++;
        }
    }
}
