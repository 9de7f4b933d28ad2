/*
 * Builds one effect, mesh or inventory component at a time, from bare objects or registered
 * prefabs, then advances the Engine clock by counted steps and checks what the component changed.
 * Every test begins with World.Fresh. It then sets the GLOBAL statics its component reads, such as
 * cpuHealth, isDebug, isCoreAniOn or myLoadedAssetBundle. Prefabs and scenes are registered before
 * the matching Resources.Load or Application.LoadLevel call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Effects, mesh combining and the inventory examples, each on the fewest objects.</summary>
public class EffectTests
{
    [Fact]
    public void ExplosionEndsAfterItsTimerOrAtOnceWhenTheCpuIsLost()
    {
        World.Fresh();
        // The explosion keeps to its timer only while cpuHealth is positive. With cpuHealth at 0,
        // the second explosion is gone after a single step.
        GLOBAL.cpuHealth = 100;
        Explosion e = World.Add<Explosion>("explosion");
        e.timer = 1;
        // A timer of 1 outlives 29 steps but not 31, so the test expects about thirty steps per
        // second of game time.
        Engine.Step(29);
        // A destroyed object converts to false in Unity, and these asserts rely on that.
        Assert.True(e);
        Engine.Step(2);
        Assert.False(e);
        e = World.Add<Explosion>("explosion");
        e.timer = 1;
        GLOBAL.cpuHealth = 0;
        Engine.Step();
        Assert.False(e);
    }

    [Fact]
    public void TracingSpawnerShowsThenFadesOutAfterDead()
    {
        World.Fresh();
        Scenes.RegisterAll();
        var spawner = (GameObject)Object.Instantiate(Resources.Load("Prefabs/tracing_spawner"));
        TracingSpawner t = spawner.GetComponent<TracingSpawner>();
        Engine.Step();
        Assert.Equal(1f, t.childRenderers[0].material.color.a);
        Assert.NotNull(GameObject.Find("CG_Full_Path"));
        t.Dead();
        // After Dead the fade takes about ten steps: alpha is near half at step 5 and the whole
        // spawner is destroyed by step 12.
        Engine.Step(5);
        Assert.InRange(t.childRenderers[0].material.color.a, 0.45f, 0.55f);
        Engine.Step(7);
        Assert.False(spawner);
    }

    [Fact]
    public void CoreFramesComeFromTheBundleAndLoop()
    {
        World.Fresh();
        GLOBAL.myLoadedAssetBundle = new AssetBundle();
        GLOBAL.isGameRealStart = true;
        FramerateAnimation f = World.Add<FramerateAnimation>("core");
        f.gameObject.AddComponent<MeshRenderer>();
        f.texture_global_name = "core_";
        f.max_frame = 25;
        var frames = new List<string>();
        // Frame k shows core_ plus k in two digits up to max_frame 25. The loop then restarts at
        // core_01, not core_00.
        for (int i = 0; i < 28; i++) { Engine.Step(); frames.Add(f.renderer.material.mainTexture.name); }
        Assert.Equal(new[] { "core_00", "core_01", "core_09", "core_10", "core_25", "core_01", "core_02" },
            new[] { frames[0], frames[1], frames[9], frames[10], frames[25], frames[26], frames[27] });
        // With isCoreAniOn off the texture stays on core_02. The flag is a shared static, so the
        // test turns it back on at the end.
        GLOBAL.isCoreAniOn = false;
        Engine.Step();
        Assert.Equal("core_02", f.renderer.material.mainTexture.name);
        GLOBAL.isCoreAniOn = true;
    }

    [Fact]
    public void SmallEffectsSpawnMoveSpinLightAndCount()
    {
        World.Fresh();
        Scenes.RegisterAll();
        World.Make("PB_effect_point", null, new Vector3(3, 0, 4));
        World.Add<AnimationFunction>("instructions").InstrAniLevel1();
        Assert.Equal(new Vector3(3, 0, 4), GameObject.Find("tracing_spawner(Clone)").transform.position);

        // TrialGlow needs an object tagged waypoints, here at the origin. From x = 30 the glow is
        // about halfway after 10 steps, and it ends within 1.5 units once arrived is set.
        World.Add<Lines>("wayPoints").gameObject.tag = "waypoints";
        TrialGlow glow = World.Add<TrialGlow>("glow", null, new Vector3(30, 0, 0));
        Engine.Step(10);
        Assert.InRange(glow.transform.position.x, 15, 17);
        Assert.True(Engine.StepUntil(() => TrialGlow.arrived, 30));
        Assert.InRange(glow.transform.position.magnitude, 0.01f, 1.5f);
        // TrialGlow.arrived is static and was last seen true. Even so, after loading level2 a new
        // glow must still cover half the distance in 10 steps.
        Engine.RegisterScene("level2", () => World.Add<Lines>("wayPoints").gameObject.tag = "waypoints");
        Application.LoadLevel("level2");
        glow = World.Add<TrialGlow>("glow", null, new Vector3(30, 0, 0));
        Engine.Step(10);
        Assert.InRange(glow.transform.position.x, 15, 17);

        TracingPoint point = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/tracing_point"))).GetComponent<TracingPoint>();
        // With speed 3 and angle_bl set, the point fades partway and turns about y within 5 steps,
        // then removes itself within 15 more.
        point.speed = 3;
        point.angle_bl = true;
        Engine.Step(5);
        Assert.InRange(point.renderer.material.color.a, 0.5f, 0.9f);
        Assert.NotEqual(0, point.transform.localEulerAngles.y);
        Assert.True(Engine.StepUntil(() => !point, 15));

        FlickerShadow shadow = World.Add<FlickerShadow>("shadow");
        StatusPoint status = World.Add<StatusPoint>("status");
        // With point 2, the sprites at index 0 and 1 show point2 and the rest show point1. Two
        // steps also turn the shadow to 60 degrees about y.
        status.point = 2;
        status.points = Enumerable.Range(0, 4).Select(i => World.Add<UISprite>("p" + i, status)).ToArray();
        Engine.Step(2);
        Assert.Equal(60, shadow.transform.localEulerAngles.y, 1);
        Assert.Equal(new[] { "point2", "point2", "point1", "point1" }, status.points.Select(p => p.spriteName));

        World.Add<FPSDisplay>("fps");
        // Without isDebug, 40 steps draw no all-digit label. With it on, one label shows the frame
        // rate, 30 to 32 on this stepped clock.
        Engine.Step(40);
        Assert.DoesNotContain(GUI.drawn, d => d.All(char.IsDigit));
        GLOBAL.isDebug = true;
        Engine.Step();
        Assert.InRange(int.Parse(GUI.drawn.Single(d => d.All(char.IsDigit))), 30, 32);
    }

    [Fact]
    public void BotCoreLoadsTheShellCoreInGuiAndTheGameCoreElsewhere()
    {
        World.Fresh();
        Engine.RegisterPrefab("GUI/Prefabs/CoreInShell/Core_blue", () => World.Make("Core_blue"));
        Engine.RegisterPrefab("GUI/Prefabs/CoreInGame/Core_blue", () => World.Add<UISprite>("Core_blue").gameObject);
        // Both scenes build the same blue BotCore, so only the loaded scene name picks the prefab.
        // GUI gets the CoreInShell one without a UISprite, and any other scene gets the CoreInGame
        // one.
        foreach (string scene in new[] { "GUI", "level3" })
            Engine.RegisterScene(scene, () => World.Add<BotCore>("core", null, new Vector3(5, 0, 0)).core = "blue");
        Application.LoadLevel("GUI");
        Engine.Step();
        Transform core = GameObject.Find("core").transform.Find("Core_blue(Clone)");
        Assert.Null(core.GetComponent<UISprite>());
        Assert.Equal(new Vector3(5, 0, 0), core.position);
        Application.LoadLevel("level3");
        Engine.Step();
        Assert.NotNull(GameObject.Find("core").transform.Find("Core_blue(Clone)").GetComponent<UISprite>());
    }

    /// <summary>
    /// Makes a child holding one triangle (0,0,0), (1,0,0), (0,1,0) at a local position, with a
    /// shared material to group by.
    /// </summary>
    static MeshRenderer Piece(string name, Component parent, Vector3 at, Material material)
    {
        GameObject go = World.Make(name, parent);
        go.transform.localPosition = at;
        go.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.up }, triangles = new[] { 0, 1, 2 } };
        MeshRenderer r = go.AddComponent<MeshRenderer>();
        r.sharedMaterial = material;
        return r;
    }

    [Fact]
    public void ChildrenMeshesCombineByMaterial()
    {
        World.Fresh();
        var stone = new Material { name = "stone" };
        GameObject parent = World.Make("walls", null, new Vector3(10, 0, 0));
        MeshRenderer a = Piece("a", parent.transform, new Vector3(1, 0, 0), stone), b = Piece("b", parent.transform, new Vector3(0, 0, 2), stone);
        parent.AddComponent<CombineChildren>();
        Engine.Step();
        Mesh combined = parent.GetComponent<MeshFilter>().mesh;
        // Vertices are in the parent's local space. Piece a is shifted by (1,0,0) and b by
        // (0,0,2), and the parent's own (10,0,0) is absent. Piece b's indices follow a's, as 3 to
        // 5.
        Assert.Equal(new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 0, 2), new Vector3(1, 0, 2), new Vector3(0, 1, 2) }, combined.vertices);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, combined.triangles);
        Assert.False(a.enabled || b.enabled);
        Assert.True(parent.renderer.enabled);
        Assert.Same(stone, parent.renderer.sharedMaterial);

        parent = World.Make("mixed");
        Piece("a", parent.transform, Vector3.zero, stone);
        Piece("b", parent.transform, Vector3.zero, new Material { name = "glass" });
        parent.AddComponent<CombineChildren>();
        Engine.Step();
        // With two materials the parent gets no MeshFilter. Instead, one child named Combined mesh
        // per material holds that material's single triangle.
        Assert.Null(parent.GetComponent<MeshFilter>());
        Transform[] made = parent.transform.Cast<Transform>().Where(t => t.name == "Combined mesh").ToArray();
        Assert.Equal(2, made.Length);
        Assert.All(made, t => Assert.Equal(3, t.GetComponent<MeshFilter>().mesh.vertices.Length));
    }

    [Fact]
    public void InventoryExamplesEquipListedAndRandomItems()
    {
        World.Fresh();
        InvDatabase db = World.Add<InvDatabase>("database");
        db.items.Add(new InvBaseItem { id = 1, slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 3 });
        db.items.Add(new InvBaseItem { id = 2, slot = InvBaseItem.Slot.Shield });
        EquipItems equip = World.Add<EquipItems>("hero");
        // Item 1 has min and max level 3, so its level is fixed. Id 99 is not in the database and
        // only logs a warning, while items 1 and 2 are equipped by slot.
        equip.itemIDs = new[] { 1, 2, 99 };
        GameObject hero = equip.gameObject;
        Engine.Step();
        InvEquipment equipment = hero.GetComponent<InvEquipment>();
        Assert.Equal(new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield }, equipment.equipped.Keys);
        Assert.Equal(3, equipment.equipped[InvBaseItem.Slot.Weapon].itemLevel);
        Assert.Contains("Warning: Can't resolve the item ID of 99", Debug.messages);
        Assert.Null(hero.GetComponent<EquipItems>());

        EquipRandomItem random = World.Add<EquipRandomItem>("button");
        random.equipment = World.Add<InvEquipment>("other");
        // OnClick equips one item picked from the database. With the database empty it equips
        // nothing.
        random.gameObject.SendMessage("OnClick");
        Assert.Single(random.equipment.equipped);
        db.items.Clear();
        random.equipment.equipped.Clear();
        random.gameObject.SendMessage("OnClick");
        Assert.Empty(random.equipment.equipped);
    }
}
