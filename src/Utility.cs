/*
 * Static helpers for ArrayLists and for ordering a line's waypoints by name.
 */
using System.Collections;
using UnityEngine;

public class Utility : MonoBehaviour {
    public static ArrayList UniqueArrayList(ArrayList arrl)
    {
        // Keeps the first occurrence of each item in its original order, using Contains for
        // equality.
        ArrayList uniqueResult = new ArrayList();
        for (int i = 0; i < arrl.Count; i++)
        {
            if (!uniqueResult.Contains(arrl[i]))
                uniqueResult.Add(arrl[i]);
        }
        return uniqueResult;
    }
    public static ArrayList InitArrWithLength(ArrayList a, int total)
    {
        // The passed list is ignored; callers must use the returned list of total empty strings.
        a = new ArrayList();
        for (int i = 0; i < total; i++)
            a.Add(string.Empty);
        return a;
    }

    public static Transform[] OrderLine(Transform[] line)
    {
        // Slot i-1 takes the waypoint named wayPoint i, so names wayPoint2, wayPoint1, wayPoint3
        // give [wayPoint1, wayPoint2, wayPoint3]. The last one becomes GLOBAL.preTransform and is
        // marked as the end point.
        Transform[] final = new Transform[line.Length];
        for (int i = 1; i < line.Length + 1; i++)
        {
            for (int j = 0; j < line.Length; j++)
            {
                if (line[j].name == "wayPoint" + i)
                {
                    final[i - 1] = line[j];
                    break;
                }
            }
        }
        GLOBAL.preTransform = final[final.Length - 1];
        WayPoint way = GLOBAL.preTransform.GetComponent<WayPoint>();
        way.isend_point = true;
        return final;
    }
}
