/*
 * Drives InGame, the HUD reached through ingame_self, on a level from World.StartLevel, and also
 * the LOADING splash. Buttons are pressed with SendMessage by method name, and pauses are read
 * from Time.timeScale.
 */
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>The in-game HUD and pause menu of a level as the example builds it, and the splash's fades.</summary>
public class HudTests
{
    static InGame Hud { get { return InGame.ingame_self; } }

    [Fact]
    public void HudShowsClockScoreAndTimeBar()
    {
        World.Fresh();
        World.StartLevel();
        GLOBAL.level_time_total = 75.5f;
        GLOBAL.preScore = 1234;
        // Sixteen steps take about half a second off 75.5, so the clock shows 01:14 and the bar 75
        // of 120 seconds. The score is padded to seven digits.
        Engine.Step(16);
        Assert.Equal("01:14", Hud.time.text);
        Assert.Equal("[493f3b]000,00[-]1,234", Hud.score.text);
        Assert.Equal(75f / 120f, Hud.timeBar.fillAmount, 2);
        // Near the full 120 s the bar is blue with half green. At 30 s it is full red with little
        // green and no blue.
        GLOBAL.level_time_total = 119.99f;
        Engine.Step();
        Assert.Equal(0.5f, Hud.timeBar.color.g, 2);
        Assert.Equal(1f, Hud.timeBar.color.b, 2);
        GLOBAL.level_time_total = 30.5f;
        Engine.Step();
        Assert.Equal(1f, Hud.timeBar.color.r, 2);
        Assert.InRange(Hud.timeBar.color.g, 0.4f, 0.5f);
        Assert.True(Hud.timeBar.color.b < 0.02f);
    }

    [Fact]
    public void TimerFlashesThreeTimesAtSixtySeconds()
    {
        World.Fresh();
        World.StartLevel();
        // Starting at 60.9 s, 200 steps count jumps of more than 0.5 in the flash's green;
        // crossing 60 s gives exactly three.
        Hud.timerFlash.GetComponent<TweenColor>().duration = 0.5f;
        GLOBAL.level_time_total = 60.9f;
        int flashes = 0;
        float green = Hud.timerFlash.color.g;
        for (int i = 0; i < 200; i++)
        {
            Engine.Step();
            if (Hud.timerFlash.color.g > green + 0.5f) flashes++;
            green = Hud.timerFlash.color.g;
        }
        Assert.Equal(3, flashes);
    }

    [Fact]
    public void ComboBannerAndEarnedBotsMoveInAndOut()
    {
        World.Fresh();
        World.StartLevel();
        Hud.showCombo(1);
        // After showCombo(3) the x3 sprite slides to x = -100 within 15 steps. It holds there for
        // 60 more steps, then leaves to x = 100.
        Hud.showCombo(3);
        Engine.Step(15);
        Assert.Equal(-100, Hud.combo.transform.localPosition.x, 1);
        Assert.Equal("combo bonus_x3_00007", Hud.combo.spriteName);
        Engine.Step(60);
        Assert.Equal(-100, Hud.combo.transform.localPosition.x, 1);
        Engine.Step(30);
        Assert.Equal(100, Hud.combo.transform.localPosition.x, 1);

        Hud.showEarnedBots("PING", 40);
        // showEarnedBots puts the count in a colour tag ahead of the name. The prize rises to y =
        // 400 and later to 700.
        Assert.Equal("[db2816]x40[-] PING", Hud.purchasedText.text);
        Engine.Step(20);
        Assert.Equal(400, Hud.prize.transform.localPosition.y, 1);
        Engine.Step(100);
        Assert.Equal(700, Hud.prize.transform.localPosition.y, 1);
    }

    [Fact]
    public void PauseMenuPausesRestartsQuitsAndSwitchesSound()
    {
        World.Fresh();
        World.StartLevel();
        GLOBAL.myLoadedAssetBundle = new AssetBundle();
        GameObject hud = Hud.gameObject;
        // pause stops time and shows the black cover and buttons, and resume undoes both.
        hud.SendMessage("pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Hud.black.active && Hud.uiBtns.active);
        hud.SendMessage("resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Hud.black.active || Hud.uiBtns.active);

        // sound and music switch which box is open. SoundOff and MusicOff clear the GLOBAL flags.
        hud.SendMessage("sound");
        Assert.True(Hud.box_sound.active);
        Assert.Equal("Btn_on_tap", Hud.btnSoundOn.normalSprite);
        Hud.SoundOff();
        Assert.False(GLOBAL.isSound);
        hud.SendMessage("music");
        Assert.False(Hud.box_sound.active);
        Hud.MusicOff();
        Assert.False(GLOBAL.isMusic);
        Assert.Equal("Btn_off_tap", Hud.btnMusicOff.GetComponentInChildren<UISprite>().spriteName);

        hud.SendMessage("howtoplay");
        // The how-to-play panel is made under UIManager.root.
        Assert.Equal("Panel_HowToPlay(Clone)", UIManager.panel.name);
        Assert.Equal(UIManager.root, UIManager.panel.transform.parent.gameObject);
        // Even after the application pause, restartYes sets timeScale back to 1 and destroys this
        // HUD, so Hud is a new instance afterwards.
        Engine.PauseApplication();
        Assert.Equal(0, Time.timeScale);
        hud.SendMessage("restart");
        Assert.True(Hud.box_restart.active);
        hud.SendMessage("restartYes");
        Assert.Equal(1, Time.timeScale);
        Assert.False(hud);
        Engine.Step();
        Hud.gameObject.SendMessage("quit");
        // quitYes loads the GUI scene, where the next step opens the chapter selection panel.
        Hud.gameObject.SendMessage("quitYes");
        Assert.Equal("GUI", Application.loadedLevelName);
        Engine.Step();
        Assert.Equal("Panel_ChapterSelection(Clone)", UIManager.panel.name);
    }

    [Fact]
    public void BotCardsShowOneByOneWhilePaused()
    {
        World.Fresh();
        World.StartLevel();
        var names = new Stack();
        names.Push("Defender_Ping");
        names.Push("Attacker_Basic");
        // The Stack pops the last pushed name first, so Attacker_Basic shows first and its
        // PlayerPrefs key is set to 1. Time resumes only after the last play.
        Hud.showBots(names);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("Attacker_Basic(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("Attacker_Basic"));
        Hud.gameObject.SendMessage("play");
        Assert.Null(GameObject.Find("Attacker_Basic(Clone)"));
        Assert.NotNull(GameObject.Find("Defender_Ping(Clone)"));
        Assert.Equal(0, Time.timeScale);
        Hud.gameObject.SendMessage("play");
        Assert.Null(GameObject.Find("Defender_Ping(Clone)"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Hud.playBtn.active);
    }

    [Fact]
    public void SplashFadesItsSprite()
    {
        World.Fresh();
        Scenes.RegisterAll();
        Application.LoadLevel("LOADING");
        UISprite sprite = GameObject.Find("Loading1").GetComponent<UISprite>();
        // The splash sprite is near half alpha after 15 steps, shows Loading2 by step 31 and is
        // opaque 30 steps later.
        Engine.Step(15);
        Assert.InRange(sprite.color.a, 0.4f, 0.6f);
        Engine.Step(16);
        Assert.Equal("Loading2", sprite.spriteName);
        Engine.Step(30);
        Assert.Equal(1f, sprite.color.a, 2);
    }
}
