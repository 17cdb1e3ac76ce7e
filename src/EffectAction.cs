/*
 * Runs a per-frame transform action that Awake chooses once from MyActionType. Only RotationAround
 * binds an action, which orbits this object around Transform's position about the world up axis at
 * Speed degrees per second. For the other types Update finds no action and does nothing.
 */
using UnityEngine;

public class EffectAction : MonoBehaviour {
    public GameObject GameObject;
    //X Y Z 
    public Transform Transform;
    //需要旋转的值
    public Vector3 Position;

    private delegate void ActionFun();

    /// <summary>
    /// Read only in Awake, so changing it at runtime has no effect.
    /// </summary>
    public ActionType MyActionType = ActionType.Rotation;
    private ActionFun _actionFun;
    public enum ActionType {
        Rotation,
        RotationAround,
        EulerAngles,
        Position
    }

    //旋转速度 
    public float Speed;

    //自身Transform
    private Transform _myTransform;

    void Awake()
    {
        _myTransform = transform;

        switch (MyActionType)
        {
            case ActionType.RotationAround:
                _actionFun = RotationAroundThis;
                break;
        }
    }

    private void RotationAroundThis()
    {
        // Multiplying by deltaTime keeps the orbit rate the same at any frame rate.
        _myTransform.RotateAround(Transform.position, Vector3.up, Speed * Time.deltaTime);
    }

    // Update is called once per frame
    void Update()
    {
        if (_actionFun != null)
        {
            _actionFun();
        }
    }
}
