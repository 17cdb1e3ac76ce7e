/*
 * Unity component with a private SinaWeiboCallback method that takes a string and compares it with
 * "1".
 */
using UnityEngine;


public class AndroidCallback : MonoBehaviour {

	private void SinaWeiboCallback(string data)
	{
		if (data == "1")
		{}
	}
}
