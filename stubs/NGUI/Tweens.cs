// Replacement for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenRotation, UIPlayTween, SpringPanel; global namespace), written for this project; not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    float mDirection = 1f;
    bool mStarted;
    float mDelayLeft;

    // Applies the tween at factor 0..1.
    protected abstract void OnUpdate(float factor, bool isFinished);
    // Sets from and to to the current value, as a tween freshly added to a scene object has them.
    protected abstract void SetFromAndToToCurrent();

    protected void Awake()
    {
        SetFromAndToToCurrent();
    }

    protected void OnDisable()
    {
        mStarted = false;
    }

    protected void Update()
    {
        // This steps by Time.deltaTime, which here is the loop's game time; NGUI's tweens ignore
        // time scale by default and step by real, unscaled time instead.
        float delta = Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
        }

        mFactor += duration > 0f ? mDirection * delta / duration : mDirection;

        if (style == Style.Loop && (mFactor > 1f || mFactor < 0f))
        {
            mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }

        if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>
    /// This passes the clamped factor straight to OnUpdate, so every tween here moves linearly;
    /// NGUI's Sample first runs the factor through the tween's easing method and animation curve,
    /// which this stub lacks.
    /// </summary>
    protected void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    public void PlayForward()
    {
        mDirection = 1f;
        enabled = true;
    }

    // Gets or adds the tween on go and starts it afresh, playing forward once over duration.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        UITweener tw = comp;
        tw.mStarted = false;
        tw.mFactor = 0f;
        tw.mDirection = 1f;
        tw.duration = duration;
        tw.style = Style.Once;
        tw.onFinished.Clear();
        tw.enabled = true;
        return comp;
    }

    // A Begin with no duration puts the object at its target at once.
    protected static T EndAtOnceIfNoDuration<T>(T comp, float duration) where T : UITweener
    {
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void SetFromAndToToCurrent()
    {
        from = to = transform.localPosition;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return EndAtOnceIfNoDuration(comp, duration);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void SetFromAndToToCurrent()
    {
        from = to = transform.localScale;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        return EndAtOnceIfNoDuration(comp, duration);
    }
}

// Fades the widget on its object, else its panel.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIWidget mWidget;
    UIPanel mPanel;
    bool mCached;

    float value
    {
        get
        {
            Cache();
            if (mWidget != null) return mWidget.alpha;
            if (mPanel != null) return mPanel.alpha;
            return 1f;
        }
        set
        {
            Cache();
            if (mWidget != null) mWidget.alpha = value;
            else if (mPanel != null) mPanel.alpha = value;
        }
    }

    void Cache()
    {
        if (mCached) return;
        mCached = true;
        mWidget = GetComponent<UIWidget>();
        if (mWidget == null) mPanel = GetComponent<UIPanel>();
    }

    protected override void SetFromAndToToCurrent()
    {
        from = to = value;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        return EndAtOnceIfNoDuration(comp, duration);
    }
}

// Rotates by Euler angles (degrees), so a turn of more than 360 degrees spins.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void SetFromAndToToCurrent()
    {
        from = to = transform.localEulerAngles;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}

// The scripts only switch it on and off.
public class UIPlayTween : MonoBehaviour
{
}

// Moves a (scroll) panel's object toward target, slowing as it nears it.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    /// <summary>
    /// Only this object moves. NGUI's SpringPanel also shifts the panel's clip offset back by the
    /// same step, so the content scrolls inside a clip area that stays put, and it runs an
    /// onFinished callback when it arrives.
    /// </summary>
    protected void Update()
    {
        Vector3 before = transform.localPosition;
        float t = 1f - Mathf.Exp(-strength * Time.deltaTime);
        Vector3 after = before + (target - before) * t;
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
