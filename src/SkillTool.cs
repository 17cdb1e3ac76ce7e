/*
 * Static helpers that skill code uses to read and change a hero's battle numbers. Most take a
 * HeroManager and either write straight into its RoleData or forward damage, healing and freezing
 * to its DataManager or HeroManager. Percent inputs are multiplied by 0.01, so 20 means 20%; some
 * scale the base stat and others the current one. The cooldown helpers send Enemy-tagged heroes to
 * their AI manager and other heroes to their UI seat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能工具
/// </summary>
public static class SkillTool
{
    #region 技能基础方法
    /// <summary>
    /// 金币闪避
    /// </summary>
    /// <param name="target">目标</param>
    /// <returns></returns>
    public static bool TargetMiss(HeroManager target)
    {
        // Whether the target evades is decided entirely by its DataManager.
        var isMiss = target.DataManager.TryMiss();

        return isMiss;
    }

    /// <summary>
    /// 技能伤害生命
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="val">伤害值</param>
    public static void DamageHpSkill(HeroManager target, int val,HeroManager sourceObj)
    {
        if (target == null)
        {
            return;
        }
        // When a third BiSha entry exists, it is added as a flat bonus. Example: val 100 with
        // SkillDataBiSha[2] = 30 sends 130.
        if (sourceObj.RoleData.SkillDataBiSha.Count >= 3)
        {
            val += sourceObj.RoleData.SkillDataBiSha[2];
        }
        target.DataManager.SkillHurt(val, sourceObj);
    }

    //伤害，已经计算好了技能伤害
    public static void DamagerHpSkillValue(HeroManager target, int val, HeroManager sourceObj)
    {
        // Like DamageHpSkill but without the caster's flat bonus, for values already computed.
        if (target == null)
        {
            return;
        }
        target.DataManager.SkillHurt(val, sourceObj);
    }



    //伤害
    /// <summary>
    /// 伤害类型立刻
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    /// <param name="sourceObj"></param>
    public static void DamageHpImmediatet(HeroManager target, int val, HeroManager sourceObj)
    {
        // The damage helpers differ only in which DataManager path they call: immediate, buff,
        // normal or reflected.
        target.DataManager.HurtImmediate(val, sourceObj);
    }

    /// <summary>
    /// buff伤害
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void DamageBuff(HeroManager target, int val)
    {
        target.DataManager.BuffHurt(val);
    }

    //伤害
    /// <summary>
    /// 普通伤害
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    /// <param name="sourceObj"></param>
    public static void DamageHp(HeroManager target, int val, HeroManager sourceObj)
    {
        target.DataManager.Hurt(val, sourceObj, false, false);
    }

    //伤害
    public static void ReflactionHp(HeroManager target, int val, HeroManager sourceObj)
    {
        target.DataManager.ReflactionHurt(val, sourceObj);
    }

    /// <summary>
    /// 回复生命
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="val">值</param>
    /// <param name="show">是否秀出来</param>
    public static void HpRecover(HeroManager target, double val = 0, bool show = false)
    {
        target.DataManager.RecoverHp(val, show);
    }

    /// <summary>
    /// 回复生命 最大生命百分比
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="val">值</param>
    /// <param name="show">是否秀出来</param>
    public static void HpRecoverHpMAXPoint(HeroManager target, double val = 0, bool show = false)
    {
        // Heal = recover multiplier × BaseHp × val%, so it is based on BaseHp rather than HpMax.
        // Example: _aRecoveHp 1, BaseHp 2000 and val 10 give 200; Convert.ToInt32 rounds to
        // nearest, with halves going to even.
        var value = target.RoleData._aRecoveHp * target.RoleData.BaseHp * val * 0.01d;
        var valueInt = Convert.ToInt32(value);
        HpRecover(target, valueInt, show);
    }

    /// <summary>
    /// 攻速提升
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="val">值 做百分比计算</param>

    public static float ATKS_Change(HeroManager target, float val)
    {
        if (target == null)
        {
            // A null target returns 0 instead of val.
            return 0;
        }
        // val% of the base attack count is added to the current count, and the attack interval
        // becomes 1 / count rounded to 2 decimals. Example: base 1, current 1 and val 50 give
        // count 1.5 and rate 0.67, while animation speed rises by 0.25.
        var value = val*0.01f;
        target.RoleData.AttackCount_Use += target.RoleData.AttackCount_Base*value;
        var speed = Math.Round((1d/target.RoleData.AttackCount_Use), 2);
        target.RoleData.AttackRate_Use = speed;

        var heroManager = target.ModelManager;
        target.RoleData.AnimationSpeed_Use += value*0.5f;
        // While HasDebuff is true, the new animation speed is stored but not pushed to the model's
        // time scale.
        if (!target.RoleData.HasDebuff)
        {
            heroManager.TimeScale = target.RoleData.AnimationSpeed_Use;
        }
       
        return val;
    }

    public static float ATKS_SetModleValue(HeroManager target, float val)
    {
        if (target == null)
        {
            return 0;
        }
        // Sets the model's time scale directly to val% and returns the previous scale, so a caller
        // can restore it. Example: val 50 sets 0.5.
        var backupTimeScale = target.ModelManager.TimeScale;
        var value = val*0.01f;
       var  heroManager = target.ModelManager;
        heroManager.TimeScale = value;
        return backupTimeScale;

    }

    /// <summary>
    /// 获取爆杀技能伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="factor"></param>
    /// <returns></returns>
    public static int GetMySkillDamage(HeroManager owner,double factor)
    {
        if (owner == null)
        {
            return 0;
        }
        var data = owner.RoleData;
        // val% of current ATK, truncated toward zero. Example: ATK 1234 and factor 150 give 1851.
        var damage = (int) (data.ATK*factor*0.01);
        return damage;
    }

    /// <summary>
    /// 获取目标当前生命百分比
    /// </summary>
    /// <param name="target"></param>
    /// <param name="factor"></param>
    /// <returns></returns>
    public static int GetMakeHpCurrentDamage(HeroManager target, double factor)
    {
        if (target == null)
        {
            return 0;
        }
        var data = target.RoleData;
        // Based on current Hp, whereas the next helper uses HpMax. Example: Hp 800 and factor 25
        // give 200.
        var damage = (int)(data.Hp * factor * 0.01);
        return damage;
    }

    /// <summary>
    /// 获取目标最大生命百分比
    /// </summary>
    /// <param name="target"></param>
    /// <param name="factor"></param>
    /// <returns></returns>
    public static int GetMakeHpMaxDamage(HeroManager target, double factor)
    {
        if (target == null)
        {
            return 0;
        }
        var data = target.RoleData;
        var damage = (int)(data.HpMax * factor * 0.01);
        return damage;
    }

    //冰冻效果
    public static void Freeze(HeroManager target)
    {
        target.BuffAffect_AddIce();
    }

    //解除冰冻效果
    public static void RecoverFreeze(HeroManager target)
    {
        target.BuffAffect_ClearIce();
    }

    /// <summary>
    /// 攻击增加
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    /// <returns>返回一个基于基础攻击的数值</returns>
    public static int ATK_ChangePoint(HeroManager target, double val)
    {
        var data = target.RoleData;
        // Scales BaseATK, so repeated calls add the same amount; ATK never drops below 0. The
        // returned delta is the unclamped value. Example: BaseATK 500 and val -30 return -150 even
        // when ATK was only 100 and ends at 0.
        var value = data.BaseATK*val*0.01;
        data.ATK = Mathf.Max(0, data.ATK + (int) value);
        return (int) value;
        //攻击力增加只加在战斗阶段的攻击力上加值，这个值不会保存，同时会影响到显示的值 
    }

    //攻击值增加
    public static void ATK_ChangValue(HeroManager target, int val)
    {
        if (target == null)
        {
            return;
        }
        var data = target.RoleData;
        data.ATK += val;
    }

    //技能伤害增加 乘算
    public static void ASkill_Change(HeroManager target, float val)
    {
        // The percent becomes a fraction added to the multiplier; the damage-reduction, lifesteal
        // and recovery helpers below do the same. Two calls with 10 give +0.2, not a compounded
        // value.
        var value = val*0.01f;

        var data = target.RoleData;
        data._aSkillDamageValue += value;
    }

    //吸血值增加 乘算
    public static void XiXue(HeroManager target, float val)
    {
        var value = val*0.01f;

        var data = target.RoleData;
        data._aXiXue += value;
    }

    //防御力提升百分比
    public static void DF_ChangePoint(HeroManager target, int val)
    {
        var data = target.RoleData;
        // Compounds on current DF: two +10% calls on DF 100 give 110, then 121.
        data.DF = data.DF + (int) (data.DF*val*0.01);
    }
    //防御力提升数值
    public static void DF_ChangeValue(HeroManager target, int val)
    {
        var data = target.RoleData;
        data.DF = data.DF + val;
    }

    //技能加速 乘算
    public static void SubCD_Point(HeroManager target, float val)
    {
        var value = val*0.01f;
        var data = target.RoleData;
        // Current cooldown is reduced by a truncated percent of itself. Example: SkillCD_Use 10
        // and val 25 give 10 - 2 = 8.
        data.SkillCD_Use = data.SkillCD_Use - (int) (data.SkillCD_Use*value);
    }

    //闪避增加，加减法
    public static void Dodge_Change(HeroManager target, int val)
    {
        var data = target.RoleData;
        // A flat addition with no percent scaling, like the critical helpers that follow.
        data.Dodge = data.Dodge + val;
    }

    //暴击
    public static void Critical_Change(HeroManager target, int val)
    {
        var data = target.RoleData;
        data.Critical += val;
    }

    //技能暴击
    public static void CriticalSkill_Change(HeroManager target, int val)
    {
        var data = target.RoleData;
        data.CriticalSkill += val;
    }

    //暴击伤害
    public static void CriticalAdd_Change(HeroManager target, int val)
    {
        var data = target.RoleData;
        data.CriticalAdd = data.CriticalAdd + val;
    }

    //回血
    public static void a_RecoverHp(HeroManager target, float val)
    {
        var value = val*0.01f;
        var data = target.RoleData;
        data._aRecoveHp += value;
    }

    /// <summary>
    /// 生命最大值提高百分比
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void HpMax_Change(HeroManager target, double val)
    {
        var data = target.RoleData;
        var value = data.BaseHp*val*0.01;
        // Scales BaseHp and raises HpMax only; current Hp is not changed here. Example: BaseHp
        // 3000 and val 15 add 450.
        data.HpMax += (int) value;
    }

    /// <summary>
    /// 生命最大值提高数值
    /// </summary>
    /// <param name="target"></param>
    /// <param name="value"></param>
    public static void HpMax_ChangeValue(HeroManager target, int value)
    {
        target.RoleData.HpMax+=value;
    }

    //物理免伤
    public static void SubPhyDamagePoint(HeroManager target, float val)
    {
        var value = val*0.01f;
        var data = target.RoleData;
        data._aSubPhyDamage += value;
    }

    //技能免伤
    public static void SubSkillDamagePoint(HeroManager target, float val)
    {
        var value = val*0.01f;
        var data = target.RoleData;
        data._aSubSkillDamage += value;
    }

    /// <summary>
    /// 对目标特效加载
    /// </summary>
    /// <param name="target"></param>
    /// <param name="pro"></param>
    public static void MakeProEf(HeroManager target, string pro,bool buff)
    {
    }

    /// <summary>
    /// 获取当前英雄上场的英雄
    /// </summary>
    public static List<HeroManager> GetMyTeam(HeroManager owner)
    {
        var myTeam = owner.RoleData.Team.MyHeros;
        return myTeam;
    }
    /// <summary>
    /// 获取自己的暴击伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <returns></returns>
    public static int GetMyCriticalDamage(HeroManager owner)
    {
        var data = owner.RoleData;
        // CriticalAdd is read as a percent of ATK. Example: ATK 1000 and CriticalAdd 150 give
        // 1500.
        var cri = (int) (data.ATK*data.CriticalAdd*0.01f);
        return cri;
    }
    /// <summary>
    /// 增加冰攻击几率
    /// </summary>
    /// <param name="target"></param>
    /// <param name="value"></param>
    public static void SetAddOddsIce(HeroManager target,int value)
    {
        RoleData data = target.RoleData;
        // Flat points are added to the element's chance; the four SetAddOdds helpers differ only
        // in the field they change.
        data.OddsIce += value;
    }
    public static void SetAddOddsFire(HeroManager target, int value)
    {
        RoleData data = target.RoleData;
        data.OddsFire += value;
    }
    public static void SetAddOddsThunder(HeroManager target, int value)
    {
        RoleData data = target.RoleData;
        data.OddsThunder += value;
    }
    public static void SetAddOddsPoison(HeroManager target, int value)
    {
        RoleData data = target.RoleData;
        data.OddsPoison += value;
    }
    /// <summary>
   /// 没东西
   /// </summary>
   /// <param name="target"></param>
    public static void ClearBuff(HeroManager target)
    {
    }

    /// <summary>
    ///  检查是否有冰冻DEBUFF
    /// </summary>
    /// <param name="target"></param>
    public static bool CheckDebuff_Ice(HeroManager target)
    {
        return target.RoleData.HasDebuffIce;
    }
    /// <summary>
    ///  检查是否有超燃炎DEBUFF
    /// </summary>
    /// <param name="target"></param>
    public static bool CheckDebuff_Fire(HeroManager target)
    {
        return target.RoleData.HasDebuffFire;
    }
    /// <summary>
    ///  检查是否有剧毒腐蚀DEBUFF
    /// </summary>
    /// <param name="target"></param>
    public static bool CheckDebuff_Poinson(HeroManager target)
    {
        return target.RoleData.HasDebuffPoinson;
    }
    /// <summary>
    ///  检查是否有天雷狂舞DEBUFF
    /// </summary>
    /// <param name="target"></param>
    public static bool CheckDebuff_Thunder(HeroManager target)
    {
        return target.RoleData.HasDebuffThnder;
    }

    
    /// <summary>
    /// 免疫debuff
    /// </summary>
    /// <param name="target"></param>
    /// <param name="b"></param>
    public static void ImmuneBuff(HeroManager target, bool b)
    {
        // true blocks all four elemental debuffs, and false re-enables all four regardless of
        // their earlier values.
        if (b)
        {
            RoleData data = target.RoleData;
            data.CanFired = false;
            data.CanFrozen = false;
            data.CanPoisoned = false;
            data.CanThundered = false;
        }
        else
        {
            RoleData data = target.RoleData;
            data.CanFired = true;
            data.CanFrozen = true;
            data.CanPoisoned = true;
            data.CanThundered = true;
        }
    }

    /// <summary>
    /// 检查英雄是否死亡
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public static bool CheckHeroDie(HeroManager target)
    {
        if (target == null)
        {
            return false;
        }
        // A null target counts as not dead.
        var heroManager = target.GetComponent<HeroManager>();
        HeroManager.MyState myState = heroManager.State;
        return myState == HeroManager.MyState.Die;
    }
    /// <summary>
    /// AI或玩家加速 和减速
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    public static void CdFightUp(HeroManager target, int val)
    {
        // Enemy-tagged heroes return through the AI manager before the passive-skill check; any
        // other hero speeds up through its UI seat.
        if (target.tag == "Enemy")
        {
            target.HeroAiManager.AiCdUp(val);
            return;
        }

        var data = target.RoleData;
        if (data.IsBeiDongSkill == 1)//被动技能不用加速了
        {
            return;
        }
        data.UiSeat.SkillCdUpSpeed(val);
    }

    //分别使用
    public static void CdFightUpMiao(HeroManager target, int val)
    {
        // Same routing as CdFightUp, but player heroes call SkillCdUpSpeedMiao.
        if (target.tag == "Enemy")
        {
            target.HeroAiManager.AiCdUp(val);
            return;
        }

        var data = target.RoleData;
        if (data.IsBeiDongSkill == 1)//被动技能不用加速了
        {
            return;
        }
        data.UiSeat.SkillCdUpSpeedMiao(val);
    }

    //使用技能的时候会减速
    public static void CdFightDelay(HeroManager target, int val)
    {
        if (target.tag == "Enemy")
        {
            target.HeroAiManager.AiCdDown(val);
            return;
        }
        var data = target.RoleData;

        if (data.IsBeiDongSkill == 1)//被动技能不用加速了
        {
            return;
        }

        // The delay is val% of the current cooldown, rounded to nearest. Example: SkillCD_Use 12
        // and val 25 give 3. Only Player-tagged heroes apply it; other non-Enemy tags compute it
        // and stop.
        var changeValue = (float) data.SkillCD_Use*(float) val*0.01f;
        changeValue = Mathf.Round(changeValue);
        if (target.tag == "Player")
        {
            data.UiSeat.SkillCdDelay((int) changeValue);
        }
    }
    public static void AddFireTime(HeroManager target, int val)
    {
        // Extra duration is val% of the shared DataSource.SkillBuffDuration, truncated and
        // accumulated; the four Add*Time helpers differ only in the field. Example: duration 5000
        // and val 10 add 500.
        float value = DataSource.SkillBuffDuration * val*0.01f;
        target.RoleData.FireAddTime += (int)value;
    }
    public static void AddIceTime(HeroManager target, int val)
    {
        float value = DataSource.SkillBuffDuration * val * 0.01f;
        target.RoleData.IceAddTime += (int)value;
    }
    public static void AddThunderTime(HeroManager target, int val)
    {
        float value = DataSource.SkillBuffDuration * val * 0.01f;
        target.RoleData.ThunderAddTime += (int)value;
    }
    public static void AddPoisonTime(HeroManager target, int val)
    {
        float value = DataSource.SkillBuffDuration * val * 0.01f;
        target.RoleData.PoisonAddTime += (int)value;
    }
    public static int GetIceTime(HeroManager target)
    {
        // The getters return the accumulated bonus duration, not the total.
        return target.RoleData.IceAddTime;
    }
    public static int GetThunderTime(HeroManager target)
    {
        return target.RoleData.ThunderAddTime;
    }
    public static int GetPoisonTime(HeroManager target)
    {
        return target.RoleData.PoisonAddTime;
    }
    public static int GetFireTime(HeroManager target)
    {
        return target.RoleData.FireAddTime;
    }
}
#endregion
