/*
 * Slides this object along local X with LeanTween, to a fixed position per fight stage and back to
 * zero.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public float duration;
    // Use this for initialization

    void Start()
    {

    }

    public void MoveToFight2()
    {
        LeanTween.moveLocalX(gameObject, 10480, duration, new object[] { "ease", LeanTweenType.easeInOutQuart });
    }
    public void MoveToFight3()
    {
        // 20960 is twice the stage-two position of 10480.
        LeanTween.moveLocalX(gameObject, 20960, duration, new object[] { "ease", LeanTweenType.easeInOutQuart });
    }
    public void MoveBack()
    {
        // Return takes a fixed 4 seconds, not duration, then triggers FinishMoveBack.
        LeanTween.moveLocalX(gameObject, 0, 4, new object[] { "ease", LeanTweenType.easeInOutQuart, "onComplete", "FinishMoveBack" });
    }
}
