using UnityEngine;
using Xunit;

public class ShellTests
{
    static void RegisterLoading()
    {
        Engine.RegisterScene("GUI", () => { });
        Engine.RegisterScene("LOADING", () => World.Add<loading>("loading").sprite = World.Add<UISprite>("Loading1"));
    }

    [Fact]
    public void SplashReadsProgressAndOpensGuiAfterSixSeconds()
    {
        World.Fresh();
        RegisterLoading();
        GLOBAL.passedLevel = 3;
        Application.LoadLevel("LOADING");
        Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "GUI", 400));
        Assert.Equal(0, GLOBAL.passedLevel);
        Assert.InRange(Time.time, 5.9f, 6.2f);

        PlayerPrefs.SetInt("passed_level", 7);
        Application.LoadLevel("LOADING");
        Engine.Step();
        Assert.Equal(7, GLOBAL.passedLevel);
    }
}
