// Stand-in for the NGUI user-interface package: scrollbars, labels, widgets, centre-on-click items
// and the alpha and position tweens, only the members that the game calls.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIScrollBar : MonoBehaviour
{
    float current;
    /// <summary>The thumb's place, from 0 to 1.</summary>
    public float value { get { return current; } set { current = Mathf.Clamp(value, 0f, 1f); } }
}

/// <summary>An item of a scroll view; a click centres the view on it.</summary>
public class UICenterOnClick : MonoBehaviour
{
    /// <summary>Moves the item's parent, the view's content, so the item sits at the view's centre.</summary>
    public void OnClick()
    {
        Transform content = transform.parent;
        if (content != null)
            content.localPosition = new Vector3(-transform.localPosition.x, -transform.localPosition.y, content.localPosition.z);
    }
}

/// <summary>A tween that waits for its delay, then moves from where it starts to the target over the duration.</summary>
public abstract class UITweener : MonoBehaviour
{
    float duration, delay;
    float elapsed;

    protected void Restart(float duration, float delay)
    {
        this.duration = duration;
        this.delay = delay;
        elapsed = 0;
        enabled = true;
        From();
        if (duration <= 0 && delay <= 0) Finish();
    }

    protected abstract void From();
    protected abstract void Sample(float factor);

    void Finish()
    {
        Sample(1f);
        enabled = false;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (duration <= 0 || elapsed - delay >= duration) Finish();
        else Sample((elapsed - delay) / duration);
    }

    protected static T Reuse<T>(GameObject go) where T : UITweener, new()
    {
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}

public class TweenAlpha : UITweener
{
    float from, to;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay)
    {
        TweenAlpha tween = Reuse<TweenAlpha>(go);
        tween.to = alpha;
        tween.Restart(duration, delay);
        return tween;
    }

    protected override void From() { from = GetComponent<UIWidget>().alpha; }
    protected override void Sample(float factor) { GetComponent<UIWidget>().alpha = from + (to - from) * factor; }
}

public class TweenPosition : UITweener
{
    Vector3 from, to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Reuse<TweenPosition>(go);
        tween.to = pos;
        tween.Restart(duration, 0f);
        return tween;
    }

    protected override void From() { from = transform.localPosition; }
    protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}
