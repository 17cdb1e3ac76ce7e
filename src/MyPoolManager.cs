using UnityEngine;

/// <summary>
/// Makes the fight scene's shared effect and label pools, which BuffSystem, Buff,
/// AttackEffectSystem, FlashLabel and CriticalLabelManager spawn from by name. Their prefabs are
/// the Resources of the same names. This object is their parent (DataSource.PoolTransform).
/// </summary>
public class MyPoolManager : MonoBehaviour
{
    private static readonly string[] PoolNames =
    {
        "PreAtkUp", "PreHpCurrent", "PreCritical", "PreCurtailDamage", "PreIceBuff", "PreDeath",
        "PreAtkSpeed", "HunDunBuff", "QiLinBuff", "QingLongBuff", "QiongQiBuff", "TaoTieBuff",
        "XuanWuBuff", "BossRing", "IceHit", "HpRecover", "PreFireHit", "PreThunderHit",
        "PrePoisonHit", "BuffIce", "FighterHit", "FlashLabel", "CriLabel"
    };

    /// <summary>
    /// Breed outlives the scene, so the pools of an earlier fight are dropped first.
    /// </summary>
    public void Setup()
    {
        DataSource.PoolTransform = transform;
        foreach (string poolName in PoolNames)
        {
            Breed.Instance().Remove(poolName);
            Breed.Instance().Create(poolName, Resources.Load(poolName) as GameObject);
        }
    }
}
