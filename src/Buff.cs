/*
 * Applies one timed debuff (ice, fire, thunder or poison) to a target hero and reverses it when it
 * ends. A GoBuff_ method starts a CountTime_ counter and calls a DebuffAffect_ method, which sets
 * flags and a back-reference on the target's RoleData and changes its stats. When the count
 * reaches the duration or the target dies, FinishBuff_ stops the coroutines and RecoverAffect_
 * undoes the change. ClearBuff_ ends a debuff early with the same two steps in reverse order. Only
 * the ice kind returns its GameObject to the "BuffIce" pool. Time counts only while
 * DataSource.AnimationTimeNor is true.
 */
using UnityEngine;
using System.Collections;

public class Buff : MonoBehaviour
{
    public SkeletonAnimation SkeletonAnimation;

    public Transform Transform;
    public GameObject GameObject;

    public float StoreHeroAtks = 0;

    void Awake()
    {
        Transform = transform;
        GameObject = gameObject;
        SkeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    /// <summary>
    /// Plays "go" once on track 0 when a SkeletonAnimation is present, then freezes the target and
    /// forces it to Idle.
    /// </summary>
    public void GoBuff_Ice(HeroManager target, int duration)
    {
        if (SkeletonAnimation)
        {
            SkeletonAnimation.state.SetAnimation(0,"go",false);
        }
        StartCoroutine(CountTime_Ice(target,duration));
        DebuffAffect_Ice(target);
        target.State = HeroManager.MyState.Idle;
    }

    public void GoBuff_Fire(HeroManager target, int duration)
    {
        StartCoroutine(CountTime_Fire(target,duration));
        DebuffAffect_Fire(target);
    }

    public void GoBuff_Thunder(HeroManager target, int duration)
    {
        StartCoroutine(CountTime_Thunder(target,duration));
        DebuffAffect_Thunder(target);
    }

    public void GoBuff_Poison(HeroManager target, int duration)
    {
        StartCoroutine(CountTime_Poison(target,duration));
        DebuffAffect_Poison(target);
    }
    //end

    public void ClearBuff_Ice(HeroManager target)
    {
        // Reverses the effect first, then stops coroutines and, for ice, returns the object to its
        // pool.
        RecoverAffect_Ice(target);
        DestroySelf_Ice();
    }

    public void ClearBuff_Fire(HeroManager target)
    {
        RecoverAffect_Fire(target);
        DestroySelf_Fire();
    }

    public void ClearBuff_Thunder(HeroManager target)
    {
        RecoverAffect_Thunder(target);
        DestroySelf_Thunder();
    }

    public void ClearBuff_Poison(HeroManager target)
    {
        RecoverAffect_Poison(target);
        DestroySelf_Poison();
    }
    //end

    //主角跟随buff
    IEnumerator Follow(HeroManager target)
    {
        while (true)
        {
            yield return null;
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            var pos = target.Transform.position;
            Transform.position = pos;
        }
    }

    /// <summary>
    /// Each counted second it damages the target by at least 1, so a computed 0 still deals 1. It
    /// stops once the target dies, or when FinishBuff_Fire stops all coroutines.
    /// </summary>
    IEnumerator Fire_Affect(HeroManager target)
    {
        while(true)
        {
            yield return new WaitForSeconds(1);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            int damage = SkillTool.GetMakeHpCurrentDamage(target,DataSource.FireValue);
            if (damage < 1)
            {
                damage = 1;
            }
            SkillTool.DamageBuff(target,damage);
            if (SkillTool.CheckHeroDie(target))
            {
                yield break;
            }
        }
    }

    //collection
    IEnumerator CountTime_Thunder(HeroManager target,int time)
    {
        int count = 0;
        while(true)
        {
            yield return new WaitForSeconds(1);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            count++;
            if(count >= time || SkillTool.CheckHeroDie(target))
            {
                FinishBuff_Thunder(target);
                yield break;
            }
        }
    }

    IEnumerator CountTime_Ice(HeroManager target,int time)
    {
        int count = 0;
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            count++;
            // Unlike the other counters, ice ends on the RoleData.Bdie flag rather than
            // SkillTool.CheckHeroDie.
            if (count >= time || target.RoleData.Bdie)
            {
                FinishBuff_Ice(target);
                yield break;
            }
        }
    }

