/// <summary>
/// What a combo (LianXie) partner bonus changes; SkillLianXie.GetDelegate maps each one to its
/// effect.
/// </summary>
public enum LianXieEffectType
{
    Atk,
    Critical,
    CriticalAdd,
    Dodge,
    Hp,
    ArkSpeed,
    Burn,
    Frozen,
    Paralysis,
    Poison,
    SubDamageUp,
    SuckHp,
    HpReturn
}
