/*
 * Runs one hero's combat: it picks an attack routine, works out damage against targets and applies
 * damage to this hero. Awake gathers the sibling components, and Setup derives the hurt rate and
 * low-HP threshold and installs an attack routine chosen from Character. SetSkill then invokes the
 * MySpeciaSkill, MySkillLeader and MyLianXieSkill delegates. On a normal hit, CriticalCheck
 * computes damage against the target, that value goes to the target's own DataManager.Hurt, and
 * SubHP applies it through the shield. The Check delegates fired along these paths receive the
 * owner, this manager, its RoleData and the owner's SkillTargets, so subscribers can read and
 * change shared RoleData state between steps.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DataManager : MonoBehaviour
{
	[HideInInspector]
	public RoleData RoleData;
	[HideInInspector]
	public AttackEffectCreator AttackEffectCreator;
	[HideInInspector]
	public HeroManager HeroManager;
	[HideInInspector]
	public SkillManager SkillManager;
	[HideInInspector]
	public TargetSelect TargetSelect;
    public delegate void AttackMode();
	/// <summary>
	/// The current normal-attack routine. SetAttackMode and the SetAttackMode_ methods either clear
	/// it first or assign over it, so after any of those calls it holds a single routine.
	/// </summary>
	public  System.Action MyAttackMode;
	//备份数值容器
	public SkillBiSha.ProType SkillEndProType;
	public System.Action<HeroManager, SkillBiSha.ProType, int> SkillEndBuff;
	/// <summary>
	/// Percent chance that an ordinary hit plays the hurt animation, compared in DoHurt against a
	/// 0–100 roll. SetValue picks it from Character and leaves it unchanged for any other class
	/// value.
	/// </summary>
	public int HurtRate;
	/// <summary>
	/// Result of the last skill-critical roll in SkillHurt. It is kept on the manager so that the
	/// label choice and the hooks fired afterwards can see it.
	/// </summary>
	public bool IsBeSkillCritical;
	public int SkillEndValue;
	//0开始受攻击
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckDFstart;
	//1主动技能开始受攻击
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckSkillDFstart;
	//4受攻击
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckDF;
	//5主动技能受攻击
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckSkillDF;
	//6攻击之后
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckAttack;
	//7击杀目标
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckKillTargetNormal;
	//9死亡
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckDie;
	//10队友死亡
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckPartnerDie;
	//11敌人死亡
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckEnemyDie;
	//12，自动技能使用
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckBeiDong;
	//13，普通攻击
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckAfterHitEnemy;
	//14，普通攻击，施加伤害之前
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckBeforePassDamage;
	//15，通过主动技能击杀一个人
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckKillTargetSkill;
	//16，暴击
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckCritical;
	//17，受击暴击
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckBeCritical;
	//18，克制
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckBeProfessionOver;
	//19，巫师攻击
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckWizardAttack;
	//20，添加BUFF
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckAddBuff;
	//21，删除BUFF
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckClearBuff;
	//22,技能结束
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckSkillEnd;
	//23,射击(在攻击发生的时候)
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckShot;
	//24,闪避
	public System.Action<HeroManager,DataManager,RoleData,List<HeroManager>>CheckDodge;
	//25,使用技能
	//26,队友使用技能
	public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> CheckUseSkill, CheckMyTeamHeroUseSkill;
	//28,领袖技能
	//30,特殊技能
	//31,连携技能
	//32,必杀技能
	public System.Action<HeroManager, DataManager, RoleData, List<HeroManager>> MySkillLeader, MySpeciaSkill, MyLianXieSkill, MySkillBiSha;

	/// <summary>
	/// Area shape read by GetMyTarget. Row hits enemies in the target's row, Conlumn hits the
	/// target's seat and the seat three higher, All hits the leading enemies up to the target
	/// count, and One hits just the current target.
	/// </summary>
	public enum HitType{
		Row, 
		Conlumn,
		All,
		One,
	}
	/// <summary>
	/// Until something sets it, this holds Row, the enum's first member.
	/// </summary>
	public HitType MyHitType;

	/// <summary>
	/// Caches the sibling components on the same GameObject. Setup later replaces TargetSelect with
	/// the HeroManager's own reference.
	/// </summary>
	void Awake ()
	{
		HeroManager = this.GetComponent<HeroManager> ();
		RoleData = GetComponent<RoleData> ();
		AttackEffectCreator = GetComponent<AttackEffectCreator> ();
		SkillManager = GetComponent<SkillManager> ();
		TargetSelect = GetComponent<TargetSelect> ();
	}
	/// <summary>
	/// Must run after RoleData is filled, because SetValue reads Hp and Character and SetAttackMode
	/// picks the routine from Character.
	/// </summary>
	public void Setup ()
	{
		//备份数值的一些数值设置
		SetValue ();
		//攻击模式
		SetAttackMode ();
        // Overrides the reference found in Awake, so the attack routines use whichever selector
        // the HeroManager holds.
        TargetSelect = HeroManager.TargetSelect;
    }
	void SetValue ()
	{
		// The low-HP threshold is 30 percent of the HP at setup time, truncated; for example, 1000
		// HP gives 300.
		RoleData.HPLow = (int)(RoleData.Hp * 0.3f);
		RoleData.ProfessionOverValue = DataSource.ProfessionOverValue;
        // Character 0, 1 and 2 pick the fighter, archer and wizard rates; any other value leaves
        // HurtRate as it was.
        switch (RoleData.Character)
        {
            case 0:
                HurtRate = DataSource.HurtRate_Fighter;
                break;
            case 1:
                HurtRate = DataSource.HurtRate_Ancher;
                break;
            case 2:
                HurtRate = DataSource.HurtRate_Wizard;
                break;
        }
    }
	/// <summary>
	/// SetSpecialSkill and SetLeaderSkill run first. Enemies in maze mode return before SetLianXie.
	/// </summary>
	public void SetSkill ()
	{
		SetSpecialSkill ();
		SetLeaderSkill ();

		if (this.tag == "Enemy" && GameManager.GAMEMODE==GameManager.GameMODE.MAZE) {
			return;
		}
		SetLianXie ();
	}
	public void SetAttackMode ()
	{
		// Removing a delegate from itself empties its invocation list, so this clears every
		// routine attached before the new one is added.
		if (MyAttackMode != null) {
			MyAttackMode -= MyAttackMode;
		}
		// Character 0 attacks with FighterHit and 2 with WizardHit0. Character 1 and any unknown
		// value fall back to ArcherHit0.
		switch (RoleData.Character) {
		case 0:	
			MyAttackMode += FighterHit;
			break;
		case 1:
			MyAttackMode += ArcherHit0;
			break;
		case 2:
			MyAttackMode += WizardHit0;
			break;
		default:
			MyAttackMode += ArcherHit0;
			break;
		}
	}
	/// <summary>
	/// Assigns, rather than adds to, the before-damage hook, so each fighter hit also deals its
	/// PassDamage to every enemy GetMyTarget returns. The percentage is fixed when this runs:
	/// BaseATK 200 with value1 50 gives 100, and value1 0 keeps the full BaseATK.
	/// </summary>
	public void SetAttackMode_Fighterhit2(int value1=0)
	{
		int realHurt1 = value1 != 0 ? (int)(RoleData.BaseATK * value1 * 0.01) : RoleData.BaseATK;
		CheckBeforePassDamage = (manager, dataManager, arg3, arg4) =>
		{
			RoleData.Targets.Clear();
			var value=GetMyTarget(MyHitType);
			// ATK is lowered only when more than one enemy is in range. PassDamage for this hit
			// was already computed, so the new ATK takes effect from the next CriticalCheck.
			RoleData.ATK = value.Count > 1 ? realHurt1 : RoleData.BaseATK;
			for (var i = value.Count - 1; i >= 0; i--)
			{
				SkillTool.DamageHp(value[i], RoleData.PassDamage, HeroManager);
				RoleData.Targets.Add(value[i]);
			} 
		};
	}
	/// <summary>
	/// Installs an archer routine aimed at the lowest-HP enemies. With value2 above 1 it shoots
	/// each hero in the HpLowOneMore list for that count; otherwise it shoots the single HpLowOne
	/// result. ATK becomes value1 percent of BaseATK when more than one target is counted, so 60
	/// percent of 250 gives 150.
	/// </summary>
	public void SetAttackMode_ArcherHit1(int value1=0,int value2=1)
	{
		if (MyAttackMode != null) {
			MyAttackMode -= MyAttackMode;
		}
		int realHurt1 = value1 != 0 ? (int)(RoleData.BaseATK * value1 * 0.01) : RoleData.BaseATK;
		MyAttackMode = () => {
			RoleData.Targets.Clear ();
			if(value2>1){
				List<HeroManager> all = TargetSelect.HpLowOneMore (TargetSelect.Type.enemy,value2);	
				foreach(var one in all){
					RoleData.Target = one;
					RoleData.ATK = all.Count > 1 ? realHurt1 : RoleData.BaseATK;
					AttackEffectCreator.Shot (one);
					RoleData.Targets.Add (one);
				}
			}else{
				HeroManager hero=TargetSelect.HpLowOne(TargetSelect.Type.enemy);
				RoleData.Target = hero;
				// In the single-target branch, ATK is still reduced whenever AllTargets(1) reports
				// more than one hero, even though only one shot is fired.
				RoleData.ATK = TargetSelect.AllTargets(1).Count > 1 ? realHurt1 : RoleData.BaseATK;
				AttackEffectCreator.Shot (hero);
				RoleData.Targets.Add (hero);
			}
		};
		AttackEffectCreator.ArrowLoadCount = 6;
	}
	/// <summary>
	/// Shoots each enemy in the MyHitType shape. GetMyTarget is called again on every pass to count
	/// the targets, so the count follows the current RoleData.Target and enemy list.
	/// </summary>
	public void SetAttackMode_ArcherHit2(int value1=0)
	{
		if (MyAttackMode != null) {
			MyAttackMode -= MyAttackMode;
		}
		int realHurt1 = value1 != 0 ? (int)(RoleData.BaseATK * value1 * 0.01) : RoleData.BaseATK;
		MyAttackMode = () => {
			RoleData.Targets.Clear ();
			foreach (var one in GetMyTarget(MyHitType))
			{
				RoleData.ATK = GetMyTarget(MyHitType).Count > 1 ? realHurt1 : RoleData.BaseATK;
				AttackEffectCreator.Shot(one);
				RoleData.Targets.Add (one);
			}
		};
		AttackEffectCreator.ArrowLoadCount = 6;
	}
	/// <summary>
	/// Works like the archer area routine but drops null entries, which GetMyTarget returns in One
	/// mode when no target is set.
	/// </summary>
	public void SetAttackMode_WizardHit1(int value1=0)
	{
		if (MyAttackMode != null) {
			MyAttackMode -= MyAttackMode;
		}
		int realHurt1 = value1 != 0 ? (int)(RoleData.BaseATK * value1 * 0.01) : RoleData.BaseATK;
		MyAttackMode = () => {
			RoleData.Targets.Clear ();
			foreach (var one in GetMyTarget(MyHitType).Where(x=>x!=null))
			{
				RoleData.ATK = GetMyTarget(MyHitType).Count > 1 ? realHurt1 : RoleData.BaseATK;
				AttackEffectCreator.Shot(one);
				RoleData.Targets.Add (one);
			}
		};
		AttackEffectCreator.ArrowLoadCount = 6;
	}
	/// <summary>
	/// Wizard version of the lowest-HP routine; unlike the archer version, it leaves
	/// RoleData.Target unchanged.
	/// </summary>
	public void SetAttackMode_WizardHit2(int value1=0,int value2=1)
	{
		if (MyAttackMode != null) {
			MyAttackMode -= MyAttackMode;
		}
		int realHurt1 = value1 != 0 ? (int)(RoleData.BaseATK * value1 * 0.01) : RoleData.BaseATK;
		MyAttackMode = () => {
			RoleData.Targets.Clear ();
			if(value2>1){
				List<HeroManager> all = TargetSelect.HpLowOneMore (TargetSelect.Type.enemy,value2);	
				foreach(var one in all){
					RoleData.ATK = all.Count > 1 ? realHurt1 : RoleData.BaseATK;
					AttackEffectCreator.Shot(one);
					RoleData.Targets.Add (one);
				}
			}else{
				HeroManager hero=TargetSelect.HpLowOne(TargetSelect.Type.enemy);
				RoleData.ATK = TargetSelect.AllTargets(1).Count > 1 ? realHurt1 : RoleData.BaseATK;
				AttackEffectCreator.Shot (hero);
				RoleData.Targets.Add (hero);
			}
		};
		AttackEffectCreator.ArrowLoadCount = 6;
	}

	#region 命中
	/// <summary>
	/// Runs the installed attack routine, or does nothing when none is attached.
	/// </summary>
	public void HitObj (HeroManager target)
	{
		if (MyAttackMode != null) {
			MyAttackMode ();
		}
	}
	/// <summary>
	/// Melee hit on RoleData.Target. It computes damage, applies the class-counter bonus, fires the
	/// critical and before-damage hooks, and then hands the damage to the target's Hurt.
	/// </summary>
	void FighterHit ()
	{
		RoleData.PassDamage = CriticalCheck (RoleData.Target,HeroManager);

		// A value below 1 means there is no target or the target dodged, since CriticalCheck
		// otherwise returns at least 1.
		if (RoleData.PassDamage < 1) {
			if (RoleData.Target != null)
				RoleData.Target.DataManager.Miss ();
			return;
		}
        // CheckProFessOver reads Target, which is non-null here because a null target returned 0
        // above.
        if (CheckProFessOver())
        {
            RoleData.PassDamage = ProfessionOver(RoleData.PassDamage);
           
        }
        if (RoleData.IsCritical&&CheckCritical != null)
        {
            CheckCritical(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
        // Subscribers run after PassDamage is computed but before it is sent, so changing
        // RoleData.PassDamage here changes what the target receives.
        if (CheckBeforePassDamage != null)
        {
            CheckBeforePassDamage(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
        
        PassDamage (RoleData.Target, RoleData.PassDamage);
        AttackEffectSystem.GoHurtEffect_Fighter(RoleData.Target);
	}
	void Fighterhit2(HeroManager owner,DataManager dataManager,RoleData roleData,List<HeroManager> targetList)
	{
		foreach(var countTarget in GetMyTarget(MyHitType).Where(x=>x!=null))
		{
			SkillTool.DamageHp (countTarget, RoleData.PassDamage, HeroManager);
		} 
	}
	/// <summary>
	/// Default archer and fallback routine: it shoots the current target and then fires the shot
	/// hook, without computing damage here.
	/// </summary>
	void ArcherHit0 ()
	{
		AttackEffectCreator.Shot (RoleData.Target);
		if (CheckShot != null) {
			CheckShot (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
	}
	/// <summary>
	/// Switches the target to the lowest-HP enemy from GetSkillTarget before shooting.
	/// </summary>
	void ArcherHit1 ()
	{
		RoleData.Target = TargetSelect.GetSkillTarget (TargetSelect.SkillType.Hplow, TargetSelect.Type.enemy);
		AttackEffectCreator.Shot (RoleData.Target);
		if (CheckShot != null) {
			CheckShot (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
	}

	void ArcherHit2 ()
	{
		foreach (var countTarget in GetMyTarget(MyHitType).Where(x=>x!=null))
		{
			AttackEffectCreator.Shot(countTarget);
		} 
	}
    /// <summary>
    /// Builds the hit list from the current enemy team's heroes, using MyHitType, RoleData.Target
    /// and TargetNum.
    /// </summary>
    public List<HeroManager> GetMyTarget(HitType type)
    {
        List<HeroManager> valueList = new List<HeroManager>();
        List<HeroManager> enemyList = RoleData.Team.CurentEnemyTeam.MyHeros;
		switch (MyHitType) {
		case HitType.All:
			// TakeWhile with an index test keeps indices 0 through TargetNum, so TargetNum 2
			// yields the first three enemies.
			valueList.AddRange (enemyList.TakeWhile ((t,i) => {return i<=RoleData.TargetNum;}));
			return valueList;
		case HitType.Conlumn:
			// Column means the target's own seat or the seat three higher; a target in seat 1
			// pulls in seats 1 and 4. This case requires a non-null Target.
			valueList.AddRange(enemyList.TakeWhile ((t,i) => {return i<=RoleData.TargetNum;}).Where(t=>t.RoleData.Seat==RoleData.Target.RoleData.Seat+3||t.RoleData.Seat==RoleData.Target.RoleData.Seat));
			return valueList;
		case HitType.Row:
			// Row keeps the enemies that share the target's row, and it yields an empty list when
			// there is no target.
			valueList.AddRange(enemyList.TakeWhile ((t,i) => {return i<=RoleData.TargetNum;}).Where(t=>RoleData.Target!=null&&t.RoleData.Row==RoleData.Target.RoleData.Row));
			return valueList;
		case HitType.One:
			// One and any other value return the target alone, which may be null.
			valueList.Add (RoleData.Target);
			return valueList;
		default:
			valueList.Add (RoleData.Target);
			return valueList;
		}
    }

	/// <summary>
	/// Default wizard routine: it fires at the current target without raising the shot hook that
	/// ArcherHit0 raises.
	/// </summary>
	void WizardHit0 ()
	{
		AttackEffectCreator.Shot (RoleData.Target);
	}
	void WizardHit1 ()
	{
		foreach (var countTarget in GetMyTarget(MyHitType).Where(x=>x!=null))
		{
			AttackEffectCreator.Shot(countTarget);
		} 
	}
	void WizardHit2 ()
	{
		RoleData.Target = TargetSelect.GetSkillTarget (TargetSelect.SkillType.Hplow, TargetSelect.Type.enemy);
		AttackEffectCreator.Shot (RoleData.Target);
		if (CheckShot != null) {
			CheckShot (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
	}

	/// <summary>
	/// Reports dealt damage back to the attacker's DataManager. It returns early when there is no
	/// attacker or the attacker has no RoleData.
	/// </summary>
	void SendMsToSource (HeroManager damagesourceObj  = null, int damage = 0,bool skillHurt=false)
	{
		if (damagesourceObj == null) {
			return;
		}
		RoleData sourceData = damagesourceObj.RoleData;
		if (sourceData == null) {
			return;
		}
		DataManager damageSource = damagesourceObj.DataManager;
		damageSource.GetHurterMs (damage, HeroManager,skillHurt);
	}
	/// <summary>
	/// Runs on the attacker. It records the last and total damage dealt, then fires the after-hit
	/// hook only for hits that are not skill hits.
	/// </summary>
	public void GetHurterMs (int damage = 0, HeroManager hurter = null,bool skillhurt=false)
	{
		RoleData.MakeDamage = damage;
		RoleData.AllDamage += damage;
		if (skillhurt)
			return;
		if (CheckAfterHitEnemy != null) {
			CheckAfterHitEnemy (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
	}

	/// <summary>
	/// Buff damage respects CanHurt and TalentCanHurt and goes through the shield. It shows a
	/// normal label and does not check for death here.
	/// </summary>
	public void BuffHurt (int val)
	{
		if (!RoleData.CanHurt||!RoleData.TalentCanHurt) {
			return;	
		}
		SubHP (val);
		LabelManager.Hurt_Normal (HeroManager, val);
	}
	/// <summary>
	/// In BOSS and SHOWGAME modes, when this hero is DataSource.Boss, it pushes the current HP to
	/// PlotManagerBoss.
	/// </summary>
	void BossPassHurt ()
	{
		if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS|| GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME) {
			if ( DataSource.Boss!=null && DataSource.Boss == HeroManager) {
				HeroManager.GameManager.PlotManagerBoss.HpChange (RoleData.Hp);	
			}
		}
	}

	/// <summary>
	/// Adds the raw damage, taken before shield reduction, to the boss damage total.
	/// </summary>
	void BossStoreHurtValue (int val)
	{
		if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS || GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME) {
			if ( DataSource.Boss!=null && DataSource.Boss == HeroManager) {
				DataSource.MakeDamageBoss += val;
			}
		}
	}

	/// <summary>
	/// The team is told the full requested amount first, even when the heal is then skipped.
	/// Without show, a hero missing fewer than 20 HP gets nothing: HpMax 1000 and Hp 990 are
	/// skipped. The applied amount is scaled by _aRecoveHp and truncated, while the label shows the
	/// unscaled value.
	/// </summary>
	public void RecoverHp (double val, bool show = false)
	{
		SendRecoverValueToTeam ((int)val);
		if (!show && (RoleData.HpMax - RoleData.Hp) < 20) {
			return;	
		}
		int value = (int)(val * RoleData._aRecoveHp);
		RoleData.Hp = RoleData.Hp + value;
		LabelManager.RecoverHp (HeroManager,val);
		BossPassHurt ();
	}
	void SendRecoverValueToTeam (int val)
	{
		RoleData.Team.GetHpRecoverValue (val);
	}
	void SubHP (int val)
	{
		// The shield absorbs damage but at least 1 always gets through. For example, 50 damage
		// against a shield of 20 deals 30 and leaves the shield at 0. 10 damage against a shield
		// of 20 deals 1 and leaves the shield at 10, which shows the shield label.
		int realDamge = val - RoleData.Shield > 1 ? val - RoleData.Shield : 1;
		RoleData.HurtDamage = realDamge;
		RoleData.HurtDamageAll += realDamge;
		// The shield loses the full incoming amount, not only the part it absorbed.
		RoleData.Shield = Mathf.Max(0, RoleData.Shield - val);
		RoleData.Hp = RoleData.Hp - realDamge;
		if (RoleData.Shield > 0) {
			Shield ();
		}
		BossPassHurt ();
		BossStoreHurtValue (val);

		//显示血量少者
		if (this.tag == "Enemy") {
			return;
		}
		if (RoleData.Hp <= RoleData.HpMax * 0.3f) {
			RoleData.UiSeat.BloodIsLow (true);
		}
		// At exactly 30 percent of HpMax both tests pass, and this later one clears the marker.
		if (RoleData.Hp >= RoleData.HpMax * 0.3f) {
			RoleData.UiSeat.BloodIsLow (false);
		}
	}

    /// <summary>
    /// Plays the hurt reaction and shows the label for the post-shield value that SubHP stored in
    /// HurtDamage. The animation needs CanHurtAnimation plus either a critical or a 0–100 roll
    /// below HurtRate, so HurtRate 30 plays it on rolls 0 through 29.
    /// </summary>
    void DoHurt(bool critical = false, bool professover = false)
    {
        int hurt = UnityEngine.Random.Range(0, 101);
        if (RoleData.CanHurtAnimation)
        {
            if (hurt < HurtRate
                || critical
                )
                HeroManager.State = HeroManager.MyState.Hurt;
        }

        if (critical)
        {
            LabelManager.Hurt_Critical(HeroManager, RoleData.HurtDamage);
            return;
        }
        LabelManager.Hurt_Normal(HeroManager, RoleData.HurtDamage);
    }
    

	/// <summary>
	/// At zero HP or below, the death hook fires whether or not CanDie allows the Die state.
	/// </summary>
	void CheckHp ()
	{
		if (RoleData.Hp <= 0) {
			if (RoleData.CanDie) {
				HeroManager.State = HeroManager.MyState.Die;
			}
			if (CheckDie != null) {
				CheckDie (HeroManager, this, RoleData, HeroManager.SkillTargets);
			}	
			
		}
	}

	/// <summary>
	/// Dodge roll on the defender. Random.Range(0, 100) gives 0–99, and the dodge succeeds when the
	/// roll is at most Dodge, so Dodge 10 succeeds on 11 of 100 rolls. A dodge fires the dodge
	/// hook, shows Miss and zeroes HurtDamage.
	/// </summary>
	public bool TryMiss ()
	{
		int ran = Random.Range (0, 100);
		if (ran > RoleData.Dodge) {
			return false;//闪避没有成功
		}
		if (CheckDodge != null) {
			CheckDodge (HeroManager, this, RoleData, HeroManager.SkillTargets);	
		}
		Miss ();
		RoleData.HurtDamage = 0;
		return true;
	}
	/// <summary>
	/// Does nothing while IsBeiDongSkill is 0. Otherwise it fires MySkillHit and then calls
	/// ChangeAngryBar(1) for heroes not tagged Enemy; for enemies with no UiSeat it logs an error.
	/// </summary>
	public void UseJueXingSkillImmediate ()
	{
		if (RoleData.IsBeiDongSkill == 0)
			return;
		SkillManager.MySkillHit ();
		if (this.tag == "Enemy") {
			if (RoleData.UiSeat == null) {
				Debug.LogError ("位置是空的");
			}
		}else{
			RoleData.UiSeat.ChangeAngryBar (1);
		}

	}
	/// <summary>
	/// Forces the Die state and records the damage source, without touching HP or firing the death
	/// hook.
	/// </summary>
	public void MakeDie (HeroManager damgeSource)
	{
		RoleData.DamageSource = damgeSource;
		HeroManager.State = HeroManager.MyState.Die;
	}
	/// <summary>
	/// Sets isEscape and switches the hero to the Hurt state.
	/// </summary>
	void Escape ()
	{
		RoleData.isEscape = true;
		HeroManager.State = HeroManager.MyState.Hurt;
	}
	public void Miss ()
	{
		LabelManager.Hurt_Miss (HeroManager);
	}
	public void Shield ()
	{
		LabelManager.Hurt_Shield (HeroManager);
	}
	/// <summary>
	/// Decides the class-counter flag and stores it in IsProfessOver, which PassDamage forwards to
	/// the target. A target that cannot be countered overrides AllProOver; otherwise character 0
	/// beats 1, 1 beats 2 and 2 beats 0. Target must be non-null.
	/// </summary>
	public bool CheckProFessOver ()
    {
		if (!RoleData.Target.RoleData.CanBeProOver){
			RoleData.IsProfessOver = false;
			return RoleData.IsProfessOver;
		}
		if (RoleData.AllProOver) {
			RoleData.IsProfessOver = true;
			return RoleData.IsProfessOver;
		}
		switch (RoleData.Character) {
		case 0:
			if (RoleData.Target.RoleData.Character == 1) {
				RoleData.IsProfessOver = true;
				return RoleData.IsProfessOver;
			}
			break;
		case 1:
			if (RoleData.Target.RoleData.Character == 2) {
				RoleData.IsProfessOver = true;
				return RoleData.IsProfessOver;
			}
			break;
		case 2:
			if (RoleData.Target.RoleData.Character == 0) {
				RoleData.IsProfessOver = true;
				return RoleData.IsProfessOver;
			}
			break;
		}
		RoleData.IsProfessOver = false;
		return RoleData.IsProfessOver;
	}
    public void BeAddBuff()
    {
        if (CheckAddBuff != null)
        {
            CheckAddBuff(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }
    public void BeClearBuff()
    {
        if (CheckClearBuff != null)
        {
            CheckClearBuff(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
    }
	/// <summary>
	/// Adds ProfessionOverValue percent and truncates the result: 200 with 30 gives 260.
	/// </summary>
	public int ProfessionOver (int damage)
	{
		damage = (int)(damage + damage * RoleData.ProfessionOverValue / 100f);
		return damage;
	}
	/// <summary>
	/// Sends the damage along with this hero's current critical and counter flags, which drive the
	/// target's hooks, label and animation.
	/// </summary>
	void PassDamage (HeroManager target,int value)
	{
		target.DataManager.Hurt (value, HeroManager, RoleData.IsCritical, RoleData.IsProfessOver);
	}

	/// <summary>
	/// Stores the victim before firing the hook, so subscribers can read KillTarget.
	/// </summary>
	public void KillOne (HeroManager o)
	{
		RoleData.KillTarget = o;
		if (CheckKillTargetNormal == null) {
			return;
		}
		CheckKillTargetNormal (HeroManager, this, RoleData, HeroManager.SkillTargets);
	}
	#endregion
	#region 受击

	/// <summary>
	/// Direct damage that skips the hurt-block checks and the defence hooks. It still goes through
	/// the shield, reports to the source, shows the label and checks for death.
	/// </summary>
	public void HurtImmediate (int getDamage, HeroManager sourceObj)
	{
		RoleData.DamageSource = sourceObj;
		RoleData.HurtDamage = getDamage;
		if (RoleData.HurtDamage < 1) {
			Miss ();
			return;
		}
		SubHP (RoleData.HurtDamage);
		SendMsToSource (sourceObj, RoleData.HurtDamage); 
		DoHurt (false, false);
		CheckHp ();
	}

	/// <summary>
	/// Adds the unshielded amount to the source's ReflcationDamage and AllDamage, then applies that
	/// amount here through the shield with a skill label. No hurt-block flags are checked.
	/// </summary>
	public void ReflactionHurt (int getDamage, HeroManager sourceObj)
	{
		RoleData.DamageSource = sourceObj;
		sourceObj.RoleData.ReflcationDamage += getDamage;
		sourceObj.RoleData.AllDamage += getDamage;
		SubHP (getDamage);
		LabelManager.Hurt_Skill (HeroManager, RoleData.HurtDamage);
		CheckHp ();	
	}

	/// <summary>
	/// Normal-attack damage on the defender. The critical and counter hooks fire before the
	/// hurt-block checks, so they run even when the damage is then ignored.
	/// </summary>
	public void Hurt (int getDamage, HeroManager sourceObj, bool critical = false, bool professionOver = false)
	{
		RoleData.DamageSource = sourceObj;
		RoleData.HurtDamage = getDamage;
        if (critical&&CheckBeCritical != null)
        {
		        CheckBeCritical(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
        if (professionOver && CheckBeProfessionOver != null)
        {
		        CheckBeProfessionOver(HeroManager, this, RoleData, HeroManager.SkillTargets);
        }
	
		// DataSource.AnimationTimeNor must also be true before any damage lands.
		if (!RoleData.CanHurt||!DataSource.AnimationTimeNor||!RoleData.TalentCanHurt) {
			return;	
		}
		if (RoleData.HurtDamage < 1) {
			Miss (); 
			return;
		}
		// Fired before SubHP reads HurtDamage, so a subscriber can still change the damage taken.
		if (CheckDFstart != null) {
			CheckDFstart (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
		SubHP (RoleData.HurtDamage);
		SendMsToSource(sourceObj, RoleData.HurtDamage); 
		DoHurt (critical, professionOver);
		if (CheckDF != null) {
			CheckDF (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
		CheckHp ();
	}
	/// <summary>
	/// Skill damage: GetDamage is the skill's base amount, and the source's ATK times (multiplier −
	/// 1) is added to it. Base 100 with ATK 200 and a 1.5 multiplier gives 200; a skill critical
	/// with CriticalAdd 150 raises the multiplier to 2.0, giving 300.
	/// </summary>
	public void SkillHurt (int GetDamage, HeroManager sourceObj)
	{
		if (!RoleData.CanHurt ) {
			return;	
		}
		if (!RoleData.CanSkillHurt||!RoleData.TalentCanHurt) {
			return;	
		}
		// Inputs below 1 end without any label.
		if (GetDamage <1f ) {
			return;	
		}

		RoleData.DamageSource = sourceObj;
		int getDamage = sourceObj.RoleData.ATK;
		float val = sourceObj.RoleData._aSkillDamageValue;

		IsBeSkillCritical = CheckSkillCritical (sourceObj);
		if (IsBeSkillCritical) {
			float critical=(sourceObj.RoleData.CriticalAdd - 100) * 0.01f;
			critical=Mathf.Max (0, critical);
			val+=critical;
		}
       
		GetDamage = (int)(GetDamage+getDamage * (val - 1));
		// Percent reduction is applied before flat reduction: 300 with _aSubSkillDamage 0.2 and
		// SubSkillDamageValue 40 gives 200. Results that are not above 0 become 1.
		int realDamage = (int)(GetDamage * (1 - RoleData._aSubSkillDamage) - RoleData.SubSkillDamageValue);
		GetDamage = realDamage > 0 ? realDamage : 1;
		RoleData.HurtSkillDamage = GetDamage;
		RoleData.HurtDamageAll += GetDamage;
		if (CheckSkillDFstart != null) {
			CheckSkillDFstart (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
		SubHP (RoleData.HurtSkillDamage);
		// HurtDamage here is the post-shield value SubHP just stored. The true flag stops the
		// attacker's after-hit hook.
		SendMsToSource (sourceObj, RoleData.HurtDamage, true);
		if(IsBeSkillCritical){
			LabelManager.Hurt_CriticalSkill (HeroManager, RoleData.HurtDamage);
		}else{
			LabelManager.Hurt_Skill (HeroManager, RoleData.HurtDamage);
		}
		if (CheckSkillDF != null) {
			CheckSkillDF (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
		// Death needs CanDie here. The attacker is credited through MySkillKillOne after the Die
		// state is set.
		if (RoleData.Hp <= 0 && RoleData.CanDie) {
			if (CheckDie != null) {
				CheckDie (HeroManager, this, RoleData, HeroManager.SkillTargets);
			}
			HeroManager.State = HeroManager.MyState.Die;
			RoleData.DamageSource.DataManager.MySkillKillOne (gameObject);
		} else if (RoleData.CanHurtAnimation) {
			HeroManager.State = HeroManager.MyState.Hurt;
		}
	}

	/// <summary>
	/// Rolls 0–100 against the source's CriticalSkill; a value of 25 wins on 25 of 101 rolls.
	/// </summary>
	bool CheckSkillCritical (HeroManager sourceObj)
	{
		int ran = Random.Range (0, 101);
		return (ran < sourceObj.RoleData.CriticalSkill);
	}
	/// <summary>
	/// Computes normal-attack damage and sets this hero's IsCritical. It returns 0 when there is no
	/// target or the target dodges, and at least 1 otherwise. The attack hook fires only after a
	/// dodge is ruled out.
	/// </summary>
	public int CriticalCheck (HeroManager target, HeroManager owner)
	{
		int damage = 0;
		if (target == null) {
			return 0;
		}
		if (target.DataManager.TryMiss()) {
			//如果Miss，先进行这些吧
			target.DataManager.Miss ();
			return damage;
		}

		if (CheckAttack != null) {
			CheckAttack (HeroManager, this, RoleData, HeroManager.SkillTargets);		
		}
	
		RoleData data1 = target.RoleData;
		// For example, ATK 300 against DF 100 gives 200, and a critical with CriticalAdd 150 adds
		// 50 percent for 300. When ATK is below DF, the critical bonus is clamped to 0.
		damage = RoleData.ATK - data1.DF;
		int r1 = Random.Range (0, 101);
		if (r1 < RoleData.Critical) {
			RoleData.IsCritical = true;
			float critical = damage * (RoleData.CriticalAdd - 100) * 0.01f;
			critical = Mathf.Max (0, critical);
			damage = damage + (int)critical;
		} else {
			RoleData.IsCritical = false;	
		}
		// Percent reduction is applied before flat reduction: 300 with 0.1 and 20 gives 250. Any
		// result not above 0 becomes 1.
		int realDamage = (int)(damage * (1 - data1._aSubPhyDamage) - data1.SubPhyDamageValue);
		damage = realDamage > 0 ? realDamage : 1;
        if (damage <= 0)
        {
            return 1;
        }
		return damage;
		
	}

	public void CheckSkillUes ()
	{
		if (CheckMyTeamHeroUseSkill != null) {
			CheckMyTeamHeroUseSkill (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
	}
		
	/// <summary>
	/// Records the fallen partner before the hook, so subscribers can read LasetPartnerDie.
	/// </summary>
	public void GetPartnerDieMs (HeroManager hero)
	{
		RoleData.LasetPartnerDie = hero;
		if (CheckPartnerDie != null) {
			CheckPartnerDie (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
	}
	/// <summary>
	/// Records the fallen enemy before the hook, so subscribers can read LasetEnemyDie.
	/// </summary>
	public void GetEnemyDieMs (HeroManager hero)
	{
		RoleData.LasetEnemyDie = hero;
		if (CheckEnemyDie != null) {
			CheckEnemyDie (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
	}
	/// <summary>
	/// Called on the attacker by SkillHurt when its skill kills the target.
	/// </summary>
	public void MySkillKillOne (GameObject one)
	{
		if (CheckKillTargetSkill != null) {
			CheckKillTargetSkill (HeroManager, this, RoleData, HeroManager.SkillTargets);
		}
	}
	#endregion

	/// <summary>
	/// Fires the use-skill hook before switching to the Skill state, so subscribers see the hero's
	/// prior state.
	/// </summary>
	public void UseSkill ()
	{
		Debug.LogError ("UseSkill");
		if (CheckUseSkill != null) {
			CheckUseSkill(HeroManager,this,RoleData, HeroManager.SkillTargets);
		}
		HeroManager.State = HeroManager.MyState.Skill;
	}

	public void SkillCdUpSpeed (int i)
	{
	}

	public void SkillCdDelay (int i)
	{

	}

	/// <summary>
	/// Empty special data is replaced with three 10s and logged, then MySpeciaSkill is invoked with
	/// no target list.
	/// </summary>
	void SetSpecialSkill ()
	{
		if (RoleData.SkillDataSpecial.Count == 0) {
			RoleData.SkillDataSpecial = new List<int> (){ 10, 10, 10 };
			Debug.Log (RoleData.Name + "的特殊技能数据出错");
		}
		if (MySpeciaSkill == null) {
			return;
		}
		MySpeciaSkill (HeroManager,this,RoleData,null);
	}

	/// <summary>
	/// Missing MyLianXieSkill data is filled the same way but without a log, and the team's heroes
	/// are passed in.
	/// </summary>
	void SetLianXie ()
	{
		if (RoleData.LianXieData.Count == 0) {
			RoleData.LianXieData = new List<int> (){ 10, 10, 10 };
		}
		if (MyLianXieSkill == null) {
			return;
		}
		MyLianXieSkill (HeroManager,this,RoleData, RoleData.Team.MyHeros);
	}

	/// <summary>
	/// Skipped for Type 0 heroes or when SkillDataLeader is empty; otherwise MySkillLeader runs
	/// with the team's heroes.
	/// </summary>
	void SetLeaderSkill ()
	{
		if (RoleData.Type == 0||RoleData.SkillDataLeader.Count==0) {
			return;
		}
		if (MySkillLeader == null) {
			return;
		}
		MySkillLeader (HeroManager,this, RoleData,RoleData.Team.MyHeros);
	}
}
