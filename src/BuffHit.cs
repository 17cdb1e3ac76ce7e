/*
 * Each Go method passes its hero, a time in seconds and the name of the pool its effect prefab
 * came from to Go. Go starts Follow when there is a hero, and CountTime, which returns the object
 * to that pool by name. GoBossRing instead pairs Follow with WaitDie, which returns the object to
 * the BossRing pool. Both paths share the offset field and end in BackToPool.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Visual of a buff or hit, on the pooled effect prefabs that BuffSystem spawns. It follows its
/// hero for the buff's time and then goes back to its pool. Time is counted like Buff counts it
/// (whole seconds, skipped while paused), and one frame later, so that a Buff on the same object
/// ends before the object is hidden.
/// </summary>
public class BuffHit : MonoBehaviour
{
    /// <summary>
    /// Set on each start, either from where the object stands relative to its hero or by the caller
    /// of GoBossRing. Follow adds it to the hero's position every unpaused frame.
    /// </summary>
    private Vector3 _offset;

    public void GoBuff_AtkUp(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "PreAtkUp");
    }

    public void GoHpCurrent(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "PreHpCurrent");
    }

    public void GoCritical(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "PreCritical");
    }

    public void GoCurtailDamage(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "PreCurtailDamage");
    }

    public void GoIceBuff(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "PreIceBuff");
    }

    public void GoDeath(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "PreDeath");
    }

    public void GoAtkSpeed(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "PreAtkSpeed");
    }

    public void GoHunDunBuff(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "HunDunBuff");
    }

    public void GoQiLinBuff(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "QiLinBuff");
    }

    public void GoQingLongBuff(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "QingLongBuff");
    }

    public void GoQiongQiBuff(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "QiongQiBuff");
    }

    public void GoTaoTieBuff(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "TaoTieBuff");
    }

    public void GoXuanWuBuff(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "XuanWuBuff");
    }

    public void GoHit_Fire(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "PreFireHit");
    }

    public void GoHit_Thunder(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "PreThunderHit");
    }

    public void GoHit_Poison(HeroManager target, int durationTime)
    {
        Go(target, durationTime, "PrePoisonHit");
    }

    /// <summary>
    /// With no hero the effect stays where it was spawned and goes back after one counted second.
    /// </summary>
    public void GoHit_Ice()
    {
        Go(null, 1, "IceHit");
    }

    public void GoHit_HpRecover()
    {
        Go(null, 1, "HpRecover");
    }

    /// <summary>
    /// The boss ring stays at the offset from its hero until the hero dies.
    /// </summary>
    public void GoBossRing(HeroManager target, Vector3 offset)
    {
        _offset = offset;
        StartCoroutine(Follow(target));
        StartCoroutine(WaitDie(target));
    }

    private void Go(HeroManager target, int durationTime, string poolName)
    {
        if (target != null)
        {
            // Measured from the spawn position, so the effect keeps its place relative to the hero
            // as the hero moves.
            _offset = transform.position - target.Transform.position;
            StartCoroutine(Follow(target));
        }
        StartCoroutine(CountTime(durationTime, poolName));
    }

    IEnumerator Follow(HeroManager target)
    {
        while (true)
        {
            yield return null;
            // While paused the effect is not moved. It jumps to the hero on the first unpaused
            // frame.
            if (!DataSource.AnimationTimeNor)
            {
                continue;
            }
            transform.position = target.Transform.position + _offset;
        }
    }

    /// <summary>
    /// Example: a time of 3 ends after three unpaused one-second waits. A paused wait is not
    /// counted, so it adds a second to the effect's life. A time of 0 or less still lasts one
    /// counted second, because the check comes after the increment.
    /// </summary>
    IEnumerator CountTime(int time, string poolName)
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
            if (count >= time)
            {
                break;
            }
        }
        yield return null;
        BackToPool(poolName);
    }

    IEnumerator WaitDie(HeroManager target)
    {
        // Polled once a second, so the ring can stay up to a second after the hero dies.
        while (!SkillTool.CheckHeroDie(target))
        {
            yield return new WaitForSeconds(1);
        }
        BackToPool("BossRing");
    }

    private void BackToPool(string poolName)
    {
        // Stops the other running coroutines, so none of them can move or unspawn this object
        // after the pool hands it out again.
        StopAllCoroutines();
        Breed.Instance().Get(poolName).Unspawn(gameObject);
    }
}
