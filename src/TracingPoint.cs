/*
 * A grey flashing marker that fades out, optionally spinning about its y axis, and is destroyed
 * after one second at most.
 */
using UnityEngine;

public class TracingPoint : MonoBehaviour {
    private int status;
    public float speed;
    public bool angle_bl;

    // Use this for initialization
    void Start () {
        status = 1;
        // Turns speed into an alpha step per frame using the first frame's deltaTime. Alpha starts
        // at 1, so the fade-in state ends on the first Update and the fade-out follows.
        speed = Time.deltaTime * speed;
        renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1);

        Destroy(gameObject, 1);
    }
    
    void Update () {
        if(Time.timeScale == 0)return;
        // Spins 500 degrees a second around y when angle_bl is set.
        if(angle_bl)transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y+Time.deltaTime*500, transform.localEulerAngles.z);
        switch(status)
        {
            case 1://顯
                if (renderer.material.color.a < 1)
                {
                    renderer.material.color = new Color(0.5f, 0.5f, 0.5f, renderer.material.color.a + speed);
                }else{
                    renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1);
                    status = 2;
                }
                break;
            case 2://隱
                if (renderer.material.color.a > 0)
                {
                    renderer.material.color = new Color(0.5f, 0.5f, 0.5f, renderer.material.color.a -speed);
                }else{
                    status = 0;
                    Destroy(gameObject);
                }
                break;
        }
    }
}
