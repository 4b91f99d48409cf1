/*
 * Pauses and resumes by setting timeScale to 0 or 1 and showing the pause menu, from a button or
 * the P key. The static isPaused flag is read every frame to pick the pause or play sprite. Other
 * scripts test timeScale == 1 to freeze input, spawning and scoring.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenu;
    /// <summary>
    /// Static, so it keeps its value across scene loads; the methods that leave the scene clear it.
    /// </summary>
    public static bool isPaused;
    public Sprite spritePause;
    public Sprite spritePlay;
    public Image pauseButton;
    // Start is called before the first frame update
    void Start()
    {
        pauseMenu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        SpriteChange();
       
        if(Input.GetKeyDown(KeyCode.P))
        {
            onClickPause();
        }
        
    }

    public void SpriteChange()
    {
        if (!isPaused) 
        {
            pauseButton.sprite = spritePause;
        }
        else
        {
            pauseButton.sprite = spritePlay;
        }
    }

    public void PauseGame()
    {
        pauseMenu.SetActive(true);
        Time.timeScale = 0;
        isPaused = true;
    }
    public void ResumeGame()
    {

        pauseMenu.SetActive(false);
        Time.timeScale = 1;
        isPaused = false;
    }
    public void onClickPause()
    {
        if (isPaused)
        {
            ResumeGame();
        }
        else
        {
            // PauseGame and ResumeGame set the menu, the time scale and the flag together, so the
            // three stay in step.
            PauseGame();
        }
    }
    public void GoToMainMenu()
    {
        // timeScale is global, so it is restored first; otherwise the next scene would start
        // frozen.
        Time.timeScale = 1f;
       SceneManager.LoadScene("MainMenu");
        isPaused = false;
    }
    public void GoToLevelSelect()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level Select");
        isPaused = false;
    }
    public void QuitGame()
    {
        Application.Quit();
    }
}
