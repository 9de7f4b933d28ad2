// The engine's part for the scenes one run touches: the objects each scene's scripts look up,
// with the fields the editor would set, and the prefabs they load. No art: renderers are blank.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static void RegisterAll()
    {
        // The start scene holds one object, with DownloadObbExample on it.
        Engine.RegisterScene("start", () => Obj("DownloadObb").AddComponent<DownloadObbExample>());
        // loading gets its sprite from a separate object named Loading1 rather than from its own.
        Engine.RegisterScene("LOADING", () => Obj("loading").AddComponent<loading>().sprite = Obj("Loading1").AddComponent<UISprite>());
        Engine.RegisterScene("GUI", Gui);
        // level1 to level30 all build the same world through Level.
        for (int i = 1; i <= 30; i++) Engine.RegisterScene("level" + i, Level);
        Engine.RegisterPrefab("GUI/Prefabs/Panel_MainMenu", () => Obj("Panel_MainMenu").AddComponent<MainMenu>().gameObject);
        Engine.RegisterPrefab("GUI/Prefabs/Panel_ChapterSelection", ChapterPanel);
        Engine.RegisterPrefab("GUI/Prefabs/Panel_LevelSelection", LevelPanel);
        Engine.RegisterPrefab("Prefabs/tracing_point", () => Obj("tracing_point").AddComponent<TracingPoint>().gameObject.With<MeshRenderer>());
        Engine.RegisterPrefab("Prefabs/tracing_spawner", TracingSpawnerPrefab);
        Engine.RegisterPrefab("Prefabs/redCPU", () => Obj("redCPU").With<BoxCollider>(b => b.size = new Vector3(8, 2, 8)));
        Engine.RegisterPrefab("Prefabs/PB_effect", () => Obj("PB_effect").AddComponent<PBEffect>().gameObject);
        Engine.RegisterPrefab("Prefabs/radar", () => Obj("radar").AddComponent<Radar>().gameObject.With<BoxCollider>(b => b.size = new Vector3(20, 2, 20)));
        foreach (Attacker.AttackerTypes type in Enum.GetValues(typeof(Attacker.AttackerTypes)))
            Engine.RegisterPrefab("Prefabs/" + Snake(type.ToString()), () => AttackerPrefab(type));
        // The cloner path builds an attacker of the line splitter type.
        Engine.RegisterPrefab("Prefabs/attacker_line_splitter_cloner", () => AttackerPrefab(Attacker.AttackerTypes.AttackerLineSplitter));
        foreach (Defender.DefenderTypes type in Enum.GetValues(typeof(Defender.DefenderTypes)))
            Engine.RegisterPrefab("Prefabs/" + Snake(type.ToString()), () => DefenderPrefab(type));
    }

    /// <summary>AttackerBasic gives attacker_basic.</summary>
    static string Snake(string name)
    {
        // Each capital after the first character gets an underscore before it and all letters go
        // lower case: AttackerLineSplitter gives attacker_line_splitter, and a run of capitals
        // such as AB gives a_b.
        return string.Concat(System.Linq.Enumerable.Select(name, (ch, i) => char.IsUpper(ch) && i > 0 ? "_" + char.ToLower(ch) : char.ToLower(ch).ToString()));
    }

    /// <summary>
    /// The object lands on the ground plane, y = 0; x and z are local, so under a parent they are
    /// offsets from it.
    /// </summary>
    public static GameObject Obj(string name, Component parent = null, float x = 0, float z = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>
    /// Returns the GameObject, not the component, so calls chain; set runs on the new component
    /// first.
    /// </summary>
    public static GameObject With<T>(this GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (set != null) set(c);
        return go;
    }

    public static T Sprite<T>(string name, Component parent) where T : UIWidget { return Obj(name, parent).AddComponent<T>(); }

    public static void Gui()
    {
        // The GUI scene's UIManager carries the background music source, whose clip is named
        // BG_Music and lasts 600 s.
        UIManager manager = Obj("UIManager").With<AudioSource>(a => a.clip = new AudioClip { name = "BG_Music", length = 600 }).AddComponent<UIManager>();
        manager.cur_root = Obj("UI Root", manager).With<UIRoot>();
        // Clips come from Audio/ by name; a name that loads no AudioClip leaves null in its slot,
        // as the as cast gives null.
        manager.audioClips = new[] { "CG_Btn_Click", "CG_Splash_PLUS_LevelStart", "CG_City_Select", "CG_Location_Found" }
            .Select(n => Resources.Load("Audio/" + n) as AudioClip).ToArray();
        Obj("uiCamera").AddComponent<Camera>();
    }

    static GameObject ChapterPanel()
    {
        ChapterSelection c = Obj("Panel_ChapterSelection").AddComponent<ChapterSelection>();
        c.globe = Obj("globe", c).With<MeshRenderer>().With<BoxCollider>(b => b.size = new Vector3(300, 300, 300));
        c.anim = Obj("anim", c).AddComponent<Animation>();
        c.chapterNum = Sprite<UISprite>("chapterNum", c);
        c.chapterDes = Sprite<UISprite>("chapterDes", c);
        c.chapterName = Sprite<UISprite>("chapterName", c);
        c.chapterImage = Sprite<UISprite>("chapterImage", c);
        c.redtxt = Sprite<UISprite>("redtxt", c);
        c.btn_continue = Obj("btn_continue", c).With<BoxCollider>();
        Sprite<UISprite>("Background", c.btn_continue.transform);
        c.dots = new UISprite[6];
        for (int i = 0; i < 6; i++) c.dots[i] = Sprite<UISprite>("dot" + i, c);
        return c.gameObject;
    }

    static GameObject LevelPanel()
    {
        LevelSelection s = Obj("Panel_LevelSelection").AddComponent<LevelSelection>();
        s.levels = new GameObject[5];
        // Order matters: LevelSelection turns a button's index here into its level number, so
        // levels[0] is the chapter's first level.
        for (int i = 0; i < 5; i++) s.levels[i] = Obj("level" + (i + 1), s).With<BoxCollider>();
        return s.gameObject;
    }

    static GameObject TracingSpawnerPrefab()
    {
        TracingSpawner t = Obj("tracing_spawner").AddComponent<TracingSpawner>();
        t.childRenderers = new Renderer[] { Obj("ring", t).AddComponent<MeshRenderer>() };
        return t.gameObject;
    }

    static GameObject AttackerPrefab(Attacker.AttackerTypes type)
    {
        // Attackers carry the attacker tag and a 2-unit cube collider; the child named attacker
        // holds the renderer and animation.
        GameObject go = Obj(Snake(type.ToString()), null, 0, 0, "attacker").With<BoxCollider>(b => b.size = new Vector3(2, 2, 2));
        Attacker a = go.AddComponent<Attacker>();
        a.attackerType = type;
        a.transAttacker = Obj("attacker", go.transform).transform;
        a.childRenderer = a.transAttacker.gameObject.AddComponent<MeshRenderer>();
        Animation animation = a.transAttacker.gameObject.AddComponent<Animation>();
        animation.clip = "Idle";
        // Idle clips are given infinite length, so an idle animation never ends by itself.
        foreach (string idle in new[] { "Idle", "Idle_B", "Idle_C", "Idle_D" }) animation.lengths[idle] = float.PositiveInfinity;
        Obj("Flame", a.transAttacker);
        a.russianDollChildsRenderer = new Renderer[] { Obj("shell1", go.transform).AddComponent<MeshRenderer>(), Obj("shell2", go.transform).AddComponent<MeshRenderer>(), Obj("shell3", go.transform).AddComponent<MeshRenderer>() };
        return go;
    }

    static GameObject DefenderPrefab(Defender.DefenderTypes type)
    {
        GameObject go = Obj(Snake(type.ToString()), null, 0, 0, "defender").With<BoxCollider>(b => b.size = new Vector3(2, 2, 2));
        go.AddComponent<Defender>().defenderType = type;
        // The default defender keeps only its collider and Defender; other types also get a body
        // with renderer and animation, and a Flame_blue child.
        if (type == Defender.DefenderTypes.DefenderDefault) return go;
        Obj("body", go.transform).With<MeshRenderer>().With<Animation>();
        Obj("Flame_blue", go.transform);
        return go;
    }

    /// <summary>The level's world, seen from above: two routes from the cpu (z = -26) to one spawner (z = 28).</summary>
    public static void Level()
    {
        // The main camera sits 50 units up, turned 90 degrees about x to look straight down, with
        // a half-height of 40 world units; ScreenPoint depends on this.
        GameObject cam = Obj("Main Camera", null, 0, 0, "MainCamera").With<Camera>(c => c.orthographicSize = 40);
        cam.transform.position = new Vector3(0, 50, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        Obj("uiGameCamera").AddComponent<Camera>();
        Obj("Main").With<AudioSource>().AddComponent<Main>();
        Obj("TouchDetect").AddComponent<TouchDetect>();

        // Both routes hang under wayPoints, one at x = -4 and one at x = 4.
        Lines lines = Obj("wayPoints", null, 0, 0, "waypoints").AddComponent<Lines>();
        lines.line1 = Route(lines, -4);
        lines.line2 = Route(lines, 4);
        // The cpu sits at z = -26 and the Spawner at z = 28; Main.Awake counts Spawner components,
        // so spawnerSum starts at 1 here.
        Obj("cpu", null, 0, -26).With<BoxCollider>(b => b.size = new Vector3(8, 2, 8)).AddComponent<Health>();
        Spawner spawner = Obj("Spawner", null, 0, 28).With<BoxCollider>(b => b.size = new Vector3(8, 4, 8)).AddComponent<Spawner>();
        spawner.isAddAttackerBasic = true;
        spawner.child = Obj("spawner_body", spawner).With<MeshRenderer>();
        Sprite<UIFilledSprite>("breach_health", spawner);
        Obj("PB_effect_point", spawner);

        foreach (string n in new[] { "background", "BTN_BG", "cpu_root", "cpu_core", "_bgtracing" }) Obj(n).AddComponent<MeshRenderer>();
        // Main.Awake looks this sprite up by name for the CPU cool-down fill.
        Sprite<UIFilledSprite>("sprite_cool_down_cpu", null);
        // One button per GLOBAL.buttonNames entry, named the same so Main.Awake finds each by
        // name, spaced 7 apart along z = -36: slot 0 at x = -21, slot 6 at x = 21.
        for (int i = 0; i < GLOBAL.buttonNames.Length; i++)
            Obj(GLOBAL.buttonNames[i], null, -21 + 7 * i, -36, "activation_buttons").With<MeshRenderer>().With<CoolDown>().With<BoxCollider>(b => b.size = new Vector3(6, 2, 6));
        Obj("AniIntro").AddComponent<AniIntro>();

        GameObject effects = Obj("CollionEffects");
        GameObject effect = Obj("collisionEffect0", effects.transform).With<Follow>();
        Obj("ring", effect.transform).With<MeshRenderer>().AddComponent<TextureScale>().speed = 1;
        Obj("Firewall").AddComponent<Firewall>();

        Obj("PanelWin").AddComponent<PanelWin>();
        // GameObject.Find returns the PanelWin just made, so the text becomes its child.
        Sprite<UIFilledSprite>("win_text", GameObject.Find("PanelWin").transform);
        Obj("PanelLose").AddComponent<PanelLose>();
        Sprite<UIFilledSprite>("lose_text", GameObject.Find("PanelLose").transform);
        Sprite<UISprite>("black_intro_cover", null);
        Obj("AnigGameEnd").AddComponent<AnigGameEnd>();
        Obj("GUIController").AddComponent<GUIController>();
        InGameHud();
    }

    static Transform[] Route(Lines lines, float x)
    {
        var route = new Transform[4];
        for (int i = 0; i < 4; i++)
            route[i] = Obj("wayPoint" + (i + 1), lines, x, -22 + 15.33f * i, "wayPoint").With<WayPoint>().transform;
        return route;
    }

    static void InGameHud()
    {
        UIManager manager = Obj("UIManager").With<AudioSource>().AddComponent<UIManager>();
        manager.cur_root = Obj("UI Root", manager);
        // The in-game HUD hangs under the level's own UIManager root.
        InGame g = Obj("InGame", manager.cur_root.transform).AddComponent<InGame>();
        g.uiBtns = Obj("uiBtns", g);
        g.btn_resume = Sprite<UISprite>("btn_resume", g.uiBtns.transform);
        g.btn_restart = Sprite<UISprite>("btn_restart", g.uiBtns.transform);
        g.btn_howtoplay = Sprite<UISprite>("btn_howtoplay", g.uiBtns.transform);
        g.btn_music = Sprite<UISprite>("btn_music", g.uiBtns.transform);
        g.btn_sound = Sprite<UISprite>("btn_sound", g.uiBtns.transform);
        g.btn_quit = Sprite<UISprite>("btn_quit", g.uiBtns.transform);
        g.box_quit = Obj("box_quit", g);
        g.quiYesBtn = Obj("btn_yes", g.box_quit.transform).AddComponent<UIImageButton>();
        Sprite<UISprite>("Background", g.quiYesBtn);
        g.box_restart = Obj("box_restart", g);
        g.box_music = Obj("box_music", g);
        g.btnMusicOn = Switch("music_on", g.box_music);
        g.btnMusicOff = Switch("music_off", g.box_music);
        g.box_sound = Obj("box_sound", g);
        g.btnSoundOn = Switch("sound_on", g.box_sound);
        g.btnSoundOff = Switch("sound_off", g.box_sound);
        g.playBtn = Obj("playBtn", g);
        g.black = Obj("black", g);
        g.prize = Obj("prize", g);
        g.purchasedText = Sprite<UILabel>("purchasedText", g.prize.transform);
        g.time = Sprite<UILabel>("time", g);
        g.score = Sprite<UILabel>("score", g);
        g.timeBar = Sprite<UIFilledSprite>("timeBar", g);
        g.combo = Sprite<UISprite>("combo", g);
        g.timerFlash = Sprite<UISprite>("timerFlash", g);
        g.timerFlash.gameObject.AddComponent<TweenColor>().to = Color.red;
    }

    static UIImageButton Switch(string name, GameObject box)
    {
        UIImageButton b = Obj(name, box.transform).AddComponent<UIImageButton>();
        Sprite<UISprite>("Background", b);
        return b;
    }

    /// <summary>Where a world point on the ground shows on the screen, for the main camera looking down.</summary>
    public static Vector2 ScreenPoint(Vector3 world)
    {
        Camera cam = Camera.main;
        // Half-width is half-height times the aspect ratio, all in float: on a 480 by 800 screen,
        // 40 * 480 / 800 = 24 world units.
        float halfHeight = cam.orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
        Vector3 local = world - cam.transform.position;
        // World x from -halfWidth to halfWidth maps to 0..width and world z to 0..height, relative
        // to the camera; with an 800-pixel-high screen, the cpu's z = -26 gives (-0.65 + 1) / 2 *
        // 800 = 140.
        return new Vector2((local.x / halfWidth + 1) / 2 * Screen.width, (local.z / halfHeight + 1) / 2 * Screen.height);
    }

    /// <summary>One finger: down on the first point, over the others a frame each, up on the last.</summary>
    public static void Swipe(params Vector3[] points)
    {
        // Runs one pass more than there are points: the extra pass repeats the last point, clamped
        // by Math.Min, as Ended, so four points make Began, three Moved and Ended.
        for (int i = 0; i <= points.Length; i++)
        {
            TouchPhase phase = i == 0 ? TouchPhase.Began : i == points.Length ? TouchPhase.Ended : TouchPhase.Moved;
            Input.touches.Add(new Touch { position = ScreenPoint(points[Math.Min(i, points.Length - 1)]), phase = phase });
            // One engine step per touch, so each phase arrives in its own frame.
            Engine.Step();
        }
    }
}
