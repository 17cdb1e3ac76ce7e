/*
 * Moves trail_go clockwise around a rectangle fX wide and fY high, centred on this object's local
 * position, starting at the top-left corner. Start and OnEnable compute the corners and put
 * trail_go at the top-left. Update then checks which edge trail_go is on and moves it fSpeed units
 * per second along that edge. Because each check uses this object's current position, the path
 * follows it if it moves.
 */
using UnityEngine;

public class CudeTrailPS : MonoBehaviour 
{
	public GameObject trail_go;
	
	private Vector3 posLeftTop;
	private Vector3 posRightTop;
	private Vector3 posLeftBottom;
	private Vector3 posRightBottom;
	
	public float fX = 5F;
	public float fY = 2F;
	public float fSpeed = 2F;
	
	void Start () 
	{
		posLeftTop = new Vector3(transform.localPosition.x - fX / 2F, transform.localPosition.y + fY / 2F, 0);
		posRightTop = new Vector3(transform.localPosition.x + fX / 2F, transform.localPosition.y + fY / 2F, 0);
		posLeftBottom = new Vector3(transform.localPosition.x - fX / 2F, transform.localPosition.y - fY / 2F, 0);
		posRightBottom = new Vector3(transform.localPosition.x + fX / 2F, transform.localPosition.y - fY / 2F, 0);
		trail_go.transform.localPosition = posLeftTop;
	}

	/// <summary>
	/// Recomputed here so re-enabling restarts the trail at the top-left.
	/// </summary>
	void OnEnable()
	{
		posLeftTop = new Vector3(transform.localPosition.x - fX / 2F, transform.localPosition.y + fY / 2F, 0);
		posRightTop = new Vector3(transform.localPosition.x + fX / 2F, transform.localPosition.y + fY / 2F, 0);
		posLeftBottom = new Vector3(transform.localPosition.x - fX / 2F, transform.localPosition.y - fY / 2F, 0);
		posRightBottom = new Vector3(transform.localPosition.x + fX / 2F, transform.localPosition.y - fY / 2F, 0);
		trail_go.transform.localPosition = posLeftTop;
	}
	// Update is called once per frame
	void Update () 
	{
		// Branches cover top (right), right (down), bottom (left) and left (up) in that order.
		// With fX 5, fY 2, fSpeed 2 and centre (0,0), trail_go starts at (-2.5,1) and reaches x
		// 2.5 after about 2.5 s. It then goes down until y passes -1, overshooting a corner by at
		// most one frame's step before the next branch takes over.
		if (trail_go.transform.localPosition.x < transform.localPosition.x + fX / 2F && trail_go.transform.localPosition.y >= transform.localPosition.y + fY / 2F)
			trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x + fSpeed * Time.deltaTime, trail_go.transform.localPosition.y, 0);
		else if (trail_go.transform.localPosition.x >= transform.localPosition.x + fX / 2F && trail_go.transform.localPosition.y >= transform.localPosition.y - fY / 2F)
			trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x, trail_go.transform.localPosition.y - fSpeed * Time.deltaTime, 0);
		else if (trail_go.transform.localPosition.x >= transform.localPosition.x - fX / 2F && trail_go.transform.localPosition.y <= transform.localPosition.y - fY / 2F)
			trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x - fSpeed * Time.deltaTime, trail_go.transform.localPosition.y, 0);
		else if (trail_go.transform.localPosition.x <= transform.localPosition.x - fX / 2F && trail_go.transform.localPosition.y <= transform.localPosition.y + fY / 2F)
			trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x, trail_go.transform.localPosition.y + fSpeed * Time.deltaTime, 0);
	}
}
