/*
 * Shows the saved high score from PlayerPrefs, which reads 0 when the key is absent, and lets a
 * button overwrite it with 0 and refresh the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetHighscoreScript : MonoBehaviour
{

    public Text highScore;
    int highScoreInt;
    // Start is called before the first frame update
    void Start()
    {
        highScoreInt = PlayerPrefs.GetInt("Highscore");
        highScore.text = "Recorde de\nPontos:\n" + highScoreInt;
    }

    public void ResetHighscore()
    {
        PlayerPrefs.SetInt("Highscore", 0);
        highScore.text = "Recorde de\nPontos:\n" + 0;
    }

}
