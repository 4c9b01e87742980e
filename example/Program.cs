// The start: it does the engine host's part. It stands in for the two Unity scenes, built here in
// code from the game's scripts (0 menu, 1 game), and for the player loop: frames of 1/60 s, typed
// input and button clicks, one line of what a player would see after each command.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Registers code-built scenes with Engine, turns typed commands into input and frames, and reports
/// a status line after each command.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each Engine.Step advances the engine by this frame length, so wait 1 runs 60 steps.
    /// </summary>
    const float Frame = 1 / 60f;
    const string Help = "commands: wait S | key A|D|W | swipe left|right|up | click NAME | ad finish|skip|fail | quit";

    public static void Main()
    {
        Start();
        Console.WriteLine(Help);
        Console.WriteLine(Status());
        string line;
        // The loop stops when the game has called Application.Quit, when input ends (ReadLine
        // gives null) or on the quit command; a blank line still reaches Run and gets Help back.
        while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.WriteLine(Run(line));
            }
            catch (Exception)
            {
                // Any throw from a command, such as an unparsable number, an unknown key or a
                // button name with no match, prints Help; frames that command already stepped stay
                // stepped.
                Console.WriteLine(Help);
            }
        }
    }

    public static void Start()
    {
        Engine.scenes[0] = Menu;
        Engine.scenes[1] = Game;
        // Scene builders must be registered before Boot, which starts from index 0, the menu.
        Engine.Boot(0);
        Engine.Step(Frame);
    }

    public static string Run(string line)
    {
        // Splits on single spaces, so two spaces between words leave an empty argument; words past
        // the second are ignored.
        string[] words = line.Trim().Split(' ');
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                // Runs S×60 frames, rounded: wait 0.5 gives 30 steps and wait 0.005 gives none; a
                // dot is the decimal mark whatever the machine's culture.
                for (int i = 0; i < Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60); i++) Engine.Step(Frame);
                break;
            case "key":
                // Parsed ignoring case, so key a works; the key is set before its frame so the
                // scripts see it pressed during that one step.
                Input.keys.Add(Enum.Parse<KeyCode>(arg, true));
                Engine.Step(Frame);
                break;
            case "swipe":
                // left gives (-200, 0), right (200, 0), up (0, 200); any other argument still
                // makes a touch that never moves.
                Swipe(arg == "left" ? -200 : arg == "right" ? 200 : 0, arg == "up" ? 200 : 0);
                break;
            case "click":
                // Names repeat, but each duplicate (pause, restart, menu) calls the same method,
                // so whichever match First takes does the same; no match throws.
                Object.FindObjectsOfType<Button>().First(b => b.gameObject.name == arg).onClick();
                // A scene loaded at the end of the first frame starts in the second.
                Engine.Step(Frame);
                Engine.Step(Frame);
                break;
            case "ad":
                // Only sets how the next ad will end; no frame runs. Anything other than skip or
                // fail means finished.
                Advertisement.result = arg == "skip" ? ShowResult.Skipped : arg == "fail" ? ShowResult.Failed : ShowResult.Finished;
                break;
            default:
                return Help;
        }
        return Status();
    }

    // One touch that moves 200 px within 0.1 s.
    static void Swipe(float dx, float dy)
    {
        // Six frames, one touch each: i 0 begins at (500, 500), i 1 to 4 move, i 5 ends at the
        // full offset; a right swipe passes x 500, 540, 580, 620, 660, 700.
        for (int i = 0; i <= 5; i++)
        {
            TouchPhase phase = i == 0 ? TouchPhase.Began : i < 5 ? TouchPhase.Moved : TouchPhase.Ended;
            Input.touches.Add(new Touch { phase = phase, position = new Vector2(500 + dx * i / 5, 500 + dy * i / 5) });
            Engine.Step(Frame);
        }
    }

    public static string Status()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // The look shown is the first active child look; with none active First throws and the
        // command prints Help.
        string ball = player ? $" | ball {player.transform.position} {player.GetComponent<PlayerState>().stateLooks.First(l => l.activeSelf).name}" : "";
        // The nearest trigger collider ahead of the ball on x, such as the next wall, coin or
        // power-up; none when there is no player.
        var next = Object.FindObjectsOfType<Collider>().Where(c => c.isTrigger && player && c.transform.position.x > player.transform.position.x).OrderBy(c => c.transform.position.x).FirstOrDefault();
        ball += next ? $", next {next.gameObject.name.Replace("(Clone)", "")} at {next.transform.position}" : "";
        var texts = Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + " " + t.text);
        var panels = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name).Where(n => n.EndsWith("Panel"));
        return $"scene {Engine.scene} | t {Time.time:0.00}{ball} | {string.Join(", ", texts)} | panels: {string.Join(", ", panels)}";
    }

    /// <summary>
    /// Passing active false clears only this object's own flag; children under an inactive parent
    /// count as inactive through activeInHierarchy.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "0")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, bool enabled)
    {
        var image = Make(name, parent).AddComponent<Image>();
        image.enabled = enabled;
        return image;
    }

    static Button Click(string name, Transform parent, Action onClick)
    {
        var button = Make(name, parent).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        button.onClick = onClick;
        return button;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
    {
        var go = Make(name);
        go.transform.position = position;
        var box = go.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    // Obstacles and pickups stand at y 2.75 (ObstacleSpawner): 4 m tall, they reach the rolling
    // ball and a good jump clears them.
    static GameObject Standing(string name)
    {
        // Built at the origin and taken out of the scene with Engine.Prefab, so only spawned
        // copies appear in the run.
        return Engine.Prefab(Box(name, Vector3.zero, new Vector3(1, 4, 2), true));
    }

    static void Menu()
    {
        var camera = Make("Main Camera");
        camera.AddComponent<AudioSource>().Play();
        var menu = Make("MenuManager").AddComponent<MenuManager>();
        menu.mainCamera = camera;
        menu.HighScoreInMenu = Label("HighScore", null);
        menu.CoinsInMenu = Label("Coins", null);
        menu.muteImage = Picture("MusicOff", null, false);
        menu.AudioBtn = Click("music", null, menu.ToogleMusic);
        Click("play0", null, () => menu.LoadLevel(0));
        Click("play1", null, () => menu.LoadLevel(1));
        Click("facebook", null, menu.LinkFaceBook);
        Click("store", null, menu.LinkPlayStore);
        Click("insta", null, menu.LinkInsta);
        Click("quit", null, menu.QuitGame);
        // The AdManager is made here, in the menu scene only; the game scene reaches it through
        // AdManager.instance.
        Make("AdManager").AddComponent<AdManager>();
    }

    static void Game()
    {
        var camera = Make("Main Camera");
        var ui = Make("Canvas").transform;
        // All three panels start inactive, hiding the labels and buttons placed under them.
        GameObject pausePanel = Make("PausePanel", ui, false), revivePanel = Make("RevivePanel", ui, false), gameOverPanel = Make("GameOverPanel", ui, false);

        var manager = Make("GameManager").AddComponent<GameManagerScript>();
        manager.mainCamera = camera;
        manager.inGameMusic = camera.AddComponent<AudioSource>();
        manager.deathMusic = camera.AddComponent<AudioSource>();
        manager.swipeMusic = camera.AddComponent<AudioSource>();
        manager.coinMultiplier = 50;
        manager.coinsInGame = Label("Coins", ui);
        manager.coinsAfterGame = Label("CoinsCollected", gameOverPanel.transform);
        manager.PowerUpNosPauseMenu = Label("ImmunePowerUps", pausePanel.transform);
        manager.plus50Text = Label("Plus50", ui, "+50").gameObject;
        manager.PowerUpAnim = Label("PowerUpAnim", ui, "-1").gameObject;
        foreach (var anim in new[] { manager.plus50Text, manager.PowerUpAnim })
        {
            anim.AddComponent<Animator>();
            anim.SetActive(false);
        }
        manager.SoundOff = Picture("SoundOff", ui, false);
        manager.AudioBtn = Click("music", ui, manager.ToogleMusic);
        var serialized = BindingFlags.Instance | BindingFlags.NonPublic;
        // PauseGamePanel and PauseBtn are non-public instance fields, so they are set by
        // reflection; renaming either makes GetField return null and the scene build throw.
        typeof(GameManagerScript).GetField("PauseGamePanel", serialized).SetValue(manager, pausePanel);
        typeof(GameManagerScript).GetField("PauseBtn", serialized).SetValue(manager, Click("pause", ui, manager.PauseGame).gameObject);
        Click("pause", pausePanel.transform, manager.PauseGame);
        foreach (var panel in new[] { pausePanel, gameOverPanel })
        {
            Click("restart", panel.transform, manager.GameReset);
            Click("menu", panel.transform, manager.GoToMainMenu);
        }
        manager.gameObject.AddComponent<ScoreManager>().scoreText = Label("Score", ui);

        // A solid 1 m cube at y 0.5: its bottom at y 0 rests on the ground's top, which lies at
        // -0.1 + 0.1 = 0.
        var player = Box("Player", new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1), false);
        player.tag = "Player";
        player.AddComponent<Rigidbody>().mass = 2.5f;
        var motor = player.AddComponent<PlayerMotor>();
        motor.movementRate = 12.5f;
        motor.MaxMovementRate = 40;
        var ball = player.AddComponent<ballController>();
        ball.groundHeight = 0.6f;
        ball.maxJumpHeight = 3;
        ball.MaxTime = 0.5f;
        ball.MinSwipeDist = 100;
        ball.SwipeSound = manager.swipeMusic;
        var state = player.AddComponent<PlayerState>();
        // Looks are in state order with only steel active, matching the state PlayerState.Start
        // sets; Status reads the active one.
        state.stateLooks = new[] { "ice", "steel", "fire" }.Select(look => Make(look, player.transform, look == "steel")).ToArray();
        state.revivePanel = revivePanel;
        state.gameOverPanel = gameOverPanel;
        // The lambda reads AdManager.instance at click time, not at build time, since that object
        // comes from the menu scene.
        Click("continue", revivePanel.transform, () => AdManager.instance.ShowShortAd());
        Click("nocontinue", revivePanel.transform, state.GameOver);

        Make("Background").AddComponent<playerFollowBG>();
        // Ground pieces lie at y -0.1: a 20 m long, 0.2 m thick box as wide as the three lanes.
        var ground = Engine.Prefab(Box("Ground", Vector3.zero, new Vector3(20, 0.2f, 10), false));
        ground.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds { extents = new Vector3(10, 0.1f, 5) } };
        Make("PlatformSpawner").AddComponent<PlatformSpawner>().grounds = new[] { ground };
        GameObject wall = Standing("Wall"), coin = Standing("Coin"), fire = Standing("FirePowerUp"), ice = Standing("IceBlock"), immune = Standing("ImmunePowerUp");
        // Only the wall carries the Obstacle tag that PlayerState reacts to; the other pieces have
        // their own detectors.
        wall.tag = "Obstacle";
        coin.AddComponent<PlayerCoinDetect>();
        fire.AddComponent<PlayerFireDetect>();
        ice.AddComponent<PlayerIceDetect>();
        immune.AddComponent<ImmunePowerUp>();
        Make("ObstacleSpawner").AddComponent<ObstacleSpawner>().Obstacles = new[] { wall, coin, fire, ice, immune };
    }
}
