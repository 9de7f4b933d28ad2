// Stand-in for NGUI (the UI plug-in): widgets with colour and alpha, sprites, labels, buttons,
// click listeners, the UI root, scroll bars, colour tweens and spring movement. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISprite : UIWidget
{
    public string spriteName;
    /// <summary>Without an atlas there is no sprite size to take.</summary>
    public void MakePixelPerfect() { }
}

public class UIFilledSprite : UISprite
{
    public float fillAmount = 1;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UIImageButton : MonoBehaviour
{
    public string normalSprite;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

public class UIScrollBar : MonoBehaviour
{
    public float scrollValue;
}

/// <summary>Calls onClick when the object gets NGUI's OnClick message.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

/// <summary>Tweens the widget's colour from "from" to "to" over duration seconds of game time.</summary>
public class TweenColor : MonoBehaviour
{
    public Color from = Color.white, to = Color.white;
    public float duration = 1;
    float elapsed;
    bool forward = true;

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.color : Color.white;
        tween.to = color;
        tween.duration = duration;
        tween.elapsed = 0;
        tween.forward = true;
        tween.enabled = true;
        return tween;
    }

    public void Reset() { elapsed = 0; Apply(); }
    public void Play(bool forward) { this.forward = forward; elapsed = 0; enabled = true; }

    void Update()
    {
        elapsed += Time.deltaTime;
        Apply();
        if (elapsed >= duration) enabled = false;
    }

    void Apply()
    {
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = forward ? Color.Lerp(from, to, t) : Color.Lerp(to, from, t);
    }
}

/// <summary>Moves localPosition toward target, faster with a larger strength, until it is there.</summary>
public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10;

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition spring = go.GetComponent<SpringPosition>() ?? go.AddComponent<SpringPosition>();
        spring.target = pos;
        spring.strength = strength;
        spring.enabled = true;
        return spring;
    }

    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.deltaTime);
        if (Vector3.Distance(transform.localPosition, target) < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}

public static class NGUITools
{
    /// <summary>Both ends included.</summary>
    public static int RandomRange(int min, int max) { return min == max ? min : Random.Range(min, max + 1); }
}
