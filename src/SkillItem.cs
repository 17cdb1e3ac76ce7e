using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On-hit routines that skills subscribe to DataManager.CheckAfterHitEnemy, which runs on the
/// attacker after a normal hit has dealt damage. The one hit is roleData.Target.
/// </summary>
public class SkillItem : MonoBehaviour
{
    /// <summary>
    /// Lifesteal: heals the attacker by the damage times its _aXiXue.
    /// </summary>
    public void AtkXiXue(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        SkillTool.HpRecover(owner, (int)(roleData.MakeDamage * roleData._aXiXue));
    }

    /// <summary>
    /// Each elemental routine rolls 0..100 against the attacker's odds for that element.
    /// </summary>
    public void AddAttackBuffIce(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (Random.Range(0, 101) < roleData.OddsIce)
        {
            BuffSystem.AddBuff_Ice(roleData.Target, SkillTool.GetIceTime(owner));
        }
    }

    public void AddAttackBuffFire(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (Random.Range(0, 101) < roleData.OddsFire)
        {
            BuffSystem.AddBuff_Fire(roleData.Target, SkillTool.GetFireTime(owner));
        }
    }

    public void AddAttackBuffThunder(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (Random.Range(0, 101) < roleData.OddsThunder)
        {
            BuffSystem.AddBuff_Thunder(roleData.Target, SkillTool.GetThunderTime(owner));
        }
    }

    public void AddAttackBuffPoison(HeroManager owner, DataManager dataManager, RoleData roleData, List<HeroManager> targetList)
    {
        if (Random.Range(0, 101) < roleData.OddsPoison)
        {
            BuffSystem.AddBuff_Poinson(roleData.Target, SkillTool.GetPoisonTime(owner));
        }
    }
}
