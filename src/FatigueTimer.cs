/*
 * Works out the player's current fatigue from the last recorded value plus one point per four
 * minutes of estimated server time. It shows the result on a label as value/max every frame until
 * the maximum is reached.
 */
using UnityEngine;
using System;

public class FatigueTimer : MonoBehaviour
{
	public UILabel FatigueLabel;

	public static int GetCurrFatigue()
	{
		if (UIDataManager.Instance.role == null)
			return 0;
		
		var currFatigue = UIDataManager.Instance.role.RoleInfo.Fatigue;
		var max = UIDataManager.Instance.role.RoleInfo.MaxFatigue;
		// A value already above the maximum is returned as is, with no regeneration added.
		if (currFatigue > max)
			return currFatigue;
		
		// Only the current time gets the local offset, so their difference includes the time
		// elapsed since the last sync.
		long serverticks = DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks;			
		long reftick = UIDataManager.Instance.role.RoleInfo.RecordFatigueTime;
		
		var currTime = new DateTime(serverticks);
		var refTime = new DateTime(reftick);
		
		// The cast truncates the minutes before the integer division, so 30.9 minutes gives 30 / 4
		// = 7 points.
		var newFatigue = (int)(currTime - refTime).TotalMinutes / 4; // 4分钟恢复一点，减去原来的体力
		
		// The gain is capped at the room left below max and floored at 0. With current 95, max 100
		// and a gain of 7, the result is 100.
		var newCount = Mathf.Clamp (newFatigue, 0, max - currFatigue);
		
		var result = newCount + currFatigue;
		
		return result;
	}
	
	void Update()
	{
		int value = GetCurrFatigue ();
		
		if (UIDataManager.Instance.role == null)
			return;
		
		var max = UIDataManager.Instance.role.RoleInfo.MaxFatigue;
		// Disabling the component stops Update, so the label stays at the maximum from then on.
		if (value >= max)
			enabled = false;
		
		FatigueLabel.text = string.Format ("{0}/{1}", value, max);
		
	}
}
