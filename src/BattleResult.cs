/*
 * Holds a battle's outcome; SendBattleResult stores only the win flag and score.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleResult : MonoBehaviour 
{
	public bool Result;
	public int Score;
	public List<HeroResult> HeroResults;

	public void SendBattleResult(bool result, int score)
	{
		this.Result = result;
		this.Score = score;
	}
}
