/*
 * Builds every scene in code and wires the game scripts' fields to the objects made for them.
 * Register adds each name with its builder to Engine.scenes in build order, so LoadSceneAsync by
 * index resolves there: MainMenu is 0 through Tutorial at 3, then Fase N at N + 3. Level makes its
 * meteor, bullet, explosion and powerup as prefabs kept out of Engine.objects, so they never run
 * and appear only as clones through Instantiate.
 */
using UnityEngine;
using UnityEngine.UI;

// The scenes as the scene files would hold them, in build order; art is blank named sprites.
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes.Add(("MainMenu", MenuScene));
        Engine.scenes.Add(("Level Select", LevelSelect));
        Engine.scenes.Add(("SettingMenu", SettingMenu));
        // Level(-1) marks the tutorial: it gets the plain meteor name and no Mission.
        Engine.scenes.Add(("Tutorial", () => Level(-1)));
        for (int i = 0; i < 7; i++)
        {
            // Copied each pass so every closure keeps its own index; capturing i would give all
            // seven levels the value 7.
            int levelIndex = i;
            Engine.scenes.Add(("Fase " + (i + 1), () => Level(levelIndex)));
        }
    }

    static GameObject Make(string name, float y = 0, GameObject parent = null, bool active = true, bool prefab = false)
    {
        var obj = new GameObject(name);
        // The parent is set before the position so the setter stores y relative to the parent and
        // it stays a world height.
        obj.transform.parent = parent?.transform;
        obj.transform.position = new Vector3(0, y);
        obj.SetActive(active);
        if (prefab)
        {
            // Prefabs stay out of Engine.objects, so frames and FindObjectsOfType skip them.
            Engine.objects.Remove(obj);
        }
        return obj;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    static Text Label(string name, float y, GameObject parent = null) => Make(name, y, parent).AddComponent<Text>();

    /// <summary>
    /// Adds the menu music object, pointing at itself, and returns an inactive LoadingScreen slider
    /// that the caller uses as both loading bar and loading screen.
    /// </summary>
    static Slider Menu()
    {
        var audio = Make("MenuAudio").AddComponent<MenuAudioScript>();
        audio.getAudio = audio.gameObject;
        return Make("LoadingScreen", active: false).AddComponent<Slider>();
    }

    static void MenuScene()
    {
        var main = Make("MainMenu").AddComponent<MainMenu>();
        main.slider = Menu();
        main.loadingScreen = main.slider.gameObject;
    }

    static void LevelSelect()
    {
        var fases = Make("LevelSelect").AddComponent<FasesScript>();
        fases.slider = Menu();
        fases.loadingScreen = fases.slider.gameObject;
        fases.panel = Make("Panel", active: false);
        fases.panelImage = fases.panel.AddComponent<Image>();
        fases.panelTitle = Label("PanelTitle", 2, fases.panel);
        fases.panelDesc = Label("PanelDesc", 0, fases.panel);
        fases.planetNames = new[] { "Mercurio", "Venus", "Terra", "Marte", "Jupiter", "Saturno", "Urano" };
        fases.planetSprites = System.Array.ConvertAll(fases.planetNames, Art);
        fases.planetDescriptions = System.Array.ConvertAll(fases.planetNames, n => "Fase em " + n);
    }

    static void SettingMenu()
    {
        // Starts from the main menu scene so its buttons and music exist here too.
        MenuScene();
        var volume = Make("VolumeSlider", 1);
        volume.AddComponent<Slider>();
        var audioVolume = volume.AddComponent<AudioVolume>();
        audioVolume.muteButton = Make("MuteButton", -1).AddComponent<Image>();
        audioVolume.muteSprite = Art("mute");
        audioVolume.unmuteSprite = Art("unmute");
        var record = Label("Record", 3);
        // The Record label hosts the script that also writes to it.
        record.gameObject.AddComponent<ResetHighscoreScript>().highScore = record;
    }

    static void Level(int levelIndex)
    {
        var explosion = Make("Explosao", prefab: true);
        var meteor = Make(levelIndex < 0 ? "Meteoro" : "Meteoro" + (levelIndex + 1), prefab: true);
        meteor.tag = "Enemy";
        meteor.AddComponent<Rigidbody2D>();
        meteor.AddComponent<Collider2D>();
        var enemy = meteor.AddComponent<EnemyScript>();
        enemy.spriteR = meteor.AddComponent<SpriteRenderer>();
        enemy.partic = explosion;
        var bullet = Make("Bala", prefab: true);
        // This engine takes the scale as the collision box, here 0.2 wide by 0.4 tall.
        bullet.transform.localScale = new Vector3(0.2f, 0.4f);
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<Collider2D>();
        bullet.AddComponent<BulletScript>().partic = explosion;
        var powerup = Make("Powerup", prefab: true);
        powerup.AddComponent<Powerup>().pickupEffect = explosion;
        powerup.AddComponent<Collider2D>();
        // Set on the prefab so each clone starts falling at 2 units per second.
        powerup.AddComponent<Rigidbody2D>().velocity = new Vector2(0, -2);

        var ship = Make("Nave", -4);
        ship.tag = "Player";
        var player = ship.AddComponent<Player>();
        player.player = ship.transform;
        player.rb = ship.AddComponent<Rigidbody2D>();
        ship.AddComponent<Collider2D>();
        ship.AddComponent<Bounds>();
        var shoot = ship.AddComponent<ShootScript>();
        shoot.firePoint = ship.transform;
        shoot.bulletPrefab = bullet;
        player.platePos = Make("Placa", -4);
        // The shield is a child of the ship, so it moves with it, and starts hidden.
        player.shield = Make("Escudo", -4, ship, false);
        player.partic = explosion;
        player.particDeath = explosion;
        Make("EnemySpawn", 8).AddComponent<EnemySpawn>().enemy = meteor;
        Make("PowerupSpawn", 8).AddComponent<PowerupSpawn>().powerUp = powerup;
        // Walls 40 wide and 1 tall at y 11 and -11, tagged Parede, close the top and bottom of the
        // play area.
        foreach (float y in new[] { 11f, -11f })
        {
            var wall = Make("Parede", y);
            wall.tag = "Parede";
            wall.transform.localScale = new Vector3(40, 1);
            wall.AddComponent<Collider2D>();
        }

        var score = Label("Pontos", 6);
        score.gameObject.AddComponent<ScoreScript>().highScore = Label("Recorde", 5);
        player.shieldsText = Label("Escudos", 4).gameObject;
        if (levelIndex >= 0)
        {
            var mission = Make("Missao").AddComponent<Mission>();
            mission.levelIndex = levelIndex;
            mission.missionOne = Label("MissaoUm", 3);
            mission.missionTwo = Label("MissaoDois", 2);
            mission.winMenu = Make("MenuVitoria");
        }
        var pause = Make("BotaoPausa", 6).AddComponent<PauseMenu>();
        pause.pauseButton = pause.gameObject.AddComponent<Image>();
        pause.spritePause = Art("pause");
        pause.spritePlay = Art("play");
        pause.pauseMenu = Make("MenuPausa");
        player.pauseButton = pause.gameObject;
        player.gameOverPanel = Make("GameOver", active: false);
        Make("Restart").AddComponent<RestartScript>();
    }
}
