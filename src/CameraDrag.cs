/*
 * Pans a camera horizontally while the user drags, within fixed X limits.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour
{
    public GameObject Camera;       
    public bool Close;   //是否关闭了Take 
    public float ClampMinX; //可移动左侧的最小边界值
    public float ClampMaxX; //右侧最大值
    public float DragSpeed;
    public Vector2 Delta;
    Vector3 _sPosition;

    // Use this for initialization
    void Start()
    {
        _sPosition = Camera.transform.position;
    }

    void OnDrag(Vector2 delta)
    {
        if (Close)
        {
            return;
        }
        Delta = delta;
        // With DragSpeed 50 and delta.x 20 the camera moves 10 units, opposite to the drag
        // direction.
        Vector3 movePoint = new Vector3(delta.x, 0, 0) * (DragSpeed * .01f);
        Camera.transform.position -= movePoint;
        ///移动后限制坐标点
        float clampX = Camera.transform.position.x;
        // Y and Z snap back to the start position, so only X can change.
        Camera.transform.position = new Vector3(Mathf.Clamp(clampX, ClampMinX, ClampMaxX), _sPosition.y, _sPosition.z);
    }
}
