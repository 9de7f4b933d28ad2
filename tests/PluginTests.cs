/*
 * Runs the start scene's expansion-file loading, the store panel, analytics, the leaderboard and
 * the trailer through the game's scripts against fake platform layers. ObbFolder points OBB_PATH
 * at a fresh temporary folder, and Obb writes into it an expansion zip holding one empty entry.
 * This lets each test choose whether the bundle is present, missing or lacks the expected entry.
 * Store builds the store panel prefab by hand, seeds three disinfection units, opens the panel
 * through UIManager and returns its LevelUp component.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The expansion file, the store, analytics, Game Center and the trailer, through the game's own scripts.</summary>
public class PluginTests
{
    static string ObbFolder()
    {
        // The GUID in the name gives every call its own folder, so no test sees another test's
        // expansion file.
        string folder = Path.Combine(Path.GetTempPath(), "obb-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("OBB_PATH", folder);
        return folder;
    }

    static void Obb(string folder, string entry)
    {
        // ZipArchiveMode.Create refuses a file that already exists, so each folder takes only one
        // Obb call. The entry is created empty.
        using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, "main.1.test.obb"), ZipArchiveMode.Create))
            zip.CreateEntry(entry);
    }

    static void StartScene()
    {
        World.Fresh();
        // The bundle is cleared because the start scene keeps an already loaded bundle and skips
        // fetching, as the second half of the first test shows.
        GLOBAL.myLoadedAssetBundle = null;
        Scenes.RegisterAll();
        Application.LoadLevel("start");
    }

    [Fact]
    public void ExpansionBundleLoadsFromTheObbThenLoading()
    {
        string folder = ObbFolder();
        Obb(folder, "expansion.unity3d");
        StartScene();
        // With the bundle entry present, start moves to LOADING within 5 frames, and the bundle's
        // main asset is named after the entry.
        Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "LOADING", 5));
        Assert.Equal("expansion", GLOBAL.myLoadedAssetBundle.mainAsset.name);

        // Opened again, the start scene keeps the loaded bundle and goes on at once.
        AssetBundle bundle = GLOBAL.myLoadedAssetBundle;
        // Reopening start reuses the same bundle instance, reaches LOADING within one frame and
        // requests no download.
        int fetches = GooglePlayDownloader.fetches;
        Application.LoadLevel("start");
        Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "LOADING", 1));
        Assert.Same(bundle, GLOBAL.myLoadedAssetBundle);
        Assert.Equal(fetches, GooglePlayDownloader.fetches);
    }

    [Fact]
    public void MissingObbIsFetchedAndPolledUntilItAppears()
    {
        string folder = ObbFolder();
        // With no file, exactly one download is requested within 20 frames and the scene stays on
        // start. A file written afterwards is picked up within 5 frames.
        int fetches = GooglePlayDownloader.fetches;
        StartScene();
        Engine.Step(20);
        Assert.Equal(fetches + 1, GooglePlayDownloader.fetches);
        Assert.Equal("start", Application.loadedLevelName);
        Obb(folder, "expansion.unity3d");
        Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "LOADING", 5));
    }

    [Fact]
    public void ObbWithoutTheBundleLogsAndStays()
    {
        string folder = ObbFolder();
        // An expansion file without expansion.unity3d leaves no bundle and logs a message that
        // names the missing entry.
        Obb(folder, "other.bin");
        StartScene();
        Engine.Step(10);
        Assert.Equal("start", Application.loadedLevelName);
        Assert.Null(GLOBAL.myLoadedAssetBundle);
        Assert.Contains(Debug.messages, m => m.Contains("expansion.unity3d"));
    }

    static LevelUp Store()
    {
        World.Fresh();
        Scenes.RegisterAll();
        // Every label, button, bot card and popup that LevelUp reads is wired here, because the
        // panel is built in code instead of loaded from an asset. The unlock panel starts at y
        // -200, which the sonar test checks later.
        Engine.RegisterPrefab("GUI/Prefabs/Panel_LevelUp", () =>
        {
            LevelUp s = World.Add<LevelUp>("Panel_LevelUp");
            s.number1 = World.Add<UILabel>("n1", s); s.number2 = World.Add<UILabel>("n2", s); s.number3 = World.Add<UILabel>("n3", s); s.number4 = World.Add<UILabel>("n4", s);
            s.cost1 = World.Add<UILabel>("c1", s); s.cost2 = World.Add<UILabel>("c2", s); s.cost3 = World.Add<UILabel>("c3", s); s.cost4 = World.Add<UILabel>("c4", s);
            s.count = World.Add<UILabel>("count", s); s.selsarexText = World.Add<UILabel>("selsarexText", s);
            s.purchasedTitle = World.Add<UILabel>("title", s); s.purchasedText = World.Add<UILabel>("text", s);
            s.botCheck = World.Add<UISprite>("botCheck", s);
            s.btns = World.Make("btns", s);
            s.buys = Enumerable.Range(1, 4).Select(i => World.Add<UISprite>("buy" + i, s.btns.transform).gameObject).ToArray();
            s.bots = new[] { World.Make("Bot_Disinfection", s), World.Make("Bot_Sonar", s) };
            s.cur_btn = s.bots[0];
            s.cur_bot = World.Make("no bot", s);
            s.unlock = World.Make("unlock", s, new Vector3(0, -200, 0)).transform;
            s.selsarex = World.Make("selsarex", s).transform; s.buyBtn = World.Make("buy", s).transform;
            s.foreground = World.Make("foreground", s); s.popup = World.Make("popup", s);
            s.loading = World.Make("loading", s); s.popupNonPurchase = World.Make("popupNonPurchase", s);
            return s.gameObject;
        });
        // Three stored units make the count label read 3. The purchase test raises this to 563.
        PlayerPrefs.SetInt("Bot_Disinfection", 3);
        Application.LoadLevel("GUI");
        Engine.Step();
        // A frame runs after loading GUI and another after opening the store, so each scene and
        // panel has started before UIManager.panel is read.
        UIManager.ToLevelUp();
        Engine.Step();
        return UIManager.panel.GetComponent<LevelUp>();
    }

    [Fact]
    public void StoreShowsPacksAndRefusesToBuyWithoutBilling()
    {
        LevelUp s = Store();
        Assert.Equal("x40 x160 x560 x1960", string.Join(" ", s.number1.text, s.number2.text, s.number3.text, s.number4.text));
        Assert.Equal("$0.99 $2.99 $7.99 $19.99", string.Join(" ", s.cost1.text, s.cost2.text, s.cost3.text, s.cost4.text));
        Assert.Equal("3", s.count.text);
        Assert.False(s.popupNonPurchase.active);
        // Clicking pack 3 checks it and unchecks pack 1. Buy with no billing manager in the scene
        // shows the non-purchase popup over the foreground. Both are still up after 119 frames and
        // gone after 120, and the stored count stays 3.
        s.buys[2].SendMessage("OnClick");
        Assert.Equal("Btn_check", s.buys[2].GetComponent<UISprite>().spriteName);
        Assert.Equal("Btn_uncheck", s.buys[0].GetComponent<UISprite>().spriteName);
        s.Buy();
        Assert.True(s.popupNonPurchase.active && s.foreground.active);
        Engine.Step(119);
        Assert.True(s.popupNonPurchase.active);
        Engine.Step();
        Assert.False(s.popupNonPurchase.active || s.foreground.active);
        Assert.Equal(3, PlayerPrefs.GetInt("Bot_Disinfection"));
    }

    [Fact]
    public void StoreAnswersAddThePackOrSayItFailed()
    {
        LevelUp s = Store();
        // The billing manager component receives store callbacks by message name. A success for
        // the 7.99 product adds 560 units, so 3 + 560 = 563. It updates the count label and opens
        // the popup showing the pack size in colour markup.
        GameObject store = World.Make("IABAndroidManager");
        store.AddComponent<IABAndroidManager>();
        store.SendMessage("purchaseSucceeded", "android_disinfection799");
        Assert.Equal(563, PlayerPrefs.GetInt("Bot_Disinfection"));
        Assert.Equal("563", s.count.text);
        Assert.Equal("You have successfully purchased", s.purchasedTitle.text);
        Assert.Equal("[db2816]x560[-] DISINFECTION", s.purchasedText.text);
        Assert.True(s.popup.active);
        // A cancellation only rewrites the popup text. The popup closes after 120 frames.
        store.SendMessage("purchaseCancelled", "user");
        Assert.Equal("PURCHASE FAILED", s.purchasedText.text);
        Engine.Step(120);
        Assert.False(s.popup.active);
    }

    [Fact]
    public void SonarUnlocksThroughTheSecurityAppAndAnalyticsRecordIt()
    {
        LevelUp s = Store();
        // Picking the second bot shows the first unlock text, hides the pack buttons and leaves
        // the unlock panel at its prefab position. Unlock stores 1 under sonar, switches the text
        // and opens a store page. The next link opens a second URL, and analytics logs a session
        // start followed by three numbered sonar events in order.
        s.bots[1].SendMessage("OnClick");
        Assert.Equal(LevelUp.SELSAREX_TEXT1, s.selsarexText.text);
        Assert.Equal(new Vector3(0, -200, 0), s.unlock.localPosition);
        Assert.False(s.btns.active);
        s.Unlock();
        Assert.Equal(1, PlayerPrefs.GetInt("sonar"));
        Assert.Equal(LevelUp.SELSAREX_TEXT2, s.selsarexText.text);
        Assert.Contains("play.google.com", Application.openedURLs[0]);
        s.Selsarex();
        Assert.Equal(2, Application.openedURLs.Count);
        Assert.Equal(new[] { "start session", "1 Sonar: Page Open", "2 Sonar: Unlocked", "3 Sonar: Visit Website" }, FlurryAndroid.log.Skip(FlurryAndroid.log.Count - 4));
    }

    [Fact]
    public void LeaderboardAndTrailerAndWebsite()
    {
        World.Fresh();
        Scenes.RegisterAll();
        Application.LoadLevel("GUI");
        Engine.Step(2);
        // The leaderboard request asks for the all-time scope.
        UIManager.panel.GetComponent<MainMenu>().ToGameCenter();
        Assert.Equal("showLeaderboardWithTimeScope AllTime", GameCenterBinding.asked.Last());

        Engine.RegisterPrefab("GUI/Prefabs/Panel_About", () =>
        {
            AboutSeries a = World.Add<AboutSeries>("Panel_About");
            a.scrollBar = World.Add<UIScrollBar>("scroll", a);
            a.scrollBar.scrollValue = 0.7f;
            return a.gameObject;
        });
        // Opening About resets the scroll bar from 0.7 to 0. The trailer size follows the device
        // type, 640x360 on the 7-inch tablet and 400x240 otherwise, and it plays landscape.
        // Portrait is restored afterwards.
        UIManager.ToAbout();
        AboutSeries about = UIManager.panel.GetComponent<AboutSeries>();
        Assert.Equal(0, about.scrollBar.scrollValue);
        GLOBAL.androidDeviceType = AndroidDeviceType.GOOGLE_7INCH_TABLET;
        about.PlayVideo();
        Assert.Matches("640x360.* LandscapeLeft$", Handheld.movies.Last());
        GLOBAL.androidDeviceType = AndroidDeviceType.Android_Other;
        about.PlayVideo();
        Assert.Matches("400x240.* LandscapeLeft$", Handheld.movies.Last());
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        about.Website();
        Assert.Equal("http://series-site.example", Application.openedURLs.Last());
    }
}
