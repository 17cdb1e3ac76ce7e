/*
 * Reapplies the world rotation captured in Start every frame, so parent rotation does not turn
 * this object.
 */
using UnityEngine;

public class RotationContant : MonoBehaviour
{
    Transform mTra;
    Quaternion angle;
    void Start()
    {
        mTra = transform;
        angle = transform.rotation;
    }

    void Update()
    {
        mTra.rotation = angle;
    }
}
