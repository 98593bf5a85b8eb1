// The host's part that Unity's scene files play on a device: a builder for each scene that the
// scripts load by name, creating the objects the scene holds and filling their inspector fields.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const int LevelCount = 11;
    // By animation type, the order of Table.Objects.
    public static readonly string[] Tasks = { "Tighten the screws", "Fix the wheel", "Change the oil", "Paint the car" };
    public static readonly Vector3 TablePosition = new Vector3(0, 0, 0), TaskPosition = new Vector3(0, 0, 6);

    public static void Register()
    {
        Host.AddScene("Splash", BuildSplash);
        Host.AddScene("Main Menu", BuildMainMenu);
        Host.AddScene("GamePlay", BuildGamePlay);
        Host.AddScene("Game Over", BuildGameOver);
    }

    public static int AnimationType(int level) { return 3 - level % 4; }
    public static Vector3 SpawnPoint(int level) { return new Vector3(level - 5, 0, -6); }

    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.SetActive(active);
        if (parent != null) o.transform.parent = parent.transform;
        return o;
    }

    static RectTransform MakeUI(string name, GameObject parent)
    {
        RectTransform rect = new GameObject(name).AddComponent<RectTransform>();
        if (parent != null) rect.parent = parent.transform;
        return rect;
    }

    static void Box(GameObject o, float size, bool trigger)
    {
        Collider box = o.AddComponent<Collider>();
        box.size = new Vector3(size, 2, size);
        box.isTrigger = trigger;
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    // Every scene holds the ad bridge; the first one made is kept and later copies destroy themselves.
    static void Ads() { Make("UIData").AddComponent<UIData>(); }

    public static void BuildSplash()
    {
        Ads();
        Make("Splash").AddComponent<SplashController>();
    }

    public static void BuildMainMenu()
    {
        Ads();
        GameObject loading = Make("Loading", false);
        GameObject menuPanel = Make("Main Menu Panel");
        Make("Toggle", true, menuPanel).AddComponent<Toggle>();

        GameObject selectionPanel = MakeUI("Level Selection Panel", null).gameObject;
        selectionPanel.SetActive(false);
        ScrollRectSnap snap = selectionPanel.AddComponent<ScrollRectSnap>();
        snap.panel = (RectTransform)selectionPanel.transform;
        snap.center = MakeUI("Center", selectionPanel);
        snap.btn = new Button[LevelCount];
        for (int i = 0; i < LevelCount; i++)
        {
            RectTransform button = MakeUI("Level " + (i + 1), selectionPanel);
            button.anchoredPosition = new Vector2(2 * i, 0);
            snap.btn[i] = button.gameObject.AddComponent<Button>();
        }
        snap.width = snap.Height = 1;
        snap.speed = 5;
        GameObject selection = Make("Level Selection", false);
        selection.AddComponent<LevelSelection>().Loading = loading;

        GameObject menuObject = Make("Main Menu");
        menuObject.AddComponent<AudioSource>();
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        menu.exitDialog = Make("Exit Dialog", false);
        menu.click = Clip("Click");
        menu.Loading = loading;
        menu.mainMenuPanel = menuPanel;
        menu.mainMenuScript = menuObject;
        menu.levelSelectionScript = selection;
        menu.levelSelectionPanel = selectionPanel;
        menu.levels = new LevelInfo[LevelCount];
        for (int i = 0; i < LevelCount; i++) menu.levels[i] = new LevelInfo { animationType = AnimationType(i) };
    }

    public static void BuildGamePlay()
    {
        Ads();
        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        Box(player, 1, false);
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.turnSpeed = 10;
        movement.objects = new GameObject[4];
        for (int i = 0; i < 4; i++) movement.objects[i] = Make(((Table.Objects)i).ToString(), false, player);
        movement.spray = Make("Spray", true, player).AddComponent<ParticleSystem>();
        movement.oil = Make("Oil", true, player).AddComponent<ParticleSystem>();
        movement.Car = Make("Car").transform;
        movement.Car.position = TaskPosition + Vector3.forward;
        player.AddComponent<PlayerTriggerController>();

        GameObject table = Make("Tool Table");
        table.transform.position = TablePosition;
        Box(table, 2, true);
        table.AddComponent<Table>().objectUI = Make("Tool Buttons", false);
        GameObject task = Make("Task");
        task.tag = "Task";
        task.transform.position = TaskPosition;
        Box(task, 2, true);

        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 3, -12);
        camera.AddComponent<Camera>().fieldOfView = 45;
        camera.AddComponent<SmoothFollowArrow>().cameraTargets = new[] { player };
        Make("Joystick").AddComponent<CNJoystick>();

        GameObject hudObject = Make("HUD");
        hudObject.AddComponent<AudioSource>();
        HudCameraScript hud = hudObject.AddComponent<HudCameraScript>();
        hud.pauseMenu = Make("Pause Menu", false);
        hud.playerObject = player;
        hud.timeRemaning = Make("Time").AddComponent<Text>();
        hud.click = Clip("Click");
        hud.Loading = Make("Loading", false);
        hud.levelObjective = Make("Objective");
        Make("Objective Text", true, hud.levelObjective).AddComponent<Text>();
        hud.car = new GameObject[0];
        for (int i = 0; i < LevelCount; i++)
        {
            GameObject spawn = Make("Spawn Point " + (i + 1));
            spawn.transform.position = SpawnPoint(i);
            hud.Levels.Add(spawn);
            hud.leveltask.Add(Tasks[AnimationType(i)]);
            hud.levelTime.Add(30 - i);
        }
    }

    public static void BuildGameOver()
    {
        Ads();
        GameObject o = Make("Game Over");
        o.AddComponent<AudioSource>();
        GameOver gameOver = o.AddComponent<GameOver>();
        gameOver.timeUp = Make("Time Up Panel", false);
        gameOver.levelComplete = Make("Level Complete Panel", false);
        gameOver.loading = Make("Loading", false);
        gameOver.dialog = Make("Rate Us Dialog", false);
        gameOver.levelCompleteClip = Clip("Level Complete");
        gameOver.CrashClip = Clip("Crash");
    }
}
