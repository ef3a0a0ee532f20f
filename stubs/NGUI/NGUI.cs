// Stand-in for the NGUI 2 UI library: widgets keep the values the game sets (label text, colour,
// slider value, checkbox, input text), a button message sends its function to its target on a
// click, and a tween moves from its start to its end over its duration as frames step, then sends
// callWhenFinished to its eventReceiver. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget { }

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UISlider : MonoBehaviour
{
    public float sliderValue = 1f;
}

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;
    void OnClick() { isChecked = !isChecked; }
}

/// <summary>A text field: what the player types shows on its label.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    string m_text = "";

    public string text
    {
        get { return m_text; }
        set
        {
            m_text = value ?? "";
            if (label != null) label.text = m_text;
        }
    }
}

public class UIButton : MonoBehaviour { }
public class UIGrid : MonoBehaviour { }
public class UICenterOnChild : MonoBehaviour { }

/// <summary>Sends functionName to target (itself when none is set) when the button is clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    void OnClick()
    {
        if (trigger != Trigger.OnClick || string.IsNullOrEmpty(functionName)) return;
        GameObject go = target != null ? target : gameObject;
        go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>
/// Moves its factor from 0 to 1 (forward) or back over duration seconds of real time, after delay,
/// applying it each frame; at the end it stops and sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public Method method = Method.Linear;
    public AnimationCurve animationCurve = new AnimationCurve();
    public float duration = 1f;
    public float delay;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float m_factor;
    float m_direction = 1f;
    float m_waited;
    bool m_begun;


    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (!m_begun)
        {
            m_begun = true;
            m_waited = 0f;
        }
        if (m_waited < delay) { m_waited += dt; return; }
        m_factor += m_direction * (duration > 0f ? dt / duration : 1f);
        bool finished = m_factor >= 1f || m_factor <= 0f;
        m_factor = Mathf.Clamp01(m_factor);
        Sample(m_factor);
        if (!finished) return;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    void Sample(float factor)
    {
        float t = animationCurve.Evaluate(factor);
        if (method == Method.EaseIn) t = 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
        else if (method == Method.EaseOut) t = Mathf.Sin(t * Mathf.PI * 0.5f);
        else if (method == Method.EaseInOut) t = t - Mathf.Sin(t * Mathf.PI * 2f) / (Mathf.PI * 2f);
        OnUpdate(t);
    }

    protected abstract void OnUpdate(float t);

    public void Play(bool forward)
    {
        m_direction = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction, the delay waited again.</summary>
    public void Reset()
    {
        m_begun = false;
        m_factor = m_direction < 0f ? 1f : 0f;
        Sample(m_factor);
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tw = go.GetComponent<T>();
        if (tw == null) tw = go.AddComponent<T>();
        tw.duration = duration;
        tw.m_direction = 1f;
        tw.Reset();
        tw.enabled = true;
        return tw;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float t) { transform.localPosition = from + (to - from) * t; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tw = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        tw.from = go.transform.localPosition;
        tw.to = pos;
        return Begin<TweenPosition>(go, duration);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float t) { transform.localScale = from + (to - from) * t; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tw = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        tw.from = go.transform.localScale;
        tw.to = scale;
        return Begin<TweenScale>(go, duration);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float t) { transform.localRotation = Quaternion.Euler(from + (to - from) * t); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float t)
    {
        float a = from + (to - from) * t;
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) { Color c = w.color; c.a = a; w.color = c; }
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.alpha = a;
    }
}

public class TweenTransform : UITweener
{
    public Transform from, to;
    protected override void OnUpdate(float t)
    {
        if (from == null || to == null) return;
        transform.position = from.position + (to.position - from.position) * t;
        transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, t);
        transform.localScale = from.localScale + (to.localScale - from.localScale) * t;
    }
}
