/*
 * Turns a hero's secondary-general configuration into combat effects on HeroManager, RoleData and
 * DataManager objects. GetFuJiangJiNeng hands back FuJiangAllInOne. That method reads SkillViceId
 * and SkillTargetType from the owner's SkillFuJiang, stores the matching four-argument routine in
 * MyFuJiangSkill through GetMyFuJiangSkill, builds the target set with GetMyTargets and calls the
 * routine with the first two SkillDataSpecial values. Most effects either change a stat once
 * through SkillTool, subscribe a handler to a DataManager event such as CheckDF,
 * CheckBeforePassDamage or CheckKillTargetNormal, or start a coroutine on this component. A long
 * series of per-hero routines with the (HeroManager, DataManager, RoleData, List) signature
 * follows the same patterns, and several of them switch their effect on or off by whether the
 * owner is dead. Chances, accumulators and once-only flags are kept in instance fields, so every
 * hero handled by the same component shares them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// 副将技能数据
/// </summary>
public class SkillFuJiangData : MonoBehaviour
{
    /// <summary>
    /// Supplies the shared hit handlers (AddAttackBuffPoison, AddAttackBuffIce, AddAttackBuffFire,
    /// AddAttackBuffThunder, AtkXiXue) that the attack-effect routines subscribe to
    /// CheckAfterHitEnemy. It must be assigned, for example in the Unity inspector since the field
    /// is public, before any of those routines run, because they read it when subscribing.
    /// </summary>
    public SkillItem SkillItem;  // 技能实现对象

    /// <summary>
    /// Its value type has the same four-argument signature as the per-hero routines below and as
    /// the delegate returned by GetFuJiangJiNeng, so any of those methods fits as a value under a
    /// string key.
    /// </summary>
    Dictionary<string, Action<HeroManager, DataManager, RoleData, List<HeroManager>>> _fuJiangSkill;  // FuJiang skill
    /// <summary>
    /// ZhenJi writes the trigger chance (SkillDataSpecial[0]) and the duration from
    /// SkillTool.GetIceTime here, and SZhenJi reads them on every hit. Because the fields belong to
    /// the component, a later ZhenJi call for another hero overwrites the values that every earlier
    /// subscriber uses.
    /// </summary>
    int _valueZhenJi0, _valueZhenJi1;
    /// <summary>
    /// XuShu writes its chance and duration here for SXuShu, with the same sharing as the ZhenJi
    /// pair: the last XuShu call decides the values for every hero it subscribed.
    /// </summary>
    int _valueXuShu0, _valueXuShu1;
    /// <summary>
    /// ZhangJiao stores its chance and the GetIceTime duration here each time it runs.
    /// </summary>
    int _valueZhangJiao0, _valueZhangJiao1;
    int _valueDaQiao;
    /// <summary>
    /// Running total of damage-to-max-HP ratios collected by SCaoRen. It is reset to 0 only when
    /// the total reaches the threshold, and it is shared by every hero whose CheckDF carries
    /// SCaoRen, whether subscribed by CaoRen or by GiveBackWithHp.
    /// </summary>
    double _valueCaoRen;
    /// <summary>
    /// Guard for the attack-speed burst: IsAtkThree sets it for 1.2 s and the AtkThree handlers
    /// refuse to start another burst while it is true.
    /// </summary>
    bool _bGanNing;
    /// <summary>
    /// Set to true by IePangTong before anything else and not cleared in this class, so SPangTong
    /// can start the recovery at most once per component.
    /// </summary>
    bool _bPangTong;
    /// <summary>
    /// ZhangZhao reads this flag; while it is false, ZhangZhao switches off CanDie for the owner.
    /// </summary>
    bool _bZhangZhao;
    double _valueGanNing;
    /// <summary>
    /// IePangTong takes both its two configuration values and its damage target from this hero, so
    /// it has to refer to a live hero before that coroutine runs.
    /// </summary>
    HeroManager _pangtong;
    /// <summary>
    /// Assigned by GetMyFuJiangSkill and invoked straight afterwards by FuJiangAllInOne. One field
    /// serves every hero in turn, so the select-then-invoke order inside FuJiangAllInOne must not
    /// be split across calls.
    /// </summary>
    Action<HeroManager, int, int, IEnumerable<HeroManager>> MyFuJiangSkill;  // 当前新添加的副将技能（使用委托）；参数1 攻击者 参数2 技能参数1 参数3 技能参数2 参数4 目标们

    /// <summary>
    /// 设置
    /// </summary>
    public void Setup()
    {

    }

    /// <summary>
    /// 增加"攻击附带中毒效果"
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>//攻击行为
    private void AtkAddPoinson(HeroManager target, int val)//target-伤害对象  val-怎样的攻击
    {
        // Adds val to the poison chance and subscribes the poison handler to the same hero's hits.
        // Delegates combine with +=, so a second call for the same hero adds a second copy of the
        // handler and it then runs twice per hit.
        target.GetComponent<RoleData>().OddsPoison += val;
        target.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffPoison;
    }
    /// <summary>
    /// 增加"攻击附带冰冻效果"
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    private void AtkAddIce(HeroManager target, int val)
    {
        // Same pattern as AtkAddPoinson for the ice chance: the odds add up and each call appends
        // one more AddAttackBuffIce subscription.
        target.GetComponent<RoleData>().OddsIce += val;
        target.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffIce;
    }
    /// <summary>
    /// 增加"攻击附带点燃效果"
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    private void AtkAddFire(HeroManager target, int val)
    {
        // Same pattern for the fire chance; repeated calls stack both the odds and the
        // subscriptions.
        target.GetComponent<RoleData>().OddsFire += val;
        target.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffFire;
    }
    /// <summary>
    /// 增加"攻击附带感电效果"
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    private void AtkAddThunder(HeroManager target, int val)
    {
        // Same pattern for the thunder chance; repeated calls stack both the odds and the
        // subscriptions.
        target.GetComponent<RoleData>().OddsThunder += val;
        target.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffThunder;
    }
    /// <summary>
    /// 免疫"中毒"
    /// </summary>
    /// <param name="target"></param>
    private void ImmunePoinson(HeroManager target)
    {
        // Adds 100 to the immunity chance on every call, so two calls leave the value 100 higher
        // than one call does.
        target.GetComponent<RoleData>().OddsImmunePoison += 100;
    }
    /// <summary>
    /// 免疫"冰冻"
    /// </summary>
    /// <param name="target"></param>
    private void ImmuneIce(HeroManager target)
    {
        target.GetComponent<RoleData>().OddsImmuneIce += 100;
    }
    /// <summary>
    /// 免疫"点燃"
    /// </summary>
    /// <param name="target"></param>
    private void ImmuneFire(HeroManager target)
    {
        target.GetComponent<RoleData>().OddsImmuneFire += 100;
    }
    /// <summary>
    /// 免疫"感电"
    /// </summary>
    /// <param name="target"></param>
    private void ImmuneThunder(HeroManager target)
    {
        target.GetComponent<RoleData>().OddsThunder += 100;
    }
    /// <summary>
    /// 修改攻击力
    /// </summary>
    /// <param name="target"></param>
    /// <param name="val"></param>
    private void Atk_ChangePoint(HeroManager target, double val, bool show = false)
    {
        // The stat change is applied in every case; show only decides whether a floating label
        // follows. Any val that is not above zero, including 0, shows the Atk_down label.
        SkillTool.ATK_ChangePoint(target, val);

        if (!show)
            return;

        if (val > 0)
        {
            LabelManager.Atk_up(target);
        }
        else
        {
            LabelManager.Atk_down(target);
        }
    }

    /// <summary>
    /// 空
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void None(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
    }

    /// <summary>
    /// 获取副将技能
    /// </summary>
    /// <param name="o"></param>
    /// <returns></returns>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> GetFuJiangJiNeng(HeroManager o)
    {
        // The parameter is not read: every hero receives the same dispatcher, and the actual
        // effect is chosen inside FuJiangAllInOne from that hero's own SkillFuJiang.
        return FuJiangAllInOne;

    }

    #region AllInOne

    /// <summary>
    /// The dataManager, roleData and target arguments are ignored; everything comes from
    /// owner.RoleData. Most target sets from GetMyTargets are lazy LINQ queries, so they are
    /// evaluated only when the chosen routine iterates them, using the owner's TargetNum at that
    /// moment.
    /// </summary>
    void FuJiangAllInOne(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> target)
    {
        SkillConfig skillFuJiang = owner.RoleData.SkillFuJiang;
        // Must run before the invocation below, because it overwrites the shared MyFuJiangSkill
        // field with the routine for this owner's SkillViceId.
        GetMyFuJiangSkill(skillFuJiang.SkillViceId);
        var targets = GetMyTargets(owner, skillFuJiang.SkillTargetType);
        // The call reads SkillDataSpecial[0] and [1], so the owner's SkillDataSpecial list needs
        // at least two entries even for routines that use only the first value.
        if (MyFuJiangSkill != null)
            MyFuJiangSkill(owner, owner.RoleData.SkillDataSpecial[0], owner.RoleData.SkillDataSpecial[1], targets);

        // Runs on every pass through FuJiangAllInOne, so calling the dispatcher twice for one hero
        // leaves two kill handlers on it and doubles the per-kill bonus.
        killOneJueXingUp(owner);
        // Copies the chosen skill id and target code onto RoleData after the effect has been
        // applied.
        owner.RoleData.SpecialNum = skillFuJiang.SkillViceId;
        owner.RoleData.SpecialTargetNum = skillFuJiang.SkillTargetType;
    }

    /// <summary>
    /// Adds one handler to CheckKillTargetNormal, so only kills counted as normal kills trigger it.
    /// With IsBeiDongSkill equal to 1 each such kill adds 20 to JueXingCount; any other value
    /// instead speeds up the skill cooldown by 20 per kill. The lambdas use the captured owner
    /// rather than their first argument.
    /// </summary>
    private void killOneJueXingUp(HeroManager owner)
    {
        //被动技能 杀死敌人后增加 20 怒气 
        if (owner.RoleData.IsBeiDongSkill == 1)
        {
            owner.DataManager.CheckKillTargetNormal += (myowner, y, z, w) =>
            {
                owner.RoleData.JueXingCount += 20;
            };
        }
        else
        {
            owner.DataManager.CheckKillTargetNormal += (myowner, y, z, w) =>
             {
                 // The boss gets two speed-ups per kill: its plot manager's SkillCdUpSpeed and the
                 // generic CdFightUp that every hero gets.
                 if (owner == DataSource.Boss)// Boss
                 {
                     owner.GameManager.PlotManagerBoss.SkillCdUpSpeed(20);
                 }
                 SkillTool.CdFightUp(owner, 20);
             }; //战斗里面缩减自身CD时间20 每次杀死一个敌人
        }
    }

    #endregion

    #region P
    #endregion

    #region S
    /// <summary>
    /// 刘备
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void LiuBei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Row mates are taken from the owner's team, capped by the owner's TargetNum. The same
        // amount is applied with opposite signs depending on whether the owner is dead. For
        // example, with SkillDataSpecial[0] = 10, a call while alive passes 10 to both
        // damage-reduction helpers and a call after death passes -10, which cancels it.
        var content = GetRowHeros(owner);
        if (SkillTool.CheckHeroDie(owner))              // 死了
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                SkillTool.SubPhyDamagePoint(content[i], -roleData.SkillDataSpecial[0]);
                SkillTool.SubSkillDamagePoint(content[i], -roleData.SkillDataSpecial[0]);
            }
        }
        else
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                SkillTool.SubPhyDamagePoint(content[i], roleData.SkillDataSpecial[0]);
                SkillTool.SubSkillDamagePoint(content[i], roleData.SkillDataSpecial[0]);
            }
        }
    }
    /// <summary>
    /// 诸葛亮
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhuGeLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Sets the wizard attack mode with SkillDataSpecial[0]. The optional second value, when
        // present, adds a poison chance on hit.
        owner.DataManager.SetAttackMode_WizardHit1(owner.RoleData.SkillDataSpecial[0]);

        if (owner.RoleData.SkillDataSpecial.Count > 1)
        {
            AtkAddPoinson(owner, owner.RoleData.SkillDataSpecial[1]);
        }
    }
    /// <summary>
    /// 关羽
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void GuanYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Scales ATK by a percentage and truncates: with ATK 200 and SkillDataSpecial[0] = 150 the
        // result is 300, and with 80 it drops to 160. The percentage is read from roleData while
        // ATK is read from owner, so both should describe the same hero.
        owner.RoleData.ATK = (int)(owner.RoleData.ATK * roleData.SkillDataSpecial[0] * 0.01f);
        owner.DataManager.CheckBeforePassDamage += SGuanYu;
    }
    /// <summary>
    /// 关羽技能触发 对目标同排生效
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    public void SGuanYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The row is looked up on the target's own team, and the prefix cap is the target's
        // TargetNum, not the attacker's. Every other hero in that row takes the full MakeDamage of
        // the current hit, while the main target is skipped because it is already being hit.
        var content = GetRowHeros(roleData.Target);
        for (int i = content.Count - 1; i >= 0; i--)
        {
            if (content[i] != null && content[i] != owner.RoleData.Target)
            {
                SkillTool.DamageHp(content[i], roleData.MakeDamage, owner);
            }
        }
    }
    /// <summary>
    /// 赵云
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhaoYun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Raises dodge by the first configured value and attack speed by the second, so this
        // routine needs two entries in SkillDataSpecial.
        SkillTool.Dodge_Change(owner, roleData.SkillDataSpecial[0]);
        SkillTool.ATKS_Change(owner, roleData.SkillDataSpecial[1]);
    }
    /// <summary>
    /// 赵云技能触发 无效果
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    public void SZhaoYun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    { }
    /// <summary>
    /// 张飞
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhangFei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heroes whose Sex is 1 get nothing; any other value receives SkillDataSpecial[0] attack.
        if (roleData.Sex == 1) return;
        SkillTool.ATK_ChangePoint(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 马超
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void MaChao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The reverse sex filter of ZhangFei: Sex 0 gets nothing, any other value gets the
        // attack-speed bonus.
        if (roleData.Sex == 0) return;
        SkillTool.ATKS_Change(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 黄忠
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void HuangZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Only heroes with Character 1 are affected. They lose SkillDataSpecial[0] attack and get
        // SHuangZhong subscribed to CheckShot, and that handler has an empty body.
        if (roleData.Character != 1) return;
        SkillTool.ATK_ChangePoint(owner, -roleData.SkillDataSpecial[0]);
        owner.GetComponent<DataManager>().CheckShot += SHuangZhong;
    }
    /// <summary>
    /// 黄忠技能触发 空
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    public void SHuangZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

    }
    /// <summary>
    /// 黄月英
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void HuangYueYing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The row bonus flips sign when the owner is dead, so the call made after death removes
        // the amount added while alive. For example, 15 becomes -15 for every row mate.
        int value = roleData.SkillDataSpecial[0];
        if (SkillTool.CheckHeroDie(owner))
        {
            value = -value;
        }

        var content = GetRowHeros(owner);
        for (int i = content.Count - 1; i >= 0; i--)
        {
            SkillTool.ATK_ChangePoint(content[i], value);
        }
    }
    /// <summary>
    /// 姜维
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void JiangWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        SkillTool.ATK_ChangePoint(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 庞统
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void PangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        SkillTool.Dodge_Change(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 庞统技能触发 10%血量触发 (符水)
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SPangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Compares the raw Hp value with 10. The once-only flag stops later hits from restarting
        // the recovery.
        if (owner.RoleData.Hp <= 10 && !_bPangTong)// 10%血量
        {
            StartCoroutine(IePangTong(owner));
        }
    }
    /// <summary>
    /// 庞统技能触发协程实现 回满类
    /// </summary>
    /// <param name="owner"></param>
    /// <returns></returns>
    private IEnumerator IePangTong(HeroManager owner)
    {
        // The flag is set before any damage or healing so that re-entry cannot start a second
        // recovery. The coroutine has no yield before its yield break, so StartCoroutine runs the
        // whole body at once.
        _bPangTong = true;
        int value = SkillTool.GetMakeHpMaxDamage(_pangtong, _pangtong.RoleData.SkillDataSpecial[0]);

        // The configured hero pays an amount derived from its own max HP via GetMakeHpMaxDamage
        // and its first value. The threatened owner is then healed by the second value through
        // HpRecoverHpMAXPoint, and finally death is re-enabled.
        SkillTool.DamageHp(_pangtong, value, _pangtong);
        SkillTool.HpRecoverHpMAXPoint(owner, _pangtong.RoleData.SkillDataSpecial[1], true);

        owner.RoleData.CanDie = true;
        yield break;
    }
    /// <summary>
    /// 魏延
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void WeiYan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

    }
    /// <summary>
    /// 徐庶
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void XuShu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The chance and duration go into the shared fields before anything else, so SXuShu uses
        // the latest values. While alive, SXuShu is added to CheckDF of every row mate; after
        // death it is removed from each, and the null check skips heroes with no CheckDF handlers
        // at all.
        var content = GetRowHeros(owner);
        _valueXuShu0 = owner.RoleData.SkillDataSpecial[0];
        _valueXuShu1 = SkillTool.GetIceTime(owner);
        if (SkillTool.CheckHeroDie(owner))              // 死了
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                if (content[i].DataManager.CheckDF != null)
                    content[i].DataManager.CheckDF -= SXuShu;
            }
        }
        else
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                content[i].DataManager.CheckDF += SXuShu;
            }
        }
    }
    /// <summary>
    /// 徐庶技能触发 概率触发中毒 这里只有判断 没有处理效果 BUFF系统处理
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SXuShu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Random.Range with int arguments excludes the upper bound, so the roll is 0 to 100
        // inclusive. A chance of 30 succeeds on 30 of the 101 outcomes. The poison lands on
        // DamageSource, the hero that caused the hit.
        int value = UnityEngine.Random.Range(0, 101);
        if (value < _valueXuShu0)
        {
            BuffSystem.AddBuff_Poinson(owner.RoleData.DamageSource, _valueXuShu1);
        }
    }
    /// <summary>
    /// 法正
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void FaZheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (!SkillTool.CheckHeroDie(owner))
        {
            // While the owner lives, the periodic attack-buff coroutine is started once per call,
            // so two calls run two loops side by side.
            StartCoroutine(IeFaZheng(owner));
        }
        else
        {
            StopCoroutine(IeFaZheng(owner));
        }
    }
    /// <summary>
    /// 法正技能协程实现 存活类 随机一个己方英雄 增加其攻击力
    /// </summary>
    /// <param name="owner"></param>
    /// <returns></returns>
    private IEnumerator IeFaZheng(HeroManager owner)
    {
        // The loop wakes every 10 s and ends on death. A tick that falls outside an active fight,
        // or while animation timing is not normal or the skeleton's time scale is 0.2 or less in
        // size, is skipped without ending the loop.
        while (!SkillTool.CheckHeroDie(owner))
        {
            yield return new WaitForSeconds(10);

            if (owner.State == HeroManager.MyState.Die)
            {
                yield break;
            }

            if (owner.GameManager.GameWin || owner.GameManager.GameOver || !owner.GameManager.GameFightStart
                || !DataSource.AnimationTimeNor || !(Math.Abs(owner.MySkeletonAnimation.timeScale) > 0.2f)) continue;

            var helper = owner.RoleData.Team.MyHeros;

            // The upper bound of the int Random.Range is exclusive, so every index from 0 to
            // Count-1 can be picked, the owner's own slot included, and the chosen hero gets a
            // labelled attack increase.
            int randam = UnityEngine.Random.Range(0, helper.Count);
            Atk_ChangePoint(helper[randam], owner.RoleData.SkillDataSpecial[0], true);
        }

    }
    /// <summary>
    /// 刘禅
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void LiuShan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Switches to the archer single-line attack and adds a thunder chance on hit.
        owner.DataManager.SetAttackMode_ArcherHit1();
        AtkAddThunder(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 张苞
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhangBao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        SkillTool.Critical_Change(owner, (int)(roleData.SkillDataSpecial[0] * 0.01f));
        // Scales the existing critical bonus by (1 + percentage). For example, CriticalAdd 150
        // with SkillDataSpecial[0] = 20 becomes (int)(150 × 1.2) = 180.
        owner.RoleData.CriticalAdd = (int)(owner.RoleData.CriticalAdd * (1 + roleData.SkillDataSpecial[0] * 0.01f));
    }
    /// <summary>
    /// 马岱
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void MaDai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Reads the sex from the owner's own RoleData component, not from the roleData argument;
        // only Sex 0 gets the attack-speed bonus.
        RoleData roleManager = owner.GetComponent<RoleData>();

        if (roleManager.Sex == 0)
        {
            SkillTool.ATKS_Change(owner, roleData.SkillDataSpecial[0]);
        }
    }
    /// <summary>
    /// 管平
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void GuanPing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Plain assignment replaces every handler already on CheckBeforePassDamage, for example
        // SGuanYu or SDianWei, with SGuanXing alone, so it has to run before any later +=
        // subscriptions that are meant to stay.
        owner.DataManager.CheckBeforePassDamage = SGuanXing;
    }
    /// <summary>
    /// 管兴
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void GuanXing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same replacing assignment as GuanPing, leaving SGuanXing as the only pre-damage handler.
        owner.DataManager.CheckBeforePassDamage = SGuanXing;
    }
    /// <summary>
    /// 管平 管兴触发特性 增加攻击目标前排伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    public void SGuanXing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // A row of fewer than three heroes is splashed in full, excluding the main target. For
        // longer rows only heroes with Seat below 3 are hit. For example, a row at seats 1, 2 and
        // 4 with the target at seat 1 lets only the seat-2 hero take MakeDamage.
        var content = GetRowHeros(roleData.Target);
        if (content.Count < 3)
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                if (content[i] != null && content[i] != owner.RoleData.Target)
                {
                    SkillTool.DamageHp(content[i], roleData.MakeDamage, owner);
                }
            }
        }
        else
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                if (content[i] != null && content[i] != owner.RoleData.Target && content[i].RoleData.Seat < 3)
                {
                    SkillTool.DamageHp(content[i], roleData.MakeDamage, owner);
                }
            }
        }
    }
    /// <summary>
    /// 马谡
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void MaSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds SkillDataSpecial[0] to the poison chance through the two-argument helper, which
        // also subscribes one more poison handler.
        AtkAddPoinson(owner, owner.RoleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 廖化
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void LiaoHua(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Switches the normal attack to the archer line mode.
        owner.DataManager.SetAttackMode_ArcherHit1(); //射手连线弓箭普通技能，攻击对方前排两人，需要的动画为Shot1
    }
    /// <summary>
    /// 简雍
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void JianYong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Hooks the team-skill event, so the speed-up below runs each time a team hero uses a
        // skill.
        owner.DataManager.CheckMyTeamHeroUseSkill += SJianYong;
    }
    /// <summary>
    /// 简雍技能触发 增加队伍英雄一定比例放技能速度
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SJianYong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The configured value is turned into a fraction before it is passed on, so 20 becomes
        // 0.2. GuoJia passes its value to the same helper unconverted.
        SkillTool.ASkill_Change(owner, roleData.SkillDataSpecial[0] * 0.01f);
    }
    /// <summary>
    /// 周仓
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhouCang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Raises the critical chance by the first configured value.
        SkillTool.Critical_Change(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 马良
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void MaLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same poison setup as MaSu.
        AtkAddPoinson(owner, owner.RoleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 曹操
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void CaoCao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Only heroes with Country 2 subscribe; the handler they get, SCaocao, has an empty body.
        if (roleData.Country != 2) return;

        owner.GetComponent<DataManager>().CheckUseSkill += SCaocao;
    }
    /// <summary>
    /// 曹操技能触发 空 没效果
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SCaocao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

    }
    /// <summary>
    /// 曹丕
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void CaoPi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Reduces the owner's skill cooldown by the configured amount.
        SkillTool.SubCD_Point(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 郭嘉
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void GuoJia(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Passes the raw value to ASkill_Change, unlike SJianYong, which passes a fraction.
        SkillTool.ASkill_Change(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 司马懿
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SiMaYi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds an ice chance on hit and one more ice handler subscription.
        AtkAddIce(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 张辽
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhangLiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Assignment, not addition: the skill-damage factor becomes exactly 0.99 and any value
        // added earlier, for example by LingTong, is overwritten.
        owner.RoleData._aSubSkillDamage = 0.99f;
    }
    /// <summary>
    /// 张辽技能触发 加攻击力
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    public void SZhangLiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds the configured attack; S2ZhangLiao subtracts the same amount, so running both
        // leaves ATK where it was.
        SkillTool.ATK_ChangePoint(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 张辽技能触发 减攻击力
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    public void S2ZhangLiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Removes exactly what SZhangLiao adds.
        SkillTool.ATK_ChangePoint(owner, -roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 典韦
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void DianWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Runs SDianWei before each damage pass so the bonus can be folded into MakeDamage.
        owner.GetComponent<DataManager>().CheckBeforePassDamage += SDianWei;
    }
    /// <summary>
    /// 典韦技能触发 强制目标前先增加目标伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    public void SDianWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Derives the extra damage from the current target through GetMakeHpMaxDamage with
        // SkillDataSpecial[0], then adds it on top of the damage already prepared for this hit.
        int value = SkillTool.GetMakeHpMaxDamage(roleData.Target, roleData.SkillDataSpecial[0]);
        roleData.MakeDamage += value;
    }
    /// <summary>
    /// 徐褚 徐晃
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void XuChu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same rule as ZhangFei: Sex 1 is skipped and any other value gains SkillDataSpecial[0]
        // attack.
        if (roleData.Sex == 1) return;
        SkillTool.ATK_ChangePoint(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 甄姬
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Mirrors XuShu with ice: it saves the chance and duration to the shared fields, then
        // subscribes SZhenJi to each row mate's CheckDF while alive and removes it after death.
        var content = GetRowHeros(owner);
        _valueZhenJi0 = owner.RoleData.SkillDataSpecial[0];
        _valueZhenJi1 = SkillTool.GetIceTime(owner);
        if (SkillTool.CheckHeroDie(owner))              // 死了
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                if (content[i].DataManager.CheckDF != null)
                    content[i].DataManager.CheckDF -= SZhenJi;
            }
        }
        else
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                content[i].DataManager.CheckDF += SZhenJi;
            }
        }
    }
    /// <summary>
    /// 甄姬技能触发 概率触发冰冻
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SZhenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Rolls 0 to 100 inclusive and freezes the attacker of the hit hero when the roll is below
        // the stored chance; a chance of 0 never triggers.
        int value = UnityEngine.Random.Range(0, 101);
        if (value < _valueZhenJi0)
        {
            BuffSystem.AddBuff_Ice(owner.RoleData.DamageSource, _valueZhenJi1);
        }
    }
    /// <summary>
    /// 蔡文姬
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void CaiWenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same ice-on-hit setup as SiMaYi.
        AtkAddIce(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 贾诩(贾文和)
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void JiaXu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Runs SJiaXu each time a partner of the owner dies.
        owner.DataManager.CheckPartnerDie += SJiaXu;
    }
    /// <summary>
    /// 贾诩(贾文和)技能 伙伴死亡时增加在场伙伴攻击力
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SJiaXu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Each teammate in MyHeros gets the labelled attack increase, including those already
        // dead, but only while the owner itself is alive.
        var helper = owner.RoleData.Team.MyHeros;

        if (!SkillTool.CheckHeroDie(owner))              // 没死
        {
            for (int i = helper.Count - 1; i >= 0; i--)
            {
                Atk_ChangePoint(helper[i], roleData.SkillDataSpecial[0], true);
            }
        }
    }
    /// <summary>
    /// 荀彧
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void XunYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Cuts the cooldown of every row mate by the owner's configured amount.
        var content = GetRowHeros(owner);
        for (int i = content.Count - 1; i >= 0; i--)
        {
            SkillTool.SubCD_Point(content[i], owner.RoleData.SkillDataSpecial[0]);
        }
    }
    /// <summary>
    /// 夏侯惇
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void XiaHouDun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Both normal-hit and skill-hit events lead to the same delayed counter-damage.
        owner.DataManager.CheckDF += SXiaHouDun;
        owner.DataManager.CheckSkillDF += S1XiaHouDun;
    }
    /// <summary>
    /// 夏侯惇技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    public void SXiaHouDun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The counter is a percentage of the attacker's PassDamage, truncated: 30 and PassDamage
        // 500 give 150. The hit hero passes itself as owner and the attacker as target to the
        // coroutine.
        HeroManager attacker = owner.RoleData.DamageSource;

        float iNum = roleData.SkillDataSpecial[0] * 0.01f * roleData.DamageSource.RoleData.PassDamage;

        StartCoroutine(ISXiaHouDun(owner, attacker, (int)iNum));
    }
    /// <summary>
    /// 夏侯惇技能触发技能增益处理
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    public void S1XiaHouDun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Identical calculation for skill hits, so a skill hit also yields a counter worth
        // SkillDataSpecial[0] percent of the attacker's PassDamage.
        HeroManager attacker = owner.RoleData.DamageSource;

        float iNum = roleData.SkillDataSpecial[0] * 0.01f * roleData.DamageSource.RoleData.PassDamage;
        StartCoroutine(ISXiaHouDun(owner, attacker, (int)iNum));
    }
    /// <summary>
    /// 夏侯惇技能触发协程实现 被攻击后 为敌人追加一段己方物理的反击伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="target"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    private IEnumerator ISXiaHouDun(HeroManager owner, HeroManager target, int value)
    {
        // The counter-damage lands 0.2 s after the hit, with the hit hero recorded as its source.
        yield return new WaitForSeconds(0.2f);

        SkillTool.DamageHp(target, value, owner);

        yield break;
    }
    /// <summary>
    /// 夏侯渊
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void XiaHouYuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        owner.DataManager.SetAttackMode_ArcherHit1(); //射手连线弓箭普通技能，攻击对方前排两人，需要的动画为Shot1
    }
    /// <summary>
    /// 荀攸
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void XunYou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        owner.DataManager.SetAttackMode_ArcherHit1(); //射手连线弓箭普通技能，攻击对方前排两人，需要的动画为Shot1
    }
    /// <summary>
    /// 羊修
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void YangXiu(HeroManager owner, DataManager dataManager, RoleData roleData, System.Collections.Generic.List<HeroManager> targetList)
    {
        // Widens the hero to TargetNum 3 with HitType.All before setting the wizard mode. Because
        // the target helpers keep indices up to TargetNum, later lookups for this hero span the
        // first four team entries.
        owner.RoleData.TargetNum = 3;
        owner.DataManager.MyHitType = DataManager.HitType.All;
        owner.DataManager.SetAttackMode_WizardHit1(roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 免疫冰冻
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void MianYiBing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Only switches off freezing; the other three status flags stay as they were.
        owner.RoleData.CanFrozen = false;
    }
    /// <summary>
    /// 免疫中毒
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void MianYiDu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Only switches off poisoning.
        owner.RoleData.CanPoisoned = false;
    }
    /// <summary>
    /// 曹仁
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void CaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Runs SCaoRen on every normal hit the owner takes.
        owner.DataManager.CheckDF += SCaoRen;
    }
    /// <summary>
    /// 曹仁技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SCaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds this hit's share of max HP, rounded to two places; for example hurt 150 + 50 with
        // HpMax 1000 adds 0.2. With a threshold of 50 (0.5), the third such hit brings the total
        // to 0.6. Then every enemy takes Hp_Max × SkillDataSpecial[1] % at once, for example 1000
        // × 30 % = 300, and the total resets.
        double daiLiLv = Math.Round(((float)(owner.RoleData.HurtDamage + owner.RoleData.HurtSkillDamage) / (float)owner.RoleData.HpMax), 2);
        _valueCaoRen += daiLiLv;
        int value = (int)(owner.RoleData.Hp_Max * roleData.SkillDataSpecial[1] * 0.01f); // 己方HP * 系数
        var helper = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        if (_valueCaoRen >= roleData.SkillDataSpecial[0] * 0.01f)               // 大于代理率
        {
            for (int i = helper.Count - 1; i >= 0; i--)
            {
                SkillTool.DamageHpImmediatet(helper[i], value, owner);
            }
            _valueCaoRen = 0;
        }
    }
    /// <summary>
    /// 程昱
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ChengYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        AtkAddPoinson(owner, owner.RoleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 于禁
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void YuJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Takes enemies from the game setup rather than the team's current enemy list, and lowers
        // each one's critical chance by the configured amount.
        var helper = owner.RoleData.Team.GameManager.GameSetup.AllEnemyHeros;
        for (int i = helper.Count - 1; i >= 0; i--)
        {
            SkillTool.Critical_Change(helper[i], -1 * owner.RoleData.SkillDataSpecial[0]);
        }
    }
    /// <summary>
    /// 孙坚
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SunJian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // A fixed -10 is passed to the physical-damage helper regardless of configuration; only
        // the critical bonus reads SkillDataSpecial[0].
        SkillTool.SubPhyDamagePoint(owner, -10);
        SkillTool.CriticalAdd_Change(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 孙策
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SunCe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Clears all four status flags on the owner's RoleData as passed in.
        roleData.CanFired = false;
        roleData.CanFrozen = false;
        roleData.CanPoisoned = false;
        roleData.CanThundered = false;
    }
    /// <summary>
    /// 孙权
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SunQuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Passes the configured healing amount to a_RecoverHp for the owner only.
        SkillTool.a_RecoverHp(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 孙尚香
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SunShangXiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same healing call applied to every row mate, capped by the owner's TargetNum.
        var content = GetRowHeros(owner);
        for (int i = content.Count - 1; i >= 0; i--)
        {
            SkillTool.a_RecoverHp(content[i], roleData.SkillDataSpecial[0]);
        }
    }
    /// <summary>
    /// 周瑜
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhouYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Only Sex 1 gets the critical bonus.
        if (roleData.Sex == 1)
        {
            SkillTool.Critical_Change(owner, roleData.SkillDataSpecial[0]);
        }
    }
    /// <summary>
    /// 陆逊
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void LuXun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds a fire chance on hit and one more fire handler subscription.
        AtkAddFire(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 小乔
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void XiaoQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The row list is built once here, so heroes who join the row later are not healed, and
        // dead ones stay in the list but are skipped inside the loop.
        var helper = GetRowHeros(owner);
        StartCoroutine(SXiaoQiao(owner, helper, 4));
    }
    /// <summary>
    /// 小乔协程实现 每隔4s 回复同行己方英雄的生命值HpMax %
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="targetList"></param>
    /// <param name="durtime"></param>
    /// <returns></returns>
    private IEnumerator SXiaoQiao(HeroManager owner, List<HeroManager> targetList, int durtime = 4)
    {
        while (true)
        {
            // Waits before the first heal, so the first tick comes durtime seconds (4 by default)
            // after the start. Death of the owner or an empty list ends the loop, while a tick
            // outside normal play only skips that tick.
            yield return new WaitForSeconds(durtime);

            if (owner.State == HeroManager.MyState.Die)
            {
                yield break;
            }

            if (owner.GameManager.GameWin || owner.GameManager.GameOver || !DataSource.AnimationTimeNor)
            {
                continue;
            }

            if (targetList.Count == 0)
            {
                yield break;
            }

            for (int i = targetList.Count - 1; i >= 0; i--)
            {
                if (targetList[i].RoleData.Hp <= 0) continue;

                // Heals only living heroes at least 10 HP below max. For example, HpMax 1000 with
                // SkillDataSpecial[0] = 5 restores 50 whenever Hp is under 990.
                if (targetList[i].RoleData.Hp < targetList[i].RoleData.HpMax - 10)
                {
                    int iNum = (int)(targetList[i].RoleData.HpMax * owner.RoleData.SkillDataSpecial[0] * 0.01f);
                    SkillTool.HpRecover(targetList[i], iNum);
                    BuffSystem.AddBuff_EffectHp(targetList[i]);
                }
            }
        }
    }
    /// <summary>
    /// 潘璋
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void PanZhang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Subscribes the damage cut to every normal hit the owner takes.
        owner.DataManager.CheckDF += SPanZhang;
    }
    /// <summary>
    /// 潘璋技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SPanZhang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        HeroManager attacker = owner.RoleData.DamageSource;
        if (attacker.RoleData.Character != 0)// 非近战
        {
            // Applies only when the attacker's Character is not 0, scaling the incoming damage
            // down. For example, 400 with 25 becomes (int)(400 × 0.75) = 300.
            owner.RoleData.HurtDamage = (int)(owner.RoleData.HurtDamage * (1f - roleData.SkillDataSpecial[0] * 0.01f));
        }
    }
    /// <summary>
    /// 徐盛
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void XuSheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds a thunder chance on hit and one more thunder handler subscription.
        AtkAddThunder(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 吕蒙
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void LvMeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Starts one growth loop per call with the configured gain.
        StartCoroutine(SLvMeng(owner, roleData.SkillDataSpecial[0]));
    }
    /// <summary>
    /// 吕蒙特性协程 每隔5s 自身增加攻击力
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    private IEnumerator SLvMeng(HeroManager owner, int val)
    {
        HeroManager com = owner.GetComponent<HeroManager>();

        while (true)
        {
            // Death is checked before each wait, so the gain from the wait in which the hero died
            // is still applied. On the next pass ATK is reset to BaseATK, which also discards any
            // other attack changes made meanwhile.
            if (com.State == HeroManager.MyState.Die)
            {
                owner.GetComponent<RoleData>().ATK = owner.GetComponent<RoleData>().BaseATK;
                yield break;
            }
            yield return new WaitForSeconds(5);
            SkillTool.ATK_ChangePoint(owner, val);
        }
    }
    /// <summary>
    /// 太史慈
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void TaiShiCi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        owner.DataManager.SetAttackMode_ArcherHit1(); //射手连线弓箭普通技能，攻击对方前排两人，需要的动画为Shot1
    }
    /// <summary>
    /// 凌统
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void LingTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds the same fraction to both the physical and skill damage factors: 15 adds 0.15 to
        // each. A later ZhangLiao or MianYiSkill assignment overwrites the skill factor.
        owner.RoleData._aSubPhyDamage += roleData.SkillDataSpecial[0] * 0.01f;
        owner.RoleData._aSubSkillDamage += roleData.SkillDataSpecial[0] * 0.01f;
    }
    /// <summary>
    /// 大乔
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void DaQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Runs the front-seat heal each time the owner takes a normal hit.
        owner.DataManager.CheckDF += SDaQiao;
    }
    /// <summary>
    /// 大乔技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SDaQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var helper = owner.RoleData.Team.MyHeros;

        for (int i = helper.Count - 1; i >= 0; i--)
        {
            // Teammates at seat 1 or 4, other than the owner, are healed by a share of the damage
            // just taken. For example, HurtDamage 200 with 50 % heals 100. The third argument
            // passed to HpRecover is false.
            if (helper[i].RoleData.Seat == 1 || helper[i].RoleData.Seat == 4)
            {
                if (helper[i] != owner)
                {
                    float iNum = owner.RoleData.HurtDamage * roleData.SkillDataSpecial[0] * 0.01f;
                    SkillTool.HpRecover(helper[i], (int)iNum, false);
                }
            }
        }
    }
    /// <summary>
    /// 甘宁
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void GanNing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        owner.DataManager.SetAttackMode_ArcherHit1(); //射手连线弓箭普通技能，攻击对方前排两人，需要的动画为Shot1
    }
    /// <summary>
    /// 周泰
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhouTai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Raises the lifesteal fraction and subscribes AtkXiXue once more; repeated calls add the
        // fraction again and stack subscriptions.
        owner.RoleData._aXiXue += roleData.SkillDataSpecial[0] * 0.01f;
        owner.DataManager.CheckAfterHitEnemy += new Action<HeroManager, DataManager, RoleData, List<HeroManager>>(SkillItem.AtkXiXue);
    }
    /// <summary>
    /// 周泰技能触发 空
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    public void SZhouTai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (dataManager.CheckDie != null)
        {
        }
 
    }
    /// <summary>
    /// 张昭
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhangZhao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // While the flag is false the hero cannot die until SZhangZhao runs; that handler sets
        // CanDie back to true on the first normal hit, whatever the HP.
        if (!_bZhangZhao)               // 这种伙伴只能有一个 可以复活 第一次是不可以死的
        {
            owner.RoleData.CanDie = false;
        }

        owner.DataManager.CheckDF += SZhangZhao;
    }
    /// <summary>
    /// 张昭技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SZhangZhao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)//SkillDataSpecial 97,600
    {
        // At 10 HP or less every current enemy takes skill damage of Hp_Max × SkillDataSpecial[0]
        // %, for example 2000 × 50 % = 1000, just before death is re-enabled.
        if (owner.RoleData.Hp <= 10)                        // 血量少于10%
        {
            var helper = owner.RoleData.Team.CurentEnemyHeros;
            float iNum = owner.RoleData.Hp_Max * owner.RoleData.SkillDataSpecial[0] * 0.01f;

            for (int i = helper.Count - 1; i >= 0; i--)
            {
                SkillTool.DamageHpSkill(helper[i], (int)iNum, owner);
            }
        }

        owner.RoleData.CanDie = true;
    }
    /// <summary>
    /// 步练师
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void BuLianShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heals every hero in MyHeros through a_RecoverHp with the configured amount.
        var helper = owner.RoleData.Team.MyHeros;

        for (int i = helper.Count - 1; i >= 0; i--)
        {
            SkillTool.a_RecoverHp(helper[i], roleData.SkillDataSpecial[0]);
        }
    }
    /// <summary>
    /// 蜀 马氏兄弟
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void MaZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Only row mates with Sex 1 are affected, and the sign flips after death so the later call
        // undoes the earlier bonus.
        var content = GetRowHeros(owner);
        if (!SkillTool.CheckHeroDie(owner))              // 没死
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                if (content[i].RoleData.Sex == 1)
                {
                    SkillTool.ATKS_Change(content[i], roleData.SkillDataSpecial[0]);
                }
            }
        }
        else
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                if (content[i].RoleData.Sex == 1)
                {
                    SkillTool.ATKS_Change(content[i], -roleData.SkillDataSpecial[0]);
                }
            }
        }
    }
    /// <summary>
    /// 吕苏 实际上为对点燃目标增加伤害
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void LuSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Runs SLuSu before each damage pass.
        owner.DataManager.CheckBeforePassDamage += SLuSu;
    }
    /// <summary>
    /// 吕苏技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SLuSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        HeroManager target = owner.RoleData.Target;
        if (SkillTool.CheckDebuff_Fire(target))
        {
            // PassDamage grows by its own value plus a share of the owner's current Hp. For
            // example, PassDamage 100, Hp 500 and 10 % give 100 + (100 + 50) = 250. Nothing
            // changes unless the target carries the fire debuff.
            owner.RoleData.PassDamage += (int)(owner.RoleData.PassDamage + owner.RoleData.Hp * roleData.SkillDataSpecial[0] * 0.01);
        }
    }
    /// <summary>
    /// 免疫火焰
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void MianYiHuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Switches off only the fire flag, through the RoleData component.
        owner.GetComponent<RoleData>().CanFired = false;
    }
    /// <summary>
    /// 丁奉
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void DingFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same fire-on-hit setup as LuXun.
        AtkAddFire(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 诸葛瑾
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhuGeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Runs SZhuGeJin before each damage pass.
        owner.DataManager.CheckBeforePassDamage += SZhuGeJin;
    }
    /// <summary>
    /// 诸葛瑾技能触发 概率降低攻击目标的攻击力
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SZhuGeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The roll is 0 to 100 inclusive against SkillDataSpecial[0]. On success the target's
        // attack is changed by -SkillDataSpecial[1] × 0.01, so a value of 20 passes -0.2.
        int value = UnityEngine.Random.Range(0, 101);
        if (value < roleData.SkillDataSpecial[0])
        {
            SkillTool.ATK_ChangePoint(owner.RoleData.Target, -roleData.SkillDataSpecial[1] * 0.01f);
        }
    }
    /// <summary>
    /// 吕布
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void LvBu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {

    }
    /// <summary>
    /// 貂蝉
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void DiaoChan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // While alive, every row mate gains the lifesteal fraction and an AtkXiXue subscription.
        // After death the same fraction is subtracted and one subscription removed; a fresh
        // delegate to the same method on the same SkillItem compares equal, so the -= finds it.
        var content = GetRowHeros(owner);
        if (SkillTool.CheckHeroDie(owner))              // 死了
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                content[i].RoleData._aXiXue -= roleData.SkillDataSpecial[0] * 0.01f;
                content[i].DataManager.CheckAfterHitEnemy -= new Action<HeroManager, DataManager, RoleData, List<HeroManager>>(SkillItem.AtkXiXue);
            }
        }
        else
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                content[i].RoleData._aXiXue += roleData.SkillDataSpecial[0] * 0.01f;
                content[i].DataManager.CheckAfterHitEnemy += new Action<HeroManager, DataManager, RoleData, List<HeroManager>>(SkillItem.AtkXiXue);
            }
        }
    }
    /// <summary>
    /// 董卓
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void DongZhuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Subscribes to both normal and skill kills, so every kill raises attack by the configured
        // amount.
        owner.GetComponent<DataManager>().CheckKillTargetNormal += new Action<HeroManager, DataManager, RoleData, List<HeroManager>>(SDongZhuo);
        owner.GetComponent<DataManager>().CheckKillTargetSkill += new Action<HeroManager, DataManager, RoleData, List<HeroManager>>(SDongZhuo);
    }
    /// <summary>
    /// 董卓技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    public void SDongZhuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        SkillTool.ATK_ChangePoint(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 项羽
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void XiangYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Sex 0 is skipped; any other value gains dodge.
        if (roleData.Sex == 0) return;
        SkillTool.Dodge_Change(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 韩信(淮阴侯)
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void HanXin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Lowers attack by the configured amount and sets CanSkillHurt to false on the same
        // RoleData.
        SkillTool.ATK_ChangePoint(owner, -roleData.SkillDataSpecial[0]);
        roleData.CanSkillHurt = false;
    }
    /// <summary>
    /// 张良
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhangLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Subscribes through the dataManager argument, not owner.DataManager, so the caller must
        // pass the owner's own DataManager for the heal to follow that hero's skills.
        dataManager.CheckUseSkill += SZhangLiang;
    }
    /// <summary>
    /// 张良技能触发 加血
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SZhangLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)// 系数 20 
    {
        // Heals by the configured percentage of max HP each time the hero uses a skill.
        SkillTool.HpRecoverHpMAXPoint(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 姜子牙
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void JiangZiYa(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Mirrors ZhuGeLiang: the wizard mode comes from the first value, and a second value, if
        // present, becomes a thunder chance.
        owner.DataManager.SetAttackMode_WizardHit1(owner.RoleData.SkillDataSpecial[0]);
        if (owner.RoleData.SkillDataSpecial.Count > 1)
        {
            AtkAddThunder(owner, owner.RoleData.SkillDataSpecial[1]);
        }
    }
    /// <summary>
    /// 刘邦
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void LiuBang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        owner.DataManager.CheckBeforePassDamage += SLiuBang;
    }
    /// <summary>
    /// 刘邦技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SLiuBang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        HeroManager target = owner.RoleData.Target;
        // Unity's implicit bool conversion on a component is false for null or destroyed objects,
        // so no bonus is added without a live target. Otherwise MakeDamage gains target HpMax ×
        // SkillDataSpecial[0] %, for example 3000 × 5 % = 150.
        if (target)
        {
            float iNum = target.RoleData.HpMax * owner.RoleData.SkillDataSpecial[0] * 0.01f;
            owner.RoleData.MakeDamage += (int)iNum;
        }
    }
    /// <summary>
    /// 张角
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhangJiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same subscribe-while-alive, remove-after-death pattern as XuShu, with SZhangJiao on each
        // row mate's CheckDF.
        var content = GetRowHeros(owner);
        _valueZhangJiao0 = owner.RoleData.SkillDataSpecial[0];
        _valueZhangJiao1 = SkillTool.GetIceTime(owner);
        if (SkillTool.CheckHeroDie(owner))              // 死了
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                if (content[i].DataManager.CheckDF != null)
                    content[i].DataManager.CheckDF -= SZhangJiao;
            }
        }
        else
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                content[i].DataManager.CheckDF += SZhangJiao;
            }
        }
    }
    /// <summary>
    /// 张角技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SZhangJiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The chance is read from the roleData argument and the duration from GetIceTime at the
        // time of each hit. On success the attacker is thundered.
        int value = UnityEngine.Random.Range(0, 101);
        if (value < roleData.SkillDataSpecial[0])
        {
            BuffSystem.AddBuff_Thunder(owner.RoleData.DamageSource, SkillTool.GetIceTime(owner));
        }
    }
    /// <summary>
    /// 祝融夫人
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhuRongFuRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Only row mates with Character 0 gain max HP.
        var content = GetRowHeros(owner);
        for (int i = content.Count - 1; i >= 0; i--)
        {
            if (content[i].RoleData.Character == 0)
            {
                SkillTool.HpMax_Change(content[i], roleData.SkillDataSpecial[0]);
            }
        }
    }
    /// <summary>
    /// 孟获
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void MengHuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Raises the owner's max HP by the configured amount.
        SkillTool.HpMax_Change(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 左慈
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZuoCi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var helper = owner.RoleData.Team.MyHeros;

        for (int i = helper.Count - 1; i >= 0; i--)
        {
            if (helper[i].RoleData.Sex == 0)
            {
                return;
            }

            SkillTool.SubPhyDamagePoint(helper[i], roleData.SkillDataSpecial[0]);
            SkillTool.SubSkillDamagePoint(helper[i], roleData.SkillDataSpecial[0]);
        }
    }
    /// <summary>
    /// 华佗
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void HuaTuo(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Clears all four status flags for every hero in MyHeros, whether alive or not.
        var helper = owner.RoleData.Team.MyHeros;

        for (int i = helper.Count - 1; i >= 0; i--)
        {
            helper[i].RoleData.CanPoisoned = false;
            helper[i].RoleData.CanFrozen = false;
            helper[i].RoleData.CanThundered = false;
            helper[i].RoleData.CanFired = false;
        }
    }
    /// <summary>
    /// 颜良
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void YanLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Runs SYanLiang on each critical hit of the owner.
        owner.DataManager.CheckCritical += SYanLiang;
    }
    /// <summary>
    /// 颜良技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SYanLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds a share of the target's maximum HP: HpMax 2000 with 5 % adds 100 to this hit.
        owner.RoleData.PassDamage += (int)(owner.RoleData.Target.RoleData.HpMax * roleData.SkillDataSpecial[0] * 0.01);
    }
    /// <summary>
    /// 文丑
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void WenChou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Runs SWenChou on each critical hit of the owner.
        owner.DataManager.CheckCritical += SWenChou;
    }
    /// <summary>
    /// 文丑技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SWenChou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Like SYanLiang but based on the target's current Hp, so the bonus shrinks as the target
        // weakens.
        owner.RoleData.PassDamage += (int)(owner.RoleData.Target.RoleData.Hp * roleData.SkillDataSpecial[0] * 0.01);
    }
    /// <summary>
    /// 于吉
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void YuJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The owner starts unable to die, and each normal hit lets SYuJi decide whether that
        // changes.
        owner.RoleData.CanDie = false;
        owner.DataManager.CheckDF += SYuJi;
    }
    /// <summary>
    /// 于吉技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SYuJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Above 10 HP nothing happens. At 10 or less the roll is 0 to 100 and death is allowed
        // only when it exceeds SkillDataSpecial[0]. With 70, rolls 71 to 100 (30 of 101) let the
        // hero die; otherwise the protection stays for that hit.
        if (owner.RoleData.Hp > 10) return; // 判断血量
        int iNum = UnityEngine.Random.Range(0, 101);
        if (iNum > roleData.SkillDataSpecial[0])
        {
            owner.RoleData.CanDie = true;
        }
    }
    /// <summary>
    /// 天风
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void TianFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Grants fire immunity to row mates while alive. After death it sets CanFired back to true
        // for them, which also drops immunity that another source gave.
        var content = GetRowHeros(owner);
        if (SkillTool.CheckHeroDie(owner))              // 死了
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                content[i].RoleData.CanFired = true;
            }
        }
        else
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                content[i].RoleData.CanFired = false;
            }
        }
    }
    /// <summary>
    /// 程恭(程立志)
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ChenGong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same toggle as TianFeng for freezing.
        var content = GetRowHeros(owner);
        if (SkillTool.CheckHeroDie(owner))              // 死了
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                content[i].RoleData.CanFrozen = true;
            }
        }
        else
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                content[i].RoleData.CanFrozen = false;
            }
        }
    }
    /// <summary>
    /// 张宝
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void ZhangBao1(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds a thunder chance on hit and one more thunder handler subscription.
        AtkAddThunder(owner, roleData.SkillDataSpecial[0]);
    }
    /// <summary>
    /// 免疫雷电
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void MianYiLei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Switches off only the thunder flag.
        owner.GetComponent<RoleData>().CanThundered = false;
    }
    /// <summary>
    /// 刘表
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void LiuBiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Same toggle as TianFeng for thunder.
        var content = GetRowHeros(owner);
        if (SkillTool.CheckHeroDie(owner))              // 死了
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                content[i].RoleData.CanThundered = true;
            }
        }
        else
        {
            for (int i = content.Count - 1; i >= 0; i--)
            {
                content[i].RoleData.CanThundered = false;
            }
        }
    }
    /// <summary>
    /// 袁绍
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void YuanShao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Runs SYuanShao before each damage pass.
        owner.DataManager.CheckBeforePassDamage += SYuanShao;
    }
    /// <summary>
    /// 袁绍技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SYuanShao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Against a thundered target, PassDamage grows by PassDamage × (1 + percentage). For
        // example, 100 with 50 % adds 150, giving 250.
        if (SkillTool.CheckDebuff_Thunder(owner.RoleData.Target))
        {
            owner.RoleData.PassDamage += (int)(owner.RoleData.PassDamage * (1 + roleData.SkillDataSpecial[0] * 0.01));
        }
    }
    /// <summary>
    /// 潘凤
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void PanFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Runs SPanFeng whenever the owner takes a critical hit.
        owner.DataManager.CheckBeCritical += SPanFeng;
    }
    /// <summary>
    /// 潘凤技能触发
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void SPanFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Sets the critical damage just taken to 0.
        owner.RoleData.HurtDamage = 0;
    }
    /// <summary>
    /// 华雄
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="dataManager"></param>
    /// <param name="roleData"></param>
    /// <param name="targetList"></param>
    private void HuaXiong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Raises the critical chance by the configured amount.
        SkillTool.Critical_Change(owner, roleData.SkillDataSpecial[0]);
    }
    #endregion

    /// <summary>
    /// Maps SkillTargetType 0 to 12 to a target helper. Codes 1 to 12 keep only heroes among the
    /// first TargetNum + 1 entries of the owner's team, so the owner itself counts only when it
    /// lies in that prefix and passes the filter. With TargetNum 1, only the first two team entries
    /// are considered.
    /// </summary>
    private IEnumerable<HeroManager> GetMyTargets(HeroManager owner, int num) {
        switch (num)
        {
            case 0: return GetMyHero(owner);//副将技能的加成作用目标，0代表自己
            case 1: return GetMyHeros(owner);//副将技能的加成目标，1代表我方的所有英雄
            case 2: return GetRowHeros(owner);//副将技能的加成目标，2代表我方同一排的英雄
            case 3: return GetColumnHeros(owner); //副将技能的加成目标，3代表我方同一列的英雄
            case 4: return GetFrontHeros(owner); //副将技能的加成目标，4代表我方的前面两个英雄
            case 5: return GetMyHerosInFemale(owner);//副将技能的加成目标，5代表我方的少女英雄
            case 6: return GetMyHerosInWarrior(owner);//副将技能的加成目标，6代表我方的战士英雄
            case 7: return GetMyHerosInAncher(owner);//副将技能的加成目标，7代表我方的射手英雄
            case 8: return GetMyHerosInMage(owner);//副将技能的加成目标，8代表我方的法师英雄
            case 9: return GetMyHerosInShu(owner);
            case 10: return GetMyHerosInWei(owner);
            case 11: return GetMyHerosInWu(owner);
            case 12: return GetMyHerosInQun(owner);//副将技能的加成目标，12代表我方的群雄英雄
            default: return null;
        }
    }
      /// <summary>
      /// TakeWhile with the index stops at the first index above TargetNum, acting like
      /// Take(TargetNum + 1), and only seats 1 and 4 pass the filter.
      /// </summary>
      private IEnumerable<HeroManager> GetFrontHeros(HeroManager owner)
    {
            var myHeros = owner.RoleData.Team.MyHeros;
            var OwnerTargets =
                myHeros.TakeWhile((hero, i) => i <= owner.RoleData.TargetNum)
                .Where(x=>x.RoleData.Seat==1||x.RoleData.Seat==4);
                return OwnerTargets;

    }
    /// <summary>
    /// Keeps heroes with Sex 1 from the capped prefix.
    /// </summary>
    private IEnumerable<HeroManager> GetMyHerosInFemale(HeroManager owner)
    {
            var myHeros = owner.RoleData.Team.MyHeros;
            var OwnerTargets =
                myHeros.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum)
                    .Where(x => x.RoleData.Sex == 1);
                return OwnerTargets;
        
    }
    /// <summary>
    /// Keeps Character 1 from the capped prefix; the warrior and mage helpers below use Character 0
    /// and 2.
    /// </summary>
    private IEnumerable<HeroManager> GetMyHerosInAncher(HeroManager owner)
    {
            var myHeros = owner.RoleData.Team.MyHeros;
            var OwnerTargets =
                myHeros.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum)
                    .Where(x => x.RoleData.Character == 1);
                return OwnerTargets;
    }
    private IEnumerable<HeroManager> GetMyHerosInMage(HeroManager owner)
    {
            var myHeros = owner.RoleData.Team.MyHeros;
            var OwnerTargets =
                myHeros.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum)
                    .Where(x => x.RoleData.Character == 2);
                return OwnerTargets;
        
    }
    private IEnumerable<HeroManager> GetMyHerosInWarrior(HeroManager owner)
    {
            var myHeros = owner.RoleData.Team.MyHeros;
            var OwnerTargets =
                myHeros.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum)
                    .Where(x => x.RoleData.Character == 0);
                return OwnerTargets;
    }
    /// <summary>
    /// Keeps Country 1; the next three helpers use Country 3, 2 and 4 in the same way.
    /// </summary>
    private IEnumerable<HeroManager> GetMyHerosInShu(HeroManager owner)
    {
            var myHeros = owner.RoleData.Team.MyHeros;
            var OwnerTargets =
                myHeros.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum)
                    .Where(x => x.RoleData.Country == 1);
                return OwnerTargets;
        
    }
    private IEnumerable<HeroManager> GetMyHerosInWei(HeroManager owner)
    {
            var myHeros = owner.RoleData.Team.MyHeros;
            var OwnerTargets =
                myHeros.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum)
                    .Where(x => x.RoleData.Country == 3);
                return OwnerTargets;
        
    }
    private IEnumerable<HeroManager> GetMyHerosInWu(HeroManager owner)
    {
        var myHeros = owner.RoleData.Team.MyHeros;
        var OwnerTargets =
            myHeros.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum)
                .Where(x => x.RoleData.Country == 2);
        return OwnerTargets;
    }
    private IEnumerable<HeroManager> GetMyHerosInQun(HeroManager owner)
    {
            var myHeros = owner.RoleData.Team.MyHeros;
            var OwnerTargets =
                myHeros.TakeWhile((heroManager, index) => index <= owner.RoleData.TargetNum)
                    .Where(x => x.RoleData.Country == 4);
                return OwnerTargets;
    }
    private IEnumerable<HeroManager> GetMyHero(HeroManager owner)
    {
        // The only helper without the TargetNum cap: the owner is always the single target.
        var targets = new List<HeroManager>() { owner };
            return targets;
    }
    /// <summary>
    /// Matches the owner's seat and the seat three higher. Seat 1 gives seats 1 and 4, but seat 4
    /// gives 4 and 7, so a hero at seat 4 does not pick up seat 1.
    /// </summary>
    private IEnumerable<HeroManager> GetColumnHeros(HeroManager owner)
    {
        var myHeros = owner.RoleData.Team.MyHeros;
            var OwnerTargets =
                myHeros.TakeWhile((hero, index) => index <= owner.RoleData.TargetNum)
                    .Where(x => x.RoleData.Seat == owner.RoleData.Seat + 3 || x.RoleData.Seat == owner.RoleData.Seat);
                return OwnerTargets;
        
    }
    /// <summary>
    /// ToList makes a snapshot, unlike the lazy helpers. The per-hero routines depend on that when
    /// they iterate by index and change stats in the loop. Team, row and cap all come from the hero
    /// passed in.
    /// </summary>
    private List<HeroManager> GetRowHeros(HeroManager owner)
    {
        var myHeros = owner.RoleData.Team.MyHeros;
        var OwnerTargets =
            myHeros.TakeWhile((hero, index) => index <= owner.RoleData.TargetNum)
                .Where(x => x.RoleData.Row == owner.RoleData.Row);
        return OwnerTargets.ToList();
    }
    /// <summary>
    /// The whole capped prefix of the owner's team, with no further filter.
    /// </summary>
    private IEnumerable<HeroManager> GetMyHeros(HeroManager owner)
    {
        var myHeros = owner.RoleData.Team.MyHeros;
        var OwnerTargets = myHeros.TakeWhile(((heroManager, index) => index <= owner.RoleData.TargetNum));
        return OwnerTargets;
    }
     private IEnumerable<HeroManager> GetTarget(HeroManager owner)
    {
        // Wraps the owner's current Target in a one-element list, even when Target is null.
        var targets = new List<HeroManager>() { owner.RoleData.Target };
        return targets;
    }
    private IEnumerable<HeroManager> GetTargetRow(HeroManager owner)
    {
        // Walks the enemy team's heroes but keeps those whose Row equals the owner's own Row,
        // capped by the owner's TargetNum.
        var enemyHeros = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        var OwnerTarget =
            enemyHeros.TakeWhile((t, index) => index <= owner.RoleData.TargetNum)
                .Where(x => x.RoleData.Row == owner.RoleData.Row);
        return OwnerTarget;
    }
    private IEnumerable<HeroManager> GetTargetColumn(HeroManager owner)
    {
        // The column is taken from the owner's current target's seat, so Target must be set before
        // the query is enumerated.
        var enemyHeros = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        var OwnerTarget =
            enemyHeros.TakeWhile((t, index) => index <= owner.RoleData.TargetNum)
                .Where(
                    x => x.RoleData.Seat == owner.RoleData.Target.RoleData.Seat + 3 //前排目标
                         || x.RoleData.Seat == owner.RoleData.Target.RoleData.Seat);
        return OwnerTarget;
    }
      /// <summary>
      /// The capped prefix of the current enemy team.
      /// </summary>
      private IEnumerable<HeroManager> GetAllEnemy(HeroManager owner)
        {
            var enemyHeros = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
            var OwnerTarget =
                enemyHeros.TakeWhile((t, index) => index <= owner.RoleData.TargetNum);
            return OwnerTarget;
        }

    /// <summary>
    /// Every routine chosen by GetMyFuJiangSkill has this signature: value1 is SkillDataSpecial[0],
    /// value2 is SkillDataSpecial[1], and the sequence comes from GetMyTargets. This one raises max
    /// HP by value1 for each target and ignores value2.
    /// </summary>
    private void HpUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//hpmax+
           SkillTool.HpMax_Change(heroManager,value1);
        }
    }
    /// <summary>
    /// Raises attack by value1 for each target.
    /// </summary>
    private void AtkUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//atk+
            SkillTool.ATK_ChangePoint(heroManager, value1);

        }
    }
    /// <summary>
    /// Raises attack speed by value1 for each target.
    /// </summary>
    private void AtkSup(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//atks+
           SkillTool.ATKS_Change(heroManager, value1);
        }
    }
    /// <summary>
    /// Raises the critical chance by value1; CriticalUpAndValueUp also calls it.
    /// </summary>
    private void Critical(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//暴击+
            SkillTool.Critical_Change(heroManager, value1);
        }
    }
    /// <summary>
    /// Raises the skill critical chance by value1 for each target.
    /// </summary>
    private void SkillCritical(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//技能暴击+
            SkillTool.CriticalSkill_Change(heroManager, value1);
        }
    }
    private void XiXue(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//吸血
            // Converts the percentage to a fraction (20 becomes 0.2) and adds one AtkXiXue
            // subscription per target per call.
            heroManager.RoleData._aXiXue += value1 * 0.01f;
            heroManager.DataManager.CheckAfterHitEnemy+=new Action<HeroManager, DataManager, RoleData, List<HeroManager>>(SkillItem.AtkXiXue);
        }
    }
    /// <summary>
    /// These four-argument overloads share names with the two-argument helpers near the top. The
    /// method-group assignment in GetMyFuJiangSkill picks the overload whose parameters match
    /// MyFuJiangSkill.
    /// </summary>
    private void AtkAddPosion(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//攻击附带中毒概率
            heroManager.RoleData.OddsPoison += value1;
            heroManager.DataManager.CheckAfterHitEnemy += new Action<HeroManager, DataManager, RoleData, List<HeroManager>>(SkillItem.AddAttackBuffPoison);
        }
    }
    private void AtkAddIce(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//攻击附带冰冻概率
            heroManager.RoleData.OddsIce += value1;
            heroManager.DataManager.CheckAfterHitEnemy += new Action<HeroManager, DataManager, RoleData, List<HeroManager>>(SkillItem.AddAttackBuffIce);
        }
    }
    private void AtkAddFire(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//攻击附带点燃概率
            heroManager.RoleData.OddsFire += value1;
            heroManager.DataManager.CheckAfterHitEnemy += new Action<HeroManager, DataManager, RoleData, List<HeroManager>>(SkillItem.AddAttackBuffFire);
        }
    }
    private void AtkAddThunder(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//攻击附带感电概率
            heroManager.RoleData.OddsThunder += value1;
            heroManager.DataManager.CheckAfterHitEnemy += new Action<HeroManager, DataManager, RoleData, List<HeroManager>>(SkillItem.AddAttackBuffThunder);
        }
    }
    private void AttackMany(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            // Only Character 0, 1 and 2 are changed; any other hero keeps its mode. TargetNum
            // becomes value2 - 1, so value2 = 3 gives 2, and the owner's hit type is copied before
            // the mode is set with value1.
            switch (heroManager.RoleData.Character)
            {
                case 0:
                    heroManager.RoleData.TargetNum = value2 - 1;
                    heroManager.DataManager.MyHitType = owner.DataManager.MyHitType;
                    heroManager.DataManager.SetAttackMode_Fighterhit2(value1);
                    break;
                case 1:
                    heroManager.RoleData.TargetNum = value2 - 1;
                    heroManager.DataManager.MyHitType = owner.DataManager.MyHitType;
                    heroManager.DataManager.SetAttackMode_ArcherHit2(value1);
                    break;
                case 2:
                    heroManager.RoleData.TargetNum = value2 - 1;
                    heroManager.DataManager.MyHitType = owner.DataManager.MyHitType;
                    heroManager.DataManager.SetAttackMode_WizardHit1(value1);
                    break;
            }
        }
    }
    private void AttackManyAndThunder(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        // ToList fixes the target set first. AttackMany rewrites TargetNum, which the lazy query
        // reads on every step, so without the list the thunder pass could see a different set of
        // heroes.
        var targets = target.ToList();
        AttackMany(owner, value1, value2, targets);
        AtkAddThunder(owner, value1, value2, targets);
    }

    private void DodgeUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {//闪避率+
        foreach (var heroManager in target)
        {
            SkillTool.Dodge_Change(heroManager, value1);
        }
    }
    private void AtkWithHpDamage(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {//强制攻击减自己生命值
        foreach (var heroManager in target)
        {
            // Assignment replaces every existing pre-damage handler on each target. The new one
            // adds value1 percent of the attacker's own current Hp: Hp 800 with 10 adds 80.
            heroManager.DataManager.CheckBeforePassDamage = (me, y, u, z) =>
            {
                var upValue = (int) (me.RoleData.PassDamage + me.RoleData.Hp*value1*0.01);
                me.RoleData.PassDamage = upValue;
            };
        }
    }
    /// <summary>
    /// Passes value1 to both the physical and skill damage-reduction helpers for each target.
    /// </summary>
    private void SubDamage(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {//减物攻和法攻
        foreach (var heroManager in target)
        {
            SkillTool.SubPhyDamagePoint(heroManager, value1);
            SkillTool.SubSkillDamagePoint(heroManager, value1);
        }
    }
    private void SubAtk(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {//强制被攻击敌人减攻击力
        foreach (var heroManager in target)
        {//owner->me owner.target -> me.target heroManager  -> me owner.targetType
            // After each hit, the hero that was hit loses value1 attack. The lambda uses its first
            // argument, so it follows whichever hero raised the event.
            heroManager.DataManager.CheckAfterHitEnemy += (my, y, u, z) =>
            {
                SkillTool.ATK_ChangePoint(my.RoleData.Target, -value1);
            };
        }
    }

    /// <summary>
    /// Clears all four status flags on each target.
    /// </summary>
    private void MianYiDebuff(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {//免疫异常
        foreach (var heroManager in target)
        {//免疫debuff
            heroManager.RoleData.CanFired = false;
            heroManager.RoleData.CanFrozen = false;
            heroManager.RoleData.CanPoisoned = false;
            heroManager.RoleData.CanThundered = false;
        }
    }

    /// <summary>
    /// Only archers (Character 1) and wizards (Character 2) get the two-value attack modes; others
    /// keep theirs.
    /// </summary>
    private void AtkLowHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//owner->me target -> heroManager
            switch (heroManager.RoleData.Character)
            {
                case 1:
                    heroManager.DataManager.SetAttackMode_ArcherHit1(value1, value2);
                    break;
                case 2:
                    heroManager.DataManager.SetAttackMode_WizardHit2(value1, value2);
                    break;
            }
        }
    }
    private void DeadRec(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {//死亡概率复活//语音：仙人已经注意到你
        foreach (var heroManager in target)
        {
            // Each call adds one more DeadRec2 subscription to the target.
            heroManager.RoleData.CanDie = false;
            if (!heroManager.RoleData.CanDie)
            {
                heroManager.DataManager.CheckDF += DeadRec2;//着就是我们常说到的add监听方法
            }
        }
    }

    private void DeadRec2(HeroManager hero, DataManager data, RoleData roleData, List<HeroManager> targets)
    {
        // The first normal hit at 10 HP or less heals the hero by its own SkillDataSpecial[0]
        // percent of max HP, not by value1. It then allows death again and unsubscribes itself, so
        // each subscription fires once.
        if (hero.RoleData.Hp <= 10)
        {
            SkillTool.HpRecoverHpMAXPoint(hero, hero.RoleData.SkillDataSpecial[0]);
            hero.RoleData.CanDie = true;

            hero.DataManager.CheckDF -= DeadRec2;//remove监听方法
        }
    }
    /// <summary>
    /// Adds value1 percent of the target's current Hp before each damage pass: Hp 1200 with 5 adds
    /// 60.
    /// </summary>
    private void AtkWithEnemyHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {//强制攻击加目标生命值
        foreach (var heroManager in target)
        {
            heroManager.DataManager.CheckBeforePassDamage += (myowner, y, z, u) =>
            {
                var upValue = (int)(myowner.RoleData.PassDamage + myowner.RoleData.Target.RoleData.Hp * value1 * 0.01);
                myowner.RoleData.PassDamage = upValue;
            };
        }
    }
    private void AtkThree(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {//攻击三下
        foreach (var heroManager in target)
        {
            // Each attack rolls 0 to 100 against value1, and the burst starts only if no burst is
            // already running in this component.
            heroManager.DataManager.CheckAttack += (me, y, z, u) =>
            {
                int value = UnityEngine.Random.Range(0, 101);
                if (value < value1 && !_bGanNing)
                {
                    StartCoroutine(IsAtkThree(me));
                }
            };
        }
    }
    /// <summary>
    /// _bGanNing is one field for the whole component, so only one burst runs at a time across all
    /// heroes. The burst adds 800 attack speed to the hero that rolled, then removes it after 1.2 s.
    /// </summary>
    private IEnumerator IsAtkThree(HeroManager owner)
    {
        _bGanNing = true;
        SkillTool.ATKS_Change(owner, 800.0f);
        yield return new WaitForSeconds(1.2f);
        SkillTool.ATKS_Change(owner, -800.0f);
        _bGanNing = false;
    }

    /// <summary>
    /// On each critical hit, adds value1 percent of the target's current Hp to PassDamage.
    /// </summary>
    private void CriticalWithTargetHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {//暴击强制造成对方当前生命值额外伤害
        foreach (var heroManager in target)
        {//暴击强制造成对方当前生命值额外伤害   owner->myowner; owner.RoleData.Target -> myowner.RoleData.Target
            heroManager.DataManager.CheckCritical += (myowner,y,z,u) =>//Lambda表达式使用
            {
                var upValue = (int)(myowner.RoleData.PassDamage + myowner.RoleData.Target.RoleData.Hp * value1 * 0.01);
                myowner.RoleData.PassDamage = upValue;
            };
        }
    }
    private void GiveBackAtk(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            // Both normal and skill hits lead to the same delayed reflection.
            heroManager.DataManager.CheckDF += SGiveBackAtk;
            heroManager.DataManager.CheckSkillDF += SGiveBackAtk;
        }
    }
    public void SGiveBackAtk(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        HeroManager attacker = owner.RoleData.DamageSource;

        // The reflected amount is SkillDataSpecial[0] percent of the attacker's MakeDamage, read
        // from the roleData argument rather than value1. For example, 40 % of 500 is 200.
        float iNum = roleData.SkillDataSpecial[0] * 0.01f * roleData.DamageSource.RoleData.MakeDamage;

        StartCoroutine(ISGiveBackAtk(owner, attacker, (int)iNum));
    }
    private IEnumerator ISGiveBackAtk(HeroManager owner, HeroManager target, int value)
    {
        // Waits 0.3 s, then sends the amount back to the attacker through ReflactionHp with the
        // hit hero as source.
        yield return new WaitForSeconds(0.3f);

        SkillTool.ReflactionHp(target, value, owner);

        yield break;
    }
    private void DieAtkUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            // Each partner death raises this hero's attack by value1, with a label, as long as the
            // hero is alive.
            heroManager.DataManager.CheckPartnerDie += (myowner, y, z, u) =>
            { //着呢很简单 调用checkpartnerdie 队伍英雄死亡事件 若英雄未死亡 调用atk_changepoint提升属性
                if (!SkillTool.CheckHeroDie(myowner))              // 没死
                {
                    Atk_ChangePoint(myowner, value1, true);
                }
            };
        }
    }
    private void MianYiSkill(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {//免疫技能
        foreach (var heroManager in target)
        {
            // Assigns 0.99 to the skill-damage factor for each target, overwriting any earlier
            // value.
            heroManager.RoleData._aSubSkillDamage = 0.99f;
        }
    }
    private void GiveBackWithHp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            // Reuses SCaoRen, so these heroes add to the same _valueCaoRen total as CaoRen and
            // take the threshold and damage share from the handler's roleData rather than value1
            // and value2.
            heroManager.DataManager.CheckDF += SCaoRen;
        }
    }
    private void HurtCureFront(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            // Reuses SDaQiao: each hit heals teammates at seats 1 and 4 by a share of the damage
            // this hero took.
            heroManager.DataManager.CheckDF += SDaQiao;
        }
    }
    private void CureUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//这个才是真正意义上的治疗术的加强
            // Passes value1 to a_RecoverHp for each target.
            SkillTool.a_RecoverHp(heroManager, value1);
        }
    }

    private void CureInSomeTime(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        // Starts one healing loop per target, using value1 as the percentage and value2 as the
        // period in seconds.
        foreach (var heroManager in target)
        {
            //这种方法无法指定owner--heroManager因为是协程方法
            StartCoroutine(SCureSomeTime(heroManager, value1, value2));
        }
    }
    private IEnumerator SCureSomeTime(HeroManager hero, int value, int durtime)
    {
        while (true)
        {
            // The period never drops below 0.5 s: value2 = 0 gives 0.5 and value2 = 3 gives 3. A
            // living hero more than 10 HP below max regains value percent of max HP on each tick.
            // Death ends the loop, while a tick outside normal play is only skipped.
            yield return new WaitForSeconds((float)Math.Max(0.5, durtime));
            if (hero.State == HeroManager.MyState.Die)
            {
                yield break;
            }
            if (hero.GameManager.GameWin || hero.GameManager.GameOver || !DataSource.AnimationTimeNor) continue;
            if (hero.RoleData.Hp <= 0) continue;
            if (hero.RoleData.Hp < hero.RoleData.HpMax - 10)
            {
                SkillTool.HpRecoverHpMAXPoint(hero,value);
                BuffSystem.AddBuff_EffectHp(hero);
            }
        }
    }
    private void HurtToFrozen(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.DataManager.CheckDF += (myowner, y, z, u) =>
            {
                int value = UnityEngine.Random.Range(0, 101);
                // Rolls 0 to 100 and applies the debuff below value1. The debuff goes to the
                // attacker of the hero that was hit, and is skipped when that source is null.
                if (value < value1 && myowner.RoleData.DamageSource != null)
                {
                    BuffSystem.AddBuff_Ice(myowner.RoleData.DamageSource, DataSource.IceDuration);
                }
            };
        }
    }
    private void HurtToPosioned(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            // Same roll as HurtToFrozen, but the attacker is poisoned for
            // DataSource.PosionDuration.
            heroManager.DataManager.CheckDF += (myowner, y, z, u) =>
            {
                int value = UnityEngine.Random.Range(0, 101);
                if (value < value1 && myowner.RoleData.DamageSource != null)
                {
                    BuffSystem.AddBuff_Poinson(myowner.RoleData.DamageSource, DataSource.PosionDuration);
                }

            };
        }
    }

    private void HurtToThunder(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            // Same roll and null check as HurtToFrozen, with a thunder debuff on the attacker.
            heroManager.DataManager.CheckDF += (myowner, y, z, u) =>
            {
                int value = UnityEngine.Random.Range(0, 101);
                if (value < value1 && myowner.RoleData.DamageSource != null)
                {
                    BuffSystem.AddBuff_Thunder(myowner.RoleData.DamageSource, DataSource.PosionDuration);
                }

            };
        }
    }
    private void KillAtkUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)//杀死敌人增加攻击力
        {
            // Only kills reported as normal kills raise attack, by value1 each.
            heroManager.DataManager.CheckKillTargetNormal += (myowner, y, z, u) =>
            {
                SkillTool.ATK_ChangePoint(myowner,
                    value1);
            };
        }
    }

    /// <summary>
    /// This overload and the next two clear one status flag each on every target.
    /// </summary>
    private void MianYiBing(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.CanFrozen = false;
        }
    }

    private void MianYiLei(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.CanThundered = false;
        }
    }

    private void MianYiHuo(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.RoleData.CanFired = false;
        }
    }
    //被点燃目标物攻增加 
    private void AtkFiredDamageUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.DataManager.CheckBeforePassDamage += (myowner,y,z,u) =>
            {
                // When the target is burning, adds value1 percent of the target's ATK, not the
                // attacker's, to PassDamage. Target ATK 400 with 25 adds 100.
                if (myowner.RoleData.Target.RoleData.HasDebuffFire)
                {
                    var upValue = (int)(myowner.RoleData.PassDamage + myowner.RoleData.Target.RoleData.ATK*value1*0.01);
                    myowner.RoleData.PassDamage = upValue;
                }
            };
        }
    }

    private void AtkPosionedDamageUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//被中毒目标物攻
            heroManager.DataManager.CheckBeforePassDamage += (myowner, y, z, u) =>
            {
                // Same rule as the fire version, for a poisoned target.
                if (myowner.RoleData.Target.RoleData.HasDebuffPoinson)
                {
                    var upValue = (int)(myowner.RoleData.PassDamage + myowner.RoleData.Target.RoleData.ATK * value1 * 0.01);
                    myowner.RoleData.PassDamage = upValue;
                }
            };
        }
    }

    private void AtkThunderDamageUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {//感电目标物攻
            heroManager.DataManager.CheckBeforePassDamage += (myowner, y, z, u) =>
            {
                // Same rule, for a thundered target.
                if (myowner.RoleData.Target.RoleData.HasDebuffThnder)
                {
                    var upValue = (int)(myowner.RoleData.PassDamage + myowner.RoleData.Target.RoleData.ATK * value1 * 0.01);
                    myowner.RoleData.PassDamage = upValue;
                }
            }; 
        }
    }
    private void AtkForzenDamageUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            heroManager.DataManager.CheckBeforePassDamage += (myowner, y, z, u) =>
            {
                // Same rule, for a frozen target.
                if (myowner.RoleData.Target.RoleData.HasDebuffIce)
                {
                    var upValue = (int)(myowner.RoleData.PassDamage + myowner.RoleData.Target.RoleData.ATK * value1 * 0.01);
                    myowner.RoleData.PassDamage = upValue;
                }
            };
        }
    }
    private void MianYiCritical(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            // Assignment replaces any handler already on CheckBeCritical, for example SPanFeng,
            // and fixes critical damage taken at 1.
            heroManager.DataManager.CheckBeCritical = (me, y, z, u) =>
            {
                me.RoleData.HurtDamage = 1;
            };
        }
    }

    private void CriticalValueUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        foreach (var heroManager in target)
        {
            // Raises the critical damage bonus by value1 for each target.
            SkillTool.CriticalAdd_Change(heroManager, value1);
        }
    }

    private void CriticalUpAndValueUp(HeroManager owner, int value1, int value2, IEnumerable<HeroManager> target)
    {
        // Materialises the targets once so both passes act on the same heroes: each target gains
        // value1 in critical chance and value1 in critical damage.
        var targets = target.ToList();
        Critical(owner, value1, value2, targets);
        CriticalValueUp(owner, value1, value2, targets);
    }

    private void GetMyFuJiangSkill(int num)
    {

        // Ids 1 to 41 each map to one routine, and any other id falls to the logging default.
        // Cases 9, 7, 8 and 31 to 33 pick the four-argument overloads, because only those match
        // the delegate type.
        switch (num)
        {
            case 1:
                MyFuJiangSkill = AtkUp; //攻击力+
                break;
            case 2:
                MyFuJiangSkill = HpUp; //Hp最大值+
                break;
            case 3:
                MyFuJiangSkill = AtkSup; //攻速+
                break;
            case 4:
                MyFuJiangSkill = CriticalValueUp; //暴击伤害+
                break;
            case 5:
                MyFuJiangSkill = XiXue; //吸血
                break;
            case 6:
                MyFuJiangSkill = AtkAddPosion; //攻击附带中毒概率
                break;
            case 7:
                MyFuJiangSkill = AtkAddThunder; //攻击附带感电概率
                break;
            case 8:
                MyFuJiangSkill = AtkAddFire; //攻击附带点燃概率
                break;
            case 9:
                MyFuJiangSkill = AtkAddIce; //攻击附带冰冻概率
                break;
            case 10:
                MyFuJiangSkill = AttackMany; //群体普攻
                break;
            case 11:
                MyFuJiangSkill = DodgeUp; //闪避率+
                break;
            case 12:
                MyFuJiangSkill = AtkWithHpDamage; //强制攻击减自己生命值
                break;
            case 13:
                MyFuJiangSkill = SubDamage; //减物攻和法攻
                break;
            case 14:
                MyFuJiangSkill = SubAtk; //强制被攻击敌人减攻击力
                break;
            case 15:
                MyFuJiangSkill = MianYiDebuff; //免疫异常
                break;
            case 16:
                MyFuJiangSkill = AtkLowHp; //低血量时远程攻击伤害加成
                break;
            case 17:
                MyFuJiangSkill = DeadRec; //死亡概率复活
                break;
            case 18:
                MyFuJiangSkill = AtkWithEnemyHp; //强制攻击加目标生命值
                break;
            case 19:
                MyFuJiangSkill = AtkThree;//攻击随机攻击三下
                break;
            case 20:
                MyFuJiangSkill = CriticalWithTargetHp;//暴击强制造成对方当前生命值额外伤害
                break;
            case 21:
                MyFuJiangSkill = GiveBackAtk;//反击概率反击
                break;
            case 22:
                MyFuJiangSkill = DieAtkUp;//阵上英雄有死亡时攻击力上升
                break;
            case 23:
                MyFuJiangSkill = MianYiSkill;//免疫技能
                break;
            case 24:
                MyFuJiangSkill = GiveBackWithHp;//反击概率按损血反击
                break;
            case 25:
                MyFuJiangSkill = HurtCureFront;//受伤之后治疗队伍前排英雄
                break;
            case 26:
                MyFuJiangSkill = CureUp;//治疗术效果上升
                break;
            case 27:
                MyFuJiangSkill = CureInSomeTime;//自动持续治疗
                break;
            case 28:
                MyFuJiangSkill = HurtToPosioned;//受击概率使目标中毒
                break;
            case 29:
                MyFuJiangSkill = HurtToFrozen;//受击概率使目标冰冻
                break;
            case 30:
                MyFuJiangSkill = KillAtkUp;//杀死敌人增加攻击力
                break;
            case 31:
                MyFuJiangSkill = MianYiBing;//免疫冰冻
                break;
            case 32:
                MyFuJiangSkill = MianYiLei;//免疫雷电
                break;
            case 33:
                MyFuJiangSkill = MianYiHuo;//免疫点燃
                break;
            case 34:
                MyFuJiangSkill = AtkFiredDamageUp;//被点燃的目标增加物攻
                break;
            case 35:
                MyFuJiangSkill = AtkPosionedDamageUp;//被中度的目标增加物攻
                break;
            case 36:
                MyFuJiangSkill = MianYiCritical;//免疫暴击
                break;
            case 37:
                MyFuJiangSkill = Critical;//暴击概率
                break;
            case 38:
                MyFuJiangSkill = AtkThunderDamageUp;//被感电的目标增加物攻
                break;
            case 39:
                MyFuJiangSkill = HurtToThunder;//受击概率使目标感电
                break;
            case 40:
                MyFuJiangSkill = AttackManyAndThunder;//群体攻击并感电
                break;
            case 41:
                MyFuJiangSkill = CriticalUpAndValueUp;//暴击概率并且暴击伤害上升
                break;
            default:
                // The fallback only writes a log line, and does so on every call for an unknown
                // id.
                MyFuJiangSkill =(a,b,c,d)=>{ UnityEngine.Debug.Log("特性空空空"); };//空特性
                break;
        }

    }
}
