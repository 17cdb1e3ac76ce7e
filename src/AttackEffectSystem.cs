using UnityEngine;

/// <summary>
/// Hit effects of normal attacks.
/// </summary>
public static class AttackEffectSystem
{
    private const float HitTime = 0.5f;

    /// <summary>
    /// A melee hit flashes on the target for a moment; the effect comes from the "FighterHit" pool
    /// that MyPoolManager makes.
    /// </summary>
    public static void GoHurtEffect_Fighter(HeroManager target)
    {
        BreedPool pool = Breed.Instance().Get("FighterHit");
        GameObject hit = pool.Spawn(target.Transform.position + new Vector3(0, 2, -1), Quaternion.identity, DataSource.PoolTransform);
        LeanTween.delayedCall(HitTime, () => pool.Unspawn(hit));
    }
}
