/*
 * Draws three stacked IMGUI buttons that restart the SampleLoop effect, stop it at once, or stop
 * it smoothly with a 1.0 argument.
 */
using UnityEngine;

public class StopYourEffect : MonoBehaviour {

	public Xft.XffectComponent SampleLoop;

	void OnGUI() 
	{
		if( GUI.Button(new Rect(0,0,350,30), "Reset") ) 
		{
			SampleLoop.Active();
		}
		if( GUI.Button(new Rect(0,30,350,30), "stop effect immediately") ) 
		{
			SampleLoop.DeActive();
		}
		if( GUI.Button(new Rect(0,60,350,30), "stop effect softly") ) 
		{
			SampleLoop.StopSmoothly(1.0f);
		}
	}

}
