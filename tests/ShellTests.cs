/*
 * Tests the menu shell: the LOADING splash, the GUI scene's UIManager that shows one panel at a
 * time, chapter and level selection, settings, credits, the complete page, how-to-play, slide
 * panels and device-dependent screen setup. RegisterLoading and Gui build minimal scenes. Panel
 * registers a prefab factory under GUI/Prefabs that adds one component and runs an optional setup
 * on it, and Slides uses Panel to assemble a slide panel with its text component. Shown and Shows
 * read UIManager.panel, so every check goes through whichever panel the manager holds at that
 * moment.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShellTests
{
    static void RegisterLoading()
    {
        // GUI is left empty, so the splash's switch to it can be seen without building any menus.
        // LOADING needs a loading component whose sprite is set.
        Engine.RegisterScene("GUI", () => { });
        Engine.RegisterScene("LOADING", () => World.Add<loading>("loading").sprite = World.Add<UISprite>("Loading1"));
    }

    [Fact]
    public void SplashReadsProgressAndOpensGuiAfterSixSeconds()
    {
        World.Fresh();
        RegisterLoading();
        // A stale passedLevel of 3 is replaced by the stored progress, which is none here and so
        // reads 0. GUI arrives about six seconds in (5.9 to 6.2 s), and on a handheld debug stays
        // off and the local player is authenticated.
        GLOBAL.passedLevel = 3;
        Application.LoadLevel("LOADING");
        Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "GUI", 400));
        Assert.Equal(0, GLOBAL.passedLevel);
        Assert.InRange(Time.time, 5.9f, 6.2f);

        Assert.False(GLOBAL.isDebug);
        Assert.Equal("authenticateLocalPlayer", GameCenterBinding.asked.Last());

        // With 7 stored and a desktop device, one frame is enough to read the progress and switch
        // debug on. The device type is put back before the asserts so later tests see a handheld.
        PlayerPrefs.SetInt("passed_level", 7);
        SystemInfo.deviceType = DeviceType.Desktop;
        Application.LoadLevel("LOADING");
        Engine.Step();
        SystemInfo.deviceType = DeviceType.Handheld;
        Assert.Equal(7, GLOBAL.passedLevel);
        Assert.True(GLOBAL.isDebug);
    }

    static void Panel<T>(string name, Action<T> setup = null) where T : Component
    {
        // Setup is optional and runs on the new component before its object is returned as the
        // prefab.
        Engine.RegisterPrefab("GUI/Prefabs/" + name, () =>
        {
            T c = World.Add<T>(name);
            if (setup != null) setup(c);
            return c.gameObject;
        });
    }

    static UIImageButton Switch(string name, Component parent)
    {
        // The Background child sprite is needed because the settings checks read the switch sprite
        // through GetComponentInChildren.
        UIImageButton b = World.Add<UIImageButton>(name, parent);
        World.Add<UISprite>("Background", b);
        return b;
    }

    static void Gui()
    {
        World.Fresh();
        Scenes.RegisterAll();
        // Gui sets a placeholder bundle, registers the settings, credits and game-end panels, then
        // loads GUI. After two frames the main menu is shown.
        GLOBAL.myLoadedAssetBundle = new AssetBundle();
        Panel<Settings>("Panel_Settings", p =>
        {
            p.btnSoundOn = Switch("sound_on", p); p.btnSoundOff = Switch("sound_off", p);
            p.btnMusicOn = Switch("music_on", p); p.btnMusicOff = Switch("music_off", p);
        });
        Panel<Credits>("Panel_Credits", p => p.legal = World.Make("legal", p));
        Panel<GameEnd>("Panel_GameEnd");
        Application.LoadLevel("GUI");
        Engine.Step(2);
    }

    static GameObject Shown { get { return UIManager.panel; } }
    static T Shows<T>() where T : Component { Assert.NotNull(Shown); return Shown.GetComponent<T>(); }
    static AudioSource Music { get { return GameObject.Find("UIManager").audio; } }

    [Fact]
    public void MenusOpenOnePanelAtATimeWithAClickSound()
    {
        Gui();
        GameObject menu = Shown;
        Assert.NotNull(Shows<MainMenu>());
        // Switching destroys the previous panel, so its reference tests false under Unity's bool
        // conversion, and exactly one Settings remains. The click and the level-start clip both
        // play through the UIManager audio source.
        menu.SendMessage("ToSettings");
        Assert.False(menu);
        Assert.NotNull(Shows<Settings>());
        Assert.Single(World.All<Settings>());
        Assert.Contains("CG_Btn_Click", Music.played);
        Assert.Contains("CG_Splash_PLUS_LevelStart", Music.played);

        // With sound off, opening About plays no click.
        GLOBAL.isSound = false;
        int sounds = Music.played.Count;
        UIManager.ToAbout();
        Assert.Equal(sounds, Music.played.Count);

        GameObject back = World.Make("btn_back", Shown.transform);
        // A back button with backLevel 3 returns from About to Settings on click, after one frame
        // to start.
        back.AddComponent<BackButton>().backLevel = 3;
        Engine.Step();
        back.SendMessage("OnClick");
        Assert.NotNull(Shows<Settings>());

        UIManager.ToAbout();
        World.Make("btn_back", Shown.transform).AddComponent<BackButton>().backLevel = 0;
        // With backLevel 0, holding Escape leaves some other panel shown through 11 frames and
        // brings back the main menu by frame 13.
        Input.held.Add(KeyCode.Escape);
        Engine.Step(11);
        Assert.Null(Shows<MainMenu>());
        Engine.Step(2);
        Assert.NotNull(Shows<MainMenu>());
    }

    [Fact]
    public void GuiOpensTheCompletePageAfterALevelAndChaptersAfterQuitting()
    {
        Gui();
        // Entering GUI with keyComplete set opens the complete page. toChapterSelection instead
        // opens chapter selection and is cleared once used.
        GLOBAL.keyComplete = true;
        Application.LoadLevel("GUI");
        Engine.Step();
        Assert.Equal("Panel_LevelComplete(Clone)", Shown.name);
        GLOBAL.keyComplete = false;
        UIManager.toChapterSelection = true;
        Application.LoadLevel("GUI");
        Engine.Step();
        Assert.NotNull(Shows<ChapterSelection>());
        Assert.False(UIManager.toChapterSelection);
    }

    [Fact]
    public void ChaptersUnlockByProgressWrapAndRememberTheIndex()
    {
        Gui();
        // Progress 7 at level 7 puts the globe on chapter 1 after 20 frames, with continue
        // enabled, the unlocked name and the second dot marked.
        GLOBAL.passedLevel = 7;
        GLOBAL.curLevel = 7;
        UIManager.ToChapter();
        ChapterSelection c = Shows<ChapterSelection>();
        Engine.Step(20);
        Assert.Equal(1, GLOBAL.curChapter);
        Assert.Equal("3D_Globe_surface_2", c.globe.renderer.material.mainTexture.name);
        Assert.True(c.btn_continue.collider.enabled);
        Assert.Equal("unlock_country2", c.chapterName.spriteName);
        Assert.Equal("dot2", c.dots[1].spriteName);

        // A 100-pixel leftward drag (300 to 200) moves to chapter 2, which is locked at this
        // progress. Continue is disabled and the locked name, scrambled title and lock sprite are
        // shown.
        Input.mousePosition = new Vector3(300, 400, 0);
        Input.mouseDown = true;
        Engine.Step();
        Input.mousePosition = new Vector3(200, 400, 0);
        Input.mouseUp = true;
        Engine.Step();
        Assert.Equal(2, GLOBAL.curChapter);
        Assert.False(c.btn_continue.collider.enabled);
        Assert.Equal("locked_country3", c.chapterName.spriteName);
        Assert.Equal("Scrambled-Title-2", c.redtxt.spriteName);
        Assert.Equal("Btn_continue_lock", c.btn_continue.GetComponentInChildren<UISprite>().spriteName);

        // Three prevIndex calls from 2 wrap round as 2, 1, 0, 5, so the last index is 5 and
        // chapterNum is one-based (chapter_06).
        c.prevIndex(); c.prevIndex(); c.prevIndex();
        Assert.Equal(5, GLOBAL.curChapter);
        Assert.Equal("chapter_06", c.chapterNum.spriteName);
        // ToLevel remembers index 5, and reopening chapters restores it. BackHome resets it to 0
        // and shows the main menu.
        c.ToLevel();
        Assert.Equal(5, UIManager.toChapterIndex);
        UIManager.ToChapter();
        Engine.Step(20);
        Assert.Equal(5, GLOBAL.curChapter);
        Shown.SendMessage("BackHome");
        Assert.Equal(0, UIManager.toChapterIndex);
        Assert.NotNull(Shows<MainMenu>());
    }

    [Fact]
    public void LevelsUpToOnePastProgressLoad()
    {
        Gui();
        // In chapter 1, the fifth level button loads nothing, so the scene stays GUI and curLevel
        // stays 1. In chapter 0, the same button with progress 4 loads level5, one past progress,
        // sets curLevel 5 and marks the real start.
        GLOBAL.passedLevel = 4;
        GLOBAL.curChapter = 1;
        UIManager.ToLevel();
        Engine.Step();
        LevelSelection s = Shows<LevelSelection>();
        s.levels[4].SendMessage("OnClick");
        Assert.Equal("GUI", Application.loadedLevelName);
        Assert.Equal(1, GLOBAL.curLevel);
        s.ToChapter();
        Assert.NotNull(Shows<ChapterSelection>());

        GLOBAL.curChapter = 0;
        UIManager.ToLevel();
        Engine.Step();
        Shows<LevelSelection>().levels[4].SendMessage("OnClick");
        Assert.Equal("level5", Application.loadedLevelName);
        Assert.Equal(5, GLOBAL.curLevel);
        Assert.True(GLOBAL.isGameRealStart);
    }

    [Fact]
    public void SettingsSwitchSoundAndMusicAndCreditsShowTheLegalText()
    {
        // Music plays on entering GUI. Sound off gives the off switch its tapped sprite. Music off
        // stops the UIManager source and returns the on switch to its plain sprite, and music on
        // starts the source again.
        Gui();
        Assert.True(Music.isPlaying);
        UIManager.ToSettings();
        Engine.Step();
        Settings s = Shows<Settings>();
        Assert.Equal("Btn_on_tap", s.btnSoundOn.normalSprite);
        s.SoundOff();
        Assert.False(GLOBAL.isSound);
        Assert.Equal("Btn_off_tap", s.btnSoundOff.GetComponentInChildren<UISprite>().spriteName);
        s.MusicOff();
        Assert.False(GLOBAL.isMusic);
        Assert.False(Music.isPlaying);
        Assert.Equal("Btn_on", s.btnMusicOn.normalSprite);
        s.MusicOn();
        Assert.True(Music.isPlaying);

        // Credits opens from Settings with the legal text hidden, and BackHome returns to
        // Settings.
        s.Credits();
        Engine.Step();
        Credits c = Shows<Credits>();
        Assert.False(c.legal.active);
        c.ShowLegal();
        Assert.True(c.legal.active);
        c.HideLegal();
        Assert.False(c.legal.active);
        c.BackHome();
        Assert.NotNull(Shows<Settings>());
    }

    [Fact]
    public void CompletePageContinuesReplaysAndEndsTheGame()
    {
        Gui();
        string loaded = null;
        // A level here only records its name and holds the GUI again.
        for (int i = 1; i <= 30; i++) { string n = "level" + i; Engine.RegisterScene(n, () => { loaded = n; Scenes.Gui(); }); }
        // Manager runs a frame and then fetches UIManager again, since a replayed level rebuilds
        // the GUI scene.
        UIManager Manager() { Engine.Step(); return GameObject.Find("UIManager").GetComponent<UIManager>(); }
        // With progress 7, continue from level 8 loads nothing while replay reloads level8.
        // Continue from level 7 loads level8 and sets curLevel 8.
        GLOBAL.passedLevel = 7;
        GLOBAL.curLevel = 8;
        Manager().BTN_continue();
        Assert.Null(loaded);
        Manager().BTN_replay();
        Assert.Equal("level8", loaded);

        GLOBAL.curLevel = 7;
        Manager().BTN_continue();
        Assert.Equal("level8", loaded);
        Assert.Equal(8, GLOBAL.curLevel);
        // At level 10, continue opens chapter selection instead of a level. At level 30 it shows
        // the game-end panel, and playAgain from there also leads to chapter selection.
        GLOBAL.passedLevel = 10; GLOBAL.curLevel = 10;
        Manager().BTN_continue();
        Assert.NotNull(Shows<ChapterSelection>());
        GLOBAL.passedLevel = 30; GLOBAL.curLevel = 30;
        Manager().BTN_continue();
        Shows<GameEnd>().playAgain();
        Assert.NotNull(Shows<ChapterSelection>());
    }

    [Fact]
    public void HowToPlaySwitchesTabsAndShowsOneBotCard()
    {
        Gui();
        // The panel is registered after Gui and holds two bot cards, two tabs and the tab buttons.
        // Defenses show first, and each tab click shows its own page and gives its button the
        // tapped sprite.
        Panel<HowToPlay>("Panel_HowToPlay", p =>
        {
            p.bots = new[] { World.Add<UISprite>("Bot_Ping", p).gameObject, World.Add<UISprite>("Bot_Sonar", p).gameObject };
            p.defenses = World.Make("defenses", p); p.threats = World.Make("threats", p);
            p.btn_defenses = World.Add<UISprite>("btn_defenses", p); p.btn_threats = World.Add<UISprite>("btn_threats", p);
        });
        UIManager.ToHowToPlay();
        Engine.Step();
        HowToPlay h = Shows<HowToPlay>();
        Assert.True(h.defenses.active && !h.threats.active);
        h.clickThreats();
        Assert.True(h.threats.active && !h.defenses.active);
        Assert.Equal("Btn_howtoplayTable_tap", h.btn_threats.spriteName);
        h.clickDefense();
        Assert.True(h.defenses.active && !h.threats.active);

        // Clicking the second card removes the first card's popup clone, so only one bot popup
        // exists, and only the selected square keeps the tapped sprite.
        h.bots[0].SendMessage("OnClick");
        h.bots[1].SendMessage("OnClick");
        Assert.Null(GameObject.Find("Bot_Ping(Clone)"));
        Assert.NotNull(GameObject.Find("Bot_Sonar(Clone)"));
        Assert.Equal("Btn_howtoplaySq", h.bots[0].GetComponent<UISprite>().spriteName);
        Assert.Equal("Btn_howtoplaySq_tap", h.bots[1].GetComponent<UISprite>().spriteName);
        h.ToGameTips();
        Assert.Equal("Panel_GameTips(Clone)", Shown.name);
    }

    static void Slides<T>(string name, int count, bool autoPlay) where T : Component
    {
        // The large box collider on bg catches drags anywhere on the panel. T's public msg field
        // is set by reflection, so one helper serves both slide types.
        Panel<SliderContent>(name, p =>
        {
            p.count = count; p.autoPlay = autoPlay; p.sendMsg = true;
            p.bg = World.Make("bg", p); p.bg.AddComponent<BoxCollider>().size = new Vector3(1000, 1000, 1000);
            p.slider = World.Make("slider", p);
            p.dots = Enumerable.Range(0, count).Select(i => World.Add<UISprite>("dot" + i, p)).ToArray();
            p.arrayLeft = World.Make("left", p); p.arrayRight = World.Make("right", p);
            UILabel msg = World.Add<UILabel>("msg", p);
            typeof(T).GetField("msg").SetValue(p.gameObject.AddComponent<T>(), msg);
        });
    }

    [Fact]
    public void SlidesMoveByArrowDragAndAutoplayAndShowTheirText()
    {
        Gui();
        Slides<ProtectTheCore>("Panel_ProtectTheCore", 3, false);
        Slides<GameTips>("Panel_GameTips", 4, true);
        // On the first of three slides the left arrow is hidden. Three nextIndex calls stop at the
        // last slide, index 2, which shows the left arrow and hides the right one. After 60 frames
        // the slider sits at -1200, that is -600 per slide times index 2.
        UIManager.ToProtectCore();
        Engine.Step();
        SliderContent s = Shows<SliderContent>();
        Assert.False(s.arrayLeft.active);
        s.nextIndex(); s.nextIndex(); s.nextIndex();
        Assert.Equal("dot2", s.dots[2].spriteName);
        Assert.Equal("dot1", s.dots[1].spriteName);
        Assert.True(s.arrayLeft.active);
        Assert.False(s.arrayRight.active);
        Assert.StartsWith("Destroy all the Breach Points", Shown.GetComponent<ProtectTheCore>().msg.text);
        Engine.Step(60);
        Assert.Equal(new Vector3(-1200, 0, 0), s.slider.transform.localPosition);

        // A 200-pixel rightward drag goes back one slide, to index 1, and shows that slide's text.
        Input.mousePosition = new Vector3(100, 400, 0);
        Input.mouseDown = true;
        Engine.Step();
        Input.mousePosition = new Vector3(300, 400, 0);
        Input.mouseUp = true;
        Engine.Step();
        Assert.Equal("dot2", s.dots[1].spriteName);
        Assert.StartsWith("To deploy a defense", Shown.GetComponent<ProtectTheCore>().msg.text);

        // The autoplaying tips leave the text empty through 239 frames and fill it on frame 240.
        UIManager.ToGameTips();
        Engine.Step(239);
        Assert.Equal("", Shown.GetComponent<GameTips>().msg.text);
        Engine.Step();
        Assert.StartsWith("The longer you trace", Shown.GetComponent<GameTips>().msg.text);
    }

    [Fact]
    public void DeviceScreenSetsTypeSizesAnchorsAndPortrait()
    {
        World.Fresh();
        // At height 600 the export keeps Android_Other and both anchors move 33 units inward. At
        // height 1280 it chooses the 7-inch tablet and leaves the anchors at zero.
        GLOBAL.androidDeviceType = AndroidDeviceType.Android_Other;
        Screen.height = 600;
        World.Add<ExportSetting>("Export");
        Assert.Equal(AndroidDeviceType.Android_Other, GLOBAL.androidDeviceType);
        Assert.Equal(new Vector3(0, -33, 0), World.Add<AnchorTop>("top").transform.localPosition);
        Assert.Equal(new Vector3(0, 33, 0), World.Add<AnchorBottom>("bottom").transform.localPosition);
        Screen.height = 1280;
        World.Add<ExportSetting>("Export");
        Assert.Equal(AndroidDeviceType.GOOGLE_7INCH_TABLET, GLOBAL.androidDeviceType);
        Assert.Equal(Vector3.zero, World.Add<AnchorTop>("top").transform.localPosition);

        ScreenSetting setting = null;
        // The level4 scene builds both cameras and a ScreenSetting that has values only for
        // 480x800. The 720x1280 type still ends with manual height 720 and main camera size 5, and
        // the orientation is forced back to portrait after a frame.
        Engine.RegisterScene("level4", () =>
        {
            World.Add<Camera>("Main Camera"); World.Add<Camera>("uiGameCamera");
            setting = World.Add<ScreenSetting>("ScreenSetting");
            setting.root = World.Add<UIRoot>("UI Root");
            setting.manualHeight_480x800 = 800; setting.cameraSize_480x800 = 45;
        });
        GLOBAL.androidDeviceType = AndroidDeviceType.Phone480x800;
        Application.LoadLevel("level4");
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Engine.Step();
        Assert.Equal(800, setting.root.manualHeight);
        Assert.Equal(45, GameObject.Find("uiGameCamera").camera.orthographicSize);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        GLOBAL.androidDeviceType = AndroidDeviceType.Phone720x1280;
        Application.LoadLevel("level4");
        Engine.Step();
        Assert.Equal(720, setting.root.manualHeight);
        Assert.Equal(5, GameObject.Find("Main Camera").camera.orthographicSize);
        // The default device type is restored because GLOBAL is shared by every test.
        GLOBAL.androidDeviceType = AndroidDeviceType.Android_Other;
    }
}
