/*
 * A Reset button activates Effect and makes its "line" layer pull toward Target's transform.
 */
using UnityEngine;

public class XftRopeDemo : MonoBehaviour {

	public Xft.XffectComponent Effect;
	
	public GameObject Target;
	
	void SetUpMagicChain()
	{
		Effect.Active();
		Effect.SetGravityGoal( Target.transform, "line" );
	}

    void OnMissileCollision()
    {
    }

	void OnGUI() 
	{
		if( GUI.Button(new Rect(0,0,350,30), "Reset") ) 
		{
			SetUpMagicChain();
		}
	}
}
