// The start: does the engine's part for one run of the game, from the start scene to the
// level-complete page, printing a line per step.
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        // A fixed seed makes Unity's random draws repeat from run to run, so the printed steps
        // stay the same.
        UnityEngine.Random.seed = 7;
        // Every scene and prefab builder must be registered before the first LoadLevel, which
        // builds the start scene from them.
        Scenes.RegisterAll();

        string folder = GooglePlayDownloader.GetExpansionFilePath();
        // GetMainOBBPath gives null when the folder is missing or holds no main.*.obb, so a zip
        // with one empty expansion.unity3d entry is written for the start scene to find.
        if (GooglePlayDownloader.GetMainOBBPath(folder) == null)
        {
            Directory.CreateDirectory(folder);
            using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, "main.1.game.obb"), ZipArchiveMode.Create))
                zip.CreateEntry("expansion.unity3d");
            Console.WriteLine("1. placed a blank expansion file in " + folder);
        }
        Application.LoadLevel("start");
        Engine.StepUntil(() => Application.loadedLevelName == "LOADING", 10);
        Console.WriteLine("1. start scene: expansion bundle loaded = " + (GLOBAL.myLoadedAssetBundle != null) + ", now in " + Application.loadedLevelName);

        Engine.StepUntil(() => Application.loadedLevelName == "GUI", 400);
        Engine.Step();
        Console.WriteLine("2. splash done after " + Time.time.ToString("F1") + " s: " + Application.loadedLevelName + " shows " + UIManager.panel.name);

        UIManager.panel.SendMessage("ToChapter");
        Engine.Step(30);
        Console.WriteLine("3. " + UIManager.panel.name + ": chapter " + (GLOBAL.curChapter + 1));
        UIManager.panel.SendMessage("ToLevel");
        Engine.Step();
        Console.WriteLine("3. " + UIManager.panel.name + ": clicking level 1");
        // LevelSelection's clickLevel hears this click: in chapter 0 with passedLevel 0, level 0 *
        // 5 + 0 + 1 = 1 is within passedLevel + 1, so level1 loads.
        UIManager.panel.GetComponent<LevelSelection>().levels[0].SendMessage("OnClick");
        Console.WriteLine("4. " + Application.loadedLevelName + " loaded");

        // Main.Awake sets coolDownFinishStatus to 1, and its Update drops it to 0 once the 3 s CPU
        // cool-down after the intro has filled.
        Engine.StepUntil(() => GLOBAL.coolDownFinishStatus <= 0, 300);
        Console.WriteLine("4. intro and CPU cool-down done at " + Time.timeSinceLevelLoad.ToString("F1") + " s");
        Transform[] route = (Transform[])Lines.lines_script.line[1];
        Vector3 cpu = GameObject.Find("cpu").transform.position;
        // Ends when winning or losing has loaded another scene, or after 199 swipes.
        for (int swipe = 1; Application.loadedLevelName == "level1" && swipe < 200; swipe++)
        {
            // After the level ends, swiping stops and only steps run while the loop waits for the
            // scene to change.
            if (!GLOBAL.isGameRealEnd)
            {
                Scenes.Swipe(cpu, route[1].position, route[2].position, route[3].position);
                Console.WriteLine("4. swipe " + swipe + " along route 2: score " + GLOBAL.preScore + ", CPU health " + GLOBAL.cpuHealth + ", spawners left " + GLOBAL.spawnerSum + ", attackers " + GLOBAL.attackerSum);
            }
            Engine.Step(60);
        }
        Console.WriteLine("4. level ended: " + (GLOBAL.isWin ? "won" : "lost") + ", score " + GLOBAL.preScore + ", passed level " + GLOBAL.passedLevel);

        Engine.Step();
        Console.WriteLine("5. " + Application.loadedLevelName + " shows " + (UIManager.panel ? UIManager.panel.name : "nothing"));
        // Exit code 0 only when the run is back in GUI with a panel showing.
        return Application.loadedLevelName == "GUI" && UIManager.panel ? 0 : 1;
    }
}
