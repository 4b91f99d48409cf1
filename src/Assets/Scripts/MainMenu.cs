/*
 * Holds the menu button handlers. Most load a named scene at once, while PlayGame loads by build
 * index in the background behind a loading screen and slider and zeroes the shared score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject loadingScreen;
    public Slider slider;
    
    public void PlayGame(int sceneIndex)
    {
        StartCoroutine(LoadAsynchronously(sceneIndex));
        // The coroutine only starts the load, which finishes on later frames, so the score is
        // already 0 when the new scene begins.
        ScoreScript.scoreValue = 0;
    }
    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        loadingScreen.SetActive(true);
        while (!operation.isDone)
        {
            // Progress is scaled by 1/0.9 and clamped, so 0.45 fills half the slider.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            slider.value = progress;
            yield return null;
        }

    }

    public void GoToSettingMenu()
    {
        SceneManager.LoadScene("SettingMenu");
    }

    public void GoToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void GoToTutorial()
    {
        SceneManager.LoadScene("Tutorial");
    }
    public void GoToLevels()
    {
        SceneManager.LoadScene("Level Select");
    }
    public void QuitGame()
    {
        Application.Quit();
    }
}
