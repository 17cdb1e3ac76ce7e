/*
 * Rotates this object about its z axis from EasyTouch swipes. It either follows the finger in
 * small steps or, on a fast swipe, steps once to the neighbouring angle in angleArr and eases
 * there in Update. On_Swipe computes a per-event step size and decides whether the swipe is fast.
 * On_SwipeEnd starts the snap through checkMove, and a repeating timer measures how long the swipe
 * has lasted.
 */
using UnityEngine;
using System;

public class MainSceneScript : MonoBehaviour
{
 
    public float value;                       //输入值
    public float MaxMoveSpeed;                //手拉拽最大速度
 
    #region 检测快速拖拽滑动相关参数


    //用于检测是否快速拖曳
    private const float checkFastLength = 40f;         //滑动的长度
    private const float checkFastDragTiem = 0.25f;     //检测快速滑动的时间检测值



    #endregion

    #region 其他参数

    private Vector2 startPoint;                      //拖拽开始点
    private Vector2 endPoint;                        //拖拽的终止点
    private bool startMove;                          //启动移动
    private bool canMove = false;                    //检测是否能移动
    private float moveNumber = 0.03f;                //每次移动区块
    private Vector2 lastPoint = new Vector2(0, 0);   //上次滑动points
    private float aimAngle;                          //移动目标角度
    private bool hasAddindex = false;                //只能使用加减一个索引一次，快速拖曳时候

    /// <summary>
    /// Snap targets in degrees. moveIndex starts at 1, the -40 slot, so a first fast left swipe
    /// snaps to 10 and a first fast right swipe to -80.
    /// </summary>
    private float[] angleArr = new float[] { -80f, -40f, 10f, };    //转换角度
    private int moveIndex = 1;

    private Quaternion targetRotation;               //目标视角朝向
    private float dragTime = 0;                      //拖拽时期使用
    private MOVETYPE dragType;                       //拖拽类型
    //拖拽方向
    private MOVEDIRCTION dirction;
    public enum MOVEDIRCTION
    {
        LEFT,
        RIGHT,
    }
    public enum MOVETYPE
    {
        NORMALDRAG, FASTDRAG
    }
    #endregion
    void Start()
    {
        // Start overrides both inspector values, setting value to 2 and MaxMoveSpeed to 15.
        value = 2;
        MaxMoveSpeed = 15;
        // dragTime grows by 0.25 every 0.25 s after a 1 s start delay; On_SwipeStart resets it, so
        // it counts timer ticks since the swipe began.
        InvokeRepeating("checkDragTime", 1, checkFastDragTiem);
    }

    void checkDragTime()
    {
        dragTime += checkFastDragTiem;
    }


    #region 混合式

    void Update()
    {
        //移动平滑操作
        if (startMove)
        {
            //lerp方式特点，view会一直朝向目标移动，直到1
            float verInterval = hasAddindex ? 0.1f : Time.time * 0.1f;
            // Fast snaps use a fixed factor of 0.1, covering a tenth of the remaining rotation
            // each frame. Quaternion.Lerp clamps its factor, so Time.time * 0.1 lands on the
            // target in one step once Time.time reaches 10.
            transform.rotation = Quaternion.Lerp
            (transform.rotation,
            targetRotation,
            verInterval);
        }

        //检测停止转动否
        if (transform.rotation == targetRotation)
        {
            // Unity's Quaternion equality is approximate, so easing ends once the rotation is
            // close enough to targetRotation.
            startMove = false;
        }
    }

    #endregion


    #region
    void OnEnable()
    {
        //绑定事件
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    /// <summary>
    /// Removing a handler that is not attached does nothing, so this can run from both OnDisable
    /// and OnDestroy.
    /// </summary>
    void UnsubscribeEvent()
    {
        //取消事件
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }
    #endregion

    #region easy Touch事件

    void On_SwipeStart(Gesture gesture)
    {
        dragTime = 0;
        dragType = MOVETYPE.NORMALDRAG;
        hasAddindex = false;
        lastPoint = new Vector2(gesture.position.x, gesture.position.y);
    }

    void On_Swipe(Gesture gesture)
    {
        float length = gesture.swipeVector.magnitude;
        startPoint = new Vector2(gesture.position.x, gesture.position.y);

        float num = lastPoint.x - startPoint.x;
        moveNumber = num == 0f ? 1 : num;
        // Under 10 px of swipe vector the step is 0.006 per px of length. Otherwise it is 0.0025
        // per px of horizontal movement since the last event, capped at 0.12. E.g. 60 px moved
        // with length 50 gives 0.15, capped to 0.12, and a length above 40 then marks the swipe
        // fast.
        moveNumber = length < 10f ? Math.Abs(0.006f * length) : Math.Abs(moveNumber * 0.0025f);
        moveNumber = moveNumber > 0.12f ? 0.12f : moveNumber;
        lastPoint = startPoint;


        canMove = ((length > checkFastLength) && (moveNumber >= 0.12f)) ? true : false;

        //速度平均化
        if (length > MaxMoveSpeed)
        {
            // After this cap one event turns at most 0.12 * 15 * 2 = 3.6 degrees.
            length = MaxMoveSpeed;
        }

        if (gesture.swipe == EasyTouch.SwipeType.Left)
        {
            // rotation.z is the quaternion component, not an angle, and it bounds how far left
            // swipes may turn the object.
            if (transform.rotation.z < 0.2f && Global.SceneCanTouch)
            {
                //开始一次性转动
                if (moveIndex < angleArr.Length - 1 && canMove == true && !hasAddindex)// 不能重复加
                {
                    // A fast swipe changes moveIndex by one at most, because hasAddindex stays set
                    // until the next On_SwipeStart; it does not rotate the object directly.
                    dragType = MOVETYPE.FASTDRAG;

                    hasAddindex = true;
                    moveIndex++;
                    dirction = MOVEDIRCTION.RIGHT;
                    return;
                }
                //否则
                else
                {
                    Rotate(base.transform, moveNumber * length * value);
                }

            }
            return;
        }
        if (gesture.swipe == EasyTouch.SwipeType.Right)
        {
            if (transform.rotation.z > -0.6f && Global.SceneCanTouch)
            {
                //开始一次性转动
                if (moveIndex > 0 && canMove == true && !hasAddindex)
                {
                    dragType = MOVETYPE.FASTDRAG;
                    moveIndex--;

                    hasAddindex = true;
                    dirction = MOVEDIRCTION.LEFT;
                }
                else
                {
                    Rotate(base.transform, -moveNumber * length * value);
                }
            }
        }
    }

    void On_SwipeEnd(Gesture gesture)
    {
        float angle = gesture.GetSwipeOrDragAngle();
        endPoint = new Vector2(gesture.position.x, gesture.position.y);

        checkMove();

    }


    /// <summary>
    /// 旋转赋值
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="z"></param>
    private void Rotate(Transform tf, float z)
    {
        tf.Rotate(tf.forward, z);
    }



    #endregion

    #region 设置移动最后修正

    private void checkMove()
    {
        aimAngle = angleArr[moveIndex];


        // A fast swipe only snaps when at most one timer tick has passed since it began (dragTime
        // 0 or 0.25). Otherwise moveIndex keeps its new value but no easing starts.
        if ((dragType == MOVETYPE.FASTDRAG) && (dragTime <= checkFastDragTiem))
        {
            targetRotation = Quaternion.AngleAxis(aimAngle, Vector3.forward);
            startMove = true;
        }
    }
    #endregion
}
