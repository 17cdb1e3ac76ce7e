using UnityEngine;
using System.Collections;

/// <summary>
/// On skill-effect prefabs, which SkillManager spawns from the hero's pool (MyPoolName). With
/// selfReturn the effect goes back to that pool by itself; otherwise SkillManager returns it.
/// </summary>
public class EffectItem : MonoBehaviour
{
    public string MyPoolName;
    public HeroManager Target;
    public HeroManager SourceObj;

    private const float ShowTime = 2f;
    private const float ShotSpeed = 60f;

    public void EffectGo(HeroManager source, bool selfReturn, HeroManager target)
    {
        SourceObj = source;
        Target = target;
        if (selfReturn)
        {
            StartCoroutine(BackAfterShow());
        }
    }

    /// <summary>
    /// A flying effect: it heads for its target and lands the source's skill on it when it
    /// arrives. Null arguments keep the SourceObj and Target already set.
    /// </summary>
    public void EffectShot(HeroManager source, bool selfReturn, HeroManager target)
    {
        if (source != null)
        {
            SourceObj = source;
        }
        if (target != null)
        {
            Target = target;
        }
        StartCoroutine(Fly(selfReturn));
    }

    IEnumerator BackAfterShow()
    {
        yield return new WaitForSeconds(ShowTime);
        Breed.Instance().Get(MyPoolName).Unspawn(gameObject);
    }

    /// <summary>
    /// The flight waits while the battle is paused.
    /// </summary>
    IEnumerator Fly(bool selfReturn)
    {
        while ((Target.Transform.position - transform.position).magnitude > 1f)
        {
            yield return null;
            if (DataSource.AnimationTimeNor)
            {
                transform.position = Vector3.MoveTowards(transform.position, Target.Transform.position, ShotSpeed * Time.deltaTime);
            }
        }
        SourceObj.SkillManager.MySkillHit(Target);
        if (selfReturn)
        {
            Breed.Instance().Get(MyPoolName).Unspawn(gameObject);
        }
    }
}
