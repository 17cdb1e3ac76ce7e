/*
 * Applies leader bonuses to heroes. GetLeaderSkill hands out LeaderAllInOne, which reads the
 * owner's SkillLeader and has GetMyLeaderSkill pick one of the four-argument routines by
 * SkillViceId into the shared MyLeaderSkill field. It then resolves a target set by
 * SkillTargetType through TargetHeros and runs the routine with SkillDataLeader[0] and [1].
 * Routines either change stats once through SkillTool or RoleData fields, subscribe handlers to
 * DataManager events (hit, critical, dodge, damage taken, kill) that act each time the event
 * fires, or start healing coroutines on this component. A second family of routines with the event
 * signature filters a passed list by Country, Character or Sex. The private float fields carry a
 * value from a setup routine to the handlers that read it later.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using System.Linq;
using System.Collections;

public class SkillLeaderData : MonoBehaviour {

	/// <summary>
	/// Its methods AtkXiXue and AddAttackBuffIce/Fire/Poison/Thunder are what the proc-adding
	/// routines subscribe to each hero's CheckAfterHitEnemy, so the odds and values these routines
	/// raise are read through them.
	/// </summary>
	public SkillItem SkillItem;




	/// <summary>
	/// Each of these holds one SkillDataLeader value stored by a setup routine and read by the
	/// matching S-handler when its event fires. There is one field per component, not per hero, so
	/// a second setup call with a different value changes the effect for every hero already
	/// subscribed.
	/// </summary>
	private float _dataDongZhuo;
	private float _dataXiaoQiao;
	private float _dataDaQiao;
	private float _dataXiaHouDun;
	private float _dataYuanShao;
	private float _dataJiangZiYa;

	public void Setup()
    {
		
    }

	private Dictionary<string, Action<HeroManager, DataManager, RoleData, List<HeroManager>>> _leaderSkill;
	/// <summary>
	/// Country and Character filters below each build a new List, reading RoleData through
	/// GetComponent and keeping input order. Country uses codes 1 to 4 and Character 0 to 2.
	/// Example: heroes with Country 1, 2, 1 passed to GetShuGuo return the first and third. An
	/// empty input gives an empty list.
	/// </summary>
	List<HeroManager> GetShuGuo(IEnumerable<HeroManager> targetList)
	{
		return targetList.Where(o => o.GetComponent<RoleData>().Country == 1).ToList();
	}

	List<HeroManager> GetWuGuo(IEnumerable<HeroManager> targetList)
	{
		return targetList.Where(o => o.GetComponent<RoleData>().Country == 2).ToList();
	}

	List<HeroManager> GetWeiGuo(IEnumerable<HeroManager> targetList)
	{
		return targetList.Where(o => o.GetComponent<RoleData>().Country == 3).ToList();
	}

	List<HeroManager> GetQunXiong(IEnumerable<HeroManager> targetList)
	{
		return targetList.Where(o => o.GetComponent<RoleData>().Country == 4).ToList();
	}

	List<HeroManager> GetArcher(IEnumerable<HeroManager> targetList)
	{
		return targetList.Where(o => o.GetComponent<RoleData>().Character == 1).ToList();
	}

	List<HeroManager> GetFighter(IEnumerable<HeroManager> targetList)
	{
		return targetList.Where(o => o.GetComponent<RoleData>().Character == 0).ToList();
	}

	List<HeroManager> GetWizard(IEnumerable<HeroManager> targetList)
	{
		return targetList.Where(o => o.GetComponent<RoleData>().Character == 2).ToList();
	}


	

	/// <summary>
	/// The stat helpers below loop over the targets and hand each hero plus the value to one
	/// SkillTool call. An empty sequence changes nothing, and calling a helper twice on the same
	/// hero applies the change twice.
	/// </summary>
	void HpMaxUp(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			SkillTool.HpMax_Change(hero, val);
		}
	}
	void SubCd(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			SkillTool.SubCD_Point(hero, val);
		}
	}

	/// <summary>
	/// The same value goes to both the physical and the skill reduction, so 10 lowers both by the
	/// amount SkillTool applies for 10.
	/// </summary>
	void SubDamage(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			SkillTool.SubPhyDamagePoint(hero, val);
			SkillTool.SubSkillDamagePoint(hero, val);
		}
	}

	void AtkUp(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			SkillTool.ATK_ChangePoint(hero, val);
		}
	}

	void DodgeUp(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			SkillTool.Dodge_Change(hero, val);
		}
	}

	void AtksUp(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			SkillTool.ATKS_Change(hero, val);
		}
	}
	/// <summary>
	/// Unlike its neighbours it takes a List rather than any IEnumerable, so lazy query results
	/// from TargetHeros cannot be passed without ToList.
	/// </summary>
	void SkillDamageUp(List<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			SkillTool.ASkill_Change(hero, val);
		}
	}



	/// <summary>
	/// The immunity helpers add straight to the odds fields on RoleData, with no cap here. Repeated
	/// calls stack: two calls of 20 add 40.
	/// </summary>
	void ImmuneIce(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			hero.GetComponent<RoleData>().OddsImmuneIce += val;
		}
	}

	void ImmuneFire(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			hero.GetComponent<RoleData>().OddsImmuneFire += val;
		}
	}

	void ImmunePoison(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			hero.GetComponent<RoleData>().OddsImmunePoison += val;
		}
	}

	void ImmuneThunder(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			hero.GetComponent<RoleData>().OddsImmuneThunder += val;
		}
	}


	/// <summary>
	/// Val is a float because callers pass a fraction, as WeiYan turns 15 into 0.15. Each call also
	/// adds another CheckAfterHitEnemy subscription. Because C# multicast delegates keep
	/// duplicates, a hero given this twice runs the handler twice per hit.
	/// </summary>
	void AtkXiXue(IEnumerable<HeroManager> targetList, float val)
	{
		foreach (var hero in targetList)
		{
			hero.GetComponent<RoleData>()._aXiXue += val;


			hero.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AtkXiXue;
		}
	}

	/// <summary>
	/// Raising OddsIce only matters together with the subscribed handler. As with AtkXiXue, each
	/// call adds one more subscription, so the handler can run several times per hit for a hero
	/// targeted more than once.
	/// </summary>
	void AtkAddIce(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			hero.GetComponent<RoleData>().OddsIce += val;
			hero.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffIce;
		}
	}

	void AtkAddFire(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			hero.GetComponent<RoleData>().OddsFire += val;
			hero.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffFire;
		}
	}

	void AtkAddPoinson(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			hero.GetComponent<RoleData>().OddsPoison += val;
			hero.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffPoison;
		}
	}

	void AtkAddThunder(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			hero.GetComponent<RoleData>().OddsThunder += val;
			hero.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffThunder;
		}
	}

	void RecoverFactor(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			SkillTool.a_RecoverHp(hero, val);
		}
	}

	void CriticalAUp(IEnumerable<HeroManager> targetList, int val)
	{
		foreach (var hero in targetList)
		{
			SkillTool.Critical_Change(hero, val);
		}
	}



	/// <summary>
	/// Holds the delegate most recently handed out by GetLeaderSkill.
	/// </summary>
	private Action<HeroManager, DataManager, RoleData, List<HeroManager>> Skill;

	/// <summary>
	/// Returns LeaderAllInOne bound to this component, whatever hero is passed. The caller invokes
	/// it later with the event-style arguments, and only the first argument is read by
	/// LeaderAllInOne.
	/// </summary>
	public Action<HeroManager, DataManager, RoleData, List<HeroManager>> GetLeaderSkill(HeroManager o)
	{
		Skill = LeaderAllInOne;

		return Skill;
	}



	/// <summary>
	/// Runs one leader skill for owner. The vice-skill id selects the routine, the target-type id
	/// selects who receives it, and SkillDataLeader supplies value1 and value2. GetMyLeaderSkill
	/// must run first because it assigns the shared MyLeaderSkill that is invoked next.
	/// </summary>
	void LeaderAllInOne(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> target)
	{
		var leader = owner.RoleData.SkillLeader;

		GetMyLeaderSkill(leader.SkillViceId);

		// TargetHeros returns null for a target-type number outside 0 to 12. Most results are lazy
		// queries, evaluated only when the chosen routine iterates them.
		IEnumerable<HeroManager> viceTarget = TargetHeros(owner, leader.SkillTargetType);
		if (MyLeaderSkill != null)
		{
			MyLeaderSkill(owner, owner.RoleData.SkillDataLeader[0], owner.RoleData.SkillDataLeader[1], viceTarget);
		}
		// The ids are recorded after the routine has run, so code reading LeaderNum sees the skill
		// that was applied.
		owner.RoleData.LeaderNum = leader.SkillViceId;
		owner.RoleData.LeaderTargetNum = leader.SkillTargetType;
	}

	/// <summary>
	/// Returns the owner's Team.MyHeros list, or null when no owner is given. Callers below iterate
	/// the result directly.
	/// </summary>
	static IEnumerable<HeroManager> GetTeamHeros(HeroManager owner = null)
	{
		if (owner != null)
		{
			List<HeroManager> targetList = owner.GetComponent<RoleData>().Team.MyHeros;
			return targetList;
		}
		return null;
	}

	

	

	/// <summary>
	/// The routines from here share the event signature. Each reads its numbers from the roleData
	/// argument, not from owner, and applies them to targetList or to the owner's team. Example:
	/// SkillDataLeader [0]=20 and [1]=300 give every Country 1 hero in targetList AtkUp 20 and
	/// HpMaxUp 300.
	/// </summary>
	void LiuBei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var shuGuo = GetShuGuo(targetList);
		AtkUp(shuGuo, roleData.SkillDataLeader[0]);
		HpMaxUp(shuGuo, roleData.SkillDataLeader[1]);
	}

	/// <summary>
	/// Only Character 0 heroes gain ProfessionOverValue. CanBeProOver is set false on those same
	/// heroes, so the two changes always go together.
	/// </summary>
	void GuanYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		foreach (var hero in targetList)
		{
			if (hero.RoleData.Character != 0)
				continue;
			hero.RoleData.ProfessionOverValue += roleData.SkillDataLeader[0];
			hero.RoleData.CanBeProOver = false;
		}

	}

	void ZhaoYun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		DodgeUp(targetList, roleData.SkillDataLeader[0]);
	}

	void ZhangFei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var fighter = GetFighter(targetList);
		AtkUp(fighter, roleData.SkillDataLeader[0]);
	}

	void ZhuGeLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		SubCd(targetList, roleData.SkillDataLeader[0]);

	}

	void MaChao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		HpMaxUp(targetList, roleData.SkillDataLeader[0]);
	}

	void HuangZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var archer = GetArcher(targetList);
		AtksUp(archer, roleData.SkillDataLeader[0]);
	}

	void HuangYueYing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		HpMaxUp(targetList, roleData.SkillDataLeader[0]);
	}

	void JiangWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkUp(targetList, roleData.SkillDataLeader[0]);
		AtksUp(targetList, roleData.SkillDataLeader[1]);
	}

	void PangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		SubCd(targetList, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// SkillDataLeader holds a whole-number percentage: 15 becomes 0.15 before AtkXiXue adds it to
	/// _aXiXue.
	/// </summary>
	void WeiYan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		float val = roleData.SkillDataLeader[0] * 0.01f;
		AtkXiXue(targetList, val);
	}

	void XuShu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkAddPoinson(targetList, roleData.SkillDataLeader[0]);
	}

	void FaZheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkAddPoinson(targetList, roleData.SkillDataLeader[0]);
	}

	void LiuShan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var shuGuo = GetShuGuo(targetList);
		AtkUp(shuGuo, roleData.SkillDataLeader[0]);
		HpMaxUp(shuGuo, roleData.SkillDataLeader[1]);
	}

	void ZhangBao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var archer = GetArcher(targetList);
		HpMaxUp(archer, roleData.SkillDataLeader[0]);
	}

	void MaDai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var archer = GetArcher(targetList);
		HpMaxUp(archer, roleData.SkillDataLeader[0]);
	}

	void GuanXing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var fighter = GetFighter(targetList);
		HpMaxUp(fighter, roleData.SkillDataLeader[0]);
	}

	void GuanPing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var fighter = GetFighter(targetList);
		HpMaxUp(fighter, roleData.SkillDataLeader[0]);
	}

	void MaLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneIce(targetList, roleData.SkillDataLeader[0]);
	}

	void MaSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmunePoison(targetList, roleData.SkillDataLeader[0]);
	}

	void JianYong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmunePoison(targetList, roleData.SkillDataLeader[0]);
	}

	void ZhouCang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		ImmuneFire(targetList, roleData.SkillDataLeader[0]);
	}

	void LiaoHua(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneThunder(targetList, roleData.SkillDataLeader[0]);
	}

	void XiaHouBa(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmunePoison(targetList, roleData.SkillDataLeader[0]);
	}

	void SunJian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var wuGuo = GetWuGuo(targetList);
		HpMaxUp(wuGuo, roleData.SkillDataLeader[0]);
	}

	void SunCe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var wuGuo = GetWuGuo(targetList);
		DodgeUp(wuGuo, roleData.SkillDataLeader[0]);
	}

	void SunQuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var wuGuo = GetWuGuo(targetList);
		RecoverFactor(wuGuo, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// Starts one coroutine per target on this component, not on the hero. As with any Unity
	/// coroutine, they stop if this component is destroyed or its GameObject deactivated.
	/// </summary>
	void SunShangXiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		foreach (var hero in targetList)
		{
			StartCoroutine(SSunShangXiang(hero, roleData.SkillDataLeader[0]));
		}

	}

	/// <summary>
	/// Ticks every 6 seconds, so the first heal comes 6 seconds after start. The loop ends only
	/// when the hero's Hp is at or below zero at a tick. At full Hp the tick does nothing but keeps
	/// looping.
	/// </summary>
	IEnumerator SSunShangXiang(HeroManager owner, int val)
	{
		RoleData data = owner.GetComponent<RoleData>();
		while (true)
		{
			yield return new WaitForSeconds(6);
			if (data.Hp <= 0)
			{
				yield break;
			}
			if (data.Hp < data.HpMax)
			{
				SkillTool.HpRecoverHpMAXPoint(owner, val, false);
			}
		}
	}

	

	void ZhouYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		SubCd(targetList, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// Every hero on the owner's team becomes Character 1, whatever targetList holds. Any later
	/// filter on Character 1, such as GetArcher or target type 7, then counts all of them. The
	/// outcome therefore depends on whether this runs before or after other routines.
	/// </summary>
	void LuXun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			RoleData data = hero.GetComponent<RoleData>();
			data.Character = 1;
			data.CanBeProOver = false;
		}
	}

	void XiaoQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		DodgeUp(targetList, roleData.SkillDataLeader[0]);
	}
	/// <summary>
	/// Truncates the stored float to int before healing the owner. For example, 12.9 becomes 12.
	/// </summary>
	void SXiaoQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		SkillTool.HpRecoverHpMAXPoint(owner, (int)_dataXiaoQiao, false);
	}

	void LvMeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var wizard = GetWizard(targetList);
		AtkUp(wizard, roleData.SkillDataLeader[0]);
	}

	void TaiShiCi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var archer = GetArcher(targetList);
		AtksUp(archer, roleData.SkillDataLeader[0]);
	}

	void HuangGai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		foreach (var hero in targetList)
		{
			SkillTool.AddFireTime(hero, roleData.SkillDataLeader[0]);
		}
	}

	void LingTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		DodgeUp(targetList, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// The value is stored before subscribing, because SDaQiao reads _dataDaQiao only when
	/// CheckDodge fires.
	/// </summary>
	void DaQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		_dataDaQiao = roleData.SkillDataLeader[0];
		foreach (var hero in targetList)
		{
			hero.GetComponent<DataManager>().CheckDodge += SDaQiao;
		}
	}

	/// <summary>
	/// Owner here is the hero the event reports, not the leader. The stored value is truncated to
	/// int and passed to SkillTool.CdFightUp.
	/// </summary>
	void SDaQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		SkillTool.CdFightUp(owner, (int)_dataDaQiao);
	}

	void GanNing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var archer = GetArcher(targetList);
		AtksUp(archer, roleData.SkillDataLeader[0]);
	}

	void ZhouTai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		DodgeUp(targetList, roleData.SkillDataLeader[0]);
	}

	void ZhangZhao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		SubCd(targetList, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// Ignores targetList and scans the whole team, boosting attack speed only for Character 1
	/// heroes.
	/// </summary>
	void BuLianShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			RoleData data = hero.GetComponent<RoleData>();
			if (data.Character == 1)
			{
				SkillTool.ATKS_Change(hero, roleData.SkillDataLeader[0]);
			}
		}
	}

	void LuSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		foreach (var hero in targetList)
		{
			SkillTool.AddFireTime(hero, roleData.SkillDataLeader[0]);
		}
	}

	/// <summary>
	/// Only targets with Sex 1 get the attack-speed change. The others are skipped.
	/// </summary>
	void MaZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		foreach (var hero in targetList)
		{
			RoleData data = hero.GetComponent<RoleData>();
			if (data.Sex == 1)
			{
				SkillTool.ATKS_Change(hero, roleData.SkillDataLeader[0]);
			}
		}
	}

	void ZhuGeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneFire(targetList, roleData.SkillDataLeader[0]);
	}

	void DingFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneFire(targetList, roleData.SkillDataLeader[0]);
	}

	void ChengPu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneIce(targetList, roleData.SkillDataLeader[0]);
	}

	void PanZhang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneFire(targetList, roleData.SkillDataLeader[0]);
	}

	void ZhuRan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneThunder(targetList, roleData.SkillDataLeader[0]);
	}

	void XuSheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmunePoison(targetList, roleData.SkillDataLeader[0]);
	}

	void CaoCao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var wouGuo = GetWeiGuo(targetList);
		AtkUp(wouGuo, roleData.SkillDataLeader[0]);
	}

	void CaoPi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var wouGuo = GetWeiGuo(targetList);
		AtksUp(wouGuo, roleData.SkillDataLeader[0]);
	}

	void GuoJia(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		foreach (var hero in targetList)
		{
			if (hero.RoleData.Character != 2)
				continue;
			hero.RoleData.ProfessionOverValue += roleData.SkillDataLeader[0];
			hero.RoleData.CanBeProOver = false;
		}
		
	}

	void SiMaYi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var wizard = GetWizard(targetList);
		SubCd(wizard, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// The same value is added to all four immunity odds of every team hero. For example, 10 gives
	/// +10 fire, ice, thunder and poison.
	/// </summary>
	void ZhangLiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			RoleData data = hero.GetComponent<RoleData>();
			data.OddsImmuneFire += roleData.SkillDataLeader[0];
			data.OddsImmuneIce += roleData.SkillDataLeader[0];
			data.OddsImmuneThunder += roleData.SkillDataLeader[0];
			data.OddsImmunePoison += roleData.SkillDataLeader[0];
		}
	}

	void XuChu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var fighter = GetFighter(targetList);
		AtkUp(fighter, roleData.SkillDataLeader[0]);
	}

	void DianWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var fighter = GetFighter(targetList);
		CriticalAUp(fighter, roleData.SkillDataLeader[0]);
	}

	void ZhenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		SkillDamageUp(targetList, roleData.SkillDataLeader[0]);
	}

	void XunYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var wizard = GetWizard(targetList);
		AtkAddIce(wizard, roleData.SkillDataLeader[0]);
	}

	void CaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		SubDamage(targetList, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// Each target first takes skill damage of one fifth of its own HpMax, attributed to owner.
	/// Example: HpMax 1234 gives 246.8, which is cast to 246. Afterwards every target gains ice
	/// odds and the ice handler.
	/// </summary>
	void JiaXu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		foreach (var hero in targetList)
		{
			
			RoleData data = hero.GetComponent<RoleData>();
			float damage = data.HpMax * 0.2f;

			SkillTool.DamageHpSkill(hero, (int)(damage), owner);
		}
		AtkAddIce(targetList, roleData.SkillDataLeader[0]);
	}

	void YuJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var fighter = GetFighter(targetList);
		HpMaxUp(fighter, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// Subscribes the whole team to CheckDF. The percentage is stored in _dataXiaHouDun for the
	/// handler to read.
	/// </summary>
	void XiaHouDun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		_dataXiaHouDun = roleData.SkillDataLeader[0];
		foreach (var hero in team)
		{
			hero.GetComponent<DataManager>().CheckDF += SXiaHouChun;
		}
	}

	/// <summary>
	/// Returns a share of the attacker's PassDamage to roleData.DamageSource. Example: PassDamage
	/// 333 with a stored 30 gives 333*30/100 = 99.9, cast to 99 immediate damage from owner.
	/// </summary>
	void SXiaHouChun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		int fightUp = (int)(roleData.DamageSource.RoleData.PassDamage * _dataXiaHouDun / 100);
		SkillTool.DamageHpImmediatet(roleData.DamageSource, fightUp, owner);
	}

	void CaiWenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var wizard = GetWizard(targetList);
		AtkAddIce(wizard, roleData.SkillDataLeader[0]);
	}

	void ZhangHe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		SubCd(targetList, roleData.SkillDataLeader[0]);
	}

	void PangDe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var fighter = GetFighter(targetList);
		HpMaxUp(fighter, roleData.SkillDataLeader[0]);
	}

	void LiDian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneIce(targetList, roleData.SkillDataLeader[0]);
	}

	void LeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneIce(targetList, roleData.SkillDataLeader[0]);
	}

	void ChengYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneIce(targetList, roleData.SkillDataLeader[0]);

	}

	void XunYou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneFire(targetList, roleData.SkillDataLeader[0]);
	}

	void YangXiu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneThunder(targetList, roleData.SkillDataLeader[0]);
	}

	void DengAi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmunePoison(targetList, roleData.SkillDataLeader[0]);
	}

	void LvBu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkUp(targetList, roleData.SkillDataLeader[0]);
		AtksUp(targetList, roleData.SkillDataLeader[1]);
	}

	void DiaoChan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtksUp(targetList, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// The same handler goes on both the normal-attack and the skill kill events, so a kill by
	/// either path triggers it.
	/// </summary>
	void DongZhuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		_dataDongZhuo = roleData.SkillDataLeader[0];
		foreach (var hero in team)
		{
			hero.GetComponent<DataManager>().CheckKillTargetNormal += SDongZhuo;
			hero.GetComponent<DataManager>().CheckKillTargetSkill += SDongZhuo;
		}
	}

	/// <summary>
	/// Reads KillTarget from the killer's RoleData, has SkillTool.GetMakeHpMaxDamage turn it and
	/// the stored value into an amount, and heals the killer by that amount.
	/// </summary>
	void SDongZhuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		RoleData data = owner.GetComponent<RoleData>();
		int fightUp = SkillTool.GetMakeHpMaxDamage(data.KillTarget, (int)_dataDongZhuo);
		SkillTool.HpRecover(owner, fightUp, false);
	}

	void XiangYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtksUp(targetList, roleData.SkillDataLeader[0]);
	}

	void HanXin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var qunXiong = GetQunXiong(targetList);
		AtkUp(qunXiong, roleData.SkillDataLeader[0]);
	}

	void ZhangLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		SubCd(targetList, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// The value is stored first because SJiangZiYa reads _dataJiangZiYa only when a critical
	/// occurs.
	/// </summary>
	void JiangZiYa(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		_dataJiangZiYa = roleData.SkillDataLeader[0];
		foreach (var hero in targetList)
		{
			hero.GetComponent<DataManager>().CheckCritical += SJiangZiYa;
		}
	}

	/// <summary>
	/// Each critical raises the owner's critical stat again by the stored value, so the bonus grows
	/// with every critical: three criticals add it three times. It also puts a thunder buff on the
	/// current target for SkillTool.GetThunderTime(owner).
	/// </summary>
	void SJiangZiYa(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		SkillTool.Critical_Change(owner, (int)_dataJiangZiYa);
		BuffSystem.AddBuff_Thunder(roleData.Target, SkillTool.GetThunderTime(owner));
	}

	void LiuBang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var qunXiong = GetQunXiong(targetList);
		AtksUp(qunXiong, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// Subscribes through the hero's DataManager property, so each target needs it set.
	/// </summary>
	void YuanShao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		foreach (var hero in targetList)
		{
			hero.DataManager.CheckCritical += SYuanShao;
		}
	}

	/// <summary>
	/// Reads SkillDataSpecial, not SkillDataLeader, from the roleData the event passes. Example:
	/// target HpMax 2000 with [0]=5 gives 2000*5*0.01 = 100 added to PassDamage. The double is
	/// truncated when cast.
	/// </summary>
	void SYuanShao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		double damage = owner.RoleData.Target.RoleData.HpMax * roleData.SkillDataSpecial[0] * 0.01;
		owner.RoleData.PassDamage += (int)damage;
	}

	void ZhangJiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkAddThunder(targetList, roleData.SkillDataLeader[0]);
	}

	void MengHuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			SkillTool.HpMax_Change(hero, roleData.SkillDataLeader[0]);
		}
	}

	void ZhuRongFuRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			RoleData data = hero.GetComponent<RoleData>();
			data._aRecoveHp += roleData.SkillDataLeader[0];
		}
	}

	void ZuoCi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			RoleData data = hero.GetComponent<RoleData>();
			if (data.Sex == 1)
			{
				SkillTool.SubPhyDamagePoint(hero, roleData.SkillDataLeader[0]);
				SkillTool.SubSkillDamagePoint(hero, roleData.SkillDataLeader[0]);
			}
		}
	}

	void HuaTuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		SubDamage(targetList, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// YanLiang and WenChou subscribe the same SYanLiang handler to the whole team. A team with
	/// both leaders has it twice on every hero.
	/// </summary>
	void YanLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			hero.DataManager.CheckCritical += SYanLiang;
		}
	}

	void WenChou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			hero.DataManager.CheckCritical += SYanLiang;
		}
	}

	/// <summary>
	/// Unlike SYuanShao this uses the target's current Hp. Example: Hp 800 with
	/// SkillDataSpecial[0]=10 adds 80 to PassDamage.
	/// </summary>
	void SYanLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		double damage = owner.RoleData.Target.RoleData.Hp * roleData.SkillDataSpecial[0] * 0.01;
		owner.RoleData.PassDamage += (int)damage;
	}

	void YuJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			SkillTool.CriticalAdd_Change(hero, roleData.SkillDataLeader[0]);
		}
	}

	void ChenGong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkAddThunder(targetList, roleData.SkillDataLeader[0]);
	}

	void TianFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkAddThunder(targetList, roleData.SkillDataLeader[0]);
	}

	void ZhangBao2(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkAddThunder(targetList, roleData.SkillDataLeader[0]);
	}

	void ZhangLiang2(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkAddThunder(targetList, roleData.SkillDataLeader[0]);
	}

	void LiuBiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkAddThunder(targetList, roleData.SkillDataLeader[0]);
	}

	void HuaXiong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkUp(targetList, roleData.SkillDataLeader[0]);
	}

	void PanFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		AtkUp(targetList, roleData.SkillDataLeader[0]);
	}

	void WuDunWeiShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmunePoison(targetList, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// Like the routines below it, this ignores targetList and applies to every hero from
	/// GetTeamHeros.
	/// </summary>
	void XianZhenSiShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			SkillTool.Critical_Change(hero, roleData.SkillDataLeader[0]);
		}
	}

	void DaJiShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			SkillTool.CriticalAdd_Change(hero, roleData.SkillDataLeader[0]);
		}
	}

	void TieBiKongXian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			SkillTool.ATKS_Change(hero, roleData.SkillDataLeader[0]);
		}
	}

	/// <summary>
	/// Value [0] goes to attack speed and value [1] to critical, so both SkillDataLeader slots must
	/// be filled.
	/// </summary>
	void LianNuJiBing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		var team = GetTeamHeros(owner);
		foreach (var hero in team)
		{
			SkillTool.ATKS_Change(hero, roleData.SkillDataLeader[0]);
			SkillTool.Critical_Change(hero, roleData.SkillDataLeader[1]);
		}
	}

	void MingDiShou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmunePoison(targetList, roleData.SkillDataLeader[0]);
	}

	void HuFengDaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneFire(targetList, roleData.SkillDataLeader[0]);
	}

	void WenQuanShaMi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneThunder(targetList, roleData.SkillDataLeader[0]);
	}

	void FuFaShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList) 
	{
		ImmuneIce(targetList, roleData.SkillDataLeader[0]);
	}

	/// <summary>
	/// Maps a target-type number to a hero set: 0 is the owner alone, and 1 to 12 are prefixes of
	/// Team.MyHeros filtered by position, sex, character or country. Any other number returns null,
	/// and a routine that iterates the result would then fail.
	/// </summary>
	IEnumerable<HeroManager> TargetHeros(HeroManager owner, int num)
	{
		switch (num)
		{
			case 0:
				return GetMyHero(owner);
			case 1:
				return GetMyHeros(owner);
			case 2:
				return GetRowHeros(owner);
			case 3:
				return GetColumnHeros(owner);
			case 4:
				return GetFrontHeros(owner);
			case 5:
				return GetMyHerosInFemale(owner);
			case 6:
				return GetMyHerosInWarrior(owner);
			case 7:
				return GetMyHerosInAncher(owner);
			case 8:
				return GetMyHerosInMage(owner);
			case 9:
				return GetMyHerosInShu(owner);
			case 10:
				return GetMyHerosInWei(owner);
			case 11:
				return GetMyHerosInWu(owner);
			case 12:
				return GetMyHerosInQun(owner);
			default:
				return null;
		}
	}

	/// <summary>
	/// Builds a fresh one-element list so the owner-only case can be handled like the team queries.
	/// </summary>
	IEnumerable<HeroManager> GetMyHero(HeroManager owner)
	{
		var myhero = new List<HeroManager> { owner };
		return myhero;
	}

	/// <summary>
	/// TakeWhile with index &lt;= TargetNum keeps the first TargetNum+1 heroes. For example,
	/// TargetNum 2 keeps indexes 0 to 2. Of those, heroes in the owner's seat or three seats later
	/// pass, so an owner in Seat 1 selects Seats 1 and 4.
	/// </summary>
	IEnumerable<HeroManager> GetColumnHeros(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		// The query is lazy and captures owner, so TargetNum, seats and the MyHeros contents are
		// read when it is enumerated, not here. Enumerating it twice can give different heroes if
		// those change in between.
		var myhero = heroManagers.TakeWhile((hero, index) => index <= owner.RoleData.TargetNum).Where(x => x.RoleData.Seat == owner.RoleData.Seat + 3 || x.RoleData.Seat == owner.RoleData.Seat);
		return myhero;
	}

	IEnumerable<HeroManager> GetRowHeros(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		var myhero = heroManagers.TakeWhile((hero, index) => index <= owner.RoleData.TargetNum).Where(x => x.RoleData.Row == owner.RoleData.Row);
		return myhero;
	}

	/// <summary>
	/// Seats 1 and 4 are fixed numbers, so the result does not depend on the owner's own seat.
	/// </summary>
	IEnumerable<HeroManager> GetFrontHeros(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		var myhero = heroManagers.TakeWhile((hero, i) => i <= owner.RoleData.TargetNum).Where(x => x.RoleData.Seat == 1 || x.RoleData.Seat == 4);
		return myhero;
	}

	/// <summary>
	/// With a negative TargetNum the result is empty. With TargetNum at or above the last index, it
	/// is the whole list.
	/// </summary>
	IEnumerable<HeroManager> GetMyHeros(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		var myhero = heroManagers.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum);
		return myhero;
	}

	/// <summary>
	/// The country codes match the list filters above: 1 here, 3 for Wei, 2 for Wu and 4 for Qun.
	/// </summary>
	IEnumerable<HeroManager> GetMyHerosInShu(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		var myhero = heroManagers.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum).Where(x => x.RoleData.Country == 1);
		return myhero;
	}

	IEnumerable<HeroManager> GetMyHerosInWei(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		var myhero = heroManagers.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum).Where(x => x.RoleData.Country == 3);
		return myhero;
	}

	IEnumerable<HeroManager> GetMyHerosInWu(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		var myhero = heroManagers.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum).Where(x => x.RoleData.Country == 2);
		return myhero;
	}

	IEnumerable<HeroManager> GetMyHerosInQun(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		var myhero = heroManagers.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum).Where(x => x.RoleData.Country == 4);
		return myhero;
	}

	IEnumerable<HeroManager> GetMyHerosInFemale(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		var myhero = heroManagers.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum).Where(x => x.RoleData.Sex == 1);
		return myhero;
	}

	IEnumerable<HeroManager> GetMyHerosInAncher(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		var myhero = heroManagers.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum).Where(x => x.RoleData.Character == 1);
		return myhero;
	}

	IEnumerable<HeroManager> GetMyHerosInMage(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		var myhero = heroManagers.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum).Where(x => x.RoleData.Character == 2);
		return myhero;
	}

	IEnumerable<HeroManager> GetMyHerosInWarrior(HeroManager owner)
	{
		var heroManagers = owner.RoleData.Team.MyHeros;
		var myhero = heroManagers.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum).Where(x => x.RoleData.Character == 0);
		return myhero;
	}



	/// <summary>
	/// Vice-skill routines from here match MyLeaderSkill's signature: value1 is SkillDataLeader[0]
	/// and value2 is [1]. Here value1 raises attack and value2 raises max Hp on each target.
	/// </summary>
	void AtkHpUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			SkillTool.ATK_ChangePoint(hero, value1);
			SkillTool.HpMax_Change(hero, value2);
		}
	}

	/// <summary>
	/// This overload differs from SubCd(IEnumerable, int) only in its parameter list, and only
	/// value1 is read.
	/// </summary>
	void SubCd(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			SkillTool.SubCD_Point(hero, value1);
		}
	}
	/// <summary>
	/// Subscribes the same handler to both the normal and the skill damage-taken events, so either
	/// kind of hit triggers a reflection.
	/// </summary>
	void GiveBack(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
	{
		foreach (HeroManager hero in target)
		{
			hero.DataManager.CheckDF += SGiveBackAtk;
			hero.DataManager.CheckSkillDF += SGiveBackAtk;
		}
	}
	/// <summary>
	/// The attacker is captured into a local before the delay, so the reflection still reaches the
	/// hero that hit even if DamageSource changes within the 0.2 seconds. Example:
	/// SkillDataSpecial[0]=20 and MakeDamage 450 give 90, cast to int.
	/// </summary>
	public void SGiveBackAtk(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
	{
		HeroManager damageSource = owner.RoleData.DamageSource;

		float fightUp = roleData.SkillDataSpecial[0] * 0.01f * roleData.DamageSource.RoleData.MakeDamage;
		StartCoroutine(ISGiveBackAtk(owner, damageSource, (int)fightUp));
	}

	IEnumerator ISGiveBackAtk(HeroManager owner, HeroManager target, int value)
	{
		// WaitForSeconds uses scaled time, so pausing or slowing timeScale delays the reflection
		// too.
		yield return new WaitForSeconds(0.2f);
		SkillTool.ReflactionHp(target, value, owner);
	}

	void AtksUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			SkillTool.ATKS_Change(hero, value1);
		}
	}

	/// <summary>
	/// Adds value1 to _aXiXue as it is, without scaling, then subscribes the shared lifesteal
	/// handler once per call.
	/// </summary>
	void XiXue(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			hero.RoleData._aXiXue += value1;


			hero.DataManager.CheckAfterHitEnemy += SkillItem.AtkXiXue;
		}
	}

	void DodgeUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{

		foreach (HeroManager hero in target)
		{
			SkillTool.Dodge_Change(hero, value1);
		}
	}

	/// <summary>
	/// These four routines only clear a flag. Neither value is read, so any SkillDataLeader
	/// contents give the same result.
	/// </summary>
	void CantPosioned(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			hero.RoleData.CanPoisoned = false;
		}
	}

	void CantFrozen(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			hero.RoleData.CanFrozen = false;
		}
	}
	


	void CantThundered(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			hero.RoleData.CanThundered = false;
		}
	}

	void CantFired(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			hero.RoleData.CanFired = false;
		}
	}

	/// <summary>
	/// The anonymous handler captures value1. No reference to it is kept, so it cannot be removed
	/// later with -=. A killer for which CheckHeroDie returns true gets no heal.
	/// </summary>
	void KillCure(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{

		foreach (HeroManager hero in target)
		{
			hero.DataManager.CheckKillTargetNormal += delegate (HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
			{
				if (SkillTool.CheckHeroDie(myowner))
				{
					return;
				}
				SkillTool.HpRecoverHpMAXPoint(myowner, value1, false);
			};
		}

	}

	/// <summary>
	/// The same odds-plus-handler pattern as the list-based helpers, taking the chance from value1.
	/// </summary>
	void AtkAddPosion(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			hero.RoleData.OddsPoison += value1;


			hero.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffPoison;
		}
	}

	void AtkAddIce(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			hero.RoleData.OddsIce += value1;


			hero.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffIce;
		}
	}

	void AtkAddFire(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			hero.RoleData.OddsFire += value1;


			hero.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffFire;
		}
	}

	void AtkAddThunder(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			hero.RoleData.OddsThunder += value1;


			hero.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffThunder;
		}
	}

	/// <summary>
	/// Adds a share of the target's current Hp to PassDamage on each critical. Example: PassDamage
	/// 300, target Hp 1000, value1 5 gives 300 + 50 = 350.
	/// </summary>
	void CriticalWithTargetCurrentHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{

		foreach (HeroManager hero in target)
		{
			hero.DataManager.CheckCritical += delegate (HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
			{
				double currentDamage = myowner.RoleData.PassDamage + myowner.RoleData.Target.RoleData.Hp * value1 * 0.01;
				myowner.RoleData.PassDamage = (int)currentDamage;
			};
		}

	}

	/// <summary>
	/// Same as above but scaled by Hp_Max. Example: Hp_Max 4000 with value1 2 adds 80.
	/// </summary>
	void CriticalWithTargetMaxHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{

		foreach (HeroManager hero in target)
		{
			hero.DataManager.CheckCritical += delegate (HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
			{
				double currentDamage = myowner.RoleData.PassDamage + myowner.RoleData.Target.RoleData.Hp_Max * value1 * 0.01;
				myowner.RoleData.PassDamage = (int)currentDamage;
			};
		}

	}

	/// <summary>
	/// Every critical adds value1 to OddsThunder, subscribes one more thunder handler and adds
	/// value2 to critical damage. After three criticals the odds have grown by 3*value1 and three
	/// extra handler subscriptions run on each hit.
	/// </summary>
	void AfterCriticalAddThunderAndCritical(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{

		foreach (HeroManager hero in target)
		{
			hero.DataManager.CheckCritical += delegate (HeroManager me, DataManager y, RoleData z, List<HeroManager> u)
			{
				me.RoleData.OddsThunder += value1;


				me.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffThunder;

				SkillTool.CriticalAdd_Change(me, value2);
			};
		}

	}

	/// <summary>
	/// The heal call is given the negative value, so value1 10 passes -10. Value2 sets the ice
	/// odds.
	/// </summary>
	void HpDownAtkAddIce(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{

		foreach (HeroManager hero in target)
		{
			SkillTool.HpRecoverHpMAXPoint(hero, -value1, false);
			hero.RoleData.OddsIce += value2;


			hero.DataManager.CheckAfterHitEnemy += SkillItem.AddAttackBuffIce;
		}
	}

	/// <summary>
	/// The three No… routines below differ only in the Character code kept: 2 here, then 0, then 1.
	/// Only value1 is used.
	/// </summary>
	void NoWarriorBuffMage(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{

		foreach (HeroManager hero in target.Where(x => x.RoleData.Character == 2))
		{
			hero.RoleData.CanBeProOver = false;
			hero.RoleData.ProfessionOverValue += value1;
		}
	}

	void NoAncherBuffWarrior(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{

		foreach (HeroManager hero in target.Where(x => x.RoleData.Character == 0))
		{
			hero.RoleData.CanBeProOver = false;
			hero.RoleData.ProfessionOverValue += value1;
		}
	}

	void NoMageBuffAncher(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{

		foreach (HeroManager hero in target.Where(x => x.RoleData.Character == 1))
		{
			hero.RoleData.CanBeProOver = false;
			hero.RoleData.ProfessionOverValue += value1;
		}
	}

	/// <summary>
	/// Value1 is the heal amount and value2 the interval in seconds. Each target gets its own
	/// coroutine on this component.
	/// </summary>
	void CureSomeTime(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			StartCoroutine(SCureSomeTime(hero, value1, value2));
		}
	}

	/// <summary>
	/// Waits first, so the first heal comes one interval after start. Death ends the loop. A won or
	/// lost game, or AnimationTimeNor being false, only skips that tick, as does Hp at or below
	/// zero.
	/// </summary>
	IEnumerator SCureSomeTime(HeroManager hero, int value, int durtime)
	{
		while (true)
		{
			yield return new WaitForSeconds(durtime);
			if (hero.State == HeroManager.MyState.Die)
			{
				yield break;
			}
			if (hero.GameManager.GameWin || hero.GameManager.GameOver || !DataSource.AnimationTimeNor)
			{
				continue;
			}
			if (hero.RoleData.Hp <= 0)
			{
				continue;
			}
			// The 10-point margin skips nearly full heroes: with HpMax 1000, Hp 995 gets no heal,
			// but Hp 989 does, along with the Hp effect buff.
			if (hero.RoleData.Hp < hero.RoleData.HpMax - 10)
			{
				SkillTool.HpRecoverHpMAXPoint(hero, value, false);
				BuffSystem.AddBuff_EffectHp(hero, 0);
			}
		}
	}

	void CriticalValueUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			SkillTool.CriticalAdd_Change(hero, value1);
		}
	}

	void SubDamageUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			SkillTool.SubPhyDamagePoint(hero, value1);
			SkillTool.SubSkillDamagePoint(hero, value1);
		}
	}

	void AtkAndAtksUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			SkillTool.ATK_ChangePoint(hero, value1);
			SkillTool.ATKS_Change(hero, value2);
		}
	}

	/// <summary>
	/// Like KillCure, but it has no death check before healing.
	/// </summary>
	void KillAndHeal(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			hero.DataManager.CheckKillTargetNormal += delegate (HeroManager myowner, DataManager y, RoleData z, List<HeroManager> u)
			{
				SkillTool.HpRecoverHpMAXPoint(myowner, value1, false);
			};
		}
	}

	void CureUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target) 
	{
		foreach (HeroManager hero in target)
		{
			SkillTool.a_RecoverHp(hero, value1);
		}
	}


	/// <summary>
	/// Assigned by GetMyLeaderSkill on every LeaderAllInOne call and invoked straight after, so it
	/// always holds the routine of the most recent call.
	/// </summary>
	Action<HeroManager, int, int, IEnumerable<HeroManager>> MyLeaderSkill;

	/// <summary>
	/// Ids 1 to 28 each select one routine. Names such as SubCd, AtksUp and DodgeUp bind to the
	/// four-argument overloads because the delegate type picks the overload. Any other id,
	/// including 0 and negatives, gets a delegate that only writes a log line.
	/// </summary>
	void GetMyLeaderSkill(int num)
	{
		switch (num)
		{
			case 1:
				MyLeaderSkill = AtkHpUp;
				break;
			case 2:
				MyLeaderSkill = SubCd;
				break;
			case 3:
				MyLeaderSkill = GiveBack;
				break;
			case 4:
				MyLeaderSkill = AtksUp;
				break;
			case 5:
				MyLeaderSkill = XiXue;
				break;
			case 6:
				MyLeaderSkill = DodgeUp;
				break;
			case 7:
				MyLeaderSkill = CantPosioned;
				break;
			case 8:
				MyLeaderSkill = CantFrozen;
				break;
			case 9:
				MyLeaderSkill = CantThundered;
				break;
			case 10:
				MyLeaderSkill = CantFired;
				break;
			case 11:
				MyLeaderSkill = KillCure;
				break;
			case 12:
				MyLeaderSkill = AtkAddPosion;
				break;
			case 13:
				MyLeaderSkill = AtkAddThunder;
				break;
			case 14:
				MyLeaderSkill = AtkAddIce;
				break;
			case 15:
				MyLeaderSkill = AtkAddFire;
				break;
			case 16:
				MyLeaderSkill = CriticalWithTargetCurrentHp;
				break;
			case 17:
				MyLeaderSkill = CriticalWithTargetMaxHp;
				break;
			case 18:
				MyLeaderSkill = AfterCriticalAddThunderAndCritical;
				break;
			case 19:
				MyLeaderSkill = HpDownAtkAddIce;
				break;
			case 20:
				MyLeaderSkill = NoWarriorBuffMage;
				break;
			case 21:
				MyLeaderSkill = NoAncherBuffWarrior;
				break;
			case 22:
				MyLeaderSkill = NoMageBuffAncher;
				break;
			case 23:
				MyLeaderSkill = CureSomeTime;
				break;
			case 24:
				MyLeaderSkill = CriticalValueUp;
				break;
			case 25:
				MyLeaderSkill = SubDamageUp;
				break;
			case 26:
				MyLeaderSkill = AtkAndAtksUp;
				break;
			case 27:
				MyLeaderSkill = KillAndHeal;
				break;
			case 28:
				MyLeaderSkill = CureUp;
				break;
			default:
                MyLeaderSkill = delegate (HeroManager a, int b, int c, IEnumerable<HeroManager> d)
                {
                    Debug.Log("统帅空空空");
                };
				break;
		}
	}
}
