// Test helpers: a fresh engine world and GLOBAL state, and objects built with the fewest parts.
using System;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives tests a known starting point and simple inputs: Fresh resets the engine and the GLOBAL and
/// UIManager statics that otherwise carry over from the last test, StartLevel loads a level scene
/// and steps it until play begins, Tap sends a touch, and Make and Add build bare objects. Tests
/// run one at a time because they all share these statics.
/// </summary>
static class World
{
    public static void Fresh()
    {
        Engine.Reset();
        // A fixed seed makes random spawns repeat from run to run.
        UnityEngine.Random.seed = 1;
        Screen.width = 480; Screen.height = 800; Screen.orientation = ScreenOrientation.Portrait;
        GLOBAL.isSound = true; GLOBAL.isMusic = true; GLOBAL.isDebug = false; GLOBAL.passedLevel = 0;
        GLOBAL.curLevel = 1; GLOBAL.curChapter = 0; GLOBAL.keyComplete = false; GLOBAL.isWin = false;
        GLOBAL.preScore = 0; GLOBAL.attackerSum = 0; GLOBAL.enemyRate = 8f; GLOBAL.optionClicked = false;
        GLOBAL.isParticleOn = true; GLOBAL.BG_MUSIC = null; GLOBAL.level2InstrAniStatus = 0;
        UIManager.toChapterIndex = 0; UIManager.toChapterSelection = false;
    }

    /// <summary>Loads a level built as the example builds it and runs it to the end of the CPU cool-down.</summary>
    public static void StartLevel(int level = 2)
    {
        Scenes.RegisterAll();
        GLOBAL.curLevel = level;
        Application.LoadLevel("level" + level);
        // Main keeps coolDownFinishStatus at 1 through its 3-second fill, so a test starts with
        // touches counting and the level clock running.
        Engine.StepUntil(() => GLOBAL.coolDownFinishStatus <= 0, 200);
    }

    /// <summary>One finger down and up on a launch button.</summary>
    public static void Tap(GameObject button)
    {
        Vector2 at = Scenes.ScreenPoint(button.transform.position);
        Input.touches.Add(new Touch { position = at, phase = TouchPhase.Began });
        // A step between Began and Ended lets each phase be read in its own frame.
        Engine.Step();
        Input.touches.Add(new Touch { position = at, phase = TouchPhase.Ended });
        Engine.Step();
    }

    public static Transform[] Route(int index) { return (Transform[])Lines.lines_script.line[index]; }
    public static Vector3 Cpu { get { return GameObject.Find("cpu").transform.position; } }

    public static T[] All<T>() where T : UnityEngine.Object { return System.Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(T)), o => (T)o); }

    public static GameObject Make(string name, Component parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // Set after the parent, so this is a world position.
        go.transform.position = position;
        return go;
    }

    public static T Add<T>(string name, Component parent = null, Vector3 position = default) where T : Component
    {
        return Make(name, parent, position).AddComponent<T>();
    }
}
