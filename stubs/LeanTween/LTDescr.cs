// Stand-in for LeanTween's LTDescr (LeanTween is not here): one running tween and its chained setters.
using System;
using UnityEngine;

public class LTDescr
{
    /// <summary>
    /// Called once, at the end of the tween (after the last step).
    /// </summary>
    public Action onComplete;

    internal GameObject gameObject;
    internal bool hasTarget;
    internal float time;
    internal float delay;
    internal float passed;
    internal bool pingPong;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal AnimationCurve curve;

    /// <summary>
    /// Taken when the tween starts (after its delay), so the start values are read then; it
    /// gives the step that sets the value for an eased ratio.
    /// </summary>
    internal Func<Action<float>> begin;
    internal Action<float> step;

    /// <summary>
    /// A method name sent to onCompleteTarget (or the tweened object) and its children.
    /// </summary>
    internal string onCompleteMessage;
    internal GameObject onCompleteTarget;

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        curve = null;
        return this;
    }

    public LTDescr setEase(AnimationCurve easeCurve)
    {
        curve = easeCurve;
        return this;
    }

    /// <summary>
    /// Only the last one set is kept.
    /// </summary>
    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>
    /// Goes to the end value and back, for ever; it never completes.
    /// </summary>
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    internal float Ease(float ratio)
    {
        if (curve != null)
        {
            return curve.Evaluate(ratio);
        }
        switch (ease)
        {
            case LeanTweenType.easeInQuad:
                return ratio * ratio;
            case LeanTweenType.easeInSine:
                return 1f - (float)Math.Cos(ratio * Math.PI / 2);
            case LeanTweenType.easeInCirc:
                return 1f - (float)Math.Sqrt(1f - ratio * ratio);
            case LeanTweenType.easeInOutCirc:
                return ratio < 0.5f ? (1f - (float)Math.Sqrt(1f - 4f * ratio * ratio)) / 2f
                    : ((float)Math.Sqrt(1f - (2f * ratio - 2f) * (2f * ratio - 2f)) + 1f) / 2f;
            case LeanTweenType.easeInOutQuart:
                return ratio < 0.5f ? 8f * (float)Math.Pow(ratio, 4) : 1f - (float)Math.Pow(2f - 2f * ratio, 4) / 2f;
            case LeanTweenType.easeInOutQuint:
                return ratio < 0.5f ? 16f * (float)Math.Pow(ratio, 5) : 1f - (float)Math.Pow(2f - 2f * ratio, 5) / 2f;
            case LeanTweenType.punch:
                // Out to the end value and back to the start.
                return (float)Math.Sin(ratio * Math.PI);
            default:
                return ratio;
        }
    }
}
