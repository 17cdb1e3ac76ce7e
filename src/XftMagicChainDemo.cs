/*
 * Stretches MagicChain toward Target and aims it there every frame, in the editor too because of
 * ExecuteInEditMode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class XftMagicChainDemo : MonoBehaviour {

	public Xft.XffectComponent MagicChain;
	
	public Transform Target;
	
	void Update() 
	{
		// A target 5 units away sets the "line" scale to (1, 5), and the chain is then turned to
		// face the target.
		var length = (Target.transform.position - MagicChain.transform.position).magnitude;
		Vector2 scale = new Vector2(1, length);
		MagicChain.SetScale(scale, "line");

		Vector3 direction = (Target.transform.position - MagicChain.transform.position);
		MagicChain.transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
	}

	void OnGUI() 
	{
		GUI.Label( new Rect(150, 0, 400, 25), "move around Sphere2 in the editor scene to see how it works!");
	}

}
