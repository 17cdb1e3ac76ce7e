using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

/// <summary>
/// Builds a hero's combo ("LianXie") skill. Configs are looked up by the owner's name, and for each
/// config whose partner hero is on the owner's team, a buff coroutine chosen by the config's effect
/// type is started on this component.
/// </summary>
public class SkillLianXie : MonoBehaviour
{
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> Skill;
    /// <summary>
    /// Filled in Awake from the same GameObject. Xixue and the AtkAdd* coroutines subscribe this
    /// item's methods to CheckAfterHitEnemy, so the component must be present before those buffs
    /// run.
    /// </summary>
    public SkillItem SkillItem;
    private String _myheroid;
    private List<String> _lianxieList;
    private Dictionary<String, List<String>> _lianXieTargetList;
    private BuffDelegate _allbuffin;
    /// <summary>
    /// Shared signature of every buff coroutine below: value is the amount, show asks for a
    /// floating label after a delay, and value2 is an extra float that SHealHp uses as its tick
    /// interval in seconds.
    /// </summary>
    private delegate IEnumerator BuffDelegate(HeroManager owner, int value, bool show = false, float value2 = 0);

    void Awake()
    {
        SkillItem = gameObject.GetComponent<SkillItem>();
    }

    /// <summary>
    /// The argument is not read. The returned action wraps LianxieAllInOne, and the hero is
    /// supplied only when the action is invoked.
    /// </summary>
    public Action<HeroManager, DataManager, RoleData, List<HeroManager>> GetLianXieJiNeng(HeroManager o)
    {
        var skill = new Action<HeroManager, DataManager, RoleData, List<HeroManager>>(LianxieAllInOne);
        return skill;
    }

    public void Setup()
    {

    }



    /// <summary>
    /// Cross-joins team heroes with the id list and counts matching pairs, so a hero whose HeroId
    /// appears twice in the list counts twice. The result is clamped to max. Example: team ids
    /// A,B,C, list [A,A,C], max 2 gives three matches and returns 2.
    /// </summary>
    private int GetHeroNum(HeroManager owner, List<string> lianxieList, int max)
    {
        if (lianxieList == null) throw new ArgumentNullException("lianxieList");

        // 我队伍中英雄
        var teamHero = owner.RoleData.Team.MyHeros;
        // Matches on HeroId, unlike the other helpers, which compare RoleData.Name.
        var count = teamHero.SelectMany(allhero => lianxieList, (allhero, lianxiehero) => new { allhero, lianxiehero }).Where(a => a.allhero.RoleData.HeroId == a.lianxiehero).Select(a => a.allhero).Count();
        return count > max ? max : count;
    }


    /// <summary>
    /// Starts the buff on the owner, not on the partner, and only when some team hero's Name equals
    /// hero1. The int value2 is widened into the delegate's float parameter, which SHealHp reads as
    /// seconds between heals.
    /// </summary>
    private void SetLianXieHero(HeroManager owner, String hero1, BuffDelegate buff, int value, int value2)
    {
        var teamHero = owner.RoleData.Team.MyHeros;
        if (teamHero.Any(h => h.RoleData.Name == hero1))
        {
            StartCoroutine(buff(owner, value, true, value2));
        }
    }
    /// <summary>
    /// Waits 0.3 s, then stops if hero is null or empty or the owner's Quality is below qulity. For
    /// every team member with that name, buff is called once for the partner and once for the
    /// owner.
    /// </summary>
    static IEnumerator SetLianXieSkill1(HeroManager owner, String hero, BuffDelegate buff, int value, int qulity)
    {
        yield return new WaitForSeconds(0.3f);
        if (String.IsNullOrEmpty(hero))
        {
            yield break;
        }
        if (owner.RoleData.Quality < qulity)
        {
            yield break;
        }
        var teamHero = owner.RoleData.Team.MyHeros;
        foreach (var h in teamHero.Where(h => h.RoleData.Name == hero))
        {
            buff(h, value, true);
            buff(owner, value, true);
        }
    }
    /// <summary>
    /// Same steps as SetLianXieSkill1 with a 0.6 s delay.
    /// </summary>
    static IEnumerator SetLianXieSkill2(HeroManager owner, String hero, BuffDelegate buff, int value, int qulity)
    {
        yield return new WaitForSeconds(0.6f);
        if (String.IsNullOrEmpty(hero))
        {
            yield break;
        }
        if (owner.RoleData.Quality < qulity)
        {
            yield break;
        }
        var teamHero = owner.RoleData.Team.MyHeros;
        foreach (var h in teamHero.Where(h => h.RoleData.Name == hero))
        {
            buff(h, value, true);
            buff(owner, value, true);
        }
    }


    /// <summary>
    /// Only owner is read here. A null config result means the hero has no combo skills and nothing
    /// is applied or recorded.
    /// </summary>
    private void LianxieAllInOne(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        var xx = UIDataManager.Instance.GetLianXieSkillConfig(owner.RoleData.Name);
        if (xx == null)
        {
            return;
        }

        LianxieAllInOneSetSkill(owner, xx);
    }




