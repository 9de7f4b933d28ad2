/*
 * Drives one unit that walks a waypoint line toward the cpu, with behaviour chosen by its type.
 * Start sets name, speed and health for each type and schedules timed abilities with Invoke. One
 * second later FindLine snaps the unit onto the nearest waypoint of a line in
 * Lines.lines_script.line, and Update then steps index down to 0 along that line. Black-hole pull,
 * line jumps and the splitter clone's jump animation take over movement while they run. Triggers,
 * the death methods and AttackersHurt report hits through CheckIncreaseScore; health itself is
 * never lowered here except to 0 on death.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Attacker : MonoBehaviour
{
    /// <summary>
    /// Must be set before Start, which reads it to pick the name, speed, health and abilities.
    /// </summary>
    public AttackerTypes attackerType;

    public GameObject collisionEffect;

    /// <summary>
    /// The line being walked; movement goes from a higher waypoint index toward 0.
    /// </summary>
    public Transform[] line;

    public Lines script;
    public int health;
    public Transform transAttacker;

    /// <summary>
    /// Units per second for Translate. The LineSplitter type gets no speed in Start, so it keeps
    /// whatever was assigned before Start.
    /// </summary>
    public int speed;

    public bool keyInvisibies;

    public bool keyIndestructible;

    public bool keyIndestructibleRedStatus;

    /// <summary>
    /// When true, Start schedules no further split, FindLine keeps lineSplitterIndex instead of
    /// snapping, and Update waits for _Jump to end before setting speed 5, enabling the collider
    /// and clearing this flag.
    /// </summary>
    public bool keyLineSplitter;

    public bool keyLineJumperHurtFirst;

    public bool isLocked;

    /// <summary>
    /// Index into script.line of the line chosen by FindLine.
    /// </summary>
    public int minLinesIndex;

    /// <summary>
    /// Waypoint index that a clone resumes from; LineSplitter copies the parent's current index
    /// into it.
    /// </summary>
    public int lineSplitterIndex;

    private Quaternion rotation;

    private bool arrived;

    public int index; //index of individual line array

    private float deltaSpeed;
    private float minDist;
    /// <summary>
    /// Lines tied for the nearest waypoint; FindLine picks one of them at random.
    /// </summary>
    private System.Collections.ArrayList arrayListMinLinesIndex;
    private int minLineIndex;

    private bool keyBlackHole;

    private bool keyLineJumper;
    /// <summary>
    /// Set to 8 - health by RussianDollHurt. Update reads it to wait for the AA, BB or CC split
    /// clip, then switches to the next idle and hides shells.
    /// </summary>
    private int russianDollAniStatus;
    private Transform transBlackHole;
    private Transform blackHoleDelayTrans;
    private Vector3 pointLineJumperTarget;
    private int linesIndex;
    private int lineIndex;

    public Renderer childRenderer;
    public Renderer[] russianDollChildsRenderer;
    private Animation childAnimation;
    /// <summary>
    /// Value passed to GLOBAL.IncreaseScore, chosen from the type, the health and the idle clip
    /// that is playing.
    /// </summary>
    private int healthStatus;

    /// <summary>
    /// Per line in FindLine: "smaller" when that line set a new minimum distance, "equal" when it
    /// matched the minimum.
    /// </summary>
    private string valueStatus = string.Empty;

    #region method

    // Use this for initialization
    void Start()
    {
        // With particles off, the Flame object under the model child is destroyed before anything
        // else runs.
        if (!GLOBAL.isParticleOn)
        {
            GLOBAL.preTransform = transform.Find("attacker");
            if (GLOBAL.preTransform.Find("Flame"))
            {
                GLOBAL.preGameobject = GLOBAL.preTransform.Find("Flame").gameObject;
                Destroy(GLOBAL.preGameobject);
            }
        }
        GLOBAL.attackerSum += 1;

        // Lines.lines_script must already exist, because FindLine and the jump search read its
        // line array.
        script = Lines.lines_script;

        keyInvisibies = false;
        keyIndestructible = false;

        russianDollAniStatus = 0;
        keyIndestructibleRedStatus = false;

        isLocked = false;

        // The first Animation found in the children; every clip check below uses it.
        childAnimation = gameObject.GetComponentInChildren<Animation>();

        healthStatus = 1;

        switch (attackerType)
        {
            case AttackerTypes.AttackerBasic:
                name = "attacker_basic";
                // Random.Range with int arguments excludes the maximum, so this speed is 10-14.
                speed = Random.Range(10, 15);
                health = 2;
                break;
            case AttackerTypes.AttackerSpeeder:
                name = "attacker_speeder";
                speed = Random.Range(30, 40);
                health = 2;
                break;
            case AttackerTypes.AttackerArmored:
                name = "attacker_armored";
                speed = Random.Range(5, 10);
                health = 6;
                break;
            case AttackerTypes.AttackerLineJumper:
                name = "attacker_line_jumper";
                speed = Random.Range(4, 7);
                health = 4;

                keyLineJumperHurtFirst = true;

                // The first jump is tried 2-4 s after spawn; after landing, Update schedules the
                // next one.
                Invoke("LineJumper", Random.Range(2.0f, 4.0f));
                break;
            case AttackerTypes.AttackerLineSplitter:
                name = "attacker_line_splitter";
                health = 2;

                // Clones do not schedule another split of their own.
                if (!keyLineSplitter)
                {
                    Invoke("LineSplitter", Random.Range(3.0f, 5.0f));
                }

                break;
            case AttackerTypes.AttackerInvisibies:
                name = "attacker_invisibies";
                speed = Random.Range(5, 10);
                health = 2;

                keyInvisibies = true;

                break;
            case AttackerTypes.AttackerIndestructible:
                name = "attacker_indestructible";
                speed = Random.Range(10, 15);
                health = 2;
                keyIndestructible = true;
                // The red status toggles again every 1-2 s, each time it runs.
                Invoke("Indestructible", Random.Range(1.0f, 2.0f));
                break;
            case AttackerTypes.AttackerRussianDoll:
                name = "attacker_russian_doll";
                speed = Random.Range(2, 5);
                health = 8;
                break;
        }

        Reset();
        StartCoroutine(Init());

        keyBlackHole = false;

        keyLineJumper = false;

        arrayListMinLinesIndex = new System.Collections.ArrayList();

        // FindLine and FindMinDistOtherLineWayPoint search lines only when an object tagged
        // waypoints exists.
        wayPoints = GameObject.FindGameObjectWithTag("waypoints");

        cpuVector3 = GameObject.Find("cpu").transform.position;
        // y is forced to 1; jump targets must lie more than 15 units from this point.
        cpuVector3 = new Vector3(cpuVector3.x, 1f, cpuVector3.z);


    }

    private GameObject wayPoints;
    public Vector3 cpuVector3;

    /// <summary>
    /// During this one-second wait the unit stays still, because Reset in Start left arrived true.
    /// </summary>
    private IEnumerator Init()
    {
        yield return new WaitForSeconds(1);
        FindLine();
    }

    private void Reset()
    {
        linesIndex = 0;
        lineIndex = 0;
        valueStatus = string.Empty;
        minDist = 1000;
        arrived = true;
    }

    /// <summary>
    /// Scans every waypoint of every line for the one nearest this unit, keeps every line that ties
    /// on the best distance, picks one of those lines at random and places the unit on it.
    /// </summary>
    private void FindLine()
    {
        Reset();

        if (wayPoints)
        {
            foreach (Transform[] transforms in script.line)
            {
                foreach (Transform transform in transforms)
                {
                    float tmpDist = Vector3.Distance(transform.position, this.transform.position);
                    if (tmpDist < minDist)
                    {
                        minDist = tmpDist;
                        minLineIndex = lineIndex;
                        valueStatus = "smaller";
                    }
                    else if (tmpDist == minDist)
                    {
                        valueStatus = "equal";
                    }
                    lineIndex++;
                }

                switch (valueStatus)
                {
                    case "smaller":
                        arrayListMinLinesIndex.Clear();
                        arrayListMinLinesIndex.Add(linesIndex);
                        break;
                    case "equal":
                        arrayListMinLinesIndex.Add(linesIndex);
                        break;
                }
                lineIndex = 0;
                linesIndex++;
                valueStatus = string.Empty;
            }

            arrayListMinLinesIndex.TrimToSize();
            // Random.Range with int arguments never returns Count, so the pick stays inside the
            // list.
            minLinesIndex = (int)arrayListMinLinesIndex[Random.Range(0, arrayListMinLinesIndex.Count)];

            line = (Transform[])script.line[minLinesIndex];
            // A tied line may hold its nearest waypoint at another index than the line that set
            // minLineIndex, so the index is taken from the drawn line.
            minLineIndex = System.Array.FindIndex(line, t => Vector3.Distance(t.position, this.transform.position) == minDist);
            if (!keyLineSplitter)
            {
                // A fresh unit is moved onto the nearest waypoint itself.
                gameObject.transform.position = line[minLineIndex].position;

                //We will start at the second waypoint so that we can stop ourselves after we spawn from the firewall spawner.  This is neccesary because we will spawn right on top of another waypoint.
                index = minLineIndex - 1;
            }
            else
            {
                // A clone stays where it spawned and aims at its parent's target waypoint.
                index = lineSplitterIndex;
            }

            arrayListMinLinesIndex.Clear();
        }

        // Walking starts only after a line has been assigned.
        arrived = false;
    }

    /// <summary>
    /// The order of checks matters. The doll clip check runs even while the global pause number is
    /// set, the black-hole pull ignores that pause, and a line jump replaces normal waypoint
    /// walking.
    /// </summary>
    void Update()
    {
        //每帧都确认时间停止状态
        if (UnityEngine.Time.timeScale == 0)
            return;

        // When a split clip (AA, BB or CC) ends, the next idle plays and the first one, two or
        // three shells are hidden; russianDollChildsRenderer needs at least three entries. Status
        // 0 means nothing is pending.
        switch (russianDollAniStatus)
        {
            case 1:
            case 2:
                if (!childAnimation.IsPlaying("AA"))
                {
                    childAnimation.Play("Idle_B");
                    russianDollChildsRenderer[0].enabled = false;
                    russianDollAniStatus = 0;
                }
                break;
            case 3:
            case 4:
                if (!childAnimation.IsPlaying("BB"))
                {
                    childAnimation.Play("Idle_C");
                    russianDollChildsRenderer[0].enabled = false;
                    russianDollChildsRenderer[1].enabled = false;
                    russianDollAniStatus = 0;
                }
                break;
            case 5:
            case 6:
            case 7:
                if (!childAnimation.IsPlaying("CC"))
                {
                    childAnimation.Play("Idle_D");
                    russianDollChildsRenderer[0].enabled = false;
                    russianDollChildsRenderer[1].enabled = false;
                    russianDollChildsRenderer[2].enabled = false;

                    russianDollAniStatus = 0;
                }
                break;
        }
        if (keyBlackHole)
        {
            // Pulls the unit toward the hole at 3 units/s, spins the model 10 degrees per frame
            // and shrinks x and z by 1.5 per second, keeping the last positive scale. Within 1
            // unit of the hole, DeadNoExplosion ends it.
            if (Vector3.Distance(this.transform.position, transBlackHole.position) > 1)
            {
                this.transform.LookAt(transBlackHole.position);

                transform.Translate(Vector3.forward * Time.deltaTime * 3.0f);
                transAttacker.Rotate(Vector3.up * 10.0f);
                float tmpScale = transAttacker.localScale.x - Time.deltaTime * 1.5f;

                if (tmpScale > 0)
                {
                    transAttacker.localScale = new Vector3(tmpScale, 1, tmpScale);
                }
            }
            else
            {
                DeadNoExplosion();
            }

            return;
        }

        if (GLOBAL.attackerPauseStatusNumber != 0) { return; }


        if (keyLineJumper)
        {
            // The jump moves at 40 units/s and ends once the remaining distance fits in one
            // frame's step.
            if (Vector3.Distance(this.gameObject.transform.position, pointLineJumperTarget) > Time.deltaTime * 40.0f)
            {
                this.transform.LookAt(pointLineJumperTarget);
                this.gameObject.transform.Translate(Vector3.forward * Time.deltaTime * 40.0f);
            }
            else
            {
                // Landing schedules the next jump in 2-4 s and reattaches the unit through
                // FindLine to the line nearest the landing point.
                Invoke("LineJumper", Random.Range(2.0f, 4.0f));

                FindLine();
                arrived = false;
                keyLineJumper = false;
            }

            return;
        }

        if (!arrived)
        {
            // A clone stays on its _Jump clip before it moves normally.
            if (keyLineSplitter)
            {
                if (!childAnimation.IsPlaying("_Jump"))
                {
                    speed = 5;
                    collider.enabled = true;
                    childAnimation.Play("Idle");
                    keyLineSplitter = false;
                }
            }

            // LookAt keeps forward aimed at line[index]. If this frame's step would reach the
            // waypoint, the unit snaps onto it instead; for example, speed 12 at 0.02 s is a step
            // of 0.24 units.
            deltaSpeed = Time.deltaTime * speed;
            this.gameObject.transform.LookAt(line[index]);

            if (Vector3.Distance(this.gameObject.transform.position, line[index].transform.position) < deltaSpeed)
            {
                transform.position = line[index].transform.position;
                // A LineSplitter unit moves at 5 from the first waypoint it reaches, whatever
                // speed it was given.
                if ((speed != 5) && attackerType == AttackerTypes.AttackerLineSplitter)
                {
                    speed = 5;
                }

                // Waypoint 0 is the last on the line; reaching it sets arrived and stops the walk.
                if (index > 0)
                {
                    --index;


                }
                else
                {
                    arrived = true;
                }

            }
            else
            {
                this.gameObject.transform.Translate(Vector3.forward * deltaSpeed);
            }

        }

    }

    /// <summary>
    /// Reacts by the other object's name. black_hole captures the unit after 0.1 s. cpu plays
    /// explosion3, calls Firewall.GotoNext and destroys the unit without scoring. block plays
    /// explosion3, scores and destroys the unit.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        switch (other.gameObject.name)
        {
            case "black_hole":
                blackHoleDelayTrans = other.transform;
                Invoke("DelayBlackHoleControl", 0.1f);
                break;
            case "cpu":
                GLOBAL.CreateFlame(transform, "explosion3");
                Firewall.GotoNext(this.gameObject.transform);
                Destroy(this.gameObject);
                break;
            case "block":
                rotation = Quaternion.identity;
                rotation.eulerAngles = new Vector3(0, 0, 0);
                GLOBAL.CreateFlame(transform, "explosion3");
                CheckIncreaseScore();
                Destroy(this.gameObject);
                break;
        }
    }

    /// <summary>
    /// Parents the unit to the hole at local y 0 and disables the collider so no more triggers
    /// fire. keyBlackHole then hands movement to the pull branch of Update.
    /// </summary>
    private void DelayBlackHoleControl()
    {
        transform.parent = blackHoleDelayTrans;
        transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
        transBlackHole = blackHoleDelayTrans;
        collider.enabled = false;
        keyBlackHole = true;
    }

    /// <summary>
    /// Disables the collider and cancels pending Invokes so no jump, split or blink fires on a
    /// dying object. health 0 then makes CheckIncreaseScore report a kill.
    /// </summary>
    private void Dead()
    {
        collider.enabled = false;
        CancelInvoke();
        GLOBAL.CreateFlame(transform, "explosion2");

        // CheckIncreaseScore has no case for health 0, so the stage set here (Idle 4 down to
        // Idle_D 1) is the status that gets scored.
        if (attackerType == AttackerTypes.AttackerRussianDoll)
        {
            if (childAnimation.IsPlaying("Idle"))
            {
                healthStatus = 4;
            }
            else if (childAnimation.IsPlaying("Idle_B"))
            {
                healthStatus = 3;
            }
            else if (childAnimation.IsPlaying("Idle_C"))
            {
                healthStatus = 2;
            }
            else if (childAnimation.IsPlaying("Idle_D"))
            {
                healthStatus = 1;
            }
        }

        health = 0;
        CheckIncreaseScore();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Same steps as Dead without the explosion2 flame; the black-hole pull ends units this way.
    /// </summary>
    public void DeadNoExplosion()
    {
        collider.enabled = false;
        CancelInvoke();
        if (attackerType == AttackerTypes.AttackerRussianDoll)
        {
            if (childAnimation.IsPlaying("Idle"))
            {
                healthStatus = 4;
            }
            else if (childAnimation.IsPlaying("Idle_B"))
            {
                healthStatus = 3;
            }
            else if (childAnimation.IsPlaying("Idle_C"))
            {
                healthStatus = 2;
            }
            else if (childAnimation.IsPlaying("Idle_D"))
            {
                healthStatus = 1;
            }
        }

        health = 0;
        CheckIncreaseScore();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Stops collisions, timed abilities and this component's Update without destroying the object.
    /// </summary>
    private void FunCancelInvoke()
    {
        collider.enabled = false;
        CancelInvoke();
        this.enabled = false;
    }

    /// <summary>
    /// Starts a jump only when a target was found; the search has already stored
    /// pointLineJumperTarget, and keyLineJumper hands movement to the jump branch.
    /// </summary>
    private void LineJumper()
    {
        if (FindMinDistOtherLineWayPoint())
        {
            GLOBAL.PlayFX("CG_SQL_LineJump", false);
            childAnimation.Play("Jump_B");
            childAnimation.CrossFadeQueued("Idle");
            keyLineJumper = true;
            arrived = true;
        }
    }

    /// <summary>
    /// Spawns a clone here that inherits the current waypoint index, then holds this unit still for
    /// 1 s until DelayLineSplitter clears arrived.
    /// </summary>
    private void LineSplitter()
    {
        GameObject tmpLineSplitter = (GameObject)Instantiate(Resources.Load("Prefabs/attacker_line_splitter_cloner") as GameObject, transform.position, Quaternion.identity);
        Attacker attacker = tmpLineSplitter.GetComponent("Attacker") as Attacker;
        attacker.speed = Random.Range(25, 40);
        attacker.speed = 10;
        attacker.lineSplitterIndex = index;

        arrived = true;

        Invoke("DelayLineSplitter", 1.0f);
    }

    /// <summary>
    /// Each helper returns at once unless the type matches, so this can be called for any type.
    /// </summary>
    public void AttackersHurt()
    {
        RussianDollHurt();
        LineJumperHurt();
    }

    /// <summary>
    /// Health bands pick the split: 6-7 plays AA from Idle, 4-5 plays BB from Idle or Idle_B, and
    /// 1-3 plays CC from any earlier idle. Each split scores before its clip starts.
    /// </summary>
    private void RussianDollHurt()
    {
        if (attackerType != AttackerTypes.AttackerRussianDoll) { return; }

        switch (health)
        {
            case 6:
            case 7:
                if (childAnimation.IsPlaying("Idle"))
                {
                    CheckIncreaseScore();
                    childAnimation.Play("AA");
                    GLOBAL.PlayFX("CG_BlendedBlitz_SPLIT", false);
                    healthStatus = 1;
                }
                break;
            case 4:
            case 5:
                if (childAnimation.IsPlaying("Idle") || childAnimation.IsPlaying("Idle_B"))
                {
                    CheckIncreaseScore();
                    childAnimation.Play("BB");
                    GLOBAL.PlayFX("CG_BlendedBlitz_SPLIT", false);
                }

                break;
            case 1:
            case 2:
            case 3:
                if (childAnimation.IsPlaying("Idle") || childAnimation.IsPlaying("Idle_B") || childAnimation.IsPlaying("Idle_C"))
                {
                    CheckIncreaseScore();
                    childAnimation.Play("CC");
                    GLOBAL.PlayFX("CG_BlendedBlitz_SPLIT", false);
                }

                break;
        }
        // Example: health 5 gives status 3, which Update maps to waiting on BB; health 8 gives 0,
        // so nothing is awaited.
        russianDollAniStatus = 8 - health;

    }

    /// <summary>
    /// Scores before clearing keyLineJumperHurtFirst, so the first hit is reported with the
    /// first-hit status.
    /// </summary>
    private void LineJumperHurt()
    {
        if (attackerType != AttackerTypes.AttackerLineJumper) { return; }
        CheckIncreaseScore();
        keyLineJumperHurtFirst = false;
    }


    private void DelayLineSplitter()
    {
        arrived = false;
    }

    /// <summary>
    /// Toggles the red status and freezes or resumes the model's animation to match, then
    /// reschedules itself until CancelInvoke.
    /// </summary>
    private void Indestructible()
    {
        keyIndestructibleRedStatus = !keyIndestructibleRedStatus;

        if (keyIndestructibleRedStatus)
        {

            childAnimation.Stop();
        }
        else
        {
            childAnimation.Play();
        }

        Invoke("Indestructible", Random.Range(1.0f, 2.0f));
    }


    /// <summary>
    /// Finds the nearest waypoint on any line other than the one holding line[index]. It must be
    /// under 30 units away, lower in z than this unit, not named wayPoint1, and more than 15 units
    /// from cpuVector3. Reset first sets minDist to 1000 and arrived to true.
    /// </summary>
    private bool FindMinDistOtherLineWayPoint()
    {
        Reset();

        bool result = false;
        bool isOtherLine;
        System.Collections.ArrayList lineList = new System.Collections.ArrayList();

        if (wayPoints)
        {
            foreach (Transform[] transforms in script.line)
            {
                lineList.Clear();
                lineList.AddRange(transforms);
                isOtherLine = true;
                // The current target waypoint identifies the line being walked, and that line is
                // excluded.
                if (lineList.Contains(line[index]))
                {
                    isOtherLine = false;
                }
                if (isOtherLine)
                {
                    foreach (Transform i in transforms)
                    {
                        float tmpDist = Vector3.Distance(i.position, this.transform.position);

                        if (tmpDist < minDist && tmpDist < 30)
                        {
                            if (i.position.z < this.transform.position.z && i.name != "wayPoint1" &&
                                Vector3.Distance(i.position, cpuVector3) > 15)
                            {
                                result = true;
                                pointLineJumperTarget = i.position;
                                minDist = tmpDist;
                                minLineIndex = lineIndex;

                            }
                        }
                        lineIndex++;
                    }
                }
            }
        }

        lineList.Clear();
        // On failure arrived returns to false so walking resumes; on success it stays true so
        // walking halts during the jump.
        arrived = result;
        return result;
    }

    /// <summary>
    /// Picks healthStatus by type, then reports to GLOBAL.IncreaseScore with a kill flag when
    /// health is 0 or less; a kill also calls Main.mainSelf.UpdateComboi. Doll example: health 4
    /// with Idle playing gives 2, with Idle_B playing gives 1. Other types not handled below always
    /// give 1.
    /// </summary>
    private void CheckIncreaseScore()
    {
        if (attackerType == AttackerTypes.AttackerRussianDoll)
        {
            switch (health)
            {
                case 6:
                case 7:
                    if (childAnimation.IsPlaying("Idle"))
                    {
                        healthStatus = 1;
                    }
                    break;
                case 4:
                case 5:
                    if (childAnimation.IsPlaying("Idle"))
                    {
                        healthStatus = 2;
                    }
                    else if (childAnimation.IsPlaying("Idle_B"))
                    {
                        healthStatus = 1;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    if (childAnimation.IsPlaying("Idle"))
                    {
                        healthStatus = 3;
                    }
                    else if (childAnimation.IsPlaying("Idle_B"))
                    {
                        healthStatus = 2;
                    }
                    else if (childAnimation.IsPlaying("Idle_C"))
                    {
                        healthStatus = 1;
                    }
                    break;
            }
        }
        else if (attackerType == AttackerTypes.AttackerLineJumper)
        {
            // First hit: 1, or 3 if health is already 0 or less. Later hits return without
            // reporting unless health is 0 or less, which gives 2.
            if (keyLineJumperHurtFirst)
            {
                if (health > 0)
                {
                    healthStatus = 1;
                }
                else
                {
                    healthStatus = 3;
                }
            }
            else
            {
                if (health <= 0)
                {
                    healthStatus = 2;
                }
                else
                {
                    healthStatus = 0;
                    return;
                }
            }
        }
        else
        {
            healthStatus = 1;
        }

        if (health > 0)
        {
            GLOBAL.IncreaseScore(name, false, healthStatus);
        }
        else
        {
            GLOBAL.IncreaseScore(name, true, healthStatus);
            Main.mainSelf.UpdateComboi();
        }
    }
    #endregion

    /// <summary>
    /// Pairs with the +1 in Start, so the global count falls when the unit is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        GLOBAL.attackerSum -= 1;
    }

    /// <summary>
    /// The first, default member has no case in Start, so such a unit keeps the speed and health it
    /// already had.
    /// </summary>
    public enum AttackerTypes
    {
        AttackerDefault,
        AttackerBasic,
        AttackerSpeeder,
        AttackerArmored,
        AttackerLineJumper,
        AttackerLineSplitter,
        AttackerInvisibies,
        AttackerRussianDoll,
        AttackerIndestructible
    }
}
