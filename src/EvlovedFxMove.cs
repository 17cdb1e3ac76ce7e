using UnityEngine;

public class EvlovedFxMove : MonoBehaviour 
{
	public Vector3 From;
	public GameObject needMoveFx;
	// Use this for initialization
	void Start () 
	{
		// The start position is applied before the tween so the rise always begins from From,
		// whatever the scene placed there.
		needMoveFx.transform.localPosition = From;
		LeanTween.moveLocalY(needMoveFx,313.7f,2.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
