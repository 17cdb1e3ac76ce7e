// Stand-in for NGUI's tweens and springs: UITweener, TweenAlpha/Position/Scale, UIPlayTween, SpringPosition, SpringPanel, Spin (NGUI is not here).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enabled tween moves its factor toward the end of its direction over duration seconds of
/// real time (after delay, counted from its first frame), then disables itself and runs
/// onFinished once. Disabling it stops it where it is.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public AnimationCurve animationCurve;
    public float delay;
    public float duration = 1f;
    public bool steeperCurves;

    private float mFactor;
    private float mDirection = 1f;
    private bool mStarted;
    private float mDelayLeft;

    protected void Update()
    {
        float delta = RealTime.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            return;
        }
        mFactor = Mathf.Clamp01(mFactor + (duration > 0f ? delta / duration : 1f) * mDirection);
        Sample(mFactor);
        if (mFactor == (mDirection > 0f ? 1f : 0f))
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>
    /// Back to the start of the current direction; the delay counts again.
    /// </summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection > 0f ? 0f : 1f;
        Sample(mFactor);
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null)
        {
            tween = go.AddComponent<T>();
        }
        tween.duration = duration;
        tween.mDirection = 1f;
        tween.ResetToBeginning();
        tween.enabled = true;
        return tween;
    }

    private void Sample(float factor)
    {
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor);
    }

    protected abstract void OnUpdate(float factor);
}

/// <summary>
/// Fades whichever UIRect is on the object: a widget or a panel.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIRect rect = NGUITools.Find<UIRect>(gameObject);
        if (rect != null)
        {
            rect.alpha = from + (to - from) * factor;
        }
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        UIRect rect = NGUITools.Find<UIRect>(go);
        float start = rect != null ? rect.alpha : 1f;
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        tween.from = start;
        tween.to = alpha;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

/// <summary>
/// Plays the tweens on its own object.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    public bool resetOnPlay;

    public void Play(bool forward)
    {
        foreach (UITweener tween in GetComponents<UITweener>())
        {
            tween.Play(forward);
            if (resetOnPlay)
            {
                tween.ResetToBeginning();
            }
        }
    }
}

/// <summary>
/// Springs the object's local position to target after Begin, then runs onFinished.
/// </summary>
public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;

    private bool mMoving;

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPosition>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.mMoving = true;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        if (!mMoving)
        {
            return;
        }
        Vector3 pos = NGUIMath.SpringLerp(transform.localPosition, target, strength, RealTime.deltaTime);
        bool done = (pos - target).sqrMagnitude < 0.01f;
        transform.localPosition = done ? target : pos;
        if (done)
        {
            mMoving = false;
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}

/// <summary>
/// Springs a panel to target after Begin, moving its clip offset the other way so that the
/// window follows, then runs onFinished.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;

    private bool mMoving;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.mMoving = true;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        if (!mMoving)
        {
            return;
        }
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 before = transform.localPosition;
        Vector3 after = NGUIMath.SpringLerp(before, target, strength, RealTime.deltaTime);
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done)
        {
            after = target;
        }
        transform.localPosition = after;
        panel.clipOffset -= (Vector2)(after - before);
        if (done)
        {
            mMoving = false;
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}

/// <summary>
/// NGUI's example spinner: turns the object by rotationsPerSecond full turns a second.
/// </summary>
public class Spin : MonoBehaviour
{
    public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

    void Update()
    {
        transform.localRotation = transform.localRotation * Quaternion.Euler(rotationsPerSecond * (Time.deltaTime * 360f));
    }
}
