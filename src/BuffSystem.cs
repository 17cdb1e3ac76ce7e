/*
 * Applies elemental debuffs (ice, thunder, fire, poison) and a set of positive effects to a
 * HeroManager by spawning pooled effect objects near the hero and handing the hero and a duration
 * to their BuffHit or Buff components. Every debuff follows the same sequence: a Try check (dead
 * hero, per-element permission flag, percentage immunity roll), then removal of any debuff
 * recorded on the hero, then spawning, then a sound. Positive effects skip the checks and only
 * spawn an object. State shared across calls lives on target.RoleData: the HasDebuff flags and the
 * stored debuff references that ClearBuff resets. All members are static, so the class is used
 * without an instance even though it derives from MonoBehaviour.
 */
using UnityEngine;
public class BuffSystem : MonoBehaviour
{
	#region [加冰冻的 Buff]
	/// <summary>
	/// Entry point for freezing a hero; durationTime is extra time on top of
	/// DataSource.IceDuration, so the default 0 gives exactly the base duration. When the Try check
	/// fails, nothing is spawned and no sound plays.
	/// </summary>
	public static void AddBuff_Ice(HeroManager target, int durationTime = 0)
	{
		//判断是否操作
		if (!TryAddBuff_Ice(target))
		{
			return;
		}

		// The permission and immunity checks run before clearing, so a resisted attempt leaves any
		// debuff already on the hero in place; only a successful one replaces it.
		if (CheckHasDeBuff(target))
		{
			ClearBuff(target);
		}

		// Ice takes two spawns: this one is only the hit animation and gets no duration, while
		// CreatBuff_Ice spawns the object that holds the timed debuff.
		GetEffect_Ice(target);
		CreatBuff_Ice(target, durationTime + DataSource.IceDuration);
        AudioController.Play("Skill_13_冰霜",AudioTool.soundVolume);
	}
	#endregion

	#region [加雷电的 Buff]
	/// <summary>
	/// Same sequence as ice, but one spawned object carries both the hit animation and the timed
	/// debuff, with durationTime added to DataSource.ThunderDaration.
	/// </summary>
	public static void AddBuff_Thunder(HeroManager target, int durationTime = 0)
	{
		if (!TryAddBuff_Thunder(target))
		{
			return;
		}

		if (CheckHasDeBuff(target))
		{
			ClearBuff(target);
		}

		GetEffect_Thunder(target, durationTime + DataSource.ThunderDaration);
		AudioController.Play("Skill_12_雷鸣",AudioTool.soundVolume);
	}
	#endregion

	#region [加火焰的 Buff]
	//添加火焰效果
	public static void AddBuff_Fire(HeroManager target, int durationTime = 0)
	{
		// Fire follows the thunder pattern: check, clear any recorded debuff, then spawn one
		// object whose BuffHit and Buff both receive the summed duration.
		if (!TryAddBuff_Fire(target))
		{
			return;
		}

		if (CheckHasDeBuff(target))
		{
			ClearBuff(target);
		}

		GetEffect_Fire(target, durationTime + DataSource.FireDuration);
		AudioController.Play("Skill_04_燃烧",AudioTool.soundVolume);
	}
	#endregion

	#region [加中毒的 Buff]
	/// <summary>
	/// Poison also uses the single-object pattern; its total is durationTime plus
	/// DataSource.PosionDuration.
	/// </summary>
	public static void AddBuff_Poinson(HeroManager target, int durationTime = 0)
	{
		if (!TryAddBuff_Poinson(target))
		{
			return;
		}

		if (CheckHasDeBuff(target))
		{
			ClearBuff(target);
		}

		GetEffect_Poinson(target, durationTime + DataSource.PosionDuration);
		AudioController.Play("Skill_05_洪水",AudioTool.soundVolume);
	}
	#endregion

	#region [英雄回血 增益]
	/// <summary>
	/// Healing runs without any death, permission or immunity check and does not clear existing
	/// debuffs.
	/// </summary>
	public static void AddBuff_EffectHp(HeroManager target, int durationTime = 0)
	{
		GetEffect_HpRecover(target);
		AudioController.Play("Skill_03_恢复",AudioTool.soundVolume);
	}
	#endregion

