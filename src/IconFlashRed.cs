/*
 * Toggles an alpha tween to flash a red sprite, adding a disabled tween in Awake if none is
 * assigned. Both methods do nothing while the object is inactive.
 */
using UnityEngine;

public class IconFlashRed : MonoBehaviour 
{
	public UISprite Red;
	public TweenAlpha MyTweenAlpha;
	
	void Awake()
	{
		if(MyTweenAlpha == null)
		{
			MyTweenAlpha = gameObject.AddComponent<TweenAlpha>();
			MyTweenAlpha.enabled = false;
		}
	}
	
	public void FlashGo()
	{
		if (NGUITools.GetActive (gameObject)) 
		{
			MyTweenAlpha.enabled = true;
		}
	}
	
	public void FlashOff()
	{
		if (NGUITools.GetActive (gameObject)) 
		{
			MyTweenAlpha.enabled = false;
			// Alpha is zeroed by hand, since disabling the tween only stops it wherever it was.
			Red.alpha = 0;
		}
	}
}
