// The three scenes and two prefabs, as Unity's scene files would hold them: the objects the scripts look up by name
// or tag, the fields the inspector sets, and the NGUI button bindings. Art and sound are names only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Register must run before any scene loads, as Commands.Start does, because the builders read
/// ballPrefab and explosionPrefab, which stay null until Register sets them. The buttons table
/// looks up its target through Find at click time, so each entry reaches the object of the scene
/// loaded then.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// NGUI UIButton bindings: the method a click on that object calls.
    /// </summary>
    public static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>
    {
        { "Settings", () => Find<SettingsScript>("Settings").SettingsAction() },
        { "Sound", () => Find<SettingsScript>("Settings").ToggleSound() },
        { "Music", () => Find<SettingsScript>("Settings").ToggleMusic() },
        { "Hint", () => Find<HintScript>("Hint").HintAction() },
        { "Torteria", () => Find<GameManager>("GameManager").Torteria() },
        { "Pause", () => Find<PauseScript>("Pause").DimAction() },
    };

    /// <summary>
    /// One Material is shared by the cannonball prefab and every menu ball. The Renderer setter
    /// stores it as given, so they all hold this same object until one reads renderer.material,
    /// which gives that renderer its own copy.
    /// </summary>
    static readonly Material ballMaterial = new Material { name = "ball" };
    static GameObject ballPrefab, explosionPrefab;

    public static void Register()
    {
        // Built first because the cannonball's CannonBall takes it as destructObject, and Menu
        // later hands the same prefab to GameManager.
        explosionPrefab = Host.Prefab("Explosion");
        ballPrefab = Host.Prefab("CannonBall");
        ballPrefab.tag = "CannonBall";
        ballPrefab.AddComponent<CannonBall>().destructObject = explosionPrefab;
        Mesh(ballPrefab, ballMaterial);
        ballPrefab.AddComponent<SphereCollider>().radius = 0.25f;
        GameObject glow = Obj("Glow", ballPrefab);
        glow.AddComponent<Light>().intensity = 0f;
        LightEffect effect = glow.AddComponent<LightEffect>();
        effect.time = 1f;
        effect.speed = 0.02f;
        Host.Register("Splash", Splash);
        Host.Register("Menu", Menu);
        Host.Register("Game", Game);
    }

    static void Splash()
    {
        MainCamera();
        Obj("DayNight").AddComponent<DayNight>();
        DimEffect warning = Obj("Warning").AddComponent<DimEffect>();
        warning.newColor1 = new Color(1, 0, 0, 0);
        warning.newColor2 = new Color(1, 1, 1, 0);
        Label("WarningTitle", "WARNING", warning.gameObject);
        Label("WarningText", "This game has flashing lights.", warning.gameObject);
        MenuBalls(2);
    }

    static void Menu()
    {
        MainCamera();
        GameObject manager = Obj("GameManager", tag: "Manager");
        GameManager gm = manager.AddComponent<GameManager>();
        gm.audio = manager.AddComponent<AudioSource>();
        // Clips are indexed by position, here 0 start, 1 lose, 2 explode, so changing the order
        // changes which clip an index plays; the eight power-up clips below work the same way.
        gm.sounds = Clips("start", "lose", "explode");
        gm.destructObject = explosionPrefab;
        // MusicSound and PowerUpSounds are children of GameManager, so DontDestroyOnLoad called on
        // either of them walks up and marks GameManager, the root, to be kept.
        gm.music = Obj("MusicSound", manager).AddComponent<AudioSource>();
        gm.music.clip = new AudioClip { name = "music" };
        PowerUpSounds sounds = Obj("PowerUpSounds", manager).AddComponent<PowerUpSounds>();
        sounds.audio = sounds.gameObject.AddComponent<AudioSource>();
        sounds.sfx = Clips("multiplier", "inverted", "light lies", "snail", "collector", "broken cannon", "road runner", "destruction");
        Label("Tap", "Tap a mode to play");
        Label("HighScore", "High score");
        // The tags HighScore and HighScoreHard go on the value labels, so a lookup by tag finds
        // the number, while a lookup by the name HighScore finds the title label.
        Label("HighScoreValue", "0", tag: "HighScore");
        Label("HighScoreHard", "0", tag: "HighScoreHard");
        // Each mode button is named by its text, so the command "click Normal Mode" reaches it
        // once Commands.Click joins the words with spaces. It has no entry in buttons, so the
        // click goes out as OnClick through SendMessage, and its enabled BoxCollider lets the
        // click through.
        foreach (string mode in new[] { "Normal Mode", "Impossible Mode" })
        {
            GameObject button = Label(mode, mode).gameObject;
            button.AddComponent<StartGame>();
            button.AddComponent<BoxCollider>();
        }
        SettingsScript settings = Obj("Settings").AddComponent<SettingsScript>();
        settings.sound = Toggle("Sound", settings.gameObject);
        settings.music = Toggle("Music", settings.gameObject);
        settings.soundOn = new Sprite { name = "sound on" };
        settings.soundOff = new Sprite { name = "sound off" };
        settings.musicOn = new Sprite { name = "music on" };
        settings.musicOff = new Sprite { name = "music off" };
        GameObject hint = Obj("Hint");
        hint.AddComponent<HintScript>();
        Obj("HintPanel", hint).AddComponent<Animator>();
        Obj("Torteria").AddComponent<UI2DSprite>().sprite2D = new Sprite { name = "studio logo" };
        GameObject light = Obj("Light");
        light.AddComponent<Light>();
        light.AddComponent<RotateLight>();
        MenuBalls(3);
        GameObject viewport = Obj("Viewport");
        viewport.AddComponent<Camera>();
        UIViewport port = viewport.AddComponent<UIViewport>();
        // TopLeft and BottomRight sit at local (-4, 3) and (4, -3); Viewport stays unrotated at
        // the origin, so these are also their world positions.
        port.topLeft = Obj("TopLeft", viewport, x: -4, y: 3).transform;
        port.bottomRight = Obj("BottomRight", viewport, x: 4, y: -3).transform;
    }

    static void Game()
    {
        GameObject cam = MainCamera().gameObject;
        cam.AddComponent<Skybox>();
        SkyBoxEditor sky = cam.AddComponent<SkyBoxEditor>();
        sky.normal = new Material { name = "sky" };
        sky.dark = new Material { name = "dark sky" };
        GameObject p = Obj("Player", tag: "Player");
        Player player = p.AddComponent<Player>();
        p.AddComponent<Rigidbody>();
        p.AddComponent<SphereCollider>().radius = 0.5f;
        player.m1 = new Material { name = "cannon 1" };
        player.m2 = new Material { name = "cannon 2" };
        player.m3 = new Material { name = "cannon 3" };
        player.m4 = new Material { name = "cannon 4" };
        // The renderer is given m1 itself, so player.m1 and the renderer's material are one object
        // until the renderer's material getter is first read.
        Mesh(p, player.m1);
        player.audio = p.AddComponent<AudioSource>();
        player.sounds = Clips("shoot", "score");
        player.cannonBallPrefab = ballPrefab;
        // With Player unrotated at the origin, CannonHole's world position is (0, 0.8, 0);
        // Transform.position turns this offset when Player turns.
        player.cannonHole = Obj("CannonHole", p, y: 0.8f);
        player.indicator = Obj("IndicatorLight", p);
        Mesh(player.indicator, new Material { name = "indicator" });
        player.normalLight = Obj("NormalLight", p);
        player.normalLight.AddComponent<Light>();
        player.flashLight = Obj("FlashLight", p);
        player.flashLight.AddComponent<Light>();
        GameObject goalLight = Obj("GoalLight");
        goalLight.AddComponent<Light>();
        goalLight.AddComponent<IndicatorLight>().indicator = player.indicator;
        GameObject score = Obj("TheScore");
        Label("Score", "Score", score);
        Label("ScoreAmount", "0", score, "Score");
        UILabel timer = Label("Timer", "0");
        timer.enabled = false;
        timer.gameObject.AddComponent<TimerScript>().label = timer;
        Label("PowerUpHint", "").gameObject.AddComponent<PowerUpHint>().timer = timer;
        GameObject icon = Obj("PowerUp", tag: "PowerUp");
        icon.AddComponent<UI2DSprite>();
        // Enum.GetNames lists names in order of their values, so sprites[(int)power] in
        // PowerUpSprites picks the matching sprite when the values run 0, 1, 2 and on.
        icon.AddComponent<PowerUpSprites>().sprites = Enum.GetNames(typeof(PowerUp)).Select(n => new Sprite { name = n }).ToArray();
        PauseScript pause = Obj("Pause").AddComponent<PauseScript>();
        pause.dimSprite = Obj("Dim", pause.gameObject);
        pause.dimSprite.SetActive(false);
        EnableWindow end = Obj("EndScreen").AddComponent<EnableWindow>();
        end.buttons = Obj("Buttons", end.gameObject);
        // While Buttons is inactive, its Retry and Menu children count as inactive too, because
        // activeInHierarchy checks each parent in turn.
        end.buttons.SetActive(false);
        foreach (string name in new[] { "Retry", "Menu" })
        {
            GameObject button = Label(name, name, end.buttons).gameObject;
            button.AddComponent<EndGameButtons>();
            button.AddComponent<BoxCollider>();
        }
    }

    /// <summary>
    /// Camera.main takes the first active object tagged MainCamera that has a Camera. With the
    /// camera at z -10, WorldToViewportPoint maps world (0, 0, 0) to (0.5, 0.5, 10).
    /// </summary>
    static Camera MainCamera()
    {
        Camera cam = Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    static void MenuBalls(int count)
    {
        for (int i = 1; i <= count; i++)
        {
            // Ball i sits at x = 3i - 6, y = 2 - i, so three balls land at (-3, 1), (0, 0) and (3,
            // -1); Splash's two are the first two of these.
            GameObject ball = Obj("MenuBall" + i, x: 3 * i - 6, y: 2 - i);
            ball.AddComponent<CannonBallMenu>();
            Mesh(ball, ballMaterial);
        }
    }

    static GameObject Toggle(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<UI2DSprite>();
        go.AddComponent<Animator>();
        // The collider starts disabled, so Commands.Click refuses Sound and Music until a script
        // enables it.
        go.AddComponent<BoxCollider>().enabled = false;
        return go;
    }

    /// <summary>
    /// Sets parent before localPosition, so x and y always end up relative to the parent, whatever
    /// the parent setter does to the position; without a parent they are world coordinates. A null
    /// tag keeps the default Untagged.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static UILabel Label(string name, string text, GameObject parent = null, string tag = null)
    {
        UILabel label = Obj(name, parent, tag).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static void Mesh(GameObject go, Material material) => go.AddComponent<MeshRenderer>().material = material;

    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();

    /// <summary>
    /// Looks up by name when called and takes the first T on that object; if no active object has
    /// the name, Find gives null and the GetComponent call throws NullReferenceException.
    /// </summary>
    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
