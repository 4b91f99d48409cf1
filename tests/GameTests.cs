/*
 * Plays the game scene by scene through Engine.Frame, at 60 frames per simulated second, and
 * checks menus, settings, movement, shooting, meteors, powerups, missions, pause and game over.
 * All tests share the engine's static lists, Time, Input, PlayerPrefs and the game's static score,
 * so parallel runs are off and Load resets time scale, pause flag and axes before each scene.
 * Helpers reach objects by name or type and clone the spawners' prefabs to put meteors and
 * powerups where a test needs them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static GameTests() => Scenes.Register();

    static void Wait(float seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Frame();
        }
    }

    static void Load(string scene)
    {
        Time.timeScale = 1;
        PauseMenu.isPaused = false;
        Input.axes.Clear();
        SceneManager.LoadScene(scene);
        // Objects are built at the end of this frame; their Awake and Start run on the next one.
        Engine.Frame();
    }

    // Levels with the spawners off, so no random meteor hits the ship.
    static void Play(string scene)
    {
        Load(scene);
        Obj("EnemySpawn").SetActive(false);
        Obj("PowerupSpawn").SetActive(false);
        // Inactive spawners never run, so the short wait starts only the remaining scripts.
        Wait(0.05f);
    }

    static GameObject Obj(string name) => Engine.objects.Find(o => o.name == name);
    static T Find<T>() => Object.FindObjectOfType<T>();
    static T[] All<T>() => Object.FindObjectsOfType<T>();
    static string Scene() => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Clones the spawner's prefab; Instantiate adds the copy to the live objects.
    /// </summary>
    static GameObject Meteor(float x, float y) => Object.Instantiate(Obj("EnemySpawn").GetComponent<EnemySpawn>().enemy, new Vector3(x, y), Quaternion.identity);
    static GameObject PowerUp(float x, float y) => Object.Instantiate(Obj("PowerupSpawn").GetComponent<PowerupSpawn>().powerUp, new Vector3(x, y), Quaternion.identity);

    static void Press(string key)
    {
        Input.pressed.Add(key);
        Engine.Frame();
    }

    [Fact]
    public void MainMenuButtonsLoadScenesAndPlayThroughLoadingBar()
    {
        foreach (var (button, scene) in new[] { ("GoToSettingMenu", "SettingMenu"), ("GoToMainMenu", "MainMenu"), ("GoToTutorial", "Tutorial"), ("GoToLevels", "Level Select") })
        {
            Load("MainMenu");
            typeof(MainMenu).GetMethod(button).Invoke(Find<MainMenu>(), null);
            Engine.Frame();
            Assert.Equal(scene, Scene());
        }
        Load("MainMenu");
        var menu = Find<MainMenu>();
        ScoreScript.scoreValue = 40;
        // Build index 5 is Fase 2, since Fase N sits at N + 3.
        menu.PlayGame(5);
        Wait(0.05f);
        // While loading, the bar shows progress and points are already back at 0.
        Assert.True(menu.loadingScreen.activeSelf && menu.slider.value > 0);
        Assert.Equal(0, ScoreScript.scoreValue);
        Wait(0.1f);
        Assert.Equal("Fase 2", Scene());
        Load("MainMenu");
        Find<MainMenu>().QuitGame();
        Assert.True(Engine.quit);
        Engine.quit = false;
    }

    [Fact]
    public void LevelSelectPanelShowsPlanetAndPlaysItsLevel()
    {
        Load("Level Select");
        var fases = Find<FasesScript>();
        // The description's font size depends on the panel chosen.
        foreach (var (index, fontSize) in new[] { (3, 30), (6, 29), (5, 35) })
        {
            fases.UpdatePanel(index);
            Assert.Equal(fontSize, fases.panelDesc.fontSize);
        }
        Assert.True(fases.panel.activeSelf);
        Assert.Equal((fases.planetSprites[5], fases.planetNames[5], fases.planetDescriptions[5]), (fases.panelImage.sprite, fases.panelTitle.text, fases.panelDesc.text));
        fases.ExitDetails();
        Assert.False(fases.panel.activeSelf);
        fases.UpdatePanel(2);
        ScoreScript.scoreValue = 40;
        fases.PlayGame();
        Wait(0.05f);
        Assert.True(fases.loadingScreen.activeSelf && fases.slider.value > 0);
        Assert.Equal(0, ScoreScript.scoreValue);
        Wait(0.1f);
        Assert.Equal("Fase 3", Scene());
        Load("Level Select");
        Find<FasesScript>().GoToMainMenu();
        Engine.Frame();
        Assert.Equal("MainMenu", Scene());
    }

    [Fact]
    public void VolumeSliderAndMuteButtonSetListenerVolume()
    {
        Load("SettingMenu");
        Engine.Frame();
        // The LoadingScreen slider is inactive, so this finds the volume slider.
        Find<Slider>().value = 0.4f;
        Engine.Frame();
        Assert.Equal(0.4f, AudioListener.volume);
        Find<MainMenu>().GoToMainMenu();
        Wait(0.05f);
        Find<MainMenu>().GoToSettingMenu();
        Wait(0.05f);
        // The slider keeps its value after leaving the settings and coming back.
        Assert.Equal(0.4f, Find<Slider>().value);
        foreach (var (volume, icon) in new[] { (0f, "mute"), (1f, "unmute") })
        {
            // Each press toggles: the first mutes, the second restores volume 1.
            Find<AudioVolume>().onClickMute();
            Engine.Frame();
            Assert.Equal((volume, icon), (AudioListener.volume, Find<AudioVolume>().muteButton.sprite.name));
        }
    }

    [Fact]
    public void SettingsShowRecordAndResetIt()
    {
        PlayerPrefs.SetInt("Highscore", 42);
        Load("SettingMenu");
        Engine.Frame();
        var reset = Find<ResetHighscoreScript>();
        // PlayerPrefs keeps the record in PlayerPrefs.txt, so it is set here before the scene
        // reads it.
        Assert.Equal("Recorde de\nPontos:\n42", reset.highScore.text);
        reset.ResetHighscore();
        Assert.Equal("Recorde de\nPontos:\n0", reset.highScore.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Highscore"));
    }

    [Fact]
    public void OneMenuMusicAcrossMenusGoneInLevels()
    {
        Load("MainMenu");
        Wait(0.05f);
        var music = Find<MenuAudioScript>();
        Find<MainMenu>().GoToLevels();
        Wait(0.05f);
        // The same music object lives on through menu loads and is gone once a level has loaded.
        Assert.Same(music, All<MenuAudioScript>().Single());
        Find<FasesScript>().PlayGame();
        Wait(0.3f);
        Assert.Empty(All<MenuAudioScript>());
        Find<PauseMenu>().GoToMainMenu();
        Wait(0.05f);
        Find<MainMenu>().GoToSettingMenu();
        Wait(0.05f);
        Assert.Single(All<MenuAudioScript>());
    }

    [Fact]
    public void AxesMoveShipWithinBoundsAndPlateFollows()
    {
        Play("Fase 1");
        var ship = Find<Player>();
        Input.axes["Horizontal"] = 1;
        Wait(1);
        // About five units in one second of full right input.
        Assert.InRange(ship.transform.position.x, 4.8f, 5.2f);
        Input.axes["Vertical"] = -1;
        Wait(3);
        // Three more seconds with down input leave the ship stopped at the corner of its allowed
        // area.
        Assert.Equal(new Vector3(11.75f, -6.25f), ship.transform.position);
        Input.axes.Clear();
        Wait(2);
        // With input released the plate catches up to the ship's x.
        Assert.InRange(ship.platePos.transform.position.x, 11.7f, 11.8f);
    }

    [Fact]
    public void ShootingFiresOneBulletUpEachFifthOfASecondNoneWhilePaused()
    {
        Play("Fase 1");
        Press("Z");
        Assert.Equal(new Vector2(0, 20), Find<BulletScript>().GetComponent<Rigidbody2D>().velocity);
        Press("Z");
        // A second shot within a fifth of a second makes no bullet.
        Assert.Single(All<BulletScript>());
        Wait(0.2f);
        Press("Space");
        Wait(0.2f);
        Press("Fire1");
        // Space and Fire1 shoot as Z does, one bullet each after the wait.
        Assert.Equal(3, All<BulletScript>().Length);
        Find<PauseMenu>().PauseGame();
        Wait(0.3f);
        Press("Z");
        Assert.Equal(3, All<BulletScript>().Length);
    }

    [Fact]
    public void MeteorsSpawnFasterWithPointsSizedForLevelAndFall()
    {
        // Higher points mean more meteors in the same 1.1 s and a smaller minimum size: at 0
        // points in Fase 1, one meteor sized 0.4 to 0.7; at 700 in Fase 2, three sized 0.2 to 0.5.
        foreach (var (scene, points, count, minScale) in new[] { ("Fase 1", 0, 1, 0.4f), ("Fase 2", 700, 3, 0.2f) })
        {
            Load(scene);
            // Removing the ship keeps meteors from ending the game.
            Object.Destroy(Obj("Nave"));
            ScoreScript.scoreValue = points;
            Wait(1.1f);
            var meteors = All<EnemyScript>();
            Assert.Equal(count, meteors.Length);
            Assert.All(meteors, m => Assert.InRange(m.transform.localScale.x, minScale, minScale + 0.3f));
            Assert.All(meteors, m => Assert.True(m.transform.position.y < 8));
        }
        var meteor = Find<EnemyScript>();
        // At -10.5 the meteor overlaps the bottom wall, which spans -11.5 to -10.5, and is
        // destroyed on touch.
        meteor.transform.position = new Vector3(0, -10.5f);
        Engine.Frame();
        Assert.True(meteor == null);
    }

    [Fact]
    public void ThreeBulletsDestroyMeteorForPointsAndMission()
    {
        foreach (var scene in new[] { "Fase 1", "Tutorial" })
        {
            Play(scene);
            ScoreScript.scoreValue = 0;
            var meteor = Meteor(0, 0);
            for (int i = 0; i < 3; i++)
            {
                Assert.True(meteor != null);
                Press("Z");
                Wait(0.25f);
                // Each bullet hits within a quarter second and is gone.
                Assert.Empty(All<BulletScript>());
            }
            Assert.True(meteor == null);
            Assert.NotNull(Obj("Explosao(Clone)"));
            // Six or seven points in all, kill and time together.
            Assert.InRange(ScoreScript.scoreValue, 6, 7);
            // The tutorial has no Mission; in Fase 1 the kill counts toward mission two.
            Assert.Equal(scene == "Tutorial" ? null : 1, Find<Mission>()?.missionTwoProgress);
        }
        Press("Z");
        // With no meteor, the bullet rises at 20 units per second from y -4 and meets the top wall
        // at y 11 in under a second.
        Wait(1);
        Assert.Empty(All<BulletScript>());
    }

    [Fact]
    public void PowerupsFallAndGiveShieldThatTakesOneHit()
    {
        Play("Fase 1");
        var ship = Find<Player>();
        // A powerup placed on the ship is picked up on touch.
        PowerUp(0, -4);
        Wait(0.05f);
        Assert.Equal("Escudos: 1", ship.shieldsText.GetComponent<Text>().text);
        Assert.True(ship.shield.activeSelf);
        var meteor = Meteor(0, -4);
        Wait(0.05f);
        // The shield takes the hit: the meteor is destroyed and the ship stays.
        Assert.True(meteor == null && ship.gameObject.activeSelf);
        Assert.False(ship.shield.activeSelf);
        Obj("PowerupSpawn").SetActive(true);
        Wait(3.1f);
        var powerups = All<Powerup>();
        // The live spawner makes two powerups in 3.1 seconds.
        Assert.Equal(2, powerups.Length);
        Assert.All(powerups, p => Assert.True(p.transform.position.y < 8));
        powerups[0].transform.position = new Vector3(0, -10.5f);
        Engine.Frame();
        Assert.True(powerups[0] == null);
    }

    [Fact]
    public void HitWithoutShieldEndsGameAfterDelayAndSavesRecord()
    {
        Play("Fase 1");
        PlayerPrefs.SetInt("Highscore", 10);
        ScoreScript.scoreValue = 30;
        var ship = Find<Player>();
        Meteor(0, -4);
        Engine.Frame();
        // A hit without shield hides the ship and its plate at once.
        Assert.False(ship.gameObject.activeSelf || ship.platePos.activeSelf);
        Assert.NotNull(Obj("Explosao(Clone)"));
        Wait(1.4f);
        // Game over waits between 1.4 and 1.6 seconds before stopping time.
        Assert.Equal(1, Time.timeScale);
        Wait(0.2f);
        Assert.Equal((0f, true, false), (Time.timeScale, ship.gameOverPanel.activeSelf, ship.pauseButton.activeSelf));
        // The score of 30 beats the saved 10, so it becomes the record.
        Assert.Equal((int)ScoreScript.scoreValue, PlayerPrefs.GetInt("Highscore"));
    }

    [Fact]
    public void PointsRiseTwoPerSecondAndRecordIsSavedWhenTimeStops()
    {
        Play("Fase 1");
        PlayerPrefs.SetInt("Highscore", 1000);
        ScoreScript.scoreValue = 0;
        Wait(2);
        Assert.InRange(ScoreScript.scoreValue, 3.9f, 4.1f);
        Assert.Equal("Pontos: " + (int)ScoreScript.scoreValue, Find<ScoreScript>().score.text);
        Find<PauseMenu>().PauseGame();
        Wait(1);
        // Time is stopped, but 1000 is above the score, so the record stays.
        Assert.Equal(1000, PlayerPrefs.GetInt("Highscore"));
        PlayerPrefs.SetInt("Highscore", 2);
        Engine.Frame();
        // Once the saved record falls below the score, the next frame writes the score, even while
        // paused.
        Assert.Equal((int)ScoreScript.scoreValue, PlayerPrefs.GetInt("Highscore"));
        // Paused, the points do not grow.
        Assert.InRange(ScoreScript.scoreValue, 3.9f, 4.1f);
    }

    [Fact]
    public void MissionsCountDownTurnGreenAndWinWhenBothMet()
    {
        Play("Fase 7");
        // Fase 7 asks for 47 meteors.
        Assert.Equal("Destrua 47\nmeteoros", Find<Mission>().missionTwo.text);
        Play("Fase 1");
        var mission = Find<Mission>();
        ScoreScript.scoreValue = 200;
        mission.missionTwoProgress = 9;
        Engine.Frame();
        // At 200 points mission one counts down to 0 and turns green; 9 of 10 meteors leaves 1.
        Assert.Equal("Consiga 0\npontos", mission.missionOne.text);
        Assert.Equal(new Color32(9, 73, 0, 255), mission.missionOne.color);
        Assert.Equal("Destrua 1\nmeteoros", mission.missionTwo.text);
        Assert.False(mission.winMenu.activeSelf);
        var meteor = Meteor(5, 3);
        var powerup = PowerUp(-5, 3);
        Obj("EnemySpawn").SetActive(true);
        Obj("PowerupSpawn").SetActive(true);
        mission.missionTwoProgress = 10;
        Engine.Frame();
        // Meeting both missions shows the win menu and destroys the meteors and powerups on
        // screen.
        Assert.True(mission.winMenu.activeSelf && meteor == null && powerup == null);
        Assert.False(Obj("EnemySpawn").activeSelf || Obj("PowerupSpawn").activeSelf);
        Assert.NotNull(Obj("Explosao(Clone)"));
        float points = ScoreScript.scoreValue;
        Wait(1);
        // Points stop growing after the win.
        Assert.Equal(points, ScoreScript.scoreValue);
    }

    [Fact]
    public void PauseStopsTimeResumesAndLeavesToMenus()
    {
        Play("Fase 1");
        var pause = Find<PauseMenu>();
        foreach (var (timeScale, icon) in new[] { (0f, "play"), (1f, "pause") })
        {
            Press("P");
            Engine.Frame();
            // P toggles pause: the first press stops time with the play icon, the second resumes
            // with the pause icon.
            Assert.Equal((timeScale, timeScale == 0, icon), (Time.timeScale, pause.pauseMenu.activeSelf, pause.pauseButton.sprite.name));
        }
        foreach (var (leave, scene) in new[] { ("GoToMainMenu", "MainMenu"), ("GoToLevelSelect", "Level Select") })
        {
            Play("Fase 1");
            Find<PauseMenu>().onClickPause();
            typeof(PauseMenu).GetMethod(leave).Invoke(Find<PauseMenu>(), null);
            Engine.Frame();
            // Leaving from pause restores timeScale 1 and clears the paused flag.
            Assert.Equal((scene, 1f, false), (Scene(), Time.timeScale, PauseMenu.isPaused));
        }
        Play("Fase 1");
        Find<PauseMenu>().QuitGame();
        Assert.True(Engine.quit);
        Engine.quit = false;
    }

    [Fact]
    public void RestartAfterGameOverReloadsLevelWithPointsAtZero()
    {
        Play("Fase 3");
        Meteor(0, -4);
        // Enough time for the game over to stop time.
        Wait(1.6f);
        Find<RestartScript>().RestartScene();
        Engine.Frame();
        Assert.Equal(("Fase 3", 1f), (Scene(), Time.timeScale));
        // Restart and the main menu both reset time and points.
        Assert.InRange(ScoreScript.scoreValue, 0, 0.1f);
        ScoreScript.scoreValue = 20;
        Time.timeScale = 0;
        Find<RestartScript>().MainMenu();
        Engine.Frame();
        Assert.Equal(("MainMenu", 1f), (Scene(), Time.timeScale));
        Assert.InRange(ScoreScript.scoreValue, 0, 0.1f);
    }
}
