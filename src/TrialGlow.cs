/*
 * Moves this object toward a shared target position at 42 units a second, facing it, until it is
 * within 1.5 units. arrived and pos are static, so every instance shares them. SetPos accepts a
 * new target by checking it against the waypoint lines of the Lines component on the waypoints
 * object.
 */
using UnityEngine;
using System.Collections;

public class TrialGlow : MonoBehaviour {

    public static bool arrived;
    public static Vector3 pos;
    private float speed;

    public Lines script;
    public ArrayList Line;
    public Vector3 prePos;

    // Use this for initialization
    void  Start  () {
        speed = 42;

        pos = new Vector3(0, 0, 0);
        arrived = false;

        GameObject wayPoints = GameObject.FindGameObjectWithTag("waypoints");
        script = wayPoints.GetComponent<Lines>();
        Line = script.line;
    }

    void ResetPos()
    {
        pos = new Vector3(0, 0, 0);
    }

    void SetPos(Vector3 newpos)
    {
        // A newpos equal to a line's first waypoint becomes prePos. The target is then taken as
        // soon as prePos equals any waypoint except a line's last, compared with Unity's tolerant
        // Vector3 equality. If none matches, arrived ends false and pos is unchanged.
        for (int i = 0; i < Line.Count; i++)
        {
            Transform[] tfs = (Transform[])script.line[i];
            for (int j = 0; j < tfs.Length; j++)
            {
                if (j == 0)
                {
                    if (newpos == tfs[0].position)
                    {
                        prePos = newpos;
                        print("=======>line:" + i);
                    }
                }
                else {
                    if (prePos == tfs[j - 1].position)
                    {
                        print("keep following!!!!!");
                        arrived = false;
                        pos = newpos;
                        return;
                    }
                    else
                    {
                        arrived = true;
                        continue;
                    }
                }
            }
        }
        arrived = false;
    }

    void  Update  (){
        if (!arrived)
        {
            gameObject.transform.LookAt(pos);
            gameObject.transform.Translate(Vector3.forward * Time.deltaTime * speed);
            if (Vector3.Distance(gameObject.transform.position, pos) < 1.5f)
            {
                arrived = true;
            }
        }
    }
}
