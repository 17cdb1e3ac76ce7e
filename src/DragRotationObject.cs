/*
 * Rotates this object about its local z axis when the user drags across the screen, turning
 * pointer motion into a change of the z angle. It can keep that angle inside
 * restrictFrom..restrictTo and split the range into pages for DragCenterOn. Press and Drag read
 * NGUI's UICamera current touch, so they must be called while that touch is the one being handled,
 * and Press must come first to set the touch ID and the drag plane. Every rotation change goes
 * through the localRotation setter, which passes the per-axis angle delta to OnMove so the
 * subTarget transforms follow at scaled rates. After release, LateUpdate spends the stored
 * momentum, and an angle outside the range is undone either at once or by the SpringRotation on
 * the same GameObject.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Drag Rotation Object")]
public class DragRotationObject : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical
    }

    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring
    }

    public delegate void OnDragNotification();

    /// <summary> 开始拖拽时执行的其他回调函数 </summary>
    public OnDragNotification onDragStarted;

    /// <summary> 完成拖拽后执行的其他回调函数 </summary>
    public OnDragNotification onDragFinished;

    /// <summary> 拖拽移动方式（水平或垂直，模仿的是springRotation的onmove事件）</summary>
    public Movement movement;

    /// <summary> 拖拽时转动的圆心 </summary>
    public Transform RotationPoint;

    /// <summary>  拖拽的的限定范围（起始角度，结束角度） </summary>
    public float restrictFrom;
    /// <summary>
    /// When restrictTo equals restrictFrom there is no limit; otherwise Awake moves restrictFrom
    /// into [0, 360) and keeps the span, so restrictTo may exceed 360.
    /// </summary>
    public float restrictTo;

    /// <summary> 拖拽后松手，触发下一页的临界角度d </summary>
    public float nextPageThreshold;

    /// <summary> 拖拽时旋转与目标对象同步旋转的对象 </summary>
    public Transform [] subTarget;

    /// <summary>  目标对象，要移动角度的对象，拖拽的最重要参数 </summary>
    protected Transform target;

    /// <summary> 下面这几个属性，看源码的注释 </summary>
    protected Transform mTrans;
    protected GameObject mGO;
    protected Plane mPlane;
    protected UIPanel mPanel;
    /// <summary>
    /// Holds Euler angles, not a position: Move accumulates the drag into its z and writes the
    /// whole vector back as localEulerAngles.
    /// </summary>
    protected Vector3 mTargetPos;
    /// <summary>
    /// Last hit point of the pointer ray on mPlane; Drag rotates by the world-space difference from
    /// it.
    /// </summary>
    protected Vector3 mLastPos;
    protected bool mDragStarted;
    private bool restrictWithin;
    /// <summary>
    /// False until the first plane hit after a press or a re-enable, so that hit only seeds
    /// mLastPos instead of producing a jump from a stale point.
    /// </summary>
    private bool mStarted;
    private bool mPressed;
    /// <summary>
    /// Touch that began the press; releases and drags from other touches are ignored.
    /// </summary>
    private int mTouchID;
    /// <summary> 控制源码里面的弹簧效果FROM SPRING 组件</summary>
    SpringRotation springR;

    /// <summary> 拖拽的方式 </summary>
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;

    /// <summary> 动感的动动力</summary>
    public float momentumAmount = 35f;

    /// <summary> 弹簧效果的动力 </summary>
    public float springStrength = 13f;

    /// <summary> 比例压缩因子 </summary>
    public float moveScale = 50f;

    /// <summary> 拖拽时是否允许接触点偏移 </summary>
    public bool smoothDragStart = true;

    /// <summary> 总页数 </summary>
    public int totalPage = 1;

    /// <summary> subTarget与target转动的角度比例 </summary>
    public float transRate = 0.6f;

    /// <summary> 看源码作用 </summary>
    protected Vector3 mMomentum = Vector3.zero;

    /// <summary> 鼠标拖拽时距离目标对象中心点的偏移 </summary>
    protected Vector2 mDragStartOffset = Vector2.zero;

    public UIPanel panel { get { return mPanel; } }
    public GameObject cachedGO { get { return mGO; } }
    public Transform cachedTrans { get { return mTrans; } }

    public Vector3 localEulerAngles
    {
        get { return localRotation.eulerAngles; }
        set { localRotation = Quaternion.Euler(value); }
    }

    protected Quaternion localRotation {
        get { return mTrans.localRotation; }
        set
        {
            // Both angles are normalised the same way, and Mathf.DeltaAngle gives the shortest
            // signed difference per axis. For example, going from 350 to 10 yields +20, which
            // OnMove applies to the subTargets before this transform changes.
            Vector3 toAngles = SpringRotation.NormalizeEulerAngles(value.eulerAngles);
            Vector3 fromAngles = SpringRotation.NormalizeEulerAngles(localRotation.eulerAngles);
            OnMove(new Vector3(
                Mathf.DeltaAngle(fromAngles.x, toAngles.x),
                Mathf.DeltaAngle(fromAngles.y, toAngles.y),
                Mathf.DeltaAngle(fromAngles.z, toAngles.z)
                ));
            mTrans.localRotation = value;
        }
    }

    /// <summary>
    /// Only the smoothDragStart path in Drag sets mDragStarted, so this stays false while
    /// smoothDragStart is off.
    /// </summary>
    public bool isDragging { get { return mPressed && mDragStarted; } }
    public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

    void Awake()
    {
        mTrans = transform;
        target = mTrans;
        mGO = gameObject;
        mPanel = NGUITools.FindInParents<UIPanel>(mTrans);

        // The spring on this GameObject starts disabled and runs on real time; routing its onMove
        // to OnMove makes spring-driven turns move the subTargets too.
        springR = SpringRotation.Get(mGO);
        springR.onFinished = null;
        springR.strength = springStrength;
        springR.ignoreTimeScale = true;
        springR.enabled = false;
        springR.onMove = OnMove;

        // Example: restrictFrom -30 and restrictTo 60 give a span of 90, so restrictFrom becomes
        // 330 and restrictTo becomes 420.
        restrictWithin = restrictTo != restrictFrom;
        if ( restrictWithin ) {
            float diff = restrictTo - restrictFrom;
            restrictFrom %= 360;
            while ( restrictFrom < 0 )
                restrictFrom += 360;
            restrictTo = restrictFrom + diff;
            // With more than one page, DragCenterOn gets evenly spaced page angles that keep the
            // current x and y; 3 pages over 330..420 give z values of 330, 375 and 420. Requiring
            // totalPage above 1 keeps the divisor iMax - 1 non-zero.
            if ( totalPage > 1 ) {
                var dco = DragCenterOn.Get(mGO);
                dco.dragRotationTarget = this;
                dco.pageAngles = new System.Collections.Generic.List<Vector3>();
                dco.nextPageThreshold = nextPageThreshold;
                Vector3 eulerAngles = localEulerAngles;
                for ( int i = 0, iMax = totalPage ; i < iMax ; i++ ) {
                    dco.pageAngles.Add(new Vector3(
                        eulerAngles.x,
                        eulerAngles.y,
                        Mathf.Lerp(restrictFrom, restrictTo, (float)i / (float)(iMax - 1))
                        ));
                }
            }
        }
    }

    /// <summary>
    /// Forces the next drag to reseed mLastPos.
    /// </summary>
    void OnDisable() { mStarted = false; }

    void OnMove(Vector3 delta)
    {
        // Subtarget i turns by delta times transRate to the power i + 1, so with 0.6 the first
        // follows at 0.6 and the second at 0.36 of the main rotation. subTarget must be assigned,
        // though it may be empty, because reading Length on a null array throws.
        for ( int i = 0, iMax = subTarget.Length ; i < iMax ; i++ ) {
            var tr = subTarget[i];
            var eulerAngles = tr.localEulerAngles + delta * Mathf.Pow(transRate, i + 1);
            tr.localRotation = Quaternion.Euler(SpringRotation.NormalizeEulerAngles(eulerAngles));
        }
    }

    public void Press(bool pressed)
    {
        if ( enabled && NGUITools.GetActive(gameObject) && target != null ) {
            // 第一次按下
            if ( pressed ) {
                // Only the first press is taken. It records the touch, clears the drag flags,
                // stops momentum and any spring, and builds the drag plane through the touched
                // world point, facing the panel's back direction or else the camera's.
                if ( !mPressed ) {
                    mTouchID = UICamera.currentTouchID;
                    mPressed = true;
                    mStarted = false;
                    mDragStarted = false;
                    CancelMovement();
                    CancelSpring();
                    var trans = UICamera.currentCamera.transform;
                    mPlane = new Plane(
                        (mPanel != null ? mPanel.cachedTransform.rotation : trans.rotation) * Vector3.back,
                        UICamera.lastWorldPosition
                        );
                }
            }
            // 按下后松开
            else if ( mPressed && mTouchID == UICamera.currentTouchID ) {
                mPressed = false;
                // On release, an out-of-range angle springs back to its clamped value, and
                // momentum is dropped so LateUpdate does not push it further.
                if ( restrictWithin ) {
                    if ( dragEffect != DragEffect.MomentumAndSpring ) {
                        if ( ConstrainTargetToBounds(restrictFrom, restrictTo, false) )
                            CancelMovement();
                    } else {
                        if ( ConstrainTargetToBounds(restrictFrom, restrictTo, false) )
                            CancelMovement();
                    }
                }
                if ( onDragFinished != null ) onDragFinished();
            }
        }
    }

    public void Drag()
    {
        if ( mPressed && mTouchID == UICamera.currentTouchID
            && enabled && NGUITools.GetActive(gameObject) && target != null ) {
            // BasedOnDelta lets NGUI decide from the drag distance whether the release still
            // counts as a click.
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

            // The first drag stores the touch's accumulated delta, and every later ray is cast
            // from the pointer minus that offset, so the distance moved before the first drag is
            // not applied as rotation. Only this path fires onDragStarted.
            if ( smoothDragStart && !mDragStarted ) {
                mDragStarted = true;
                mDragStartOffset = UICamera.currentTouch.totalDelta;
                if ( onDragStarted != null ) onDragStarted();
            }

            Ray ray = smoothDragStart
                    ? UICamera.currentCamera.ScreenPointToRay((Vector3)(UICamera.currentTouch.pos - mDragStartOffset))
                    : UICamera.currentCamera.ScreenPointToRay((Vector3)UICamera.currentTouch.pos);
            float dist = 0f;

            if ( mPlane.Raycast(ray, out dist) ) {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                if ( !mStarted ) {
                    mStarted = true;
                    offset = Vector3.zero;
                }

                // Scaling turns small world-space offsets into degrees: with moveScale 50, a 0.1
                // unit move turns the object 5 degrees.
                if ( offset.x != 0 || offset.y != 0 )
                    offset *= moveScale;

                // A Lerp at 0.67 between m and m + k·offset equals adding 0.67·k·offset. With
                // momentumAmount 35 and offset.x of 2, the momentum gains 2 × 0.35 × 0.67 ≈ 0.47.
                if ( dragEffect != DragEffect.None )
                    mMomentum = Vector3.Lerp(
                        mMomentum,
                        mMomentum + offset * (0.01f * momentumAmount),
                        0.67f
                        );

                // Horizontal drags use x and vertical drags use y; Move subtracts the value from
                // z, so a rightward drag lowers the angle.
                Move(movement == Movement.Horizontal ? offset.x : offset.y);

                if ( restrictWithin ) {
                    // Without spring, any overshoot is clamped at once and momentum is cleared.
                    if ( dragEffect != DragEffect.MomentumAndSpring ) {
                        if ( ConstrainTargetToBounds(restrictFrom, restrictTo, true) )
                            CancelMovement();
                    } else {
                        // With spring, the first check only starts a spring that is then disabled,
                        // and the second clamps immediately, so the angle never leaves the range
                        // while dragging.
                        if ( ConstrainTargetToBounds(restrictFrom, restrictTo, false) )
                            CancelSpring();
                        if ( ConstrainTargetToBounds(restrictFrom, restrictTo, true) )
                            CancelMovement();
                    }
                }
            }
        }
    }

    private void Move(float delta)
    {
        // mTargetPos must already match the current angles, because its x and y are written back
        // unchanged; LateUpdate keeps it in sync while pressed, and CancelMovement does so
        // afterwards.
        mTargetPos.z -= delta;
        localEulerAngles = mTargetPos;
    }

    void LateUpdate()
    {
        if ( target == null ) return;

        // Real time keeps momentum independent of Time.timeScale.
        float delta = RealTime.deltaTime;

        // Apply momentum
        if ( !mPressed ) {
            // After release, momentum along the drag axis above 0.0001 is spent frame by frame.
            // NGUIMath.SpringDampen decays mMomentum in place with strength 9 and returns this
            // frame's share, which Move applies.
            if ( Mathf.Abs(movement == Movement.Horizontal ? mMomentum.x : mMomentum.y) > 0.0001f ) {
                Vector3 offset = NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
                Move(movement == Movement.Horizontal ? offset.x : offset.y);

                // If the angle is out of range, it is clamped at once for DragEffect.None or
                // sprung back otherwise, and momentum is dropped. If it is in range, any running
                // spring is stopped so it does not fight the momentum.
                if ( restrictWithin ) {
                    if ( ConstrainTargetToBounds(restrictFrom, restrictTo, dragEffect == DragEffect.None) )
                        CancelMovement();
                    else CancelSpring();
                }

                // onDragFinished also fires here once momentum on the axis decays below 0.0001.
                if ( Mathf.Abs(movement == Movement.Horizontal ? mMomentum.x : mMomentum.y) < 0.0001f
                    && onDragFinished != null ) {
                    onDragFinished();
                }
                // Skips the extra damping below while momentum is being spent.
                return;
            }
        } else {
            // While pressed, mTargetPos follows the live angles so that Move starts from the real
            // rotation.
            mTargetPos = target != null ? localEulerAngles : Vector3.zero;
        }

        // Otherwise momentum keeps decaying, even during a press, so pausing before release
        // weakens the fling.
        NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
    }

    /// <summary> 取消动感，对象会停止移动 </summary>
    public void CancelMovement()
    {
        // Resyncing mTargetPos stops a later Move from snapping back to an older angle.
        mTargetPos = target != null ? localEulerAngles : Vector3.zero;
        mMomentum = Vector3.zero;
    }

    /// <summary> 取消弹簧效果，对象会停止移动 </summary>
    public void CancelSpring()
    {
        if ( springR != null )
            springR.enabled = false;
    }

    /// <summary> 根据对象的当前的角度修正使达到听过其方法约束的要求</summary>
    /// <returns> 返回true：约束，false：符合约束</returns>
    public bool ConstrainTargetToBounds(float from, float to, bool immediate)
    {
        var eulerAngles = localEulerAngles;
        var z = eulerAngles.z;
        float min = Mathf.Min(from, to);
        float max = Mathf.Max(from, to);
        // z is shifted by whole turns to lie nearest the middle of the range before clamping, so
        // wrapped readings compare correctly. With bounds 330..420 (midpoint 375), z of 10 becomes
        // 370 and passes, while z of 300 stays 300 and is clamped to 330.
        z += 360f * Mathf.Round(((min + max) * 0.5f - z) / 360f);
        float clampZ = Mathf.Clamp(z, min, max);
        if ( z < min || z > max ) {
            eulerAngles.z = clampZ;
            // Immediate mode sets the angle now and halts the spring; otherwise the spring
            // animates to the clamped angle. springR must exist, so Awake must have run first.
            if ( immediate ) {
                localEulerAngles = eulerAngles;
                springR.enabled = false;
            } else RotationTo(eulerAngles);
            return true;
        }
        return false;
    }

    /// <summary> 目标移动到某一角度，弹簧效果动画  </summary>
    /// <param name="targetEulerAngles"> 目标角度 </param>
    public void RotationTo(Vector3 targetEulerAngles, SpringRotation.OnFinished onFinished = null)
    {
        // This overload keeps the spring's existing strength, which Awake set from springStrength.
        SpringRotation.Begin(springR, targetEulerAngles, onFinished);
    }
}