    /// <summary>
    /// Each config must carry at least two Values, read as value and value2. Configs naming the
    /// owner itself are dropped before counting, so LianXieCount reflects partners only.
    /// </summary>
    private void LianxieAllInOneSetSkill(HeroManager owner, IEnumerable<LianXieSkillConfig> target)
    {
        if (target == null)
        {
            return;
        }

        var list = target.Where(x => x.TargetHeroNameSt != owner.RoleData.Name).ToList();
        owner.RoleData.LianXieCount = list.Count;

        // Walks the filtered list from last to first. Buffs are therefore started, and the three
        // RoleData lists appended, in reverse config order, while i still labels each entry with
        // its position in the filtered list.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            //连携技能设置
            SetLianXieHero(owner, list[i].TargetHeroNameSt, GetDelegate(list[i].EffectType), list[i].Values[0], list[i].Values[1]);



            // These three lists grow in step, one entry per config, and are not cleared here, so
            // applying the skill again appends further entries.
            owner.RoleData.LianXieTarget.Add("第" + i + "个连携目标： " + list[i].TargetHeroNameSt);
            owner.RoleData.LianXieBuff.Add("效果为：" + list[i].EffectType);
            owner.RoleData.LianXieBuffValue.Add("效果值1：" + list[i].Values[0] + "效果值2：" + list[i].Values[1]);




        }


    }



    /// <summary>
    /// Applies buff to the owner only if every listed name is non-empty, the owner's Quality
    /// reaches qulity, and at least one (not all) of the listed heroes is on the team.
    /// </summary>
    private void SetLianXie(HeroManager owner, List<String> heros, BuffDelegate buff, int value, int qulity,
        bool bShow = false, int value2 = 0)
    {
        if (heros.Any(String.IsNullOrEmpty))
        {
            return;
        }
        if (owner.RoleData.Quality < qulity)
        {
            return;
        }
        if (BLianXieHero(owner, heros))
        {
            buff(owner, value, bShow, value2);
        }
    }
    /// <summary>
    /// True when any team hero's Name equals any entry in heros. An empty list gives false.
    /// </summary>
    private bool BLianXieHero(HeroManager owner, List<String> heros)
    {
        var teamHero = owner.RoleData.Team.MyHeros;
        var list = teamHero.SelectMany(hero => heros, (hero, heroname) => new { hero, heroname }).Where(a => a.hero.RoleData.Name == a.heroname).Select(a => a.hero);

        return list.Any();
    }

    /// <summary>
    /// The stat change happens on the first step of the coroutine. The label follows 1.5 s later,
    /// and only when show is set. Zero counts as an increase.
    /// </summary>
    IEnumerator Dodge_Change(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        SkillTool.Dodge_Change(target, value);
        if (!show)
        {
            yield break;
        }
        yield return new WaitForSeconds(1.5f);
        if (value >= 0)
        {
            LabelManager.Dodge_up(target);
        }
        else
        {
            LabelManager.Dodge_down(target);
        }
    }


    /// <summary>
    /// Reduces both physical and skill damage taken by the same value. A label is shown only for
    /// non-negative values.
    /// </summary>
    IEnumerator SubDamage(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        SkillTool.SubPhyDamagePoint(target, value);
        SkillTool.SubSkillDamagePoint(target, value);

        if (!show)
        {
            yield break;
        }
        yield return new WaitForSeconds(1.5f);
        if (value >= 0)
        {
            LabelManager.SubDamage(target);
        }

    }

    IEnumerator Atks_Change(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        SkillTool.ATKS_Change(target, value);
        if (!show)
        {
            yield break;
        }
        yield return new WaitForSeconds(1.5f);
        if (value >= 0)
        {
            LabelManager.Atks_up(target);
        }
        else
        {
            LabelManager.Atks_down(target);
        }
    }

    /// <summary>
    /// Unlike Dodge_Change, a value of zero shows the "down" label here because the test is
    /// strictly greater than zero.
    /// </summary>
    IEnumerator Atk_ChangePoint(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        SkillTool.ATK_ChangePoint(target, value);
        if (!show)
        {
            yield break;
        }
        yield return new WaitForSeconds(1.5f);
        if (value > 0)
        {
            LabelManager.Atk_up(target);
        }
        else
        {
            LabelManager.Atk_down(target);
        }
    }

    IEnumerator CriticalAdd_Change(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        SkillTool.CriticalAdd_Change(target, value);
        if (!show)
        {
            yield break;
        }
        yield return new WaitForSeconds(1.5f);

        if (value > 0)
        {
            LabelManager.CriticalAdd_down(target);
        }
        else
        {
            LabelManager.CriticalAdd_up(target);
        }
    }

    IEnumerator Critical_Change(HeroManager target, int value, bool show = false, float value2 = 0)
    {
        SkillTool.Critical_Change(target, value);
        if (!show)
        {
            yield break;
        }
        yield return new WaitForSeconds(1.5f);
        if (value > 0)
        {
            LabelManager.Critical_up(target);
        }
        else
        {
            LabelManager.Critical_down(target);
        }
    }
    IEnumerator HpMax_Change(HeroManager owner, int value, bool show = false, float value2 = 0)
    {
        SkillTool.HpMax_Change(owner, value);
        if (!show)
        {
            yield break;
        }
        yield return new WaitForSeconds(1.5f);
        if (value >= 0)
        {
            LabelManager.Hp_up(owner);
        }
        else
        {
            LabelManager.Hp_down(owner);
        }
    }
    void HealHp(HeroManager owner, int value, bool show = false, float time = 0)
    {
    }
    /// <summary>
    /// Loops every durtime seconds until the owner's state is Die. A tick is skipped, without
    /// ending the loop, while the game is won or over, while DataSource.AnimationTimeNor is false,
    /// or while Hp is zero or less.
    /// </summary>
    IEnumerator SHealHp(HeroManager owner, int value1, bool show = false, float durtime = 0)
    {
        while (true)
        {
            yield return new WaitForSeconds(durtime);
            if (owner.State == HeroManager.MyState.Die)
            {
                yield break;
            }
            if (owner.GameManager.GameWin || owner.GameManager.GameOver || !DataSource.AnimationTimeNor)
            {
                continue;
            }
            if (owner.RoleData.Hp <= 0)
            {
                continue;
            }
            // Heals only when Hp is more than 10 below HpMax.
            if (owner.RoleData.Hp < owner.RoleData.HpMax - 10)
            {
                // value1 is a percentage of HpMax. Example: HpMax 1000 and value1 5 give
                // (int)(1000*5*0.01) = 50 per tick.
                int value = (int)(owner.RoleData.HpMax * value1 * 0.01f);
                SkillTool.HpRecover(owner, value, false);
                BuffSystem.AddBuff_EffectHp(owner, 0);
            }
        }
    }

    /// <summary>
    /// Adds to the lifesteal amount and hooks AtkXiXue after each hit. show is ignored, and every
    /// run adds one more subscription to the event.
    /// </summary>
    IEnumerator Xixue(HeroManager owner, int value, bool show = false, float time = 0)
    {
        owner.RoleData._aXiXue += value;
        owner.DataManager.CheckAfterHitEnemy += SkillItem.AtkXiXue;

        yield break;
    }

    /// <summary>
    /// Raises poison odds on the RoleData component and hooks the matching on-hit handler. The
    /// coroutine ends at once, and show is ignored. The Ice, Fire and Thunder variants below follow
    /// the same pattern.
    /// </summary>
    IEnumerator AtkAddPoinson(HeroManager owner, int value, bool show = false, float time = 0)
    {
        owner.GetComponent<RoleData>().OddsPoison += value;
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffPoison;

        yield break;
    }
    IEnumerator AtkAddIce(HeroManager owner, int value, bool show = false, float time = 0)
    {
        owner.GetComponent<RoleData>().OddsIce += value;
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffIce;
        yield break;
    }
    IEnumerator AtkAddFire(HeroManager owner, int value, bool show = false, float time = 0)
    {
        owner.GetComponent<RoleData>().OddsFire += value;
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffFire;

        yield break;
    }
    IEnumerator AtkAddThunder(HeroManager owner, int value, bool show = false, float time = 0)
    {

        owner.GetComponent<RoleData>().OddsThunder += value;
        owner.GetComponent<DataManager>().CheckAfterHitEnemy += SkillItem.AddAttackBuffThunder;
        yield break;
    }

    /// <summary>
    /// Maps each config effect type to its buff coroutine. Any other type returns null, and
    /// SetLianXieHero invoking that null delegate would throw a NullReferenceException once the
    /// partner is found on the team.
    /// </summary>
    private BuffDelegate GetDelegate(LianXieEffectType type)
    {
        switch (type)
        {
            case LianXieEffectType.Atk:
                return Atk_ChangePoint;
            case LianXieEffectType.Critical:
                return Critical_Change;
            case LianXieEffectType.CriticalAdd:
                return CriticalAdd_Change;
            case LianXieEffectType.Dodge:
                return Dodge_Change;
            case LianXieEffectType.Hp:
                return HpMax_Change;
            case LianXieEffectType.ArkSpeed:
                return Atks_Change;
            case LianXieEffectType.Burn:
                return AtkAddFire;
            case LianXieEffectType.Frozen:
                return AtkAddIce;
            case LianXieEffectType.Paralysis:
                return AtkAddThunder;
            case LianXieEffectType.Poison:
                return AtkAddPoinson;
            case LianXieEffectType.SubDamageUp:
                return SubDamage;
            case LianXieEffectType.SuckHp:
                return Xixue;
            case LianXieEffectType.HpReturn:
                return SHealHp;
            default:
                return null;
        }
    }
}