	#region [英雄攻击力 增益]
	/// <summary>
	/// The positive effects from here on pass durationTime through unchanged, with no base value
	/// from DataSource added and no check of the hero's state.
	/// </summary>
	public static void AddBuff_AtkUp(HeroManager target, int durationTime = 0)
	{
		GetEffect_AtkUp(target, durationTime);
	}
	#endregion


	#region [英雄Hp 增益]
	public static void AddHpCurrent(HeroManager target, int durationTime = 0)
	{
		GetHpCurrent(target, durationTime);
	}
	#endregion

	#region [英雄Critical 增益]
	public static void AddCritical(HeroManager target, int durationTime = 0)
	{
		GetCritical(target, durationTime);
	}
	#endregion

	#region [英雄CurtailDamage 增益]
	public static void AddCurtailDamage(HeroManager target, int durationTime = 0)
	{
		GetCurtailDamage(target, durationTime);
	}
	#endregion

	#region [英雄IceBuff 增益]
	public static void AddIceBuff(HeroManager target, int durationTime = 0)
	{
		GetIceBuff(target, durationTime);
	}
	#endregion

	#region [英雄Death 增益]
	public static void AddDeath(HeroManager target, int durationTime = 0)
	{
		GetDeath(target, durationTime);
	}
	#endregion

	#region [英雄AtkSpeed 增益]
	public static void AddAtkSpeed(HeroManager target, int durationTime = 0)
	{
		GetAtkSpeed(target, durationTime);
	}
	#endregion

	#region [英雄獲得浑沌 效果]
	public static void AddHunDun(HeroManager target, int durationTime = 0)
	{
		GetHunDun(target, durationTime);
	}
	#endregion

	#region [英雄획득 기린 효과]
	public static void AddQiLin(HeroManager target, int durationTime = 0)
	{
		GetQiLin(target, durationTime);
	}
	#endregion
	#region [英雄획득 청룡 효과]
	public static void AddQingLong(HeroManager target, int durationTime = 0)
	{
		GetQingLong(target, durationTime);
	}
	#endregion
	#region [英雄획득 궁기 효과]
	public static void AddQiongQi(HeroManager target, int durationTime = 0)
	{
		GetQiongQi(target, durationTime);
	}
	#endregion
	#region [英雄획득 도철 효과]
	public static void AddTaoTie(HeroManager target, int durationTime = 0)
	{
		GetTaoTie(target, durationTime);
	}
	#endregion
	#region [英雄획得玄武 효과]
	public static void AddXuanWu(HeroManager target, int durationTime = 0)
	{
		GetXuanWu(target, durationTime);
	}
	#endregion
	#region [英雄획得Boss환영圈 효과]
	/// <summary>
	/// Takes no duration; the spawned ring is positioned with fixed offsets in GetBossRing.
	/// </summary>
	public static void AddBossRing(HeroManager target)
	{
		GetBossRing(target);
	}
	#endregion

	#region [清除Buff]
	/// <summary>
	/// Removes each elemental debuff whose own flag is set on RoleData, one check per element, so
	/// several recorded debuffs are all removed in one call; with no flag set it does nothing.
	/// </summary>
	public static void ClearBuff(HeroManager target)
	{
		if (CheckHasDeBuff_Ice(target))
		{
			ClearBuff_Ice(target);
		}

		if (CheckHasDeBuff_Fire(target))
		{
			ClearBuff_Fire(target);
		}

		if (CheckHasDeBuff_Thunder(target))
		{
			ClearBuff_Thunder(target);
		}

		if (CheckHasDeBuff_Poison(target))
		{
			ClearBuff_Ponsion(target);
		}
	}
	#endregion

	#region [Buff 效果]

