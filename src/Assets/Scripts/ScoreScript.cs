/*
 * Adds to a static score at scorePerSecond while time runs, shows it, and feeds it to any Mission
 * as score progress. A new high score is written to PlayerPrefs only while time is stopped, as on
 * pause or game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour
{

    public Text score;
    public Text highScore;
    public int highScoreInt;
    public float scorePerSecond = 2;
    /// <summary>
    /// Static so that bullets, spawners and scene loaders can read, add to and reset it without a
    /// reference.
    /// </summary>
    public static float scoreValue = 0;
    // Start is called before the first frame update
    void Start()
    {
        score = GetComponent<Text>();
        highScoreInt = PlayerPrefs.GetInt("Highscore");
        highScore.text = "Recorde de\nPontos:\n" + highScoreInt;
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeScale == 1)
        {
    
            
            // At the default 2 per second, a minute of play adds about 120 points.
            scoreValue += scorePerSecond * Time.smoothDeltaTime;
        }
        

        allScoreCheck();
        score.text = "Pontos: " + (int)scoreValue;
        if(FindObjectOfType<Mission>() != null)
        {
            FindObjectOfType<Mission>().missionOneProgress = (int)scoreValue;
        }
    }

    public void allScoreCheck()
    {
        // Compared with the stored value each frame, so while time is stopped only a higher score
        // is written.
        if (scoreValue >  PlayerPrefs.GetInt("Highscore")  && Time.timeScale == 0)
        {
            int newHighScore = (int)scoreValue;
            PlayerPrefs.SetInt("Highscore", newHighScore);
            highScore.text = "Recorde de\nPontos:\n" + newHighScore;
        }
    }
    
}
