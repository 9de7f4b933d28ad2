// Stand-in for iTween (the tweening plug-in): MoveTo, RotateTo and ValueTo as linear tweens over
// frames of game time, so a paused game (timeScale 0) holds them.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Rotate, Value }
    Kind kind;
    Hashtable args;
    float delay, duration, elapsed;
    bool local, begun;
    Vector3 start, end;
    float from, to;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[((string)args[i]).ToLower()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, Kind.Rotate, Hash("rotation", rotation, "time", time)); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.duration = Number(args, "time", 1);
        tween.delay = Number(args, "delay", 0);
        tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;
    }

    void Begin()
    {
        begun = true;
        if (kind == Kind.Move)
        {
            start = local ? transform.localPosition : transform.position;
            end = new Vector3(Number(args, "x", start.x), Number(args, "y", start.y), Number(args, "z", start.z));
        }
        else if (kind == Kind.Rotate)
        {
            start = transform.eulerAngles;
            end = (Vector3)args["rotation"];
        }
        else
        {
            from = Number(args, "from", 0);
            to = Number(args, "to", 1);
        }
    }

    void Update()
    {
        if (delay > 0) { delay -= Time.deltaTime; if (delay > 0) return; }
        if (!begun) Begin();
        elapsed += Time.deltaTime;
        // Progress here is linear and no "easetype" argument is read, whereas iTween eases with
        // easeOutExpo by default.
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        if (kind == Kind.Move)
        {
            if (local) transform.localPosition = Vector3.Lerp(start, end, t);
            else transform.position = Vector3.Lerp(start, end, t);
        }
        else if (kind == Kind.Rotate) transform.eulerAngles = new Vector3(Angle(start.x, end.x, t), Angle(start.y, end.y, t), Angle(start.z, end.z, t));
        else if (args.ContainsKey("onupdate")) SendMessage((string)args["onupdate"], Mathf.Lerp(from, to, t));
        if (t >= 1) Destroy(this);
    }

    static float Angle(float a, float b, float t)
    {
        float d = ((b - a) % 360 + 540) % 360 - 180;
        return a + d * t;
    }
}
