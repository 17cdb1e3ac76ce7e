/*
 * Shows floating labels over a hero in battle. Each public method picks a text and an animation:
 * damage as "-" plus the number, healing as "+", a miss or a buff as a fixed text. Flash takes a
 * label from the "FlashLabel" pool, sets its text and returns it, so the caller can start the
 * matching animation. Critical hits also take a mark from the "CriLabel" pool before the number
 * appears. The class keeps no state apart from the offset.
 */
using UnityEngine;

/// <summary>
/// Floating battle labels above a hero: numbers and buff texts from the "FlashLabel" pool, the
/// critical mark from the "CriLabel" pool (the battle's pool setup creates both).
/// </summary>
public static class LabelManager
{
    /// <summary>
    /// Numbers start 6 units above the hero and 1 unit back on z, so a hero at (2, 0, 0) gets its
    /// label at (2, 6, -1). The critical mark does not use this offset.
    /// </summary>
    private static readonly Vector3 offset = new Vector3(0, 6f, -1f);

    public static void Hurt_Normal(HeroManager target, int damage)
    {
        Flash(target, "-" + damage).StarAni_Nor();
    }

    public static void Hurt_Critical(HeroManager target, int damage)
    {
        // The mark is spawned before the number and handed the target so it can place itself.
        Critical(target).GoCritical(target);
        Flash(target, "-" + damage).StarAni_Cri();
    }

    public static void Hurt_Skill(HeroManager target, int damage)
    {
        Flash(target, "-" + damage).StarAni_Skill();
    }

    public static void Hurt_CriticalSkill(HeroManager target, int damage)
    {
        Critical(target).GoCriticalSkill(target);
        Flash(target, "-" + damage).StarAni_SkillCri();
    }

    public static void RecoverHp(HeroManager target, double value)
    {
        // The cast to int drops the fraction, so a heal of 12.9 shows as "+12".
        Flash(target, "+" + (int)value).StarAni_RecoverHp();
    }

    public static void Hurt_Miss(HeroManager target)
    {
        // A miss shows a word instead of a number but uses the normal-hit animation.
        Flash(target, "闪避").StarAni_Nor();
    }

    public static void Hurt_Shield(HeroManager target)
    {
        Buff(target, "护盾抵挡");
    }

    public static void Atk_up(HeroManager target)
    {
        Buff(target, "攻击提升");
    }

    public static void Atk_down(HeroManager target)
    {
        Buff(target, "攻击降低");
    }

    public static void Atks_up(HeroManager target)
    {
        Buff(target, "攻速提升");
    }

    public static void Atks_down(HeroManager target)
    {
        Buff(target, "攻速降低");
    }

    public static void Critical_up(HeroManager target)
    {
        Buff(target, "暴击提升");
    }

    public static void Critical_down(HeroManager target)
    {
        Buff(target, "暴击降低");
    }

    public static void CriticalAdd_up(HeroManager target)
    {
        Buff(target, "暴伤提升");
    }

    public static void CriticalAdd_down(HeroManager target)
    {
        Buff(target, "暴伤降低");
    }

    public static void Dodge_up(HeroManager target)
    {
        Buff(target, "闪避提升");
    }

    public static void Dodge_down(HeroManager target)
    {
        Buff(target, "闪避降低");
    }

    public static void SkillCd_up(HeroManager target)
    {
        Buff(target, "冷却加快");
    }

    public static void SkillCd_down(HeroManager target)
    {
        Buff(target, "冷却减慢");
    }

    public static void Hp_up(HeroManager target)
    {
        Buff(target, "生命提升");
    }

    public static void Hp_down(HeroManager target)
    {
        Buff(target, "生命降低");
    }

    public static void FanShang_up(HeroManager target)
    {
        Buff(target, "反伤");
    }

    public static void AddDamage(HeroManager target)
    {
        Buff(target, "伤害提升");
    }

    public static void SubDamage(HeroManager target)
    {
        Buff(target, "伤害减免");
    }

    private static void Buff(HeroManager target, string text)
    {
        // Every buff and debuff text uses the skill-buff animation, so only the words tell an
        // increase from a decrease.
        Flash(target, text).StarAni_SkillBuff();
    }

    private static FlashLabel Flash(HeroManager target, string text)
    {
        // Labels are parented under DataSource.PoolTransform, which MyPoolManager.Setup assigns.
        GameObject go = Breed.Instance().Get("FlashLabel").Spawn(target.Transform.position + offset, Quaternion.identity, DataSource.PoolTransform);
        FlashLabel label = go.GetComponent<FlashLabel>();
        label.SetValue(text);
        return label;
    }

    /// <summary>
    /// CriticalLabelManager places itself.
    /// </summary>
    private static CriticalLabelManager Critical(HeroManager target)
    {
        // The mark spawns at the hero's own position, without the label offset.
        return Breed.Instance().Get("CriLabel").Spawn(target.Transform.position, Quaternion.identity, DataSource.PoolTransform).GetComponent<CriticalLabelManager>();
    }
}
