/*
 * Drives whole levels through the shared GLOBAL state and a frame-stepped engine. Each test resets
 * the world, starts a level, advances frames with Engine.Step or Engine.StepUntil, then checks
 * GLOBAL fields, PlayerPrefs and objects found by name. GLOBAL and PlayerPrefs are static, so
 * every test begins with World.Fresh to keep an earlier test's values out. Button reads the shared
 * activation-button list by slot. Launches counts the frames in which the launch counter rose,
 * which the white-hat test uses to show spawning stopping and resuming.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level as the example builds it: Main, GLOBAL's buttons, starting, ending and the debug overlay.</summary>
public class LevelTests
{
    /// <summary>
    /// Slot 0 holds the basic launcher, 1 the blocker and 3 the circuit breaker, as the tap test's
    /// defender names and textures show.
    /// </summary>
    static GameObject Button(int slot) { return (GameObject)GLOBAL.activationButtons[slot]; }

    [Fact]
    public void LevelFadesInCoolsDownThenLaunchesAndLevelOneWaitsForATrace()
    {
        World.Fresh();
        Scenes.RegisterAll();
        GLOBAL.curLevel = 2;
        // Loading level2 by name runs its registered scene, and health starts at 100. The intro is
        // unfinished after 51 frames and finished after 53. The cool-down then reads 1 and falls
        // to zero or below within 92 more frames, and the very next frame launches exactly one
        // unit.
        Application.LoadLevel("level2");
        Assert.Equal(100, GLOBAL.cpuHealth);
        Engine.Step(51);
        Assert.False(GLOBAL.isFinishAni_intro);
        Engine.Step(2);
        Assert.True(GLOBAL.isFinishAni_intro);
        Assert.Equal(1, GLOBAL.coolDownFinishStatus);
        Engine.Step(92);
        Assert.True(GLOBAL.coolDownFinishStatus <= 0);
        Engine.Step();
        Assert.Equal(1, GLOBAL.attackerSum);

        World.Fresh();
        // Level 1 instead shows an instruction animation (status 1) and launches nothing for 200
        // frames. A swipe from the CPU along route 0 clears the status, stores 1 under the same
        // PlayerPrefs key, creates a tracing spawner clone, and launches follow within 150 frames.
        World.StartLevel(1);
        Assert.Equal(1, GLOBAL.level1InstrAniStatus);
        Engine.Step(200);
        Assert.Equal(0, GLOBAL.attackerSum);
        Transform[] route = World.Route(0);
        Scenes.Swipe(World.Cpu, route[1].position, route[2].position, route[3].position);
        Assert.Equal(0, GLOBAL.level1InstrAniStatus);
        Assert.Equal(1, PlayerPrefs.GetInt("level1InstrAniStatus"));
        Assert.NotNull(GameObject.Find("tracing_spawner(Clone)"));
        Assert.True(Engine.StepUntil(() => GLOBAL.attackerSum > 0, 150));
    }

    [Fact]
    public void LaunchButtonReloadsAfterItsCoolDown()
    {
        World.Fresh();
        World.StartLevel();
        // Reloading the first button with cool_down_1 keeps its key false through 44 frames and
        // sets it by frame 46, so the reload takes 45 or 46 frames.
        GLOBAL.ReloadingAirplane("cool_down_1", Button(0).transform);
        Assert.False(GLOBAL.btnAirplane1.key);
        Engine.Step(44);
        Assert.False(GLOBAL.btnAirplane1.key);
        Engine.Step(2);
        Assert.True(GLOBAL.btnAirplane1.key);
    }

    [Fact]
    public void TapSelectsAButtonAndASuperLaunchSpendsItsLastUnit()
    {
        World.Fresh();
        // One stored disinfection unit is enough to launch the circuit breaker once. Slots 4 and 5
        // start hidden.
        PlayerPrefs.SetInt("Bot_Disinfection", 1);
        World.StartLevel();
        Assert.False(Button(4).active);
        Assert.False(Button(5).active);
        // A tap makes its slot the selection and gives it the _0 texture, while the unselected
        // slot 0 keeps its _1 texture.
        World.Tap(Button(1));
        Assert.Equal(1, GLOBAL.curSelectLaunchButtonNumber);
        Assert.Equal("defender_blocker", GLOBAL.curSelectLaunchDefender);
        Assert.Equal("defender_blocker_0", Button(1).renderer.material.mainTexture.name);
        Assert.Equal("defender_basic_1", Button(0).renderer.material.mainTexture.name);

        World.Tap(Button(3));
        Assert.Equal("defender_circuit_breaker", GLOBAL.curSelectLaunchDefender);
        Transform[] route = World.Route(0);
        // Swiping with the circuit breaker selected launches one and spends the stored unit (1 to
        // 0). Its button is then hidden and the selection falls back to slot 0 and the basic
        // defender.
        Scenes.Swipe(World.Cpu, route[1].position, route[2].position);
        Assert.Equal(0, PlayerPrefs.GetInt("Bot_Disinfection"));
        Assert.False(Button(3).active);
        Assert.Equal(0, GLOBAL.curSelectLaunchButtonNumber);
        Assert.Equal("defender_basic", GLOBAL.curSelectLaunchDefender);
        Assert.Single(World.All<Defender>(), d => d.defenderType == Defender.DefenderTypes.DefenderCircuitBreaker);
    }

    [Fact]
    public void CpuLostOpensTheCompletePageOnce()
    {
        World.Fresh();
        World.StartLevel();
        int guiLoads = 0;
        // Re-registering GUI with a counter shows that the page loads once, even 60 frames after
        // the switch.
        Engine.RegisterScene("GUI", () => { guiLoads++; Scenes.Gui(); });
        // Zero health ends the game on the next frame. 15 frames later the lose banner is about
        // half filled, and GUI loads within 30 further frames as a loss with keyComplete set.
        GLOBAL.cpuHealth = 0;
        Engine.Step();
        Assert.True(GLOBAL.isGameRealEnd);
        UIFilledSprite banner = GameObject.Find("lose_text").GetComponent<UIFilledSprite>();
        Engine.Step(15);
        Assert.InRange(banner.fillAmount, 0.4f, 0.6f);
        Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "GUI", 30));
        Engine.Step(60);
        Assert.Equal(1, guiLoads);
        Assert.True(GLOBAL.keyComplete);
        Assert.False(GLOBAL.isWin);
        Assert.Equal("Panel_LevelComplete(Clone)", UIManager.panel.name);
    }

    [Fact]
    public void LastSpawnerGoneWinsWithProgressAndTimeBonus()
    {
        World.Fresh();
        World.StartLevel(3);
        // Damage 10 to the level's spawner ends the game as a win within 60 frames and records
        // progress 3. The score is 1000 plus ten per unit of level_time_total, truncated by the
        // int cast: 42.7 gives 1000 + 427 = 1427.
        GameObject.Find("Spawner").SendMessage("Damage", 10);
        Assert.True(Engine.StepUntil(() => GLOBAL.isGameRealEnd, 60));
        Assert.True(GLOBAL.isWin);
        Assert.Equal(3, PlayerPrefs.GetInt("passed_level"));
        Assert.Equal(3, GLOBAL.passedLevel);
        Assert.Equal(1000 + (int)GLOBAL.level_time_total * 10, GLOBAL.preScore);
        Assert.NotNull(GameObject.Find("redCPU"));
    }

    [Fact]
    public void DebugOverlayButtonsAndPausedOptions()
    {
        World.Fresh();
        World.StartLevel();
        // With debug on, the overlay draws the spawn rate, 8 here. Each of the PE, CA and CC
        // buttons turns off one display flag, and the flags are set back on for the later steps.
        GLOBAL.isDebug = true;
        Engine.Step();
        Assert.Contains(" SpawnRate:8", GUI.drawn);
        foreach (string toggle in new[] { "PE", "CA", "CC" }) { GUI.click = toggle; Engine.Step(); }
        Assert.False(GLOBAL.isParticleOn || GLOBAL.isCoreAniOn || GLOBAL.isCoreCoverOn);
        GLOBAL.isParticleOn = GLOBAL.isCoreAniOn = GLOBAL.isCoreCoverOn = true;

        // While paused, the overlay shows the level label "L1-2" and an Option button. The
        // scrollbar writes enemyRate. Clicking a defender entry stores its unlock in PlayerPrefs
        // and shows its slot.
        GameObject.Find("InGame").SendMessage("pause");
        Engine.Step();
        Assert.Contains("L1-2", GUI.drawn);
        GUI.click = "Option";
        Engine.Step();
        Assert.True(GLOBAL.optionClicked);
        GUI.scrollbar = 5;
        Engine.Step();
        Assert.Equal(5f, GLOBAL.enemyRate);
        GUI.click = "defender_circuit_breaker_1";
        Engine.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("circuit_breaker"));
        Assert.True(Button(3).active);
        Engine.Step();
        Assert.Contains("ON", GUI.drawn);
        // Back is refused while the activation list is one entry short, here after removing index
        // 2. It is accepted once the list is refilled.
        GLOBAL.activationDefenders.RemoveAt(2);
        GUI.click = "Back";
        Engine.Step();
        Assert.True(GLOBAL.optionClicked);
        GLOBAL.activationDefenders.Add("defender_speeder");
        GUI.click = "Back";
        Engine.Step();
        Assert.False(GLOBAL.optionClicked);
        GameObject.Find("InGame").SendMessage("resume");
        Engine.Step();
        Assert.Contains(" SpawnRate:5", GUI.drawn);

        // The Lose button zeroes health, and the game ends in that same step.
        GUI.click = "Lose";
        Engine.Step();
        Assert.True(GLOBAL.isGameRealEnd);
        Assert.Equal(0, GLOBAL.cpuHealth);
    }

    [Fact]
    public void WhiteHatPausesTheSpawnersForFiveSeconds()
    {
        World.Fresh();
        World.StartLevel();
        GLOBAL.curSelectLaunchDefender = "defender_white_hat";
        Transform[] route = World.Route(0);
        Scenes.Swipe(World.Cpu, route[1].position);
        // A white hat launched along route 0 pauses spawning within 200 frames. No launch happens
        // in the next 140 frames, the pause ends within 20 more, and launches resume within 150.
        Assert.True(Engine.StepUntil(() => GLOBAL.attackerPauseStatusNumber == 1, 200));
        Assert.Equal(0, Launches(140));
        Assert.True(Engine.StepUntil(() => GLOBAL.attackerPauseStatusNumber == 0, 20));
        Assert.True(Launches(150) > 0);
    }

    /// <summary>Attackers launched over these frames.</summary>
    static int Launches(int frames)
    {
        // Counts frames rather than units, so a frame in which the counter rises by two still adds
        // only one.
        int launches = 0;
        for (int i = 0; i < frames; i++)
        {
            int before = GLOBAL.attackerSum;
            Engine.Step();
            if (GLOBAL.attackerSum > before) launches++;
        }
        return launches;
    }
}
