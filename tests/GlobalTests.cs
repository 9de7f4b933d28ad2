/*
 * Calls GLOBAL's score and sound helpers directly, with no level built.
 */
using UnityEngine;
using Xunit;

/// <summary>GLOBAL's rules that every scene leans on.</summary>
public class GlobalTests
{
    [Fact]
    public void ScoreIsTenAHitAHundredAKillAThousandASpawner()
    {
        World.Fresh();
        // Per unit, a hit gives 10, a killed attacker 100 and a killed Spawner 1000: 3 hits give
        // 30, 2 kills add 200 and one spawner adds 1000.
        GLOBAL.IncreaseScore("attacker_basic", false, 3);
        Assert.Equal(30, GLOBAL.preScore);
        GLOBAL.IncreaseScore("attacker_basic", true, 2);
        Assert.Equal(230, GLOBAL.preScore);
        GLOBAL.IncreaseScore("Spawner", true, 1);
        Assert.Equal(1230, GLOBAL.preScore);
    }

    [Fact]
    public void SoundPlaysForItsClipOnlyWhenOnAndOnceAtATime()
    {
        World.Fresh();
        GLOBAL.isSound = false;
        GLOBAL.PlayFX("CG_Btn_Click");
        Assert.Null(GameObject.Find("CG_Btn_Click"));

        GLOBAL.isSound = true;
        Engine.RegisterResource("Audio/CG_Btn_Click", new AudioClip { name = "CG_Btn_Click", length = 0.5f });
        GLOBAL.PlayFX("CG_Btn_Click");
        GameObject fx = GameObject.Find("CG_Btn_Click");
        Assert.True(fx.audio.isPlaying);
        // While a clip plays, a repeat call adds no object unless false is passed. The 0.5 s
        // clip's objects are gone within 17 steps.
        GLOBAL.PlayFX("CG_Btn_Click");
        Assert.Single(World.All<FX>());
        GLOBAL.PlayFX("CG_Btn_Click", false);
        Assert.Equal(2, World.All<FX>().Length);
        Engine.Step(17);
        Assert.Empty(World.All<FX>());
    }
}
