/*
 * Turns one or two finger swipes into defender launches along predefined waypoint lines. Update
 * records, per touch slot, the waypoint transforms a swipe passes over once tracking starts. On
 * touch end, CheckButtons handles activation buttons and CheckTracking scores the swipe against
 * every line in lineArr. The best line becomes the defender's route: CheckCoolDownStatus checks
 * and reloads the selected launch button and sets key, then LaunchDefender spawns the defender,
 * with GetStopIndex and CheckContinueLine choosing where it stops. Per-slot arrays are indexed by
 * the touch's position in Input.touches, not by fingerId.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TouchDetect : MonoBehaviour {
    /// <summary>
    /// Set to the running instance in Start.
    /// </summary>
    public static TouchDetect touchDetectSelf;

    private GameObject wayPoints;
    private ArrayList lineArr;
    /// <summary>
    /// Per touch slot, the waypoint transforms hit during the swipe, with repeats until
    /// CheckTracking removes them.
    /// </summary>
    private ArrayList[] tmpArrays;
    private float[] timeBegin;
    private int[] aIndex;
    private int[] tIndex;
    private int[] maxIndex;
    private int[] maxValue;
    private int[] orderIndex;
    /// <summary>
    /// Per touch slot, set once the swipe touches the cpu or a start waypoint; waypoints are
    /// recorded only while it is set.
    /// </summary>
    private bool[] tracking;
    private Hashtable matchScoreArr;
    private bool[] gotStartPoint;
    private GameObject defender;

    private int tmpIndex;
    private ArrayList curWayPoint;

    private Ray ray;
    private RaycastHit hit;

    /// <summary>
    /// Set by CheckCoolDownStatus when the selected launch button is ready; LaunchDefender launches
    /// only while it is true.
    /// </summary>
    private bool key;

    /// <summary>
    /// One entry per touch slot, each holding one score per line.
    /// </summary>
    private List<MatchScore> items = new List<MatchScore> ();

    /// <summary>
    /// A struct, but scores is an array, so a copy taken from items still writes into the shared
    /// score array.
    /// </summary>
    public struct MatchScore
    {
        public int index;
        public int[] scores;
    }

    // Use this for initialization
    void Start () {
        touchDetectSelf = this;
        GLOBAL.pathDebug = false;
        //Path Debug
        if(GLOBAL.pathDebug) curWayPoint = new ArrayList();

        tmpArrays = new ArrayList[2];
        timeBegin = new float[2];
        aIndex = new int[2];
        tIndex  = new int[2];
        maxIndex = new int[2];
        maxValue = new int[2];
        orderIndex = new int[2];
        tracking = new bool[2];
        gotStartPoint = new bool[2];

        wayPoints = GameObject.FindGameObjectWithTag("waypoints");
        // Line data and the two score entries are set up only when Lines.lines_script is already
        // set; the Lines component on the waypoints object then takes its place.
        if (Lines.lines_script)
        {
            Lines.lines_script = wayPoints.GetComponent<Lines>();
            lineArr = Lines.lines_script.line;

            tmpArrays[0] = new ArrayList();
            tmpArrays[1] = new ArrayList();

            MatchScore matchScore1 = new MatchScore();
            matchScore1.index = 0;
            matchScore1.scores = new int[lineArr.Count];
            items.Add(matchScore1);

            MatchScore matchScore2 = new MatchScore();
            matchScore2.index = 1;
            matchScore2.scores = new int[lineArr.Count];
            items.Add(matchScore2);
        }
    }

    // Update is called once per frame
    void Update () {
        // Input is ignored before the game starts, after it ends, and while the cooldown finish
        // status is positive.
        if (!GLOBAL.isGameRealStart) return;
        if (GLOBAL.isGameRealEnd) return;
        if (GLOBAL.coolDownFinishStatus > 0) return;

        // Input is read only at normal time scale, so paused or slowed frames take no input.
        if(Time.timeScale == 1){
            CheckTouchDebug();

            // Only one or two touches feed the two per-slot arrays; three touches are handled by
            // CheckTouchDebug instead.
            if(Input.touchCount >0 && Input.touchCount <3)
            {
                for (int i = 0; i < Input.touchCount; ++i) {
                    if(Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                        {
                            // A press on the cpu or on a waypoint named wayPoint1 starts tracking.
                            // The slot's ordering, best line, scores and path are reset on every
                            // press, whether or not tracking starts.
                            if(hit.collider.gameObject.name == "cpu" || hit.collider.gameObject.name == "wayPoint1")
                            {
                                tracking[i] = true;
                            }
                        }
                        timeBegin[i] = Time.time;
                        orderIndex[i] = 0;
                        maxIndex[i] = 0;
                        maxValue[i] = 0;
                        tmpArrays[i].Clear();
                        for (int j = 0; j < lineArr.Count; j++) {
                            MatchScore item = items[i];
                            item.scores[j] = 0;
                        }
                    }

                    if(Input.GetTouch(i).phase == TouchPhase.Moved)
                    {
                        ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                        {
                            // A swipe that moves onto the cpu or wayPoint2 also starts tracking,
                            // so a swipe may begin off those objects.
                            if(hit.collider.gameObject.name == "cpu" || hit.collider.gameObject.name == "wayPoint2")
                            {
                                tracking[i] = true;
                            }
                          
                             if (hit.collider.tag =="wayPoint" && tracking[i])
                            {
                                if(GLOBAL.pathDebug){
                                    curWayPoint.Add(hit.collider.gameObject);
                                    hit.collider.transform.localScale = Vector3.one * 2;
                                }

                                // Added on every frame the ray stays on the waypoint;
                                // CheckTracking removes the repeats.
                                tmpArrays[i].Add(hit.collider.gameObject.transform);
                            }
                        }
                    }

                    if(Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        // Path debug is forced off in Start; when it is on, hit waypoints are
                        // shown at double scale and restored here.
                        if(GLOBAL.pathDebug){
                            foreach (GameObject go in curWayPoint) {
                                go.transform.localScale = Vector3.one;
                            }
                            curWayPoint.Clear();
                        }
                        
                        // Buttons are checked before the swipe is scored, both on the same touch
                        // end.
                        CheckButtons(i);
                        CheckTracking(i);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks the line from its last waypoint back and stops at the first one the swipe hit that
    /// also passes CheckContinueLine, storing its index and transform in GLOBAL.preInt and
    /// GLOBAL.preTransform. Reaching the line's final waypoint spawns a tracing_spawner there
    /// unless that waypoint is a dead spawner. With no match, the previous GLOBAL.preInt is
    /// returned.
    /// </summary>
    int GetStopIndex(int lineIndex, ArrayList tmpArray)
    {
        Transform[] tfs = (Transform[])Lines.lines_script.line[lineIndex];
        for (int i = tfs.Length-1; i >= 0; i--)
        {
            if (tmpArray.Contains(tfs[i]) && CheckContinueLine(tfs, tmpArray, i))
            {
                if (i == tfs.Length - 1)
                {
                    WayPoint way = tfs[i].GetComponent<WayPoint>();
                    if (!way.isDeadSpawner)
                    {
                        GLOBAL.SaveLevel1InstrAniStatus(1);
                        Instantiate(Resources.Load("Prefabs/tracing_spawner") as GameObject, tfs[i].position, tfs[i].rotation);
                    }
                }
                GLOBAL.preInt = i;
                GLOBAL.preTransform = tfs[i];
                break;
            }
        }
        return GLOBAL.preInt;
    }

    void CheckTouchDebug()
    {
        // Three touches, with the first one just pressed, toggle GLOBAL.isDebug.
        if(Input.touchCount == 3){
            if(Input.GetTouch(0).phase == TouchPhase.Began){
                GLOBAL.isDebug = !GLOBAL.isDebug;
            }
        }
    }

    void CheckCoolDownStatus()
    {

        key = false;
        // Numbers 0 to 6 select btnAirplane1 to 3 and S1 to S4. A ready button is reloaded; for 3,
        // 4 and 6 the super count is also reset from the matching PlayerPrefs value minus one. Any
        // other number, or a button that is not ready, leaves key false and plays the not-ready
        // sound.
        switch(GLOBAL.curSelectLaunchButtonNumber)
        {
            case 0:
                if(GLOBAL.btnAirplane1.key)
                {
                    key = true;
                    GLOBAL.ReloadingAirplane("cool_down_1", GLOBAL.btnAirplane1.gameobject.transform);
                }
                break;
            case 1:
                if(GLOBAL.btnAirplane2.key)
                {
                    key = true;
                    GLOBAL.ReloadingAirplane("cool_down_2", GLOBAL.btnAirplane2.gameobject.transform);
                }
                break;
            case 2:
                if(GLOBAL.btnAirplane3.key)
                {
                    key = true;
                    GLOBAL.ReloadingAirplane("cool_down_3", GLOBAL.btnAirplane3.gameobject.transform);
                }
                break;
            case 3:
                if(GLOBAL.btnAirplaneS1.key)
                {

                    key = true;
                    GLOBAL.ReloadingAirplane("cool_down_s1", GLOBAL.btnAirplaneS1.gameobject.transform);
                    GLOBAL.ResetAirplaneSuperSum("cool_down_s1", PlayerPrefs.GetInt("Bot_Disinfection")-1);
                    Main.mainSelf.CheckIsActiveButtonsSuper("cool_down_s1");
                }
                break;
            case 4:
                if(GLOBAL.btnAirplaneS2.key)
                {

                    key = true;
                    GLOBAL.ReloadingAirplane("cool_down_s2", GLOBAL.btnAirplaneS2.gameobject.transform);
                    GLOBAL.ResetAirplaneSuperSum("cool_down_s2", PlayerPrefs.GetInt("Bot_PortBlocking")-1);
                    Main.mainSelf.CheckIsActiveButtonsSuper("cool_down_s2");
                }
                break;
            case 5:
                if(GLOBAL.btnAirplaneS3.key)
                {
                    key = true;
                    GLOBAL.ReloadingAirplane("cool_down_s3", GLOBAL.btnAirplaneS3.gameobject.transform);
                }
                break;
            case 6:
                if(GLOBAL.btnAirplaneS4.key)
                {


                    key = true;
                    GLOBAL.ReloadingAirplane("cool_down_s4", GLOBAL.btnAirplaneS4.gameobject.transform);
                    GLOBAL.ResetAirplaneSuperSum("cool_down_s4", PlayerPrefs.GetInt("Bot_Ping")-1);
                    Main.mainSelf.CheckIsActiveButtonsSuper("cool_down_s4");
                }
                break;
        }

        if(!key) GLOBAL.PlayFX("CG_BotNotReady", false);
    }

    /// <summary>
    /// Expects CheckCoolDownStatus to have run for this touch, since key gates the launch along
    /// with energy above 10 and positive health.
    /// </summary>
    void LaunchDefender(int i)
    {
        if (GLOBAL.cpuEnergy > 10 && GLOBAL.cpuHealth > 0 && key) {
            Transform[] tfs = (Transform[])lineArr[maxIndex[i]];
            // The defender spawns at the chosen line's first waypoint, flattened to height 0.
            Transform fristWayPoint = tfs[0];
            Vector3 fristWayPointPos = new Vector3(fristWayPoint.position.x, 0, fristWayPoint.position.z);
            defender = Resources.Load("Prefabs/" + GLOBAL.curSelectLaunchDefender) as GameObject;

            GameObject newDefender = Instantiate (defender, fristWayPointPos, Quaternion.identity) as GameObject;
            Defender dScript = newDefender.GetComponent<Defender> ();
            newDefender.name = "defender";

            if (maxValue[i] > 0) {
                // Longer matches move faster: a score of 3 gives 7.5, stored as 7, and scores of
                // 16 and up hit the cap of 40. Energy is changed here only to 0, when it is less
                // than the speed.
                dScript.speed = (int)Mathf.Clamp(maxValue[i]*2.5f, 2, 40);
                if(GLOBAL.cpuEnergy - dScript.speed < 0)
                    GLOBAL.cpuEnergy = 0;
                
            }
            dScript.arrived = true;
            dScript.lineIndex = maxIndex[i];
            // GetStopIndex also sets GLOBAL.preTransform, which the distance below is measured to.
            dScript.stopNumber = GetStopIndex (maxIndex [i], tmpArrays[i]);
            fristWayPointPos = GLOBAL.main_camera.ScreenToWorldPoint(Input.GetTouch(i).position);
            fristWayPointPos = new Vector3(fristWayPointPos.x, 1, fristWayPointPos.z);
            // Distance from where the finger lifted, in world space at height 1, to the stop
            // waypoint.
            GLOBAL.preFloat = Vector3.Distance(fristWayPointPos, GLOBAL.preTransform.position);

            // The finger's distance is used only when it is shorter than the gap to the next
            // waypoint. At the line's last waypoint that gap is 0, so stopDistance is always 1
            // there.
            if(GLOBAL.preFloat < GetNearestLinePartnerDistance(maxIndex[i], dScript.stopNumber))
            {
                dScript.stopDistance = GLOBAL.preFloat;
            }else{
                dScript.stopDistance = 1;
            }
            
            // arrived is held true while the fields are set and is cleared last.
            dScript.arrived = false;

            tmpArrays[i].Clear();
        }
        gotStartPoint[i] = false;
    }

    void CheckTracking(int i)
    {
        gotStartPoint[i] = false;
        if (tracking[i])
        {
            tracking[i] = false;
            // Repeats are dropped so each waypoint counts once per line.
            tmpArrays[i] = Utility.UniqueArrayList(tmpArrays[i]);
            foreach (Transform waypointTransform in tmpArrays[i]) {
                foreach (Transform[] lineTransform in lineArr) {
                    foreach (Transform line in lineTransform) {
                        if (line == waypointTransform) {
                            MatchScore item = items[i];
                            // tIndex is the line being scanned; each line gets one point per
                            // collected waypoint it contains. Example: lines [a,b,c] and [a,d]
                            // with a swipe over a and b score 2 and 1.
                            item.scores[tIndex[i]]++;
                        }
                    }
                    tIndex[i]++;
                }
                tIndex[i] = 0;
                aIndex[i]++;
            }

            // The first line with the highest score wins, since a tie needs a strictly greater
            // value to replace it. When all scores are 0, maxIndex and maxValue both stay 0.
            foreach (int v in items[i].scores) {
                if (v > maxValue[i]) {
                    maxValue[i] = v;
                    maxIndex[i] = orderIndex[i];
                }
                orderIndex[i]++;
            }
            // A swipe that collected no waypoints never launches. While level2InstrAniStatus is
            // positive, or the cpu lacks the energy or health to launch, a launch is skipped before
            // any cooldown is started.
            if (maxIndex[i] < lineArr.Count && tmpArrays[i].Count > 0) {

                if(GLOBAL.level2InstrAniStatus > 0) return ;
                if(GLOBAL.cpuEnergy <= 10 || GLOBAL.cpuHealth <= 0) return ;

                // Order matters: CheckCoolDownStatus sets key, which LaunchDefender reads.
                CheckCoolDownStatus();
                LaunchDefender(i);
            }
        }
    }

    void CheckButtons(int i)
    {
        ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
        if(Physics.Raycast(ray, out hit, Mathf.Infinity)){
            if(hit.collider.tag == "activation_buttons"){
                // Activation buttons get the touched collider's name and its material's main
                // texture.
                Main.mainSelf.TouchActivationButtons(hit.collider.name, hit.collider.renderer.material.mainTexture);
            }
        }
    }

    bool CheckContinueLine(Transform[] trans, ArrayList tmpArray, int index)
    {
        // Starts at 1, so the count is one more than the hits at or before index. Example: index 3
        // (four waypoints) with only that waypoint hit gives 2/4 = 0.5, which passes.
        int lineValue = 1;
        for (int i = index; i >= 0; i--)
        {
            if (tmpArray.Contains(trans[i]))
            {
                lineValue ++;
            }
        }
        // Also leaves the ratio in GLOBAL.preFloat.
        GLOBAL.preFloat = (float)lineValue / (index + 1);
        if (GLOBAL.preFloat >= .5f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the distance from waypoint index to the next one on the line, or 0 for the last
    /// waypoint.
    /// </summary>
    float GetNearestLinePartnerDistance(int lineIndex, int index)
    {
        Transform[] tfs = (Transform[])Lines.lines_script.line[lineIndex];
        if (index < tfs.Length - 1)
        {
            return Vector3.Distance(tfs[index + 1].position, tfs[index].position);
        }
        return 0.0f;
    }
}
