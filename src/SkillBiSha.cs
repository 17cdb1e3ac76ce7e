/*
 * Looks up and runs each hero's ultimate skill ("BiSha"). Setup fills a table from hero id strings
 * to handler methods. GetBiShaJi returns the handler for a hero, and JueXingJiNeng decides when a
 * hero may switch into the Skill state. Each handler has the same four-argument shape and reads
 * its numbers from RoleData.SkillDataBiSha indices 0 to 2. It applies them through SkillTool,
 * BuffSystem and LabelManager. Timed effects are undone by coroutines after a set number of
 * seconds. Lasting effects hook DataManager events, and most of those handlers unhook themselves
 * once HasJueXing turns false. The fields _pangTong, _pangTongHeroManager and _maxChengong are
 * shared by every caller of this component, so each new cast overwrites them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ThinksquirrelSoftware.Utilities;
using UnityEngine;

/// <summary>
/// Needs a GameManager on the same GameObject, because Awake replaces the inspector value.
/// WhiteFade must be assigned before any handler that calls WhiteEf runs.
/// </summary>
public class SkillBiSha : MonoBehaviour
{
    public GameManager mGameManager;
    public EffectImageManager EffectImageManager;
    public SelectTool SelectTool;
    /// <summary>
    /// The panel WhiteEf switches on and fades from alpha 1 to 0. It stays active, at alpha 0, once
    /// the tween ends.
    /// </summary>
    public UIPanel WhiteFade;

    /// <summary>
    /// Selects the stat that GetSkillEndBuff changes and RestSkillEndBuff later reverts. Hp is
    /// accepted in both switches but changes nothing.
    /// </summary>
    public enum ProType
    {
        Atk,
        Hp,
        Dodge,
        Critical,
        Atks,
        CriticalAdd,
        SubDamage
    }

    /// <summary>
    /// Holds the last handler GetBiShaJi found. A failed lookup returns before this field is
    /// touched, so it keeps the previous hero's handler.
    /// </summary>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> Skill;
    /// <summary>
    /// Keyed by RoleData.HeroId. It exists only after Setup, so calling GetBiShaJi first throws a
    /// NullReferenceException.
    /// </summary>
    private Dictionary<string, Action<HeroManager, DataManager, RoleData, List<HeroManager>>> _biShaSkillList;
    /// <summary>
    /// Ids with a handler in the table that GetBiShaJi and JueXingJiNeng still refuse. Both test
    /// this list before anything else about the hero.
    /// </summary>
    private List<string> _xiaoBing;
    /// <summary>
    /// Percent of each redirected hit that PangTong moves to its caster, taken from
    /// SkillDataBiSha[1] of the latest PangTong cast.
    /// </summary>
    private int _pangTong;
    /// <summary>
    /// The hero that absorbs redirected damage. There is one slot for the whole component, so a
    /// second PangTong cast takes over the redirect for every subscriber still hooked.
    /// </summary>
    private HeroManager _pangTongHeroManager;
    /// <summary>
    /// Per-hit heal cap used by SChenGong2. SChenGong sets it, and any later ChenGong cast replaces
    /// it.
    /// </summary>
    private int _maxChengong;
    /// <summary>
    /// Shape of the stat changers DurBuff applies and reverts. The bool only controls whether a
    /// floating label is shown.
    /// </summary>
    delegate void BuffFuns(HeroManager owner, int value, bool show = false);

    void Awake()
    {
        // Any GameManager assigned in the inspector is overwritten here. If none is on this
        // GameObject the field becomes null, and JueXingJiNeng's SkillCanUse check would then
        // throw.
        mGameManager = GetComponent<GameManager>();
    }

    public void Setup()
    {
        // A new dictionary is built on every call. Calling Setup again therefore rebuilds the
        // table instead of hitting duplicate-key errors from Add.
        _biShaSkillList = new Dictionary<string, Action<HeroManager, DataManager, RoleData, List<HeroManager>>>();

        #region 有技能

        #region 蜀国

        // Keys must stay unique within Setup, because Dictionary.Add throws ArgumentException on a
        // repeated id.
        _biShaSkillList.Add("10501", LiuBei);
        _biShaSkillList.Add("10502", ZhuGeLiang);
        _biShaSkillList.Add("10503", GuanYu);
        _biShaSkillList.Add("10504", ZhaoYun);
        _biShaSkillList.Add("10505", ZhangFei);
        _biShaSkillList.Add("10506", MaChao);
        _biShaSkillList.Add("10507", HuangZhong);
        _biShaSkillList.Add("10508", HuangYueYing);
        _biShaSkillList.Add("10509", JiangWei);
        _biShaSkillList.Add("10510", PangTong);
        _biShaSkillList.Add("10511", WeiYan);
        _biShaSkillList.Add("10512", LuSu);
        _biShaSkillList.Add("10513", FaZheng);
        _biShaSkillList.Add("10514", LiuShan);
        _biShaSkillList.Add("10515", ZhangBao);
        _biShaSkillList.Add("10516", MaDai);
        _biShaSkillList.Add("10517", GuanXing);
        _biShaSkillList.Add("10518", GuanPing);
        _biShaSkillList.Add("10319", MaLiang);
        _biShaSkillList.Add("10320", MaSu);
        _biShaSkillList.Add("10321", JianYong);
        _biShaSkillList.Add("10322", ZhouCang);
        _biShaSkillList.Add("10323", LiaoHua);
        _biShaSkillList.Add("10324", XiaHouBa);

        #endregion 蜀国

        #region 魏国

        _biShaSkillList.Add("30501", CaoCao);
        _biShaSkillList.Add("30502", CaoPi);
        _biShaSkillList.Add("30503", DianWei);
        _biShaSkillList.Add("30504", GuoJia);
        _biShaSkillList.Add("30505", SiMaYi);
        _biShaSkillList.Add("30506", XuChu);
        _biShaSkillList.Add("30507", ZhangLiao);
        _biShaSkillList.Add("30508", ZhenJi);
        _biShaSkillList.Add("30509", CaiWenJi);
        _biShaSkillList.Add("30510", CaoRen);
        _biShaSkillList.Add("30511", JiaXu);
        _biShaSkillList.Add("30512", PangDe);
        _biShaSkillList.Add("30513", XiaHouDun);
        _biShaSkillList.Add("30514", XiaHouYuan);
        _biShaSkillList.Add("30515", XuHuang);
        _biShaSkillList.Add("30516", XunYu);
        _biShaSkillList.Add("30517", YuJin);
        _biShaSkillList.Add("30518", ZhangHe);
        _biShaSkillList.Add("30319", ChengYu);
        _biShaSkillList.Add("30320", DengAi);
        _biShaSkillList.Add("30321", LeJin);
        _biShaSkillList.Add("30322", LiDian);
        _biShaSkillList.Add("30323", XunYou);
        _biShaSkillList.Add("30324", YangXiu);

        #endregion 魏国

        #region 吴国

        _biShaSkillList.Add("20501", SunJian);
        _biShaSkillList.Add("20502", SunCe);
        _biShaSkillList.Add("20503", SunQuan);
        _biShaSkillList.Add("20504", SunShangXiang);
        _biShaSkillList.Add("20505", ZhouYu);
        _biShaSkillList.Add("20506", LuXun);
        _biShaSkillList.Add("20507", XiaoQiao);
        _biShaSkillList.Add("20508", LvMeng);
        _biShaSkillList.Add("20509", TaiShiCi);
        _biShaSkillList.Add("20510", BuLianShi);
        _biShaSkillList.Add("20511", DaQiao);
        _biShaSkillList.Add("20512", GanNing);
        _biShaSkillList.Add("20513", MaZhong);
        _biShaSkillList.Add("20514", HuangGai);
        _biShaSkillList.Add("20515", LingTong);
        _biShaSkillList.Add("20516", XuShu);
        _biShaSkillList.Add("20517", ZhangZhao);
        _biShaSkillList.Add("20518", ZhouTai);
        _biShaSkillList.Add("20319", ChengPu);
        _biShaSkillList.Add("20320", DingFeng);
        _biShaSkillList.Add("20321", PanZhang);
        _biShaSkillList.Add("20322", XuSheng);
        _biShaSkillList.Add("20323", ZhuRan);
        _biShaSkillList.Add("20324", ZhuGeJin);

        #endregion 吴国

        #region 群雄，董卓，袁绍

        _biShaSkillList.Add("40501", DiaoChan);
        _biShaSkillList.Add("40502", DongZhuo);
        _biShaSkillList.Add("40503", HanXin);
        _biShaSkillList.Add("40504", JiangZiYa);
        _biShaSkillList.Add("40505", LiuBang);
        _biShaSkillList.Add("40506", LvBu);
        _biShaSkillList.Add("40507", XiangYu);
        _biShaSkillList.Add("40508", ZhangLiang);
        // XunYu is also registered under 30516, so both ids run the same handler.
        _biShaSkillList.Add("40509", XunYu);
        // This id runs ZhuRongFuRen, which subscribes SZhuRongFuRen for after-hit events. The
        // 40516 entry, MengHuo, instead hooks ZhuRongFuRen itself onto CheckDF.
        _biShaSkillList.Add("40510", ZhuRongFuRen);
        _biShaSkillList.Add("40511", ZhangJiao);
        _biShaSkillList.Add("40512", YuanShao);
        _biShaSkillList.Add("40513", YuJi);
        _biShaSkillList.Add("40514", YanLiang);
        _biShaSkillList.Add("40515", WenChou);
        _biShaSkillList.Add("40516", MengHuo);
        _biShaSkillList.Add("40517", HuaTuo);
        _biShaSkillList.Add("40518", ChenGong);
        _biShaSkillList.Add("40319", TianFeng);
        _biShaSkillList.Add("40320", HuaXiong);
        _biShaSkillList.Add("40321", LiuBiao);
        _biShaSkillList.Add("40322", PanFeng);
        _biShaSkillList.Add("40323", ZhangBao1);
        _biShaSkillList.Add("40324", ZhangLiang1);

        #endregion 群雄，董卓，袁绍 +小兵

        #region 小兵

        // These soldier ids are also in _xiaoBing. GetBiShaJi therefore returns null for them
        // before it consults this table.
        _biShaSkillList.Add("40125", WuDunWeiShi);
        _biShaSkillList.Add("40126", XianZhenSiShi);
        _biShaSkillList.Add("40127", DaJiShi);
        _biShaSkillList.Add("40128", TieBiKongXian);
        _biShaSkillList.Add("40129", LianNuJiBing);
        _biShaSkillList.Add("40130", MingDiShou);
        _biShaSkillList.Add("40131", HuFengDaoRen);
        _biShaSkillList.Add("40132", WenQuanShaMi);
        _biShaSkillList.Add("40133", FuFaShi);

        #endregion

        #region 猛兽

        _biShaSkillList.Add("50001", LeiShen);
        _biShaSkillList.Add("50002", LvJuRen);
        _biShaSkillList.Add("50003", GangTieXia);

        #endregion
        #endregion 有技

        // Membership here blocks both the handler lookup and the JueXing state switch for these
        // ids.
        _xiaoBing = new List<string>()
        {
            "40125",
            "40126",
            "40127",
            "40128",
            "40129",
            "40130",
            "40131",
            "40132",
            "40133",
        };
    }

    private void PrintInfo(HeroManager owner, List<HeroManager> targetList)
    {
        foreach (var VARIABLE in targetList)
        {
        }
    }

    /// <summary>
    /// Returns the handler for the hero's HeroId, or null for soldier ids and unknown ids. For
    /// example, "10503" returns GuanYu. Callers must check for null before invoking the result.
    /// </summary>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> GetBiShaJi(HeroManager o)
    {
        // Runs before the dictionary lookup, so the soldier entries registered in Setup are never
        // returned from here.
        if (_xiaoBing.Contains(o.RoleData.HeroId))
        {
            return null;
        }
        // A single ContainsKey test followed by the indexer. Only the missing-key case is logged
        // and returns null.
        if (_biShaSkillList.ContainsKey(o.RoleData.HeroId))
        {
            Skill = _biShaSkillList[o.RoleData.HeroId];
        }
        else
        {
            Debug.Log("必杀技：" + o.RoleData.HeroId + "字典没有");
            return null;
        }
        // A missing entry has returned above, so this fires only for an entry that holds null.
        if (Skill == null)
        {
            Debug.Log("Skill BiSha is NUll");
        }
        return Skill;
    }

    /// <summary>
    /// Applies a temporary stat change, shows its label, then schedules the reverse through
    /// RestSkillEndBuff with the same val. CriticalAdd and SubDamage change the stat without a
    /// label. An unknown ProType throws before any coroutine starts.
    /// </summary>
    public void GetSkillEndBuff(HeroManager owner, ProType proType, int val)
    {
        switch (proType)
        {
            case ProType.Atk:
                SkillTool.ATK_ChangePoint(owner, val);
                LabelManager.Atk_up(owner);
                break;

            // Hp changes nothing, but the revert coroutine is still started below and also does
            // nothing for Hp.
            case ProType.Hp:
                break;

            case ProType.Dodge:
                SkillTool.Dodge_Change(owner, val);
                LabelManager.Dodge_up(owner);
                break;

            case ProType.Critical:
                SkillTool.Critical_Change(owner, val);
                LabelManager.CriticalAdd_up(owner);
                break;

            case ProType.Atks:
                SkillTool.ATKS_Change(owner, val);
                LabelManager.Atks_up(owner);
                break;

            // CriticalAdd and SubDamage show no label, unlike the other stat cases.
            case ProType.CriticalAdd:
                SkillTool.CriticalAdd_Change(owner, val);
                break;

            case ProType.SubDamage:
                SkillTool.SubPhyDamagePoint(owner, val);
                break;

            default:
                throw new ArgumentOutOfRangeException("proType");
        }

        // The coroutine runs on this component, so the revert only happens if this GameObject
        // stays active until it finishes.
        StartCoroutine(RestSkillEndBuff(owner, proType, val));
    }

    /// <summary>
    /// Counts six one-second ticks that fall while DataSource.AnimationTimeNor is true, then undoes
    /// the change. If the flag is false at two checks, the revert lands after about eight seconds
    /// instead of six.
    /// </summary>
    private IEnumerator RestSkillEndBuff(HeroManager owner, ProType proType, int val)
    {
        float time = 0;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            // A paused tick still waited its second but does not count toward the six.
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            time += 1;
            if (time >= 6) break;
        }
        // Negating val lets the same SkillTool calls undo the change. For example, Atk +20 at the
        // start becomes Atk -20 here.
        val *= -1;
        switch (proType)
        {
            case ProType.Atk:
                SkillTool.ATK_ChangePoint(owner, val);
                break;

            case ProType.Hp:
                break;

            case ProType.Dodge:
                SkillTool.Dodge_Change(owner, val);
                break;

            case ProType.Critical:
                SkillTool.Critical_Change(owner, val);
                break;

            case ProType.Atks:
                SkillTool.ATKS_Change(owner, val);
                break;

            case ProType.CriticalAdd:
                SkillTool.CriticalAdd_Change(owner, val);
                break;

            case ProType.SubDamage:
                SkillTool.SubPhyDamagePoint(owner, val);
                break;

            default:
                throw new ArgumentOutOfRangeException("proType");
        }
    }

    /// <summary>
    /// Random.Range(0, 101) returns 0 to 100, and a shake happens when the roll exceeds val.
    /// Shake(25) therefore fires on 75 of 101 rolls (about 74%), and Shake(40) on 60 of 101 (about
    /// 59%).
    /// </summary>
    private void Shake(int val)
    {
        if (val < UnityEngine.Random.Range(0, 101))
        {
            CameraShake.Shake();
        }
    }

    /// <summary>
    /// Turns the flash panel on and tweens a float from 1 to 0 over one second. LeanTween calls
    /// value with each step.
    /// </summary>
    private void WhiteEf()
    {
        WhiteFade.gameObject.SetActive(true);
        // LeanTween passes each interpolated float to the value callback below, which writes it
        // into WhiteFade.alpha.
        LeanTween.value(gameObject, value, 1f, 0f, 1f);
    }

    /// <summary>
    /// The tween callback that writes the current alpha onto the flash panel.
    /// </summary>
    private void value(float val)
    {
        WhiteFade.alpha = val;
    }

    /// <summary>
    /// Gatekeeper for starting a JueXing. It only sets owner.State to Skill and, for player heroes,
    /// starts the seat UI. It does not invoke the handler itself. Its signature matches the handler
    /// delegate, so it can sit wherever a skill delegate is expected.
    /// </summary>
    public void JueXingJiNeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // A hero already in JueXing is left alone, so repeated calls cannot restart it.
        if (owner.RoleData.HasJueXing)
        {
            return;
        }

        // Dead heroes stop their JueXing counting and go no further.
        if (owner.RoleData.Hp <= 0)
        {
            owner.RoleData.StopJueXingCount();
            return;
        }

        // A global switch on the GameManager that blocks every hero at once.
        if (!mGameManager.SkillCanUse)
        {
            return;
        }

        // Soldier ids never enter the Skill state through this method.
        if (_xiaoBing.Contains(owner.RoleData.HeroId))
        {
            return;
        }

        // Needs a full gauge (HeroJueXingValue of 1 or more) and normal animation time. A gauge at
        // 0.99 waits for a later call.
        if (owner.RoleData.HeroJueXingValue() >= 1f && DataSource.AnimationTimeNor)
        {
            // A skeleton slowed to a timeScale of 0.2 or less in either direction does not switch
            // state. The gauge stays full for a later call.
            if (Math.Abs(owner.MySkeletonAnimation.timeScale) > 0.2f)
            {
                owner.State = HeroManager.MyState.Skill;

                // Only heroes tagged "Player" with a UiSeat run the seat's JueXingUse coroutine.
                if (owner.CompareTag("Player") && owner.RoleData.UiSeat != null)
                {
                    StartCoroutine(owner.RoleData.UiSeat.JueXingUse(owner.RoleData));
                }
            }
        }
    }

    /// <summary>
    /// Tests only for null. An empty list passes, and the callers' loops then simply do nothing.
    /// </summary>
    private bool TargetIsNull(List<HeroManager> targetList)
    {
        return targetList == null;
    }

    #region 效果

    /// <summary>
    /// Heal is the truncated product of damage dealt and the lifesteal ratio. For example,
    /// MakeDamage 300 and _aXiXue 0.15 give 45.
    /// </summary>
    private void XiXue(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var val = (int)(roleData.MakeDamage * roleData._aXiXue);
        SkillTool.HpRecover(owner, val);
    }

    /// <summary>
    /// Passes val and show to HpRecoverHpMAXPoint for each target and adds the heal effect buff.
    /// The single-target overload below adds no effect.
    /// </summary>
    private void HpRecover(List<HeroManager> targetList, int val = 0, bool show = false)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        // Walks from the last index down. If a call removes an element from the list, the indices
        // still to be visited stay valid.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.HpRecoverHpMAXPoint(targetList[i], val, show);
            BuffSystem.AddBuff_EffectHp(targetList[i]);
        }
    }

    /// <summary>
    /// Same SkillTool call as the list version, with show left at its default and no effect buff.
    /// </summary>
    private void HpRecover(HeroManager target, int val)
    {
        SkillTool.HpRecoverHpMAXPoint(target, val);
    }

    private void AtkAdd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.ATK_ChangePoint(targetList[i], val);
        }
    }

    private void AtkAdd(HeroManager target, int val)
    {
        SkillTool.ATK_ChangePoint(target, val);
    }

    private void AtksAdd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.ATKS_Change(targetList[i], val);
        }
    }

    private void AtksAdd_Tip(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.Atks_up(targetList[i]);
        }
    }

    private void AtksAdd(HeroManager target, int val)
    {
        SkillTool.ATKS_Change(target, val);
    }

    /// <summary>
    /// One val lowers both physical and skill damage through the point-based SkillTool calls.
    /// </summary>
    private void SubDamage(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.SubPhyDamagePoint(targetList[i], val);
            SkillTool.SubSkillDamagePoint(targetList[i], val);
        }
    }

    private void Damage(List<HeroManager> targetList, int val, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamageHpSkill(targetList[i], val, owner);
        }
    }

    /// <summary>
    /// Damage is computed once from SkillDataBiSha[0], so every target takes the same amount.
    /// </summary>
    private void Damage(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        // Indexes SkillDataBiSha directly, so the owner's array needs at least one element.
        var damge = SkillTool.GetMySkillDamage(owner, owner.RoleData.SkillDataBiSha[0]);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamageHpSkill(targetList[i], damge, owner);
        }
    }

    private void Damage(HeroManager target, HeroManager owner)
    {
        var damge = SkillTool.GetMySkillDamage(owner, owner.RoleData.SkillDataBiSha[0]);
        SkillTool.DamageHpSkill(target, damge, owner);
    }

    /// <summary>
    /// Uses the current-HP damage formula from SkillTool, computed once for all targets.
    /// </summary>
    private void DamageCurrentHp(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        var damge = SkillTool.GetMakeHpCurrentDamage(owner, owner.RoleData.SkillDataBiSha[0]);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamageHpSkill(targetList[i], damge, owner);
        }
    }

    /// <summary>
    /// Same pattern, but with the max-HP damage formula.
    /// </summary>
    private void DamageMaxHp(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        // Reads RoleData through GetComponent, not owner.RoleData, and uses its SkillDataBiSha[0].
        var ownerRole = owner.GetComponent<RoleData>();
        var damge = SkillTool.GetMakeHpMaxDamage(owner, ownerRole.SkillDataBiSha[0]);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamageHpSkill(targetList[i], damge, owner);
        }
    }

    private void DamageMaxHp(HeroManager target, HeroManager owner)
    {
        var ownerRole = owner.GetComponent<RoleData>();
        var damge = SkillTool.GetMakeHpMaxDamage(owner, ownerRole.SkillDataBiSha[0]);
        SkillTool.DamageHpSkill(target, damge, owner);
    }

    /// <summary>
    /// Freeze time comes from the owner, so every target gets the same duration.
    /// </summary>
    private void BuffAdd_Ice(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        var time = SkillTool.GetIceTime(owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Ice(targetList[i], time);
        }
    }

    /// <summary>
    /// The duration comes from DataSource.SkillBuffDuration, not from the owner.
    /// </summary>
    private void BuffAtkUp(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_AtkUp(targetList[i], DataSource.SkillBuffDuration);
        }
    }

    private void BuffAdd_Fire(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        var time = SkillTool.GetFireTime(owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Fire(targetList[i], time);
        }
    }

    private void BuffAdd_Poison(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        var time = SkillTool.GetPoisonTime(owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Poinson(targetList[i], time);
        }
    }

    private void BuffAdd_Tunder(List<HeroManager> targetList, HeroManager owner)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        var time = SkillTool.GetThunderTime(owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            BuffSystem.AddBuff_Thunder(targetList[i], time);
        }
    }

    private void BuffAdd_Tunder(HeroManager target, HeroManager owner)
    {
        var time = SkillTool.GetThunderTime(owner);
        BuffSystem.AddBuff_Thunder(target, time);
    }

    private void DodgeAdd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.Dodge_Change(targetList[i], val);
        }
    }

    private void DodgeAdd_Tips(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.Dodge_up(targetList[i]);
        }
    }

    private void DodgeAdd_Tips(HeroManager target)
    {
        LabelManager.Dodge_up(target);
    }

    private void DodgeAdd(HeroManager target, int val)
    {
        SkillTool.Dodge_Change(target, val);
    }

    private void CriticalAdd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.Critical_Change(targetList[i], val);
        }
    }

    private void CriticalAdd_Tips(List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.CriticalAdd_up(targetList[i]);
        }
    }

    private void CriticalAdd_Tips(HeroManager target)
    {
        LabelManager.CriticalAdd_up(target);
    }

    private void CriticalAdd(HeroManager target, int val)
    {
        SkillTool.Critical_Change(target, val);
    }

    /// <summary>
    /// A positive val shows the CD-up label. Zero or a negative val shows CD-down.
    /// </summary>
    private void SubCd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.CdFightUp(targetList[i], val);
            // The label follows the sign of val. For example, 3 shows SkillCd_up and -3 shows
            // SkillCd_down.
            if (val > 0)
            {
                LabelManager.SkillCd_up(targetList[i]);
            }
            else
            {
                LabelManager.SkillCd_down(targetList[i]);
            }
        }
    }

    private void SubCd(HeroManager target, int val)
    {
        SkillTool.CdFightUp(target, val);
    }

    /// <summary>
    /// The label mapping is the opposite of SubCd: a positive delay shows SkillCd_down.
    /// </summary>
    private void DelayCd(List<HeroManager> targetList, int val)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.CdFightDelay(targetList[i], val);
            // Callers such as CaoCao also call DelayCd_Tip afterwards, which adds a SkillCd_down
            // label for each target.
            if (val > 0)
            {
                LabelManager.SkillCd_down(targetList[i]);
            }
            else
            {
                LabelManager.SkillCd_up(targetList[i]);
            }
        }
    }

    /// <summary>
    /// Label only. The cooldown itself is changed elsewhere.
    /// </summary>
    private void DelayCd_Tip(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.SkillCd_down(targetList[i]);
        }
    }

    #endregion 效果

    #region 减伤加伤，冷却时间，，buff显示

    private void Tip_SubDamage(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.SubDamage(targetList[i]);
        }
    }

    private void Tip_AddDamage(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.AddDamage(targetList[i]);
        }
    }

    private void Tip_SubCd(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.SkillCd_up(targetList[i]);
        }
    }

    private void Tip_SlowCd(List<HeroManager> targetList)
    {
        if (TargetIsNull(targetList))
        {
            return;
        }
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            LabelManager.SkillCd_down(targetList[i]);
        }
    }

    #endregion 减伤加伤，冷却时间，，buff显示

    //<=====一切buff计算的底层都要经过这个接口=======>

    #region 闪避修改_新添加

    private void Dodge_Change(HeroManager target, int value, bool show = false)
    {
        // Matches BuffFuns, so DurBuff can pass it. The label is shown only when show is true:
        // dodge-up for a value of 0 or more, dodge-down otherwise. DurBuff's revert passes no
        // show, so the reverse change is silent.
        SkillTool.Dodge_Change(target, value);
        if (!show)
        {
            return;
        }

        // A value of exactly 0 counts as an increase for the label.
        if (value >= 0)
        {
            LabelManager.Dodge_up(target);
        }
        else
        {
            LabelManager.Dodge_down(target);
        }
    }

    #endregion 闪避修改_新添加

    #region 减免伤害_新添加

    /// <summary>
    /// The BuffFuns-shaped overload. It changes both reductions, and it shows a label only for
    /// non-negative values, so a revert shows nothing even with show true.
    /// </summary>
    private void SubDamage(HeroManager target, int value, bool show = false)
    {
        SkillTool.SubPhyDamagePoint(target, value);
        SkillTool.SubSkillDamagePoint(target, value);
        if (!show)
        {
            return;
        }

        // Negative values, such as the -value DurBuff sends when reverting, get no label.
        if (value >= 0)
        {
            LabelManager.SubDamage(target);
        }
    }

    /// <summary>
    /// Adds straight to the RoleData value fields instead of going through SkillTool's point
    /// functions.
    /// </summary>
    private void SubDamage_Value(HeroManager target, int value, bool show = false)
    {
        target.RoleData.SubPhyDamageValue += value;
        target.RoleData.SubSkillDamageValue += value;
        if (!show)
        {
            return;
        }

        if (value >= 0)
        {
            LabelManager.SubDamage(target);
        }
    }

    #endregion 减免伤害_新添加

    #region 单体高攻击_新添加

    private void Atks_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.ATKS_Change(target, value);
        if (!show)
        {
            return;
        }

        if (value >= 0)
        {
            LabelManager.Atks_up(target);
        }
        else
        {
            LabelManager.Atks_down(target);
        }
    }

    #endregion 单体高攻击_新添加

    #region 普通增加攻击力_新添加

    /// <summary>
    /// Unlike the other changers, 0 here shows the down label, because the test is greater-than
    /// rather than greater-or-equal.
    /// </summary>
    private void Atk_ChangePoint(HeroManager target, int value, bool show = false)
    {
        SkillTool.ATK_ChangePoint(target, value);
        if (!show)
        {
            return;
        }

        // For example, value 15 shows Atk_up, while value 0 or -15 shows Atk_down.
        if (value > 0)
        {
            LabelManager.Atk_up(target);
        }
        else
        {
            LabelManager.Atk_down(target);
        }
    }

    private void Atk_ChangeValue(HeroManager target, int value, bool show = false)
    {
        SkillTool.ATK_ChangValue(target, value);
        if (!show)
        {
            return;
        }

        if (value >= 0)
        {
            LabelManager.Atk_up(target);
        }
        else
        {
            LabelManager.Atk_down(target);
        }
    }

    #endregion 普通增加攻击力_新添加

    #region 暴击率

    private void CriticalAdd_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.CriticalAdd_Change(target, value);
        if (!show)
        {
            return;
        }

        if (value >= 0)
        {
            LabelManager.CriticalAdd_up(target);
        }
        else
        {
            LabelManager.CriticalAdd_down(target);
        }
    }

    private void Critical_Change(HeroManager target, int value, bool show = false)
    {
        SkillTool.Critical_Change(target, value);
        if (!show)
        {
            return;
        }

        if (value >= 0)
        {
            LabelManager.Critical_up(target);
        }
        else
        {
            LabelManager.Critical_down(target);
        }
    }

    /// <summary>
    /// Matches BuffFuns but ignores show. Each call adds one more anonymous handler to the target's
    /// MySkillBiSha that raises PassDamage by the captured value.
    /// </summary>
    private void Skill_ChangValue(HeroManager target, int value, bool show = false)
    {
        // An anonymous lambda cannot be removed later. After DurBuff's revert call both the +value
        // and the -value lambdas stay subscribed, so each later MySkillBiSha invocation nets a
        // change of zero.
        target.DataManager.MySkillBiSha += (myowner, y, z, u) =>
        {
            myowner.RoleData.PassDamage += value;
        };
    }

    #endregion 暴击率

    //<========================================>

    private IEnumerator DurBuff(BuffFuns buffFuns, HeroManager owner, List<HeroManager> targetList,
        int value, int durationtime = 8)
    {
        // Applies buffFuns with show true to every target, waits durationtime seconds of scaled
        // time, then applies -value silently. It exits early, applying nothing, if the owner is
        // dead, the list is empty or buffFuns is null.
        if (owner.State == HeroManager.MyState.Die)
        {
            yield break;
        }
        // An empty list ends the coroutine before any change, so no revert is needed.
        if (targetList.Count == 0)
        {
            yield break;
        }
        if (buffFuns == null)
        {
            yield break;
        }

        // For example, value 30 with duration 8 gives each target +30 now and -30 eight seconds
        // later.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            buffFuns(targetList[i], value, true);
        }

        // The owner's death during the wait does not cancel the revert. Only the check at the
        // start looks at the owner's state.
        yield return new WaitForSeconds(durationtime);

        // Iterates the same list object, so any heroes added to or removed from it during the wait
        // change who gets reverted.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            buffFuns(targetList[i], -value);
        }
    }

    #region 蜀

    #region  撑起蜀汉这片天

    /// <summary>
    /// 刘备 杀死单体敌人田忌赛马，重伤其余敌人，敌人无法使用必杀技，持续X个回合（单体）
    /// </summary>
    private void LiuBei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heals each target by SkillDataBiSha[2] before starting the damage-reduction buff.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.HpRecover(targetList[i], roleData.SkillDataBiSha[2]);
        }
        // SubDamage binds to its (HeroManager, int, bool) overload, the only one that fits
        // BuffFuns. Reduction SkillDataBiSha[1] lasts 8 seconds.
        StartCoroutine(DurBuff(SubDamage, owner, targetList, roleData.SkillDataBiSha[1], 8));
    }

    /// <summary>
    /// 诸葛亮 对敌人群体造成X%的伤害，眩晕单位目标7个回合，敌方全体冷却时间减少Y秒（群体）
    /// </summary>
    private void ZhuGeLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage uses SkillDataBiSha[2] through DamagerHpSkillValue, followed by poison on the
        // same targets.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Poison(targetList, owner);

        // The cooldown change goes to the caster's own team, not the damaged targets. A positive
        // SkillDataBiSha[1] shows CD-up labels.
        var owermTeam = SkillTool.GetMyTeam(owner);

        SubCd(owermTeam, roleData.SkillDataBiSha[1]);
    }

    /// <summary>
    /// 关羽 对敌方群体造成X%攻击值的伤害（群体）
    /// </summary>
    private void GuanYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage on each target, then poison from BuffAdd_Poison.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Poison(targetList, owner);
    }

    /// <summary>
    /// 赵云 对敌方单体造成A%的HP伤害，并且被攻击目标眩晕7个回合，攻击力提升y持续5个回合（单体）
    /// </summary>
    private void ZhaoYun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damages every target in the list, then gives only the caster an attack-speed buff.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        // Atks_Change raises the owner's ATKS by SkillDataBiSha[1] for
        // DataSource.SkillBuffDuration seconds, then lowers it by the same amount.
        StartCoroutine(DurBuff(Atks_Change, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[1], DataSource.SkillBuffDuration));
    }

    /// <summary>
    /// 张飞 必杀技追加攻击（替代必杀，在必杀战斗后触发）
    /// </summary>
    private void ZhangFei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds one SZhangFei subscription per cast. A second cast before the first unsubscribes
        // adds a second copy.
        owner.DataManager.CheckAfterHitEnemy += SZhangFei;
    }

    private void SZhangFei(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Checked on each after-hit event. The first hit after JueXing ends removes this
        // subscription.
        if (!owner.RoleData.HasJueXing)
        {
            owner.DataManager.CheckAfterHitEnemy -= SZhangFei;
            return;
        }

        // While JueXing lasts, every hit adds SkillDataBiSha[2] to PassDamage, read from the
        // RoleData the event supplies.
        owner.RoleData.PassDamage += roleData.SkillDataBiSha[2];
    }

    /// <summary>
    /// 马超 普通攻击时吸血，必杀技时，普通攻击吸血增加（持续整场）
    /// </summary>
    private void MaChao(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Raises attack value by SkillDataBiSha[2] and lifesteal by SkillDataBiSha[1] at once.
        // SMaChao later undoes both with the same indices.
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
        SkillTool.XiXue(owner, roleData.SkillDataBiSha[1]);

        // SMaChao both heals on hits and performs the cleanup when JueXing ends.
        owner.DataManager.CheckAfterHitEnemy += SMaChao;
    }

    private void SMaChao(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // The revert happens lazily, on the first hit after HasJueXing becomes false, not at the
        // moment JueXing ends.
        if (!owner.RoleData.HasJueXing)
        {
            SkillTool.ATK_ChangValue(owner, -roleData.SkillDataBiSha[2]);
            SkillTool.XiXue(owner, -roleData.SkillDataBiSha[1]);

            owner.DataManager.CheckAfterHitEnemy -= SMaChao;
            return;
        }
        // Rounds the product rather than truncating it. For example, MakeDamage 300 and _aXiXue
        // 0.15 give 45.
        SkillTool.HpRecover(owner, Mathf.RoundToInt(roleData.MakeDamage * roleData._aXiXue));
    }

    /// <summary>
    /// 黄忠 对敌人全体造成Y%攻击值的伤害，有X%的概率中毒，中毒会导致目标每回合掉落吴蜀魏三种血，持续整场（群体）
    /// </summary>
    private void HuangZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Poison is applied before the damage here, while several other handlers damage first and
        // then poison.
        BuffAdd_Poison(targetList, owner);

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 黄月英 对敌方进行y%的攻击值伤害，有x%概率令目标中毒，中毒会导致目标每回合掉落吴蜀魏三种血，持续整场。并随机令双方各两个单位目标CD时间增加y秒（群体）
    /// </summary>
    private void HuangYueYing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage first, then poison, then a cooldown penalty on two random heroes.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        BuffAdd_Poison(targetList, owner);

        // RandomTwo(0) can return null. The method then returns before any cooldown change and
        // before the shake.
        var randomTargetList = owner.TargetSelect.RandomTwo(0);
        if (randomTargetList == null)
        {
            return;
        }
        for (var i = randomTargetList.Count - 1; i >= 0; i--)
        {
            SkillTool.CdFightUp(randomTargetList[i], roleData.SkillDataBiSha[1]);
            LabelManager.SkillCd_up(randomTargetList[i]);
        }

        // Shake(25) shakes on about 74% of calls.
        Shake(25);
    }

    /// <summary>
    /// 姜维 攻击力提升X%，并且多一次攻击（整场）
    /// </summary>
    private void JiangWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds attack speed SkillDataBiSha[0] and attack value SkillDataBiSha[2]. SJiangWei
        // subtracts both after 8 seconds.
        SkillTool.ATKS_Change(owner, roleData.SkillDataBiSha[0]);
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);

        StartCoroutine(SJiangWei(owner, dataManager, roleData, targetList));
    }

    /// <summary>
    /// Reads roleData again at the revert, so the subtraction uses the values current at that
    /// moment.
    /// </summary>
    private IEnumerator SJiangWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        yield return new WaitForSeconds(8);
        SkillTool.ATKS_Change(owner, -roleData.SkillDataBiSha[0]);
        SkillTool.ATK_ChangValue(owner, -roleData.SkillDataBiSha[2]);
    }

    /// <summary>
    /// 庞统 HP增强整场 HP重定向持续 往后5个回合（附加一个技能）
    /// </summary>
    private void PangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Overwrites the shared redirect percent and absorber. An earlier PangTong's subscribers
        // now feed this caster.
        _pangTong = owner.RoleData.SkillDataBiSha[1];
        _pangTongHeroManager = owner;
        // The caster's own damage reduction rises by SkillDataBiSha[0]. SPangTong(list) removes it
        // after about 6 seconds.
        SkillTool.SubPhyDamagePoint(owner, owner.RoleData.SkillDataBiSha[0]);
        SkillTool.SubSkillDamagePoint(owner, owner.RoleData.SkillDataBiSha[0]);
        // Every target except the caster gets both redirect handlers hooked onto its pre-damage
        // events.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            if (targetList[i] == owner)
            {
                continue;
            }
            // Physical hits go through SPangTong and skill hits through S1PangTong.
            targetList[i].DataManager.CheckDFstart += SPangTong;
            targetList[i].DataManager.CheckSkillDFstart += S1PangTong;
        }

        // Two timers start here: the shield lasts 8 seconds, and the redirect cleanup runs after
        // at least 6.
        StartCoroutine(S2PangTong(owner, dataManager, roleData, targetList));
        StartCoroutine(SPangTong(targetList));
    }

    private IEnumerator S2PangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Sets the shield instead of adding to it, replacing any shield the caster had.
        owner.RoleData.Shield = owner.RoleData.SkillDataBiSha[2];
        yield return new WaitForSeconds(8);
        // Resets the shield to 0 whatever it holds by then, including shield granted by other
        // skills.
        owner.RoleData.Shield = 0;
    }

    private void SPangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (_pangTongHeroManager == null || SkillTool.CheckHeroDie(_pangTongHeroManager))
        {
            return;
        }
        // Moves a share of the pending physical hit off the target. For example, HurtDamage 200
        // and _pangTong 30 give temp 60, and the target's hit drops to 140.
        var temp = owner.RoleData.HurtDamage * _pangTong * 0.01f;
        owner.RoleData.HurtDamage -= (int)temp;

        // The absorber's physical reduction ratio shrinks the moved share. With _aSubPhyDamage
        // 0.25, 60 becomes 45.
        var last = temp * (1 - _pangTongHeroManager.RoleData._aSubPhyDamage);
        var last1 = Math.Max(1f, last);
        // At least 1 damage reaches the absorber. A 1-point hit at 30% moves (int)0.3 = 0 off the
        // target yet still costs the absorber 1.
        SkillTool.DamageHp(_pangTongHeroManager, (int)last1, owner.RoleData.Target);
    }

    private void S1PangTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (_pangTongHeroManager == null || SkillTool.CheckHeroDie(_pangTongHeroManager))
        {
            return;
        }
        // Same redirect for skill damage, using HurtSkillDamage and the skill reduction ratio.
        var temp = owner.RoleData.HurtSkillDamage * _pangTong * 0.01f;
        owner.RoleData.HurtSkillDamage -= (int)temp;

        var last = temp * (1 - _pangTongHeroManager.RoleData._aSubSkillDamage);
        var last1 = Math.Max(1f, last);
        SkillTool.DamageHpSkill(_pangTongHeroManager, (int)last1, owner.RoleData.Target);
    }

    private IEnumerator SPangTong(List<HeroManager> targetlist)
    {
        // Waits 6 seconds of scaled time, then re-checks once per second until animation time is
        // normal.
        yield return new WaitForSeconds(6);
        while (true)
        {
            // While animation time is paused the cleanup is postponed one second at a time.
            if (!DataSource.AnimationTimeNor)
            {
                yield return new WaitForSeconds(1f);
                continue;
            }
            for (var i = targetlist.Count - 1; i >= 0; i--)
            {
                // Handlers are removed only from heroes whose two events are both non-null at this
                // moment.
                if (targetlist[i].DataManager.CheckDFstart != null
                    && targetlist[i].DataManager.CheckSkillDFstart != null)
                {
                    targetlist[i].DataManager.CheckDFstart -= SPangTong;
                    targetlist[i].DataManager.CheckSkillDFstart -= S1PangTong;
                }
            }
            // Unity's object test is false for a destroyed hero, which then keeps no reduction to
            // remove.
            if (_pangTongHeroManager)
            {
                SkillTool.SubPhyDamagePoint(_pangTongHeroManager, -_pangTongHeroManager.RoleData.SkillDataBiSha[0]);
                SkillTool.SubSkillDamagePoint(_pangTongHeroManager, -_pangTongHeroManager.RoleData.SkillDataBiSha[0]);
            }

            break;
        }
    }

    /// <summary>
    /// 魏延 队友攻击力增加y，持续8s
    /// </summary>
    private void WeiYan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Raises attack value by SkillDataBiSha[2] for each listed hero except the three excluded
        // names.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // Compares against three fixed Name strings. SWeiYan repeats the same test, so the
            // revert skips exactly the same heroes.
            if (targetList[i].RoleData.Name != "诸葛亮" && targetList[i].RoleData.Name != "马岱" && targetList[i].RoleData.Name != "姜维")
            {
                SkillTool.ATK_ChangValue(targetList[i], owner.RoleData.SkillDataBiSha[2]);
            }
        }

        StartCoroutine(SWeiYan(owner, dataManager, roleData, targetList));
    }

    private IEnumerator SWeiYan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // After 8 seconds it subtracts the caster's current SkillDataBiSha[2] from the same
        // filtered heroes.
        yield return new WaitForSeconds(8);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            //除开三个技能
            if (targetList[i].RoleData.Name != "诸葛亮" && targetList[i].RoleData.Name != "马岱" && targetList[i].RoleData.Name != "姜维")
            {
                SkillTool.ATK_ChangValue(targetList[i], -owner.RoleData.SkillDataBiSha[2]);
            }
        }
    }

    /// <summary>
    /// 徐庶 对敌人群体造成y%的物理攻击，并且有x%的概率令敌人中毒，中毒会导致目标每回合掉落吴蜀魏三种血，持续8s（群体）
    /// </summary>
    private void XuShu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage then poison, the same sequence as GuanYu.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Poison(targetList, owner);
    }

    /// <summary>
    /// 法正 对敌人群体造成y%的物理攻击，x%的概率中毒，中毒会导致目标每回合掉落吴蜀魏三种血，持续8s（群体）
    /// </summary>
    private void FaZheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage then poison, again the same sequence as GuanYu.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Poison(targetList, owner);
    }

    /// <summary>
    /// 刘禅 恢复y%生命值，并且将缺失的生命y%转化成自身HP为上限值的y%
    /// </summary>
    private void LiuShan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Each target is healed three times: HpRecoverHpMAXPoint with [0] plus the effect buff,
        // HpRecoverHpMAXPoint with [1] with a label, and a flat HpRecover of [2].
        HpRecover(targetList, roleData.SkillDataBiSha[0]);

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // The second heal passes show as true, so it is the only one of the three that
            // requests a label here.
            SkillTool.HpRecoverHpMAXPoint(targetList[i], roleData.SkillDataBiSha[1], true);
            SkillTool.HpRecover(targetList[i], roleData.SkillDataBiSha[2]);
        }
    }

    /// <summary>
    /// 张苞 对己方O人群造成O%的伤害。自身必杀值可以得到理论伤害*P的值（群体）
    /// </summary>
    private void ZhangBao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damages every target in the list with DamagerHpSkillValue and SkillDataBiSha[2].
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 马岱 对敌方群体造成攻击值y%的法术伤害，x%几率令目标中毒，中毒会导致目标每回合掉落吴蜀魏三种血
    /// </summary>
    private void MaDai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        BuffAdd_Poison(targetList, owner);
    }

    /// <summary>
    /// 关平 对敌人群体造成y%攻击值的物理伤害。此伤害忽略闪避
    /// </summary>
    private void GuanPing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 关兴 对敌人造成法术伤害（群体）
    /// </summary>
    private void GuanXing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 马良 复制一份x%的生命值给自己
    /// </summary>
    private void MaLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Like the plain damage handlers, this only damages every listed target by
        // SkillDataBiSha[2].
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 马苏 对敌人群体造成y%攻击值的法术伤害。
    /// </summary>
    private void MaSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 简雍 对敌人群体造成y%攻击值的物理伤害。
    /// </summary>
    private void JianYong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 周仓 对敌人群体造成y%攻击值的物理伤害
    /// </summary>
    private void ZhouCang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 廖化 对敌人群体造成y%攻击值的物理伤害
    /// </summary>
    private void LiaoHua(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 夏侯霸 对敌人群体造成y%攻击值的物理伤害
    /// </summary>
    private void XiaHouBa(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    #endregion  撑起蜀汉这片天

    #endregion 蜀

    #region 吴

    #region 东风-把武器扔出去

    /// <summary>
    /// 孙坚 最大生命值一次性增加y，立即回复x%最大HP（群体）
    /// </summary>
    private void SunJian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Raises the caster's HpMax by SkillDataBiSha[2], then calls HpRecoverHpMAXPoint with 100
        // on the caster.
        SkillTool.HpMax_ChangeValue(owner, roleData.SkillDataBiSha[2]);

        // Runs after the HpMax change, so the recovery works from the raised maximum.
        SkillTool.HpRecoverHpMAXPoint(owner, 100);
    }

    private IEnumerator SSunJian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        yield return new WaitForSeconds(8);
        SkillTool.HpMax_ChangeValue(owner, -roleData.SkillDataBiSha[2]);
    }

    /// <summary>
    /// 孙策 损失y%生命值，对目标造成x的伤害和上回合理论伤害*(1+z%)(单体) ,hp才是血量,hpmax是HP上限
    /// </summary>
    private void SunCe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Self-cost: HpMax 1000 with parameter 20 gives 200, which DamageHpSkill receives as a
        // positive amount.
        var myDamage = (int)(roleData.HpMax * owner.RoleData.SkillDataBiSha[1] * 0.01f);
        // CanDie is cleared around the self-hit so the cost cannot kill the caster, then restored
        // straight after.
        roleData.CanDie = false;
        SkillTool.DamageHpSkill(owner, myDamage, owner);
        roleData.CanDie = true;
        // Skill damage from SkillDataBiSha[2] goes to targetList[0] only, so the list needs at
        // least one element.
        var damge =
            SkillTool.GetMySkillDamage(owner, roleData.SkillDataBiSha[2]);
        SkillTool.DamageHpSkill(targetList[0], damge, owner);
    }

    /// <summary>
    /// 孙尚香  对敌方血量最低的三个目标造成回复x的生命值；三次堆叠y的最大生命值
    /// </summary>
    private void SunShangXiang(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Picks the caster's own side through HpLowOneMore with argument 2, then heals that result
        // with SkillDataBiSha[0].
        var target = owner.TargetSelect.HpLowOneMore(TargetSelect.Type.owner, 2);
        HpRecover(target, roleData.SkillDataBiSha[0]);

        // Max HP rises by SkillDataBiSha[2] on every hero in targetList, independent of the heal
        // above.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.HpMax_ChangeValue(targetList[i], roleData.SkillDataBiSha[2]);
        }
    }

    /// <summary>
    /// 孙权 全体队友分配均摊护盾x的抵挡伤害（群体）保持y秒
    /// </summary>
    private void SunQuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Shield size is SkillDataBiSha[2]. The coroutine below hands it out one hero at a time.
        StartCoroutine(SSunQuan(targetList, roleData.SkillDataBiSha[2]));
    }

    private IEnumerator SSunQuan(List<HeroManager> targetList, int value)
    {
        // The yield sits inside the loop, so heroes take turns. With 4 targets, each holds the
        // shield for 5 seconds and the last loses it about 20 seconds in.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            targetList[i].RoleData.Shield = value;
            // Shield is set, not added, and reset to 0 after the wait, removing any other shield
            // that hero had.
            yield return new WaitForSeconds(5);
            targetList[i].RoleData.Shield = 0;
        }
    }

    #endregion 东风-把武器扔出去

    #region 火攻-闪亮火箭

    /// <summary>
    /// 周瑜 对敌方全体造成y%攻击值的法术伤害，附加x%几率的燃烧（群体）
    /// </summary>
    private void ZhouYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Fire comes before damage, with one burn duration computed from the caster for every
        // target.
        BuffAdd_Fire(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 陆逊 对敌方全体造成y%攻击值的伤害，附加x%几率的燃烧（群体）
    /// </summary>
    private void LuXun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 小乔 对敌方全体造成y%攻击值的伤害，附加x%几率的燃烧（群体）
    /// </summary>
    private void XiaoQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        Shake(25);
    }

    /// <summary>
    /// 吕蒙 对敌方全体造成y%攻击值的伤害，附加x%几率的燃烧效果（群体）
    /// </summary>
    private void LvMeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 太史慈  对敌方全体造成y%攻击值的法术伤害，附加x%几率的中毒效果（群体）
    /// </summary>
    private void TaiShiCi(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Applies fire, damages each target, then raises each target's critical rate for 8
        // seconds.
        BuffAdd_Fire(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        // Critical_Change shows crit-up on apply. The revert after 8 seconds is silent.
        StartCoroutine(DurBuff(Critical_Change, owner, targetList, roleData.SkillDataBiSha[1], 8));
    }

    #endregion 火攻-闪亮火箭

    #region 计策

    /// <summary>
    /// 黄盖 损失x%最大生命值，自身攻击力增加y
    /// </summary>
    private void HuangGai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Self-cost is a share of max HP. For example, HpMax 1000 and SkillDataBiSha[1] 10 give
        // 100, taken with CanDie off so it cannot kill.
        var myDamage = (int)(roleData.HpMax * roleData.SkillDataBiSha[1] * 0.01f);
        roleData.CanDie = false;
        SkillTool.DamageHpSkill(owner, myDamage, owner);
        roleData.CanDie = true;
        // The attack gain of SkillDataBiSha[2] has no revert in this method.
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
        StartCoroutine(SHuangGai(owner));
    }

    /// <summary>
    /// Delays the attack-up label by 0.7 seconds after the cast.
    /// </summary>
    private IEnumerator SHuangGai(HeroManager owner)
    {
        yield return new WaitForSeconds(0.7f);
        LabelManager.Atk_up(owner);
    }

    /// <summary>
    /// 凌统 自身攻击力增加y，持续8s
    /// </summary>
    private void LingTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Raises attack value by SkillDataBiSha[2] but shows the Atks_up label.
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
        LabelManager.Atks_up(owner);
        StartCoroutine(SLingTong(owner, dataManager, roleData, targetList));
    }

    private IEnumerator SLingTong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Removes the same SkillDataBiSha[2] after 8 seconds, with no label.
        yield return new WaitForSeconds(8);
        SkillTool.ATK_ChangValue(owner, -roleData.SkillDataBiSha[2]);
    }

    /// <summary>
    /// 大乔 对敌方群体造成y%攻击值的伤害
    /// </summary>
    private void DaQiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damage on every target, then Shake(40), which fires on about 59% of calls.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        Shake(40);
    }

    /// <summary>
    /// 甘宁 对敌方群体造成y%攻击值的伤害
    /// </summary>
    private void GanNing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 周泰 获得y的护盾
    /// </summary>
    private void ZhouTai(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Sets the shield to SkillDataBiSha[2], replacing any current shield. This method starts
        // no timer to clear it.
        owner.RoleData.Shield = roleData.SkillDataBiSha[2];
    }

    /// <summary>
    /// 张昭 为队友回复y生命值并清除负面状态，全体暴击率增加x
    /// </summary>
    private void ZhangZhao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // A null list ends the skill before any heal, crit change or event hookup.
        if (TargetIsNull(targetList))
        {
            return;
        }

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // The caster is skipped for the heal and cleanse but still receives the critical boost
            // below.
            if (targetList[i] == owner)
            {
                continue;
            }
            SkillTool.HpRecover(targetList[i], roleData.SkillDataBiSha[2]);
            SkillTool.ClearBuff(targetList[i]);
            BuffSystem.AddBuff_EffectHp(targetList[i]);
        }

        // Critical rate rises by SkillDataBiSha[1] for every listed hero, caster included, with no
        // revert here.
        CriticalAdd(targetList, roleData.SkillDataBiSha[1]);
        CriticalAdd_Tips(targetList);

        // SZhangZhao is hooked only when SkillEndBuff has no handler. If another skill already
        // hooked one, this cast adds nothing.
        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += SZhangZhao;
        }
    }

    private void SZhangZhao(HeroManager owner, SkillBiSha.ProType proType, int val)
    {
        // Sets Hp to exactly 10 whatever its previous value, whenever SkillEndBuff fires.
        owner.RoleData.Hp = 10;
    }

    /// <summary>
    /// 步鸾姬 对敌方队伍目标造成x的伤害（单体），有y%概率令目标燃烧4个回合
    /// </summary>
    private void BuLianShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Hooks the after-hit handler through GetComponent rather than owner.DataManager. It
        // unhooks itself the same way.
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SBuLianshi;
    }

    private void SBuLianshi(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // The first hit after JueXing ends removes this handler before it does anything.
        if (!owner.RoleData.HasJueXing)
        {
            owner.GetComponent<DataManager>().CheckAfterHitEnemy -= SBuLianshi;
            return;
        }

        // Heals targetList[0] of the event by SkillDataBiSha[2] on each hit.
        SkillTool.HpRecover(targetList[0], roleData.SkillDataBiSha[2]);

        var tempRole = roleData.Target.RoleData;
        if (tempRole == null)
        {
            return;
        }
        // No burn roll when the current target cannot burn or is already burning.
        if (!tempRole.CanFired || tempRole.HasDebuffFire)
        {
            return;
        }

        // A roll from 0 to 99 below SkillDataBiSha[1] gives exactly that percent. For example, 30
        // succeeds on 0 to 29.
        var ran = UnityEngine.Random.Range(0, 100);
        if (ran < roleData.SkillDataBiSha[1])
        {
            var buffHeroManager = owner.RoleData.Target;
            var buffTime = SkillTool.GetFireTime(owner);

            // The burn goes on owner.RoleData.Target, with a duration from the owner's fire time.
            BuffSystem.AddBuff_Fire(buffHeroManager, buffTime);
        }
    }

    /// <summary>
    /// 鲁肃 对敌方全体造成y%攻击值的法术伤害，并附加x%的燃烧效果（群体）
    /// </summary>
    private void LuSu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Fire(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 马忠 对敌方目标造成x倍伤害(单体），若判定有y%概率目标血量低于生命值的z%，使用真希腊命运的方式直接终结该目标
    /// </summary>
    private void MaZhong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Reads RoleData from targetList[0] through GetComponent, so the list must hold at least
        // one hero.
        var tempRole = targetList[0].GetComponent<RoleData>();
        // Execute threshold is SkillDataBiSha[1] percent of max HP. For example, HpMax 2000 at 20
        // gives 400, and Hp 400 or less dies through MakeDie.
        if (tempRole.Hp <= tempRole.HpMax * roleData.SkillDataBiSha[1] * 0.01f)
        {
            targetList[0].DataManager.MakeDie(owner);
        }
        else
        {
            // Above the threshold, DamagerHpSkillValue gets the fixed argument 1, not
            // SkillDataBiSha[2].
            SkillTool.DamagerHpSkillValue(targetList[0], 1, owner);
        }
    }

    /// <summary>
    /// 诸葛瑾 对敌方全体造成y攻击值的物理伤害，友方全体攻击力增加x%（群体
    /// </summary>
    private void ZhuGeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Applies the BuffAtkUp buff for the standard duration alongside the value change below.
        BuffAtkUp(targetList, owner);

        // Attack value rises by SkillDataBiSha[2] for 15 seconds on every target, with a label
        // only on apply.
        StartCoroutine(DurBuff(Atk_ChangeValue, owner, targetList, roleData.SkillDataBiSha[2], 15));
    }

    /// <summary>
    /// 丁奉 对X个敌方目标造成y%攻击值的伤害
    /// </summary>
    private void DingFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 程普 对敌方y个单位目标造成x%攻击值的物理伤害，此伤害忽略闪避
    /// </summary>
    private void ChengPu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 潘璋 反伤x%的物理伤害，持续y个回合（群体）
    /// </summary>
    private void PanZhang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The label shows at cast time. The reflection itself only happens inside SPanZhang.
        LabelManager.FanShang_up(owner);
        dataManager.CheckDF += SPanZhang;
    }

    private void SPanZhang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Unhooks through the DataManager argument of the event, not owner.DataManager.
        if (!owner.RoleData.HasJueXing)
        {
            dataManager.CheckDF -= SPanZhang;
            return;
        }

        // A roll from 0 to 99 against the owner's SkillDataBiSha[1] gives that percent chance to
        // reflect SkillDataBiSha[2] back to the damage source.
        var ran = UnityEngine.Random.Range(0, 100);
        if (ran < owner.RoleData.SkillDataBiSha[1])
        {
            SkillTool.ReflactionHp(owner.RoleData.DamageSource, roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 朱然 反伤x%的物理伤害和自身最大生命值的y%并恢复（群体）
    /// </summary>
    private void ZhuRan(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Hooks SZhuRan onto CheckDF, which reflects a fixed amount on every hit while JueXing
        // lasts.
        dataManager.CheckDF += SZhuRan;
        LabelManager.FanShang_up(owner);
    }

    private void SZhuRan(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            dataManager.CheckDF -= SZhuRan;
            return;
        }

        // The reflected amount is read from the event's RoleData, not the owner's.
        var myDamage = roleData.SkillDataBiSha[2];
        SkillTool.ReflactionHp(roleData.DamageSource, myDamage, owner);
    }

    /// <summary>
    /// 徐盛 对敌方全体造成y%攻击值的法术伤害
    /// </summary>
    private void XuSheng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    #endregion 计策

    #endregion 吴

    #region 魏

    /// <summary>
    /// 曹操 对敌人群体造成y%攻击值的法术伤害，有x%的概率令目标冰封（随机A个回合）。削减对方y%CD时间（群体）
    /// </summary>
    private void CaoCao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Freeze first, then damage, then a cooldown delay of SkillDataBiSha[1] plus an extra
        // CD-down label.
        BuffAdd_Ice(targetList, owner);

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        // DelayCd already shows SkillCd_down for a positive value, and DelayCd_Tip adds another.
        DelayCd(targetList, roleData.SkillDataBiSha[1]);
        DelayCd_Tip(targetList);
    }

    /// <summary>
    /// 曹丕 造成的每次必杀技伤害都恢复x%的CD时间
    /// </summary>
    private void CaoPi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // SkillDataBiSha[1] is the duration in seconds. For example, 10 makes Skill_ChangValue's
        // +[2] PassDamage lambda active for 10 seconds before the -[2] one is added.
        StartCoroutine(DurBuff(Skill_ChangValue, owner, targetList, roleData.SkillDataBiSha[2], roleData.SkillDataBiSha[1]));
    }

    /// <summary>
    /// 郭嘉 对敌人群体造成y%攻击值的法术伤害，有x%几率对单体目标造成眩晕状态和Z%的冷却时间
    /// </summary>
    private void GuoJia(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Ice(targetList, owner);

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        DelayCd(targetList, roleData.SkillDataBiSha[1]);
        DelayCd_Tip(targetList);
    }

    /// <summary>
    /// 司马懿 对敌人目标造成y%攻击力的法术伤害，并且附加x%几率令目标冰冻状态持续z个回合
    /// </summary>
    private void SiMaYi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Ice(targetList, owner);

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        // Unlike CaoCao and GuoJia, the delay uses SkillDataBiSha[0].
        DelayCd(targetList, roleData.SkillDataBiSha[0]);
        DelayCd_Tip(targetList);
    }

    /// <summary>
    /// 张辽 对敌方四个目标造成y%伤害（群体），若对方死亡，则提升自身攻击力x%(持续X回合，可重复叠加)
    /// </summary>
    private void ZhangLiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damages every target, then sets up a follow-up check for when the skill ends.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        // SZhangLiao is hooked only when SkillEndBuff is empty. Once hooked, it runs on every
        // later skill end unless removed elsewhere.
        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += SZhangLiao;
        }
    }

    private void SZhangLiao(HeroManager owner, SkillBiSha.ProType proType, int val)
    {
        // Only the first entry of owner.SkillTargets is checked. A dead first target grants
        // SkillDataBiSha[1] attack points with no revert.
        var target = owner.SkillTargets[0];
        var tempHero = target.GetComponent<HeroManager>();
        if (tempHero.State == HeroManager.MyState.Die)
        {
            AtkAdd(owner, owner.RoleData.SkillDataBiSha[1]);
        }
    }

    /// <summary>
    /// 典韦 反伤x%的伤害（群体），持续y个回合
    /// </summary>
    private void DianWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Reflects SkillDataBiSha[2] to the damage source on every hit while JueXing lasts.
        dataManager.CheckDF += SDianWei;

        LabelManager.FanShang_up(owner);
    }

    private void SDianWei(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            dataManager.CheckDF -= SDianWei;
            return;
        }

        // The same reflection as SZhuRan, read from the RoleData the event passes.
        var myDamage = roleData.SkillDataBiSha[2];
        SkillTool.ReflactionHp(roleData.DamageSource, myDamage, owner);
    }

    /// <summary>
    /// 许褚 对敌方目标造成X倍伤害(单体）若判定有Y%概率目标血量低于生命值的Z%，使用真希腊命运的方式直接终结该目标。（单体）
    /// </summary>
    private void XuChu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Applies SkillDataBiSha[2] directly as the damage amount to the first target, not through
        // DamagerHpSkillValue.
        SkillTool.DamageHpSkill(targetList[0], roleData.SkillDataBiSha[2], owner);

        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += SXuChu;
        }
    }

    /// <summary>
    /// When the first skill target is dead at skill end, the caster's cooldown moves by
    /// SkillDataBiSha[1] and shows CD-up.
    /// </summary>
    private void SXuChu(HeroManager owner, SkillBiSha.ProType proType, int val)
    {
        var target = owner.SkillTargets[0];
        var tempHero = target.GetComponent<HeroManager>();
        if (tempHero.State == HeroManager.MyState.Die)
        {
            SubCd(owner, owner.RoleData.SkillDataBiSha[1]);
            LabelManager.SkillCd_up(owner);
        }
    }

    /// <summary>
    /// 甄姬 对敌人群体造成y%攻击值的伤害，有x%净概率对目标造成眩晕状态
    /// </summary>
    private void ZhenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Freeze, then damage, then a cooldown delay, without the extra DelayCd_Tip label.
        BuffAdd_Ice(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        // Shake(25) follows the delay and fires on about 74% of calls.
        DelayCd(targetList, roleData.SkillDataBiSha[1]);
        Shake(25);
    }

    /// <summary>
    /// 荀彧 对己方生命值最少的三个单位恢复x生命值（群体）
    /// </summary>
    private void XunYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heals from the caster's whole team, ignoring targetList.
        var owerTeam = owner.RoleData.Team.MyHeros;
        // With three or fewer heroes everyone is healed. Otherwise only the three lowest Hp are
        // healed.
        if (owerTeam.Count <= 3)
        {
            for (var i = owerTeam.Count - 1; i >= 0; i--)
            {
                SkillTool.HpRecover(owerTeam[i], owner.RoleData.SkillDataBiSha[2], true);
                BuffSystem.AddBuff_EffectHp(owerTeam[i]);
            }
        }
        else
        {
            // Sorting a copy keeps the team's order untouched. For example, Hp 500, 120, 900, 300
            // sorts ascending, so 120, 300 and 500 get healed.
            var temp = new List<HeroManager>(owerTeam);
            temp.Sort((a, b) =>
            {
                return a.RoleData.Hp - b.RoleData.Hp;
            });
            for (var i = 0; i < 3; i++)
            {
                SkillTool.HpRecover(temp[i], owner.RoleData.SkillDataBiSha[2], true);
                BuffSystem.AddBuff_EffectHp(temp[i]);
            }
        }
    }

    /// <summary>
    /// 曹仁 对敌方单体造成y%攻击值的物理伤害，并随机获得8个回合反伤x%的物理伤害（单体
    /// </summary>
    private void CaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The one-argument call picks the coroutine overload. The four-argument SCaoRen below is a
        // separate method.
        StartCoroutine(SCaoRen(owner)); //调用协程类SCaorRen
    }

    //协程类SCaorRen
    private IEnumerator SCaoRen(HeroManager owner)
    {
        // SCaoRen2 stays hooked for 8 seconds of scaled time, reflecting on each CheckDF call,
        // then is removed.
        owner.DataManager.CheckDF += SCaoRen2;
        yield return new WaitForSeconds(8);
        owner.DataManager.CheckDF -= SCaoRen2;
    }

    private void SCaoRen2(HeroManager owner, DataManager data, RoleData roleData,
        List<HeroManager> targetList)
    {
        // Reflects the owner's SkillDataBiSha[2] to whoever caused the current hit.
        SkillTool.ReflactionHp(owner.RoleData.DamageSource, owner.RoleData.SkillDataBiSha[2], owner);
    }

    private void SCaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // A roll from 0 to 99 below SkillDataBiSha[1] freezes the damage source, with a duration
        // from the owner's ice time.
        var ran = UnityEngine.Random.Range(0, 100);
        if (ran < roleData.SkillDataBiSha[1])
        {
            var buffHeroManager = roleData.DamageSource;
            var buffTime = SkillTool.GetIceTime(owner);
            BuffSystem.AddBuff_Ice(buffHeroManager, buffTime);
        }
    }

    /// <summary>
    /// 贾诩 秒杀单体生命值最低的敌人，使对方全体目标损失x%的生命值
    /// </summary>
    private void JiaXu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Kills targetList[0] outright. A null list skips the kill but still runs the team damage.
        if (targetList != null)
        {
            targetList[0].DataManager.MakeDie(owner);
        }
        // The damage loop covers every hero in the current enemy team's MyHeros, not the passed
        // list.
        var team = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        for (var i = team.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(team[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 于禁 对敌方单体造成最大生命值x%的物理伤害，并十获得8个回合攻击力提升y%（单体）
    /// </summary>
    private void YuJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damages every listed target, then gives the caster a timed attack boost.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        // Atk_ChangePoint shows Atk_up only for a positive SkillDataBiSha[1].
        StartCoroutine(DurBuff(Atk_ChangePoint, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[1], DataSource.SkillBuffDuration));
        Shake(40);
    }

    /// <summary>
    /// 夏侯敦 对敌方全部单位进行API攻击量的伤害(群体 ）有x%的概率追加y%减速效果
    /// </summary>
    private void XiaHouDun(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Freeze then damage on every target, with no cooldown effect.
        BuffAdd_Ice(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    private void CaiWenJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Ice(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// Counts six ticks of normal animation time, as RestSkillEndBuff does, then removes val attack
    /// points.
    /// </summary>
    private IEnumerator SCaiWenJi(HeroManager target, int val)
    {
        int time = 0;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            time += 1;
            if (time >= 6)
            {
                break;
            }
        }
        SkillTool.ATK_ChangePoint(target, -val);
    }

    /// <summary>
    /// 夏侯渊 对小于M%HP生命值的敌方百分比杀人全体造成（机率触发）
    /// </summary>
    private void XiaHouYuan(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    ///徐晃 对敌方全体造成x%的物理攻击，物理暴击率增加y%，持续z个回合（群体）
    /// </summary>
    private void XuHuang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Only targetList[0] is damaged, while every target gets the timed critical boost.
        SkillTool.DamagerHpSkillValue(targetList[0], roleData.SkillDataBiSha[2], owner);
        StartCoroutine(DurBuff(Critical_Change, owner, targetList, roleData.SkillDataBiSha[1], 8));
    }

    /// <summary>
    /// 张合 对敌方全体造成y%攻击值的物理伤害,增加自身y%闪避概率
    /// </summary>
    private void ZhangHe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        // Dodge rises by SkillDataBiSha[1] on the caster alone, for DataSource.SkillBuffDuration
        // seconds.
        StartCoroutine(DurBuff(Dodge_Change, owner, new List<HeroManager> { owner }, roleData.SkillDataBiSha[1], DataSource.SkillBuffDuration));
    }

    /// <summary>
    /// 庞德 增加自身暴击率X，并在暴击时追加必杀值的Y%（整场有效，重传则刷新）
    /// </summary>
    private void PangDe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The single-hero CriticalAdd calls Critical_Change, but the label shown is
        // CriticalAdd_up.
        CriticalAdd(owner, roleData.SkillDataBiSha[1]);
        LabelManager.CriticalAdd_up(owner);

        // While JueXing lasts, each critical adds SkillDataBiSha[2] to PassDamage. The first
        // critical after it ends unhooks SPangDe.
        owner.DataManager.CheckCritical += SPangDe;
    }

    private void SPangDe(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            owner.DataManager.CheckCritical -= SPangDe;
            return;
        }

        // Reads the owner's own SkillDataBiSha, not the event's RoleData.
        owner.RoleData.PassDamage += owner.RoleData.SkillDataBiSha[2];
    }

    /// <summary>
    /// 李典 对敌方三个单位目标造成y%攻击值的物理伤害（群体）
    /// </summary>
    private void LiDian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 乐进 对敌方群体造成x% 生命值的物理伤害。自身攻击力降低y%（持续整场）
    /// </summary>
    private void LeJin(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The damage amount comes from SkillDataBiSha[0] through GetMySkillDamage, computed once
        // for all targets.
        Damage(targetList, owner);
        StartCoroutine(DurBuff(Atks_Change, owner, new List<HeroManager>() { owner }, roleData.SkillDataBiSha[1], DataSource.SkillBuffDuration));
    }

    /// <summary>
    /// 程昱 对敌方单体目标造成y%的必杀值伤害和理论伤害
    /// </summary>
    private void ChengYu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Unity's null test on the first entry. An empty list still throws at the indexer.
        var target = targetList[0];
        if (target != null)
        {
            SkillTool.DamagerHpSkillValue(target, roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 荀攸 对己方群体造成y生命值的医疗术，并消除目标x个回合的负面状态
    /// </summary>
    private void XunYou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heals and cleanses every listed hero, with no exclusion for the caster.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.HpRecover(targetList[i], roleData.SkillDataBiSha[2]);
            SkillTool.ClearBuff(targetList[i]);
        }
    }

    /// <summary>
    /// 杨修 对敌方群体造成y%攻击值的伤害并消除加身的所有正面状态
    /// </summary>
    private void YangXiu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 邓艾 第一次受到的伤害减少x% 并增加自身Y%的速度增加（通过改动武将自身的发技能时间间隔）
    /// </summary>
    private void DengAi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Attack value rises on every target, but only the caster gets the label and the
        // attack-speed gain.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.ATK_ChangValue(targetList[i], roleData.SkillDataBiSha[2]);
        }

        LabelManager.Atk_up(owner);
        AtksAdd(owner, roleData.SkillDataBiSha[1]);
    }

    /// <summary>
    /// Shows the attack-speed label after half a second, then removes [0] attack points and [1]
    /// attack speed after SkillDurationTime.
    /// </summary>
    private IEnumerator SDengAi(HeroManager owner)
    {
        yield return new WaitForSeconds(0.5f);
        LabelManager.Atks_up(owner);
        yield return new WaitForSeconds(DataSource.SkillDurationTime);
        AtkAdd(owner, -owner.RoleData.SkillDataBiSha[0]);
        AtksAdd(owner, -owner.RoleData.SkillDataBiSha[1]);
    }

    /// <summary>
    /// 吕布 攻击力增加x，必杀技开启必杀技（整场增加攻击力）
    /// </summary>
    private void LvBu(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds points [1] and value [2] to the caster's attack, with no revert here.
        SkillTool.ATK_ChangePoint(owner, roleData.SkillDataBiSha[1]);
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
    }

    /// <summary>
    ///  貂蝉 对敌方群体造成y%攻击值法术伤害，并随机令目标群的两个单位减少y减速效果，持续8个回合
    /// </summary>
    private void DiaoChan(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Thunder first, then damage, then a random pair of heroes for the attack-speed change.
        BuffAdd_Tunder(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        // A null result from RandomTwo ends the skill with no shake and no attack-speed change.
        var temp = owner.TargetSelect.RandomTwo(0);

        if (temp == null)
        {
            return;
        }

        Shake(25);

        StartCoroutine(DurBuff(Atks_Change, owner, temp, roleData.SkillDataBiSha[1], DataSource.SkillBuffDuration));
    }

    /// <summary>
    /// Waits six ticks of normal animation time, then lowers attack speed by val, or by double val
    /// when criticl is true.
    /// </summary>
    private IEnumerator SDiaoChan(List<HeroManager> targetlist, int val, bool criticl = false)
    {
        var time = 0f;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            time += 1;
            if (time >= 6)
            {
                break;
            }
        }

        // For example, val 10 with criticl true subtracts 20 from each hero.
        if (criticl)
        {
            val *= 2;
        }

        for (var i = targetlist.Count - 1; i >= 0; i--)
        {
            SkillTool.ATKS_Change(targetlist[i], -val);
        }
    }

    /// <summary>
    /// 董卓 对敌方全部单位造成y%攻击值的法术伤害（群体）杀死受击目标
    /// </summary>
    private void DongZhuo(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Kills targetList[0] through MakeDie, then applies damage to every listed target,
        // including that first one.
        targetList[0].DataManager.MakeDie(owner);
        var team = owner.RoleData.Team.CurentEnemyTeam.MyHeros;
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 项羽 对敌方全体造成y%攻击值的物理伤害，同时将己方全部的生命值削减至最大生命值的X%，并追加必杀伤害（群体）
    /// </summary>
    private void XiangYu(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Replaces the passed list with the current enemy heroes, so the caller's targets are
        // ignored.
        targetList = owner.RoleData.Team.CurentEnemyHeros;
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }

        var ownerTeam = owner.RoleData.Team.MyHeros;
        for (var i = ownerTeam.Count - 1; i >= 0; i--)
        {
            // Caps every ally, the caster included, at SkillDataBiSha[1] percent of max HP. For
            // example, HpMax 3000 at 30 caps at 900: Hp 1200 becomes 900, while Hp 500 is
            // unchanged.
            if (ownerTeam[i].RoleData.Hp > ownerTeam[i].RoleData.HpMax * roleData.SkillDataBiSha[1] * 0.01f)
            {
                ownerTeam[i].RoleData.Hp = (int)(ownerTeam[i].RoleData.HpMax * roleData.SkillDataBiSha[1] * 0.01f);
            }
        }
    }

    /// <summary>
    /// 韩信 持续y%的必杀伤害加成，并造成自身 爆击率-x 的敌方己方目标爆击率-x，持续y%
    /// </summary>
    private void HanXin(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Both buffs use the default 8-second DurBuff. Targets lose and allies gain
        // SkillDataBiSha[2] attack value.
        var teamList = roleData.Team.MyHeros;

        StartCoroutine(DurBuff(Atk_ChangeValue, owner, targetList, -roleData.SkillDataBiSha[2]));
        StartCoroutine(DurBuff(Atk_ChangeValue, owner, teamList, roleData.SkillDataBiSha[2]));
    }

    /// <summary>
    /// 张良 持续y的提高己方必杀伤害，并且必杀伤害扣减x值（群体），持续z个回合
    /// </summary>
    private void ZhangLiang(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Same mechanism as CaoPi: PassDamage lambdas on MySkillBiSha, active for
        // SkillDataBiSha[1] seconds.
        StartCoroutine(DurBuff(Skill_ChangValue, owner, targetList, roleData.SkillDataBiSha[2], roleData.SkillDataBiSha[1]));
    }

    /// <summary>
    /// 姜子牙 对敌方目标造成y倍伤害(单体）附带一定数值的实际伤害
    /// </summary>
    private void JiangZiYa(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Tunder(targetList, owner);
        // Damage from SkillDataBiSha[0] is computed once, and the flat SkillDataBiSha[2] is added
        // for every target.
        var damge1 = SkillTool.GetMySkillDamage(owner, roleData.SkillDataBiSha[0]);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamageHpSkill(targetList[i], damge1 + roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 刘邦 对敌方目标造成y倍伤害(单体)。若X目标在自己的必杀技造成下死亡，额外获得一次必杀机会
    /// </summary>
    private void LiuBang(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Damages the first target, then hooks SLiuBang for the end of the skill.
        SkillTool.DamagerHpSkillValue(targetList[0], roleData.SkillDataBiSha[2], owner);
        if (dataManager.SkillEndBuff == null)
        {
            dataManager.SkillEndBuff += SLiuBang;
        }
    }

    /// <summary>
    /// When the first skill target is dead at skill end, SubCd moves the caster's cooldown by 100.
    /// </summary>
    private void SLiuBang(HeroManager owner, SkillBiSha.ProType proType, int val)
    {
        var target = owner.SkillTargets[0];
        var tempHero = target.GetComponent<HeroManager>();
        if (tempHero.State == HeroManager.MyState.Die)
        {
            SubCd(owner, 100);
        }
    }

    /// <summary>
    /// 袁绍 对敌方全体造成y%攻击值的法术伤害（群体），同时 有x%几率随机触发 导致全体敌人减速效果,持续3个回合
    /// </summary>
    private void YuanShao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Thunder, damage, then the white flash, as YanLiang and WenChou do.
        BuffAdd_Tunder(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        // Requires WhiteFade to be assigned.
        WhiteEf();
    }

    /// <summary>
    /// 张角 敌方目标攻击力降低y%,队伍目标攻击力增加X单位，两者持续8个回合（群体）
    /// </summary>
    private void ZhangJiao(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Uses the team's enemy list in place of the passed targets. Enemies lose
        // SkillDataBiSha[1] attack speed and allies gain SkillDataBiSha[2] attack value, each for
        // 8 seconds.
        var teamList = roleData.Team.MyHeros;
        targetList = roleData.Team.CurentEnemyHeros;

        StartCoroutine(DurBuff(Atks_Change, owner, targetList, -roleData.SkillDataBiSha[1]));
        StartCoroutine(DurBuff(Atk_ChangeValue, owner, teamList, roleData.SkillDataBiSha[2]));
    }

    /// <summary>
    /// 祝融夫人 反伤x%的必杀伤害。5个回合后发动条件为己方队伍持续y%的机率，回复z生命值
    /// </summary>
    private void MengHuo(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Each CheckDF call runs ZhuRongFuRen, which adds another SZhuRongFuRen subscription.
        // After three hits taken, one after-hit event runs SZhuRongFuRen three times.
        dataManager.CheckDF += SZhuRongFuRen;
    }

    private void ZhuRongFuRen(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Adds one subscription per call, with no check for an existing one.
        owner.DataManager.CheckAfterHitEnemy += SZhuRongFuRen;
    }

    private void SZhuRongFuRen(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            owner.DataManager.CheckAfterHitEnemy -= SZhuRongFuRen;
            return;
        }

        // The heal target is whichever hero TargetSelect.HpMaxHightOne returns for the owner's
        // side.
        var heroManager = owner.TargetSelect.HpMaxHightOne(TargetSelect.Type.owner);
        // Random.Range(0, 101) gives 0 to 100, so the chance is SkillDataBiSha[1] out of 101. For
        // example, 50 succeeds on 50 of 101 rolls.
        var random = UnityEngine.Random.Range(0, 101);
        if (random < roleData.SkillDataBiSha[1])
        {
            SkillTool.HpRecover(heroManager, roleData.SkillDataBiSha[2]);
        }
    }

    /// <summary>
    /// 左慈 与目标互换生命值对目标孙伤害
    /// </summary>
    private void ZuoCi(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Swaps current Hp with targetList[0]. For example, target 800 and caster 300 become 300
        // and 800, and then the target is damaged.
        var target = targetList[0].RoleData;
        var temp = target.Hp;
        target.Hp = roleData.Hp;
        roleData.Hp = temp;
        SkillTool.DamagerHpSkillValue(targetList[0], roleData.SkillDataBiSha[2], owner);
    }

    /// <summary>
    /// 华陀 对敌方单体目标造成y%攻击值的法术伤害，此伤害无视目标的魔法防御
    /// </summary>
    private void HuaTuo(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Hooks SHuaTuo onto after-hit events for the owner.
        owner.DataManager.CheckAfterHitEnemy += SHuaTuo;
    }

    private void SHuaTuo(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        if (!owner.RoleData.HasJueXing)
        {
            owner.DataManager.CheckAfterHitEnemy -= SHuaTuo;
            return;
        }

        // Heals and cleanses targetList[0] of the after-hit event, not the caster.
        SkillTool.HpRecover(targetList[0], roleData.SkillDataBiSha[2]);
        SkillTool.ClearBuff(targetList[0]);
    }

    /// <summary>
    /// 严亮 随机对敌方群体施加眩晕状态和X%减速效果
    /// </summary>
    private void YanLiang(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Tunder(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        WhiteEf();
    }

    /// <summary>
    /// 文丑 对敌人群体造成y%攻击值的法术伤害，追加x%的减速效果
    /// </summary>
    private void WenChou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Tunder(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
        WhiteEf();
    }

    /// <summary>
    /// 于吉 回复y%生命值（群体），清除其余全部的负面状态
    /// </summary>
    private void YuJi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The caster gets HpRecoverHpMAXPoint with [1]. Everyone else gets a flat [2] heal plus a
        // cleanse.
        HpRecover(owner, roleData.SkillDataBiSha[1]);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            if (targetList[i] == owner)
            {
                continue;
            }
            // The third argument is the result of owner != null.
            SkillTool.HpRecover(targetList[i], roleData.SkillDataBiSha[2], owner != null);
            SkillTool.ClearBuff(targetList[i]);
        }
    }

    /// <summary>
    /// 陈宫 使用x%的时间回复自身共计y%的生命值（单体，至多y），转化为后续伤害的减免值（单体）
    /// </summary>
    private void ChenGong(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Only targetList[0] receives the lifesteal and capped heal.
        StartCoroutine(SChenGong(targetList[0], roleData.SkillDataBiSha[1], roleData.SkillDataBiSha[2]));
    }

    private IEnumerator SChenGong(HeroManager hero, int val, int max)
    {
        // Sets the shared cap used by SChenGong2, which a later ChenGong replaces.
        _maxChengong = max;
        SkillTool.XiXue(hero, val);
        hero.DataManager.CheckAfterHitEnemy += SChenGong2;
        yield return new WaitForSeconds(5);
        hero.DataManager.CheckAfterHitEnemy -= SChenGong2;
    }

    private void SChenGong2(HeroManager owner, DataManager data, RoleData roledata,
        List<HeroManager> targetList)
    {
        // The heal is limited to the cap. For example, MakeDamage 400 at _aXiXue 0.2 gives 80, and
        // a cap of 50 heals 50.
        var getBlood = (int)(roledata.MakeDamage * roledata._aXiXue);
        SkillTool.HpRecover(owner, getBlood >= _maxChengong ? _maxChengong : getBlood);
    }

    /// <summary>
    /// 田丰 对敌方目标造成x%自身攻击值的伤害。回复y自己生命值
    /// </summary>
    private void TianFeng(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // The heal uses the caster's ATK. For example, ATK 500 with SkillDataBiSha[1] 40 gives
        // 200, plus SkillDataBiSha[2] for each target.
        var damage = owner.RoleData.ATK * roleData.SkillDataBiSha[1] * 0.01f;

        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.HpRecover(targetList[i], (int)damage + roleData.SkillDataBiSha[2]);
            SkillTool.ClearBuff(targetList[i]);
        }
    }

    /// <summary>
    /// 张宝 对敌方全体造成y的伤害并施加x个回合眩晕状态(群体）
    /// </summary>
    private void ZhangBao1(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        BuffAdd_Tunder(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 张良 对敌方全部单位造成y%攻击值的法术伤害并封看施法时间x%,单体7s完全眩晕，群体8s
    /// </summary>
    private void ZhangLiang1(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        BuffAdd_Tunder(targetList, owner);
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 刘表 全体眩晕7s，并且降低群体x的攻击力
    /// </summary>
    private void LiuBiao(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // The reduction is applied at once inside the coroutine, using SkillDataBiSha[2].
        StartCoroutine(SLiuBiao(targetList, roleData.SkillDataBiSha[2]));
    }

    private IEnumerator SLiuBiao(List<HeroManager> targetList, int value1)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            // Lowers each target's pending HurtDamage by a flat value1.
            targetList[i].RoleData.HurtDamage -= value1;
        }
        yield return new WaitForSeconds(6);
    }

    /// <summary>
    /// 华雄 增加自己的物理攻击力x和物理暴击率y,持续z个回合
    /// </summary>
    private void HuaXiong(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Adds attack value [2] and critical rate [1]. SHuaXiong removes both after 8 seconds,
        // reading the owner's data again.
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
        SkillTool.Critical_Change(owner, roleData.SkillDataBiSha[1]);
        LabelManager.Atk_up(owner);
        StartCoroutine(SHuaXiong(owner));
    }

    private IEnumerator SHuaXiong(HeroManager owner)
    {
        // Waits in scaled time, with no check of DataSource.AnimationTimeNor.
        yield return new WaitForSeconds(8);
        SkillTool.ATK_ChangValue(owner, -owner.RoleData.SkillDataBiSha[2]);
        SkillTool.Critical_Change(owner, -owner.RoleData.SkillDataBiSha[1]);
    }

    /// <summary>
    /// 潘凤 嗜血-增加随机一个队友y%的法术攻击力x,持续z个回合
    /// </summary>
    private void PanFeng(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heals the caster through HpRecoverHpMAXPoint with [1], then gives a timed attack-value
        // boost of [2].
        SkillTool.HpRecoverHpMAXPoint(owner, roleData.SkillDataBiSha[1]);
        var t = new List<HeroManager> { owner };
        StartCoroutine(DurBuff(Atk_ChangeValue, owner, t, roleData.SkillDataBiSha[2], DataSource.SkillBuffDuration));
    }

    /// <summary>
    /// 五斗卫士 物理减伤（X）
    /// </summary>
    private void WuDunWeiShi(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        // Adds SkillDataBiSha[2] to both damage-reduction value fields, with the SubDamage label.
        SubDamage_Value(owner, roleData.SkillDataBiSha[2], true);
    }

    /// <summary>
    /// 陷阵死士 物伤增加
    /// </summary>
    private void XianZhenSiShi(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
    }

    /// <summary>
    /// 大戟士 给敌军目标单位施加x的伤害
    /// </summary>
    private void DaJiShi(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        // Hooks SMingDiShou, the same after-hit handler MingDiShou uses.
        Debug.Log("DaJiShiDaJiShi");
        owner.DataManager.CheckAfterHitEnemy += SMingDiShou;
    }

    /// <summary>
    /// 铁壁空弦 物理伤害增加（X）
    /// </summary>
    private void TieBiKongXian(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
    }

    /// <summary>
    /// 炼怒击兵
    /// </summary>
    private void LianNuJiBing(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Raises critical rate by SkillDataBiSha[0] with no label and no revert here.
        SkillTool.Critical_Change(owner, roleData.SkillDataBiSha[0]);
        // The lambda captures roleData and has no HasJueXing check. It adds SkillDataBiSha[2] to
        // PassDamage on every critical while it stays subscribed.
        owner.DataManager.CheckCritical += (myowner, y, z, u) => 
        {
            myowner.RoleData.PassDamage += roleData.SkillDataBiSha[2];
        };
    }

    /// <summary>
    /// 冥弹手
    /// </summary>
    private void MingDiShou(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        owner.DataManager.CheckAfterHitEnemy += SMingDiShou;
    }

    private void SMingDiShou(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        // A roll from 0 to 100 against SkillDataBiSha[0] gives a chance of [0] out of 101 to
        // damage and poison roleData.Target.
        var ran = UnityEngine.Random.Range(0, 101);
        if (ran < roleData.SkillDataBiSha[0])
        {
            SkillTool.DamagerHpSkillValue(roleData.Target, roleData.SkillDataBiSha[2], owner);
            BuffSystem.AddBuff_Poinson(roleData.Target, SkillTool.GetPoisonTime(owner));
        }
    }

    /// <summary>
    /// 虎豹刀刃
    /// </summary>
    private void HuFengDaoRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        SkillTool.ATK_ChangValue(owner, roleData.SkillDataBiSha[2]);
    }

    /// <summary>
    /// 纹权杀弭
    /// </summary>
    private void WenQuanShaMi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Heals whichever hero TargetSelect.HpLowOne picks on the owner's side by
        // SkillDataBiSha[2].
        var target = owner.TargetSelect.HpLowOne(TargetSelect.Type.owner);
        SkillTool.HpRecover(target, roleData.SkillDataBiSha[2]);
    }

    /// <summary>
    /// 符发士
    /// </summary>
    private void FuFaShi(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SFuFaShi;
    }

    private void SFuFaShi(HeroManager owner, DataManager dataManager, RoleData roleData,
        List<HeroManager> targetList)
    {
        // The same 0-to-100 roll against SkillDataBiSha[0], this time applying thunder to
        // roleData.Target.
        var ran = UnityEngine.Random.Range(0, 101);
        if (ran < roleData.SkillDataBiSha[0])
        {
            BuffAdd_Tunder(roleData.Target, owner);
        }
    }

    /// <summary>
    ///  采依兰驯鹿勇士 对群体敌人施加战士Xd的伤害
    /// </summary>
    private void LeiShen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        // Damages every listed target by SkillDataBiSha[2], as LvJuRen and GangTieXia do.
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 吕剧人 对群体敌人施加x的伤害
    /// </summary>
    private void LvJuRen(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    /// <summary>
    /// 罡铁侠 对群体敌人施加z的伤害
    /// </summary>
    private void GangTieXia(HeroManager owner, DataManager dataManager,
        RoleData roleData, List<HeroManager> targetList)
    {
        for (var i = targetList.Count - 1; i >= 0; i--)
        {
            SkillTool.DamagerHpSkillValue(targetList[i], roleData.SkillDataBiSha[2], owner);
        }
    }

    #endregion 魏
}
