/*
 * Drives the level-select screen. Choosing a planet fills a details panel from parallel sprite,
 * name and description arrays and remembers its index. Playing then loads the scene named "Fase "
 * plus index + 1 in the background, with a progress slider, and zeroes the shared score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FasesScript : MonoBehaviour
{
    public GameObject loadingScreen;
    public Slider slider;
    public GameObject panel;
    public Image panelImage;
    public Text panelTitle;
    public Text panelDesc;
    public Sprite[] planetSprites;
    public string[] planetNames;
    public string[] planetDescriptions;
    private int sceneIndex;

    public void PlayGame()
    {
        StartCoroutine(LoadAsynchronously(sceneIndex));
        ScoreScript.scoreValue = 0;
    }
    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        // Index 0 loads "Fase 1", index 6 loads "Fase 7".
        AsyncOperation operation = SceneManager.LoadSceneAsync("Fase "+(sceneIndex+1));

        loadingScreen.SetActive(true);
        while (!operation.isDone)
        {
            // Dividing by 0.9 and clamping makes a reported 0.45 show as half, and anything from
            // 0.9 up show as full.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            slider.value = progress;
            yield return null;
        }

    }
    public void GoToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
    /// <summary>
    /// All three arrays need an entry at index. This must run before PlayGame, since sceneIndex
    /// otherwise stays 0.
    /// </summary>
    public void UpdatePanel(int index)
    {
        panelImage.sprite = planetSprites[index];
        panelTitle.text = planetNames[index];
        panelDesc.text = planetDescriptions[index];
        sceneIndex = index;
        FontAdjust(index);
        panel.SetActive(true);
    }

    public void ExitDetails()
    {
        panel.SetActive(false);
    }
    /// <summary>
    /// Only indices 3 to 6 set a size; any other index keeps whatever size the last call left.
    /// </summary>
    public void FontAdjust(int index)
    {
        if (index == 4 || index == 3)
        {
            panelDesc.fontSize = 30;
        }
        else if (index == 6)
        {
            panelDesc.fontSize = 29;
        }
        else if (index == 5)
        {
            panelDesc.fontSize = 35;
        }
    }

}