	/// <summary>
	/// Each positive effect below spawns its pooled prefab by name under DataSource.PoolTransform
	/// and hands the hero and duration to the matching BuffHit method; the spawn point comes from
	/// the hero's position at the moment of the call.
	/// </summary>
	private static void GetEffect_AtkUp(HeroManager target, int durationTime)
	{
		//获得攻击力额外状态
		Vector3 targetPos = target.Transform.position;
	
		// Offset (0, 2, -1) puts the effect two units above the hero and one unit lower on z;
		// Quaternion.Euler(Vector3.zero) is the identity rotation.
		GameObject preAtkUp = Breed.instance.Get("PreAtkUp").Spawn(
				targetPos + new Vector3(0, 2, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		preAtkUp.GetComponent<BuffHit>().GoBuff_AtkUp(target, durationTime);
	}

	private static void GetHpCurrent(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject preAtkUp = Breed.instance.Get("PreHpCurrent").Spawn(
				targetPos + new Vector3(0, 2, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		preAtkUp.GetComponent<BuffHit>().GoHpCurrent(target, durationTime);
	}

	private static void GetCritical(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject preAtkUp = Breed.instance.Get("PreCritical").Spawn(
				targetPos + new Vector3(0, 2, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		preAtkUp.GetComponent<BuffHit>().GoCritical(target, durationTime);
	}

	private static void GetCurtailDamage(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;
	
		GameObject preAtkUp = Breed.instance.Get("PreCurtailDamage").Spawn(
				targetPos + new Vector3(0, 2, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		preAtkUp.GetComponent<BuffHit>().GoCurtailDamage(target, durationTime);
	}

	private static void GetIceBuff(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject preIceBuff = Breed.instance.Get("PreIceBuff").Spawn(
				targetPos + new Vector3(0, 2, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		preIceBuff.GetComponent<BuffHit>().GoIceBuff(target, durationTime);
	}

	private static void GetDeath(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject preDeath = Breed.instance.Get("PreDeath").Spawn(
				targetPos + new Vector3(0, 2, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		preDeath.GetComponent<BuffHit>().GoDeath(target, durationTime);
	}

	private static void GetAtkSpeed(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject preAtkSpeed = Breed.instance.Get("PreAtkSpeed").Spawn(
				targetPos + new Vector3(0, 2, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		preAtkSpeed.GetComponent<BuffHit>().GoAtkSpeed(target, durationTime);
	}

	private static void GetHunDun(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		// The effects from here through GetXuanWu spawn at the hero's own height, offset only by
		// -1 on z, unlike the (0, 2, -1) used above.
		GameObject hunDunBuff = Breed.instance.Get("HunDunBuff").Spawn(
				targetPos + new Vector3(0, 0, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		hunDunBuff.GetComponent<BuffHit>().GoHunDunBuff(target, durationTime);
	}

	private static void GetQiLin(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject QiLinBuff = Breed.instance.Get("QiLinBuff").Spawn(
				targetPos + new Vector3(0, 0, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		QiLinBuff.GetComponent<BuffHit>().GoQiLinBuff(target, durationTime);
	}
	private static void GetQingLong(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject pree = Breed.instance.Get("QingLongBuff").Spawn(
				targetPos + new Vector3(0, 0, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		pree.GetComponent<BuffHit>().GoQingLongBuff(target, durationTime);
	}
	private static void GetQiongQi(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject pree = Breed.instance.Get("QiongQiBuff").Spawn(
				targetPos + new Vector3(0, 0, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		pree.GetComponent<BuffHit>().GoQiongQiBuff(target, durationTime);
	}
	private static void GetTaoTie(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject pree = Breed.instance.Get("TaoTieBuff").Spawn(
				targetPos + new Vector3(0, 0, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		pree.GetComponent<BuffHit>().GoTaoTieBuff(target, durationTime);
	}
	private static void GetXuanWu(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject pree = Breed.instance.Get("XuanWuBuff").Spawn(
				targetPos + new Vector3(0, 0, -1),
				Quaternion.Euler(Vector3.zero),
				DataSource.PoolTransform);

		pree.GetComponent<BuffHit>().GoXuanWuBuff(target, durationTime);
	}
	/// <summary>
	/// The boss ring is the only effect here spawned below the hero, at (0.5, -4, -2), and it
	/// receives a separate offset vector (0.5, 0, 1.5) instead of a duration.
	/// </summary>
	private static void GetBossRing(HeroManager target)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject preRing = Breed.instance.Get("BossRing").Spawn(
				targetPos + new Vector3(0.5f, -4, -2),
				Quaternion.identity,
				DataSource.PoolTransform);

		preRing.GetComponent<BuffHit>().GoBossRing(target, new Vector3(0.5f, 0, 1.5f));
	}

	#endregion

	#region [冰冻效果]

	/// <summary>
	/// Produces only the visual hit for freezing; it is spawned without the pool parent given to
	/// the positive effects, and GoHit_Ice receives neither hero nor duration.
	/// </summary>
	private static void GetEffect_Ice(HeroManager target)
	{
		//获得冰冻动画效果
		Vector3 targetPos = target.Transform.position;

		GameObject preIceHit = Breed.instance.Get("IceHit").Spawn(
				targetPos + new Vector3(0, 2, -1),
				Quaternion.Euler(Vector3.zero));

		preIceHit.GetComponent<BuffHit>().GoHit_Ice();
	}
	#endregion

	#region

	/// <summary>
	/// Fire, thunder and poison each need a prefab carrying both BuffHit and Buff, because the same
	/// spawned object is told to play the hit and to run the timed debuff.
	/// </summary>
	private static void GetEffect_Fire(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;
		
		GameObject preFireHit = Breed.instance.Get("PreFireHit").Spawn(
				targetPos + new Vector3(0, 2, -1),
				Quaternion.Euler(Vector3.zero));

		preFireHit.GetComponent<BuffHit>().GoHit_Fire(target, durationTime);
		preFireHit.GetComponent<Buff>().GoBuff_Fire(target, durationTime);
	}

	private static void GetEffect_Thunder(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		GameObject preThunderHit = Breed.instance.Get("PreThunderHit").Spawn(
				targetPos + new Vector3(0, 2, -1),
				Quaternion.Euler(Vector3.zero));

		preThunderHit.GetComponent<BuffHit>().GoHit_Thunder(target, durationTime);
		preThunderHit.GetComponent<Buff>().GoBuff_Thunder(target, durationTime);
	}

	private static void GetEffect_Poinson(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;

		// Poison spawns higher than the other hits, four units above the hero instead of two.
		GameObject prePoinsonHit = Breed.instance.Get("PrePoisonHit").Spawn(
				targetPos + new Vector3(0, 4, -1),
				Quaternion.Euler(Vector3.zero));

		prePoinsonHit.GetComponent<BuffHit>().GoHit_Poison(target, durationTime);
		prePoinsonHit.GetComponent<Buff>().GoBuff_Poison(target, durationTime);
	}
	#endregion

	#region [英雄回血效果]

	/// <summary>
	/// Spawns the healing visual two units above the hero and starts it with no hero or duration
	/// argument.
	/// </summary>
	private static void GetEffect_HpRecover(HeroManager target)
	{
		Vector3 targetPos = target.Transform.position;
		
		GameObject preHpRecover = Breed.instance.Get("HpRecover").Spawn(
				targetPos + new Vector3(0, 2, -1),
				Quaternion.Euler(Vector3.zero));

		preHpRecover.GetComponent<BuffHit>().GoHit_HpRecover();
	}
	#endregion


	#region [添加 Debuff 效果]

	/// <summary>
	/// Spawns the object that owns the timed ice debuff at the hero's exact position, with no
	/// offset, and passes it the duration already summed in AddBuff_Ice.
	/// </summary>
	private static void CreatBuff_Ice(HeroManager target, int durationTime)
	{
		Vector3 targetPos = target.Transform.position;
		GameObject buffIce = Breed.instance.Get("BuffIce").Spawn(
				targetPos,
				Quaternion.Euler(Vector3.zero));

		buffIce.GetComponent<Buff>().GoBuff_Ice(target, durationTime);
	}

	private static void CreatBuff_Fire(HeroManager target, int durationTime)
	{

		Vector3 targetPos = target.Transform.position;
	}

	private static void CreatBuff_Thunder(HeroManager target, int durationTime)
	{

		Vector3 targetPos = target.Transform.position;
	}

	private static void CreatBuff_Poinson(HeroManager target, int durationTime)
	{

		Vector3 targetPos = target.Transform.position;
	}
	#endregion

	#region [尝试获得 Debuff]
	/// <summary>
	/// Returns false for a dead hero, for one whose RoleData forbids freezing, or when the immunity
	/// roll succeeds; each call rolls anew, so repeated attempts are independent.
	/// </summary>
	private static bool TryAddBuff_Ice(HeroManager target)
	{
		if (SkillTool.CheckHeroDie(target))
		{
			return false;
		}

		if (!target.RoleData.CanFrozen)
		{
			return false;
		}

		// Random.Range with int arguments excludes the upper bound, so showRandom is 0 to 100, 101
		// values. With OddsImmuneIce at 30 the rolls 0 to 29 block the freeze, 30 of 101 outcomes;
		// an odds value of 0 never blocks and 101 or more always blocks.
		int showRandom = Random.Range(0, 101);
		if (showRandom < target.RoleData.OddsImmuneIce)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Same three checks as ice, using CanFired and OddsImmuneFire.
	/// </summary>
	private static bool TryAddBuff_Fire(HeroManager target)
	{

		if (SkillTool.CheckHeroDie(target))
		{
			return false;
		}

		if (!target.RoleData.CanFired)
		{
			return false;
		}

		int showRandom = Random.Range(0, 101);
		if (showRandom < target.RoleData.OddsImmuneFire)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Thunder variant, reading CanThundered and OddsImmuneThunder.
	/// </summary>
	private static bool TryAddBuff_Thunder(HeroManager target)
	{

		if (SkillTool.CheckHeroDie(target))
		{
			return false;
		}

		if (!target.RoleData.CanThundered)
		{
			return false;
		}

		int showRandom = Random.Range(0, 101);
		if (showRandom < target.RoleData.OddsImmuneThunder)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Poison variant, reading CanPoisoned and OddsImmunePoison.
	/// </summary>
	private static bool TryAddBuff_Poinson(HeroManager target)
	{

		if (SkillTool.CheckHeroDie(target))
		{
			return false;
		}

		if (!target.RoleData.CanPoisoned)
		{
			return false;
		}

		int showRandom = Random.Range(0, 101);
		if (showRandom < target.RoleData.OddsImmunePoison)
		{
			return false;
		}
		return true;
	}
	#endregion

	#region [检查是否获得过 Debuff]
	/// <summary>
	/// Only this general flag decides whether an AddBuff method calls ClearBuff; the per-element
	/// flags below then decide which debuffs ClearBuff actually removes.
	/// </summary>
	private static bool CheckHasDeBuff(HeroManager target)
	{
		return target.RoleData.HasDebuff;
	}

	private static bool CheckHasDeBuff_Ice(HeroManager target)
	{
		return target.RoleData.HasDebuffIce;
	}

	private static bool CheckHasDeBuff_Fire(HeroManager target)
	{
		return target.RoleData.HasDebuffFire;
	}

	private static bool CheckHasDeBuff_Thunder(HeroManager target)
	{
		return target.RoleData.HasDebuffThnder;
	}

	private static bool CheckHasDeBuff_Poison(HeroManager target)
	{
		return target.RoleData.HasDebuffPoinson;
	}
	#endregion

	#region [清除 Buff]

	/// <summary>
	/// The flag is lowered first, then the stored ice debuff is told to clear itself from the hero,
	/// then its reference is dropped; nulling before the call would leave nothing to call it on.
	/// </summary>
	private static void ClearBuff_Ice(HeroManager target)
	{
		target.RoleData.HasDebuffIce = false;
		target.RoleData.DebuffIce.ClearBuff_Ice(target);
		target.RoleData.DebuffIce = null;
	}

	/// <summary>
	/// Same three steps for fire, using DebuffFire.
	/// </summary>
	private static void ClearBuff_Fire(HeroManager target)
	{
		target.RoleData.HasDebuffFire = false;
		target.RoleData.DebuffFire.ClearBuff_Fire(target);
		target.RoleData.DebuffFire = null;
	}

	private static void ClearBuff_Thunder(HeroManager target)
	{
		target.RoleData.HasDebuffThnder = false;
		target.RoleData.DebuffThunder.ClearBuff_Thunder(target);
		target.RoleData.DebuffThunder = null;
	}

	/// <summary>
	/// Poison keeps its debuff in the field named DebuffPoint.
	/// </summary>
	private static void ClearBuff_Ponsion(HeroManager target)
	{
		target.RoleData.HasDebuffPoinson = false;
		target.RoleData.DebuffPoint.ClearBuff_Poison(target);
		target.RoleData.DebuffPoint = null;
	}

	#endregion
}
