/*
 * Restarts the active scene or returns to the main menu. Both restore timeScale to 1 and zero the
 * static score, so neither carries into the new scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartScript : MonoBehaviour
{
    public void RestartScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name); Time.timeScale = 1;
        ScoreScript.scoreValue = 0;

    }
    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
        Time.timeScale = 1;
        ScoreScript.scoreValue = 0;
    }
}
