using UnityEngine;
using UnityEngine.UI;

public class Mission : MonoBehaviour
{
    private bool winState;
    public Text missionOne;
    public Text missionTwo;
    public int missionOneProgress;
    public int missionTwoProgress;
    private int mOGoal;
    private int mTGoal;
    public int levelIndex;
    public GameObject winMenu;
    private int counter;
    
    // Start is called before the first frame update
    void Start()
    {
        winState = false;
        winMenu.SetActive(false);
        missionOneProgress = 0;
        missionTwoProgress = 0;
        LevelMission(levelIndex);
    }

    // Update is called once per frame
    void Update()
    {
        MissionUpdate();
        WinCheck();
    }
    public void WinCheck()
    {
        int checkCounter = 0;
        if (missionOneProgress >= mOGoal)
        {
            checkCounter++;
        }
        if (missionTwoProgress >= mTGoal)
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
                mOGoal = 200;
                mTGoal = 10;
                break;
            case 1:
                mOGoal = 310;
                mTGoal = 17;
                break;
            case 2:
                mOGoal = 375;
                mTGoal = 23;
                break;
            case 3:
                mOGoal = 450;
                mTGoal = 29;
                break;
            case 4:
                mOGoal = 525;
                mTGoal = 35;
                break;
            case 5:
                mOGoal = 600;
                mTGoal = 41;
                break;
            case 6:
                mOGoal = 700;
                mTGoal = 47;
                break;
        }
        missionOne.text = "Consiga " + mOGoal + "\npontos";
        missionTwo.text = "Destrua " + mTGoal + "\nmeteoros";
    }
    public void MissionUpdate()
    {
        bool mO = false;
        bool mT = false;
        
        if (missionOneProgress >= mOGoal)
        {
            missionOne.text = "Consiga 0" + "\npontos";
            missionOne.color = new Color32(9, 73, 0, 255);
            mO = true;
        }
        if (missionTwoProgress >= mTGoal)
        {
            missionTwo.text = "Destrua 0" + "\nmeteoros";
            missionTwo.color= new Color32(9, 73, 0, 255);
            mT = true;
        }
        if (!mO)
        {
            missionOne.text = "Consiga " + (mOGoal-missionOneProgress)+ "\npontos";
        }
        if (!mT)
        {
            missionTwo.text = "Destrua " + (mTGoal-missionTwoProgress) + "\nmeteoros";
        }

        if(mO && mT)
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
            counter++;
        }
    }
}