    IEnumerator CountTime_Fire(HeroManager target,int time)
    {
        int count = 0;
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            count++;
            if (count >= time || SkillTool.CheckHeroDie(target))
            {
                FinishBuff_Fire(target);
                yield break;
            }
        }
    }

    IEnumerator CountTime_Poison(HeroManager target,int time)
    {
        int count = 0;
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            count++;
            if (count >= time || SkillTool.CheckHeroDie(target))
            {
                FinishBuff_Poison(target);
                yield break;
            }
        }
    }
    //end

    //销毁自己,下次直接回收
    private void DestroySelf_Ice()
    {
        StopAllCoroutines();
        // Stops coroutines first so nothing keeps running on the object once it is handed back to
        // the "BuffIce" pool.
        Breed.Instance().Get("BuffIce").Unspawn(gameObject);
    }

    private void DestroySelf_Fire()
    {
        StopAllCoroutines();
    }

    private void DestroySelf_Thunder()
    {
        StopAllCoroutines();
    }

    private void DestroySelf_Poison()
    {
        StopAllCoroutines();
    }
    //end

    private void FinishBuff_Ice(HeroManager target)
    {
        DestroySelf_Ice();
        RecoverAffect_Ice(target);
    }

    private void FinishBuff_Fire(HeroManager target)
    {
        // Also stops the damage coroutine started by DebuffAffect_Fire, so no tick lands after the
        // debuff ends.
        StopAllCoroutines();
        DestroySelf_Fire();
        RecoverAffect_Fire(target);
    }

    private void FinishBuff_Poison(HeroManager target)
    {
        StopAllCoroutines();
        DestroySelf_Poison();
        RecoverAffect_Poison(target);
    }

    private void FinishBuff_Thunder(HeroManager target)
    {
        StopAllCoroutines();
        DestroySelf_Thunder();
        RecoverAffect_Thunder(target);
    }

    //debuffaffect
    private void DebuffAffect_Ice(HeroManager target)
    {
        target.RoleData.HasDebuff = true;
        target.RoleData.HasDebuffIce = true;
        // Keeps a reference to this Buff on the target's RoleData until RecoverAffect_Ice sets it
        // back to null.
        target.RoleData.DebuffIce = this;
        SkillTool.Freeze(target);
    }

    private void DebuffAffect_Fire(HeroManager target)
    {
        target.RoleData.HasDebuff = true;
        target.RoleData.HasDebuffFire = true;
        target.RoleData.DebuffFire = this;
        StartCoroutine(Fire_Affect(target));
    }

    private void DebuffAffect_Thunder(HeroManager target)
    {
        target.RoleData.HasDebuff = true;
        target.RoleData.HasDebuffThnder = true;
        target.RoleData.DebuffThunder = this;
        // Changes the target by minus ThunderValue; RecoverAffect_Thunder adds the same
        // DataSource.ThunderValue back, so the two must read the same value.
        SkillTool.ATKS_Change(target,-DataSource.ThunderValue);
    }

    private void DebuffAffect_Poison(HeroManager target)
    {
        // Passes the negated PoisonValue to both damage-point setters; RecoverAffect_Poison passes
        // the positive value to undo it.
        SkillTool.SubPhyDamagePoint(target, -DataSource.PoisonValue);
        SkillTool.SubSkillDamagePoint(target, -DataSource.PoisonValue);
        target.RoleData.HasDebuff = true;
        target.RoleData.HasDebuffPoinson = true;
        target.RoleData.DebuffPoint = this;
    }
    //end

    //recover
    private void RecoverAffect_Ice(HeroManager target)
    {
        // Clears the shared HasDebuff flag along with the ice-specific state, then unfreezes the
        // target through SkillTool.
        target.RoleData.HasDebuff = false;
        target.RoleData.HasDebuffIce = false;
        target.RoleData.DebuffIce = null;
        SkillTool.RecoverFreeze(target);
    }

    private void RecoverAffect_Fire(HeroManager target)
    {
        target.RoleData.HasDebuff = false;
        target.RoleData.HasDebuffFire = false;
        target.RoleData.DebuffFire = null;
    }

    private void RecoverAffect_Thunder(HeroManager target)
    {
        target.RoleData.HasDebuff = false;
        target.RoleData.HasDebuffThnder = false;
        SkillTool.ATKS_Change(target,DataSource.ThunderValue);
        target.RoleData.DebuffThunder = null;
    }

    private void RecoverAffect_Poison(HeroManager target)
    {
        target.RoleData.HasDebuff = false;
        target.RoleData.HasDebuffPoinson = false;
        target.RoleData.DebuffPoint = null;
        SkillTool.SubPhyDamagePoint(target, DataSource.PoisonValue);
        SkillTool.SubSkillDamagePoint(target, DataSource.PoisonValue);
    }
    //end
}
