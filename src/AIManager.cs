/*
 * Runs a one-second cooldown counter for each computer-controlled hero and puts the hero into its
 * Skill state when the counter reaches that hero's cooldown. Setup collects the heroes from
 * TeamManager and sizes the two parallel arrays, so it must run before StartAllCD. Each hero has
 * its own AISkillStart coroutine, which hands off to UseSkill, or to WaitMoment when a skill
 * cannot fire yet. SkillEnd restarts the count 1.3 seconds later. StopAllCd halts every coroutine,
 * but any new AISkillStart clears the shared _stopSkill flag again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIManager : MonoBehaviour 
{	
	public GameManager GameManager;
	public TeamManager TeamManager;

	public List<HeroManager> AIHeros = new List<HeroManager>();

	private bool _stopSkill = false;

	public int[] HeroSkillCD;
	public int[] HeroCD;

	
	public void Setup()
	{
		// Returns before GetCd runs, so no heroes are collected.
		if(this.tag == "Player")
			return;
		foreach(HeroManager HM in TeamManager.MyHeros)
		{
			// This ends the whole scan, so the first hero with IsBeiDongSkill of 1 and every hero
			// after it in MyHeros are left out.
			if(HM.RoleData.IsBeiDongSkill == 1)
				break;
			AIHeros.Add(HM);
		}
		GetCd();
	}
	
	void GetCd()
	{
		// Both arrays are indexed by position in AIHeros, and every HeroCD entry starts at zero.
		HeroSkillCD = new int[AIHeros.Count];
		HeroCD = new int[AIHeros.Count];
		int i = 0;
		foreach(HeroManager HM in AIHeros)
		{
			HeroSkillCD[i] = HM.RoleData.SkillCD_Use;
			++i;
		}
	}
	
	public void StartAllCD()
	{

		for(int i = 0 ; i < AIHeros.Count ; ++i)
		{
			StartCoroutine(AISkillStart(i));
		}
	}

	IEnumerator AISkillStart(int s)
	{
		// The flag is shared, so starting any one hero's loop clears a stop for all of them.
		_stopSkill = false;
		HeroManager manager = AIHeros[s];

		while(true)
		{
			if(manager.State == HeroManager.MyState.Die || manager.State == HeroManager.MyState.Escape )
			{
				HeroCD[s] = 0;
				yield break;
			}
			if(!_stopSkill)
			{
				HeroCD[s] += 1;
			}
			// With SkillCD_Use of 5, the counter reads 1 on the first pass and 5 after four
			// one-second waits, so the skill fires about four seconds after the start.
			if(HeroCD[s] >= HeroSkillCD[s] ) 
			{
				RoleData data = AIHeros[s].GetComponent<RoleData>();
				if(DataSource.AnimationTimeNor && !data.HasDebuffIce)
				{
					UseSkill(s);
				}
				else
				{
					StartCoroutine(WaitMoment(s));
				}
				yield break;
			}
			yield return new WaitForSeconds(1);
		}
	}

	void UseSkill (int s)
	{
		if(_stopSkill)
			return ;
		HeroManager HM = AIHeros[s].GetComponent<HeroManager>();
		if(HM.State == HeroManager.MyState.Die || HM.State == HeroManager.MyState.Escape)
			return ;
			
		StartCoroutine(SkillEnd(s));
		HM.State = HeroManager.MyState.Skill;

	}

	IEnumerator WaitMoment (int s)
	{

		while(true)
		{
			yield return new WaitForSeconds(2);
		
			HeroManager manager = AIHeros[s].GetComponent<HeroManager>();
			if(manager.State == HeroManager.MyState.Die || manager.State == HeroManager.MyState.Escape )
			{
				yield break;
			}
			if(!DataSource.AnimationTimeNor){
				continue ;
			}
			if(AIHeros[s].GetComponent<RoleData>().HasDebuffIce)
			{
				continue ;
			}
			UseSkill(s);
			yield break;
		}
	}

	IEnumerator SkillEnd (int s)
	{
		yield return new WaitForSeconds(1.3f);
		HeroManager manager = AIHeros[s].GetComponent<HeroManager>();
		if(manager.State == HeroManager.MyState.Die || manager.State == HeroManager.MyState.Escape )
		{
			// Zeroing HeroSkillCD leaves this hero with no cooldown value.
			HeroCD[s] = 0;
			HeroSkillCD[s] = 0;
		}
		else
		{
			HeroCD[s] = 0;
			StartCoroutine(AISkillStart(s));
		}
	}
	
	public void StopAllCd()
	{
		_stopSkill = true;
		// This also ends SkillEnd and WaitMoment coroutines, so no hero resumes its count until
		// StartAllCD runs again.
		StopAllCoroutines();
		for(int i = 0 ; i < HeroCD.Length ; ++i)
		{
			HeroCD[i] = 0;
		}
		
	}
	
	public void AiCdDelay ( HeroManager target , int deley)
	{

	}
}
