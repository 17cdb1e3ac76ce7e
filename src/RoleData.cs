using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hero's fight data, on the hero prefab beside HeroManager. GameSetup fills it from the card's
/// HeroConfig when the hero is loaded; the skills change it during the fight. IsDropItem, Sound and
/// Row keep their prefab values until written.
/// </summary>
public class RoleData : MonoBehaviour
{
    #region 身份与站位
    public string SystemId;
    public string HeroId;
    public string Name;
    public int Sex;
    public int Quality;
    public int Level;
    /// <summary>
    /// 0 fighter, 1 archer, 2 wizard.
    /// </summary>
    public int Character;
    public int Country;
    /// <summary>
    /// -1 aid card, 0 normal, 1 leader.
    /// </summary>
    public int Type;
    public int Mode;
    public double FightValue;
    public int Wave;
    public int Seat;
    public int Row;
    public SeatManager SeatManager;
    public TeamManager Team;
    public string EnemyTag;
    public UISeat UiSeat;
    public UISprite UiHpBloodBar;
    public BloodBarOp BloodBarOp;
    public string Sound;
    public bool IsDropItem;
    public int DropNum;
    public Action<HeroManager> DropAction;
    #endregion

    #region 生命与属性
    /// <summary>
    /// The stored values of Hp and HpMax.
    /// </summary>
    public int Hp_Current;
    public int Hp_Max;
    private bool _hpWritten;

    /// <summary>
    /// Current HP, at most HpMax; it goes to 0 or below on death. Every change shows on the HP
    /// bar.
    /// </summary>
    public int Hp
    {
        get { return Hp_Current; }
        set
        {
            _hpWritten = true;
            Hp_Current = Math.Min(value, Hp_Max);
            if (BloodBarOp)
            {
                BloodBarOp.BarChange();
            }
        }
    }

    /// <summary>
    /// Until HP is first written (the first hit, or a mode that sets it), HP follows HpMax, so a
    /// hero starts the fight full.
    /// </summary>
    public int HpMax
    {
        get { return Hp_Max; }
        set
        {
            Hp_Max = value;
            if (!_hpWritten)
            {
                Hp_Current = value;
            }
        }
    }

    public bool Bdie
    {
        get { return Hp <= 0; }
    }

    public int BaseHp;
    public int HPLow;
    public int ATK;
    public int BaseATK;
    public int DF;
    /// <summary>
    /// Chances are in percent, rolled against 0..100.
    /// </summary>
    public int Critical;
    public int CriticalAdd;
    public int CriticalSkill;
    public int Dodge;
    public int Shield;
    public float _aSubPhyDamage;
    public float _aSubSkillDamage;
    public int SubPhyDamageValue;
    public int SubSkillDamageValue;
    public float _aXiXue;
    public float _aRecoveHp = 1;
    public float _aSkillDamageValue = 1;
    public int ProfessionOverValue;
    public bool AllProOver;
    public bool CanBeProOver = true;
    #endregion

    #region 攻速与动画速度
    public double AttackRate_Base;
    public double AttackRate_Use;
    public double AttackCount_Base;
    public double AttackCount_Use;
    public float AnimationSpeed_Base;
    public float AnimationSpeed_Use;
    #endregion

    #region 技能与觉醒
    /// <summary>
    /// 1: a passive hero, whose skill comes from awakening instead of a cooldown.
    /// </summary>
    public int IsBeiDongSkill;
    public string SkillName;
    public string SkillDescribe;
    public int SkillCD_Base;
    public int SkillCD_Use;
    /// <summary>
    /// Seconds of the skill cooldown already run, kept by UISeat (players) and HeroAiManager
    /// (enemies); the experience mode saves it.
    /// </summary>
    public int SkillCd_Current;
    public int SkillTargetType;
    public int SkillType;
    public List<int> SkillDataBiSha = new List<int>();
    public List<int> SkillDataLeader = new List<int>();
    public List<int> SkillDataSpecial = new List<int>();
    public List<int> LianXieData = new List<int>();
    public SkillConfig SkillLeader;
    public SkillConfig SkillFuJiang;
    public int LeaderNum;
    public int LeaderTargetNum;
    public int SpecialNum;
    public int SpecialTargetNum;
    public int TargetNum;
    public int LianXieCount;
    public List<string> LianXieTarget = new List<string>();
    public List<string> LianXieBuff = new List<string>();
    public List<string> LianXieBuffValue = new List<string>();
    public bool HasJueXing;
    /// <summary>
    /// Anger points: one a second while counting, more for kills.
    /// </summary>
    public int JueXingCount;
    public bool TalentSkill;
    public bool TalentCanHurt = true;

    /// <summary>
    /// The awakening charge, 1 when full: 100 anger points, or damage dealt and taken as much as
    /// the hero's max HP, or a mix of both.
    /// </summary>
    public float HeroJueXingValue()
    {
        return JueXingCount / 100f + (float)(AllDamage + HurtDamageAll) / HpMax;
    }

    public void OpenJueXingCount()
    {
        if (!IsInvoking("JueXingCountUp"))
        {
            InvokeRepeating("JueXingCountUp", 1f, 1f);
        }
    }

    public void StopJueXingCount()
    {
        CancelInvoke("JueXingCountUp");
    }

    /// <summary>
    /// Anger does not grow while the fight is paused or the hero is awakened.
    /// </summary>
    private void JueXingCountUp()
    {
        if (!DataSource.AnimationTimeNor || HasJueXing)
        {
            return;
        }
        JueXingCount++;
        if (BloodBarOp)
        {
            BloodBarOp.SetAngerBar();
        }
    }
    #endregion

    #region 战斗状态
    public HeroManager Target;
    public List<HeroManager> Targets = new List<HeroManager>();
    /// <summary>
    /// The last hero to hurt this one.
    /// </summary>
    public HeroManager DamageSource;
    public HeroManager KillTarget;
    public HeroManager LasetPartnerDie;
    public HeroManager LasetEnemyDie;
    public int PassDamage;
    public int MakeDamage;
    public int AllDamage;
    public int HurtDamage;
    public int HurtSkillDamage;
    public int HurtDamageAll;
    public int ReflcationDamage;
    public bool IsCritical;
    public bool IsProfessOver;
    public bool CanHurt = true;
    public bool CanSkillHurt = true;
    public bool CanHurtAnimation;
    public bool CanDie = true;
    public bool CanFrozen = true;
    public bool CanFired = true;
    public bool CanThundered = true;
    public bool CanPoisoned = true;
    public bool HasDebuff;
    public bool HasDebuffIce;
    public bool HasDebuffFire;
    public bool HasDebuffThnder;
    public bool HasDebuffPoinson;
    public Buff DebuffIce;
    public Buff DebuffFire;
    public Buff DebuffThunder;
    public Buff DebuffPoint;
    public int OddsIce;
    public int OddsFire;
    public int OddsThunder;
    public int OddsPoison;
    public int OddsImmuneIce;
    public int OddsImmuneFire;
    public int OddsImmuneThunder;
    public int OddsImmunePoison;
    public int IceAddTime;
    public int FireAddTime;
    public int ThunderAddTime;
    public int PoisonAddTime;
    public bool isEscape;
    public bool BeSelect;
    #endregion
}
