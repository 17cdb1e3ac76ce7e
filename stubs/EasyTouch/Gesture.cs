// Stand-in for EasyTouch 3's Gesture (the library is not here): one touch or swipe.
using UnityEngine;

public class Gesture
{
    public int fingerIndex;

    public Vector2 position;

    public Vector2 deltaPosition;

    public Vector2 swipeVector;

    public EasyTouch.SwipeType swipe;

    public GameObject pickObject;

    /// <summary>
    /// The touch point in world space, z units in front of the main camera.
    /// </summary>
    public Vector3 GetTouchToWordlPoint(float z)
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
    }

    /// <summary>
    /// Angle of the swipe in degrees, counter-clockwise from screen right.
    /// </summary>
    public float GetSwipeOrDragAngle()
    {
        return Mathf.Atan2(swipeVector.y, swipeVector.x) * Mathf.Rad2Deg;
    }
}
