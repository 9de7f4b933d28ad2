/*
 * Starts full levels with World.StartLevel and checks how swipes launch defenders along routes,
 * how attackers spawn, walk, split and die, and how spawners break. Swipe points come from
 * World.Route through At, so each case names a route and a waypoint index. Results are read from
 * GLOBAL statics and from objects found by name.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Tracing, attackers, defenders and spawners in a level as the example builds it.</summary>
public class GameplayTests
{
    /// <summary>
    /// A new array is built on each call, listing the defenders of that type alive at that moment.
    /// </summary>
    static Defender[] Launched(Defender.DefenderTypes type) { return World.All<Defender>().Where(d => d.defenderType == type).ToArray(); }
    static Vector3 At(int route, int waypoint) { return World.Route(route)[waypoint].position; }


    /// <summary>
    /// Waits up to 100 steps for a spawn, then 32 more. By then the attacker has left the spawn
    /// point, which it still holds after 28 steps.
    /// </summary>
    static Attacker FirstAttacker()
    {
        Engine.StepUntil(() => World.All<Attacker>().Length > 0, 100);
        Engine.Step(32);
        return World.All<Attacker>()[0];
    }

    [Fact]
    public void SwipeFromTheCpuLaunchesOnTheTracedRouteUpToItsLastWaypoint()
    {
        World.Fresh();
        World.StartLevel();
        Scenes.Swipe(World.Cpu, At(1, 1), At(1, 2));
        // The swipe reached waypoint 2 of route 1, so the defender gets lineIndex 1 and stops at
        // 2. The launcher key drops until its cooldown ends.
        Defender d = Assert.Single(Launched(Defender.DefenderTypes.DefenderBasic));
        Assert.Equal(1, d.lineIndex);
        Assert.Equal(2, d.stopNumber);
        Assert.False(GLOBAL.btnAirplane1.key);
        Engine.Step();
        Assert.NotEmpty(Launched(Defender.DefenderTypes.DefenderDefault));

        Scenes.Swipe(World.Cpu, At(0, 1), At(0, 2));
        // While the key is down, a second swipe launches nothing and shows CG_BotNotReady.
        Assert.NotNull(GameObject.Find("CG_BotNotReady"));
        Assert.Single(Launched(Defender.DefenderTypes.DefenderBasic));

        Assert.True(Engine.StepUntil(() => GLOBAL.btnAirplane1.key, 100));
        Scenes.Swipe(World.Cpu, At(1, 1), At(1, 2));
        Defender next = Launched(Defender.DefenderTypes.DefenderBasic).Single(x => x != d);
        Assert.Equal(1, next.lineIndex);
        Assert.Equal(2, next.stopNumber);
    }

    [Fact]
    public void SwipeThatMissesTheCpuAndFirstWaypointsLaunchesNothing()
    {
        World.Fresh();
        World.StartLevel();
        // A swipe that starts at (15, 0, 0), away from the CPU, and skips waypoint 1 launches
        // nothing and leaves the key up.
        Scenes.Swipe(new Vector3(15, 0, 0), At(1, 2), At(1, 3));
        Assert.Empty(Launched(Defender.DefenderTypes.DefenderBasic));
        Assert.True(GLOBAL.btnAirplane1.key);
    }

    [Fact]
    public void RouteTiesGoToTheFirstRouteAndHalfTheRouteCountsAsReachingIt()
    {
        World.Fresh();
        World.StartLevel();
        // The swipe touches waypoint 1 of both routes, one waypoint each, and the tie goes to
        // route 0.
        Scenes.Swipe(World.Cpu, At(0, 1), At(1, 1));
        Assert.Equal(0, Assert.Single(Launched(Defender.DefenderTypes.DefenderBasic)).lineIndex);

        // The 50 steps let the launcher recover. A swipe touching only waypoint 3 of route 1 then
        // launches with stopNumber 3.
        Engine.Step(50);
        Scenes.Swipe(World.Cpu, At(1, 3));
        Defender d = Launched(Defender.DefenderTypes.DefenderBasic).Single(x => x.lineIndex == 1);
        Assert.Equal(3, d.stopNumber);
        Assert.NotNull(GameObject.Find("tracing_spawner(Clone)"));
    }

    [Fact]
    public void AttackerWalksToTheCpuAndHitsIt()
    {
        World.Fresh();
        // A hit in an earlier scene with two firewall effects leaves the shared index at 1.
        Engine.Build(() => { GameObject fx = World.Make("CollionEffects"); World.Add<Follow>("collisionEffect0", fx.transform); World.Add<Follow>("collisionEffect1", fx.transform); World.Add<Firewall>("Firewall"); });
        Engine.Step();
        Firewall.GotoNext(World.Make("attacker").transform);
        World.StartLevel();
        Engine.StepUntil(() => World.All<Attacker>().Length > 0, 100);
        Attacker a = World.All<Attacker>()[0];
        Vector3 spawn = a.transform.position;
        // For 28 steps after appearing the attacker holds its spawn point.
        Engine.Step(28);
        Assert.Equal(spawn, a.transform.position);
        Assert.Same(a, FirstAttacker());
        Assert.NotEqual(spawn, a.transform.position);
        Assert.Equal("attacker_basic", a.name);
        Assert.InRange(a.speed, 10, 14);
        Assert.True(Engine.StepUntil(() => !a, 300));
        // Reaching the CPU costs 5 of its 100 health and scores nothing. CG_CPU_HIT appears two
        // steps after explosion3.
        Assert.Equal(95, GLOBAL.cpuHealth);
        Assert.NotNull(GameObject.Find("explosion3(Clone)"));
        Engine.Step(2);
        Assert.NotNull(GameObject.Find("CG_CPU_HIT"));
        Assert.Equal(0, GLOBAL.preScore);

        // Route 1 without its first waypoint ties route 0 at the spawn point, at waypoint index 2
        // instead of 3: each attacker starts from the tied waypoint of the route it draws.
        Lines.lines_script.line[1] = World.Route(1).Skip(1).ToArray();
        // Four attackers are made at the Spawner's position. At least one must take route 1 for
        // the check to cover the shortened route.
        Attacker[] tied = Enumerable.Range(0, 4).Select(i => ((GameObject)Object.Instantiate(Resources.Load("Prefabs/attacker_basic"), GameObject.Find("Spawner").transform.position, Quaternion.identity)).GetComponent<Attacker>()).ToArray();
        Engine.Step(32);
        Assert.Contains(tied, t => t.minLinesIndex == 1);
        // Each attacker is measured against its own line, so Length - 2 holds on the full route 0
        // and on the shortened route 1.
        Assert.All(tied, t => Assert.Equal(t.line.Length - 2, t.index));
    }

    [Fact]
    public void LineJumperJumpsToALowerWaypointOfTheOtherRoute()
    {
        World.Fresh();
        World.StartLevel();
        var jumper = (GameObject)Object.Instantiate(Resources.Load("Prefabs/attacker_line_jumper"), GameObject.Find("Spawner").transform.position, Quaternion.identity);
        Attacker a = jumper.GetComponent<Attacker>();
        // Two steps let the jumper pick a route. Within 150 steps it switches and lands, at a
        // smaller z, on a waypoint of the other route other than wayPoint1.
        Engine.Step(2);
        int route = a.minLinesIndex;
        float z = a.transform.position.z;
        Assert.True(Engine.StepUntil(() => a.minLinesIndex != route, 150));
        Assert.True(a.transform.position.z < z);
        Assert.Contains(World.Route(1 - route), t => t.position == a.transform.position && t.name != "wayPoint1");
    }

    [Fact]
    public void RussianDollSplitsAndShedsItsOuterShell()
    {
        World.Fresh();
        World.StartLevel();
        Engine.StepUntil(() => World.All<Attacker>().Length > 0, 100);
        // The Spawner is paused and r is the route the first attacker did not take, so the swipe
        // on r meets only the doll.
        GameObject.Find("Spawner").SendMessage("Pause");
        int r = 1 - FirstAttacker().minLinesIndex;
        var doll = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/attacker_russian_doll"), At(r, 2), Quaternion.identity)).GetComponent<Attacker>();
        Animation anim = doll.GetComponentInChildren<Animation>();
        Scenes.Swipe(World.Cpu, At(r, 1), At(r, 2));
        Assert.True(Engine.StepUntil(() => anim.IsPlaying("AA"), 100));
        // The first hit plays AA and scores 10, the hit rate GlobalTests checks. The doll then
        // plays Idle_B with its first child renderer hidden.
        Assert.Equal(10, GLOBAL.preScore);
        Assert.NotNull(GameObject.Find("CG_BlendedBlitz_SPLIT"));
        Assert.True(Engine.StepUntil(() => anim.IsPlaying("Idle_B"), 40));
        Assert.False(doll.russianDollChildsRenderer[0].enabled);

        // Sixty steps let the launcher recover before the second hit, which plays BB and brings
        // the score to 20.
        Engine.Step(60);
        Scenes.Swipe(World.Cpu, At(r, 1), At(r, 2));
        Assert.True(Engine.StepUntil(() => anim.IsPlaying("BB"), 100));
        Assert.Equal(20, GLOBAL.preScore);
    }

    [Fact]
    public void DefenderAndAttackerOfEqualHealthDestroyEachOther()
    {
        World.Fresh();
        // Particles off, with prefabs that hold no flame to remove.
        GLOBAL.isParticleOn = false;
        Scenes.RegisterAll();
        ((GameObject)Resources.Load("Prefabs/defender_basic")).transform.Find("Flame_blue").name = "Glow";
        ((GameObject)Resources.Load("Prefabs/attacker_basic")).transform.Find("attacker/Flame").name = "Glow";
        World.StartLevel();
        Attacker a = FirstAttacker();
        // The basic attacker has health 2. It and the defender destroy each other, which leaves
        // the CPU at 100 and scores one kill.
        Assert.Equal(2, a.health);
        int r = a.minLinesIndex;
        Scenes.Swipe(World.Cpu, At(r, 1), At(r, 2), At(r, 3));
        Defender d = Launched(Defender.DefenderTypes.DefenderBasic)[0];
        Assert.True(Engine.StepUntil(() => !a && !d, 200));
        Assert.Equal(100, GLOBAL.cpuHealth);
        Assert.Equal(100, GLOBAL.preScore);
    }

    [Fact]
    public void CircuitBreakerBreaksASpawnerInOneHit()
    {
        World.Fresh();
        PlayerPrefs.SetInt("Bot_Disinfection", 5);
        World.StartLevel();
        // With five Bot_Disinfection in stock, tapping cool_down_s1 makes the swipe send the
        // circuit breaker. That brings spawnerSum to 0 and uses one of the five.
        World.Tap(GameObject.Find("cool_down_s1"));
        Scenes.Swipe(World.Cpu, At(0, 1), At(0, 2), At(0, 3));
        Assert.True(Engine.StepUntil(() => GLOBAL.spawnerSum == 0, 300));
        Assert.Equal(4, PlayerPrefs.GetInt("Bot_Disinfection"));
    }

    [Fact]
    public void SonarsRadarLocksOneAttacker()
    {
        World.Fresh();
        PlayerPrefs.SetInt("sonar", 1);
        World.StartLevel();
        FirstAttacker();
        Object.Instantiate(Resources.Load("Prefabs/attacker_basic"), GameObject.Find("Spawner").transform.position, Quaternion.identity);
        // With one sonar in stock and two attackers out, tapping cool_down_s3 selects
        // defender_sonar. Its radar locks exactly one attacker and is gone within 30 steps.
        World.Tap(GameObject.Find("cool_down_s3"));
        Assert.Equal("defender_sonar", GLOBAL.curSelectLaunchDefender);
        Scenes.Swipe(World.Cpu, At(0, 1));
        Assert.True(Engine.StepUntil(() => World.All<Attacker>().Any(x => x.isLocked), 200));
        Assert.Single(World.All<Attacker>(), x => x.isLocked);
        Assert.True(Engine.StepUntil(() => !GameObject.Find("radar"), 30));
    }

    [Fact]
    public void FiveHitsBreakTheSpawnerAndACounterHackSlowsIt()
    {
        World.Fresh();
        World.StartLevel();
        GameObject spawner = GameObject.Find("Spawner");
        // launchRateMultiple is private, so reflection reads it. DecreaseEnemyRate sets it to 2,
        // and between 290 and 310 steps it returns to 1.
        var multiple = typeof(Spawner).GetField("launchRateMultiple", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        spawner.SendMessage("DecreaseEnemyRate");
        Assert.Equal(2f, multiple.GetValue(spawner.GetComponent<Spawner>()));
        Engine.Step(290);
        Assert.NotNull(GameObject.Find("PB_effect(Clone)"));
        Engine.Step(20);
        Assert.Null(GameObject.Find("PB_effect(Clone)"));
        Assert.Equal(1f, multiple.GetValue(spawner.GetComponent<Spawner>()));

        // Four hits leave the breach bar near one fifth. The fifth hit breaks the spawner, shows
        // redCPU and adds the 1000 spawner score.
        for (int i = 0; i < 4; i++) spawner.SendMessage("Damage", 1);
        Engine.Step(60);
        Assert.True(spawner);
        Assert.InRange(spawner.transform.Find("breach_health").GetComponent<UIFilledSprite>().fillAmount, 0.15f, 0.2f);
        spawner.SendMessage("Damage", 1);
        Engine.Step(10);
        Assert.False(spawner);
        Assert.Equal(0, GLOBAL.spawnerSum);
        Assert.NotNull(GameObject.Find("redCPU"));
        Assert.True(GLOBAL.preScore >= 1000);
    }

    [Fact]
    public void SpawnersHoldAbove200Attackers()
    {
        World.Fresh();
        World.StartLevel();
        // With attackerSum at 250, above 200, 300 steps spawn no attacker.
        GLOBAL.attackerSum = 250;
        Engine.Step(300);
        Assert.Empty(World.All<Attacker>());
    }

    [Fact]
    public void LinesOrderEachRouteAndSkipEmptyFields()
    {
        World.Fresh();
        Transform[] route = null;
        // Only line2 is filled, so line holds one route, sorted by name. Its last waypoint,
        // wayPoint3, is marked as end point, and wayPoint1 has no BoxCollider.
        Engine.Build(() =>
        {
            Lines lines = World.Add<Lines>("wayPoints");
            route = new[] { "wayPoint3", "wayPoint1", "wayPoint2" }.Select(n => World.Add<WayPoint>(n, lines).transform).ToArray();
            lines.line2 = route;
        });
        Transform[] ordered = (Transform[])Assert.Single(Lines.lines_script.line);
        Assert.Equal(new[] { "wayPoint1", "wayPoint2", "wayPoint3" }, ordered.Select(t => t.name));
        Assert.True(route[0].GetComponent<WayPoint>().isend_point);
        Assert.False(route[1].GetComponent<WayPoint>().isend_point);
        Assert.Null(route[1].GetComponent<BoxCollider>());

        // UniqueArrayList keeps first occurrences in order. InitArrWithLength gives two empty
        // strings for a one-element list and length 2.
        Assert.Equal(new ArrayList { "a", "b" }, Utility.UniqueArrayList(new ArrayList { "a", "b", "a" }));
        Assert.Equal(new ArrayList { "", "" }, Utility.InitArrWithLength(new ArrayList { 1 }, 2));
    }
}
