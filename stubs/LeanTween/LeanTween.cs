// Stand-in for LeanTween (the library is not here): tweens run over frames by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each call adds a tween that a hidden runner object moves on every frame. At its end the tween
/// sets the end value, then calls onComplete and sends the onComplete message by name. The
/// legacy object[] options read are "ease", "onComplete" and "onCompleteTarget".
/// </summary>
public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    private static LeanTweenRunner runner;

    /// <summary>
    /// Sets the most tweens at once; the list here grows as needed.
    /// </summary>
    public static void init(int maxSimultaneousTweens)
    {
    }

    /// <summary>
    /// Drops every tween of the object; their completion callbacks never run.
    /// </summary>
    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(t => t.hasTarget && t.gameObject == gameObject);
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(gameObject, time, null, () => r => callOnUpdate(from + (to - from) * r));
    }

    /// <summary>
    /// Sends callOnUpdate by name, with the value, to the object and its children on each step.
    /// </summary>
    public static LTDescr value(GameObject gameObject, string callOnUpdate, float from, float to, float time, object[] optional = null)
    {
        return Add(gameObject, time, optional, () => r => gameObject.BroadcastMessage(callOnUpdate, from + (to - from) * r, SendMessageOptions.DontRequireReceiver));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time, object[] optional = null)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, optional, () =>
        {
            Vector3 from = t.position;
            return r => t.position = from + (to - from) * r;
        });
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, null, () =>
        {
            Vector3 from = t.position;
            return r => t.position = new Vector3(t.position.x, from.y + (to - from.y) * r, t.position.z);
        });
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, null, () =>
        {
            Vector3 from = t.localPosition;
            return r => t.localPosition = from + (to - from) * r;
        });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time, object[] optional = null)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, optional, () =>
        {
            float from = t.localPosition.x;
            return r => t.localPosition = new Vector3(from + (to - from) * r, t.localPosition.y, t.localPosition.z);
        });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, null, () =>
        {
            float from = t.localPosition.y;
            return r => t.localPosition = new Vector3(t.localPosition.x, from + (to - from) * r, t.localPosition.z);
        });
    }

    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, null, () =>
        {
            float from = t.localPosition.z;
            return r => t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, from + (to - from) * r);
        });
    }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time, object[] optional = null)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, optional, () =>
        {
            Vector3 from = t.eulerAngles;
            return r => t.eulerAngles = from + (to - from) * r;
        });
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time, object[] optional = null)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, optional, () =>
        {
            Vector3 from = t.localEulerAngles;
            return r => t.localEulerAngles = from + (to - from) * r;
        });
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, null, () =>
        {
            float from = t.eulerAngles.y;
            return r => t.eulerAngles = new Vector3(t.eulerAngles.x, from + (to - from) * r, t.eulerAngles.z);
        });
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, null, () =>
        {
            float from = t.eulerAngles.z;
            return r => t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, from + (to - from) * r);
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, null, () =>
        {
            Vector3 from = t.localScale;
            return r => t.localScale = from + (to - from) * r;
        });
    }

    /// <summary>
    /// Tints the object's renderer; nothing is drawn here, so only the timing remains.
    /// </summary>
    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        return Add(gameObject, time, null, () => r => { });
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(null, delayTime, null, () => r => { }).setOnComplete(callback);
    }

    private static LTDescr Add(GameObject gameObject, float time, object[] optional, Func<Action<float>> begin)
    {
        LTDescr tween = new LTDescr { gameObject = gameObject, hasTarget = gameObject != null, time = time, begin = begin };
        for (int i = 0; optional != null && i + 1 < optional.Length; i += 2)
        {
            switch ((string)optional[i])
            {
                case "ease":
                    if (optional[i + 1] is AnimationCurve)
                        tween.setEase((AnimationCurve)optional[i + 1]);
                    else
                        tween.setEase((LeanTweenType)optional[i + 1]);
                    break;
                case "onComplete":
                    tween.onCompleteMessage = (string)optional[i + 1];
                    break;
                case "onCompleteTarget":
                    tween.onCompleteTarget = (GameObject)optional[i + 1];
                    break;
            }
        }
        tweens.Add(tween);
        if (runner == null)
        {
            GameObject host = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(host);
            runner = host.AddComponent<LeanTweenRunner>();
        }
        return tween;
    }

    /// <summary>
    /// Moves every tween on by deltaTime. A tween whose object was destroyed is dropped.
    /// </summary>
    internal static void Update(float deltaTime)
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween))
            {
                continue;
            }
            if (tween.hasTarget && tween.gameObject == null)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.passed += deltaTime;
            if (tween.passed < tween.delay)
            {
                continue;
            }
            if (tween.step == null)
            {
                tween.step = tween.begin();
            }
            float ratio = tween.time > 0 ? (tween.passed - tween.delay) / tween.time : 1f;
            if (tween.pingPong)
            {
                tween.step(tween.Ease(1f - Math.Abs(1f - ratio % 2f)));
                continue;
            }
            tween.step(tween.Ease(Math.Min(ratio, 1f)));
            if (ratio >= 1f)
            {
                tweens.Remove(tween);
                if (tween.onComplete != null)
                {
                    tween.onComplete();
                }
                if (tween.onCompleteMessage != null)
                {
                    GameObject target = tween.onCompleteTarget != null ? tween.onCompleteTarget : tween.gameObject;
                    if (target != null)
                    {
                        target.BroadcastMessage(tween.onCompleteMessage, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
}

/// <summary>
/// The hidden object's component that moves LeanTween's tweens each frame.
/// </summary>
internal class LeanTweenRunner : MonoBehaviour
{
    void Update()
    {
        LeanTween.Update(Time.deltaTime);
    }
}
