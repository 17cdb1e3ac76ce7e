/*
 * Springs this transform's local rotation toward targetRotation frame by frame. Each step's
 * per-axis angle change is reported through onMove, and onFinished is called once the z angle has
 * closed in. Begin sets the target and enables the component, Update disables it on arrival, and
 * Get returns or adds the component.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Internal/Spring Position")]
public class SpringRotation : MonoBehaviour
{
    static public SpringRotation current;

    /// <summary> 目标角度 </summary>
    public Vector3 target;
    public Quaternion targetRotation;
    /// <summary> 是否使用游戏中间运行时间 </summary>
    public bool ignoreTimeScale;

    /// <summary> 弹簧移动完毕的回调函数 </summary>
    public OnFinished onFinished;
    public delegate void OnFinished();

    /// <summary> 弹簧移动过程的回调函数 </summary>
    public OnMove onMove;
    public delegate void OnMove(Vector3 delta);

    Transform mTrans;
    /// <summary>
    /// Set on the first Update after Begin to 0.00001 of the starting z gap. Update stops when the
    /// remaining gap times 0.1 is within it, that is at 0.0001 of the start: a 90 degree turn ends
    /// within 0.009 degrees.
    /// </summary>
    float mThreshold;

    /// <summary> 弹簧效果的动力 </summary>
    public float strength = 10f;

    /// <summary> 转动对象的方位）</summary>
    public Quaternion localRotation
    {
        get { return mTrans.localRotation; }
        set
        {
            if ( onMove != null ) {
                Vector3 toAngles = NormalizeEulerAngles(value.eulerAngles);
                Vector3 fromAngles = NormalizeEulerAngles(localRotation.eulerAngles);
                onMove(new Vector3(
                    Mathf.DeltaAngle(fromAngles.x, toAngles.x),
                    Mathf.DeltaAngle(fromAngles.y, toAngles.y),
                    Mathf.DeltaAngle(fromAngles.z, toAngles.z)
                    ));
            }
            mTrans.localRotation = value;
        }
    }

    void Start()
    {
        mTrans = transform;
    }

    void Update()
    {
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;

        if ( mThreshold == 0f )
            mThreshold = Mathf.Abs(targetRotation.eulerAngles.z -
                localRotation.eulerAngles.z) * 0.00001f;

        Quaternion q = NGUIMath.SpringLerp(localRotation, targetRotation, strength, delta);
        // Assigning through the property sends the step's delta to onMove before the transform
        // changes.
        localRotation = q;

        if ( mThreshold >= Mathf.Abs(targetRotation.eulerAngles.z - q.eulerAngles.z) * 0.1f ) {
            // Snaps exactly onto the target so that the last delta also goes through onMove.
            localRotation = targetRotation;
            enabled = false;
            if ( onFinished != null ) onFinished();
        }
    }

    static public SpringRotation Get(GameObject go)
    {
        SpringRotation comp = go.GetComponent<SpringRotation>();
        if ( comp == null ) comp = go.AddComponent<SpringRotation>();
        return comp;
    }

    static public SpringRotation Begin(GameObject go, Vector3 target, float strength,
        OnFinished onFinished = null)
    {
        SpringRotation sp = Get(go);
        sp.targetRotation = Quaternion.Euler(NormalizeEulerAngles(target));
        sp.strength = strength;
        sp.onFinished = onFinished;

        // The threshold is reset only when the spring was idle; a new target given mid-spring
        // keeps the old threshold.
        if ( !sp.enabled ) {
            sp.mThreshold = 0f;
            sp.enabled = true;
        }

        return sp;
    }

    static public void Begin(SpringRotation sp, Vector3 target, OnFinished onFinished = null)
    {
        sp.targetRotation = Quaternion.Euler(NormalizeEulerAngles(target));
        sp.onFinished = onFinished;
        if ( !sp.enabled ) {
            sp.mThreshold = 0f;
            sp.enabled = true;
        }
    }

    /// <summary>
    /// Adds 360 to each component under 90, so angles reported in [0, 360) map to [90, 450); for
    /// example, 30 becomes 390. The callers shown pass results to Mathf.DeltaAngle or
    /// Quaternion.Euler, where the extra turn changes nothing.
    /// </summary>
    static public Vector3 NormalizeEulerAngles(Vector3 param)
    {
        var x = param.x;
        x = x < 90 ? x + 360 : x;
        var y = param.y;
        y = y < 90 ? y + 360 : y;
        var z = param.z;
        z = z < 90 ? z + 360 : z;
        return new Vector3(x, y, z);
    }
}
