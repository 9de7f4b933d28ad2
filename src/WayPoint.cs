/*
 * Gives each waypoint except wayPoint1 a 30-unit-tall box collider for touch raycasts, wider when
 * already marked as an end point, and draws editor gizmo cubes.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {
    public bool isend_point;
    public bool isDeadSpawner;
    private BoxCollider bc;

    void Awake()
    {
        isDeadSpawner = false;
        if (name != "wayPoint1")
        {
            gameObject.AddComponent<BoxCollider>();
            bc = gameObject.GetComponent<BoxCollider>();
            bc.size = new Vector3(6, 30, 6);

        }
        if (isend_point)
        {
            bc.size = new Vector3(8, 30, 8);
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1f, 1f, 0f, 0.5f);
        Gizmos.DrawCube(transform.position, new Vector3(3f, 3f, 3f));
    }

    void OnDrawGizmos()
    {
        // Always draws a red 2-unit cube, plus a yellow 3-unit cube when selected.
        Gizmos.color = new Color(1f, 0, 0f, 0.5f);
        Gizmos.DrawCube(transform.position, new Vector3(2f, 2f, 2f));
    }
}
