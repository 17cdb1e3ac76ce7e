using UnityEngine;

public class CircleTrailPS : MonoBehaviour {

	public GameObject trail_go;
	public Vector3 vecPoint;
	public Vector3 vecAxis;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 5 degrees per frame around a world point, so the speed depends on frame rate: at
		// 60 fps that is one turn every 1.2s.
		trail_go.transform.RotateAround(vecPoint, vecAxis, 5);
	}
}
