/*
 * Patrols the object left and right along local X between leftTargetX and its starting X, flipping
 * the X scale so it faces the way it moves.
 */
using UnityEngine;


//左右移动不能参考移动的方向

public class HeroMove : MonoBehaviour
{
    public float leftTargetX ;
    private float rightTargetX;
    public float speed;

    /// <summary>
    /// Starts as 1, but the first Update finds X at the right bound and turns it to -1.
    /// </summary>
    private float dirction = 1;

    // Use this for initialization
    void Start()
    {
        // The start position becomes the right bound.
        rightTargetX = localpostionX;
    }

    // Update is called once per frame
    void Update()
    {
        if (localpostionX >= rightTargetX)
        {
            dirction = -1;
            this.transform.localScale = new Vector3(ScaleX, this.transform.localScale.y, this.transform.localScale.z);
        }

        if (localpostionX <= leftTargetX)
        {
            dirction = 1;
            this.transform.localScale = new Vector3(-ScaleX, this.transform.localScale.y, this.transform.localScale.z);
        }
        // Moves speed units every frame, not per second.
        this.transform.localPosition = new Vector3(localpostionX + speed * dirction, this.transform.localPosition.y, this.transform.localPosition.z);
    }

    public float ScaleX = 1f;

    public float localpostionX
    {
        get
        {
            return this.transform.localPosition.x;
        }
    }
}
