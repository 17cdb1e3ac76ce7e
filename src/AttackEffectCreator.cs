using UnityEngine;
using System.Collections;

/// <summary>
/// The ranged normal attack of archers and wizards. Shot rolls the hit when the hero shoots, as a
/// melee hit is rolled (DataManager.FighterHit), and a projectile from the hero's own pool carries
/// it from ShotPoint to the target, where it lands.
/// </summary>
public class AttackEffectCreator : MonoBehaviour
{
    public GameObject ShotPoint;
    public GameObject PreArrow;
    public int ArrowLoadCount = 2;

    private const float ArrowSpeed = 60f;
    private HeroManager _heroManager;
    private DataManager _dataManager;
    private RoleData _roleData;
    private BreedPool _arrowPool;

    /// <summary>
    /// Fighters have no PreArrow and so no pool.
    /// </summary>
    public void Setup()
    {
        _heroManager = GetComponent<HeroManager>();
        _dataManager = GetComponent<DataManager>();
        _roleData = GetComponent<RoleData>();
        if (PreArrow != null)
        {
            _arrowPool = new BreedPool("A" + _roleData.HeroId, PreArrow);
        }
    }

    public void PreLoardArrow()
    {
        if (_arrowPool != null)
        {
            _arrowPool.Preload(ArrowLoadCount, _heroManager.GameManager.TeamMainManager.ArrowStore.gameObject);
        }
    }

    /// <summary>
    /// Arrows in flight are dropped with the pool.
    /// </summary>
    public void RemoveAllPrePool()
    {
        StopAllCoroutines();
        if (_arrowPool != null)
        {
            _arrowPool.Clear();
        }
    }

    public void Shot(HeroManager target)
    {
        if (target == null)
        {
            return;
        }
        int damage = _dataManager.CriticalCheck(target, _heroManager);
        if (damage < 1)
        {
            return;
        }
        bool professOver = _dataManager.CheckProFessOver();
        if (professOver)
        {
            damage = _dataManager.ProfessionOver(damage);
        }
        bool critical = _roleData.IsCritical;
        if (critical && _dataManager.CheckCritical != null)
        {
            _dataManager.CheckCritical(_heroManager, _dataManager, _roleData, _heroManager.SkillTargets);
        }
        StartCoroutine(Fly(target, damage, critical, professOver));
    }

    /// <summary>
    /// The flight waits while the battle is paused, since a hit then would be ignored.
    /// </summary>
    IEnumerator Fly(HeroManager target, int damage, bool critical, bool professOver)
    {
        if (_arrowPool != null)
        {
            GameObject arrow = _arrowPool.Spawn(ShotPoint.transform.position, Quaternion.identity);
            while ((target.Transform.position - arrow.transform.position).magnitude > 1f)
            {
                yield return null;
                if (DataSource.AnimationTimeNor)
                {
                    arrow.transform.position = Vector3.MoveTowards(arrow.transform.position, target.Transform.position, ArrowSpeed * Time.deltaTime);
                }
            }
            _arrowPool.Unspawn(arrow);
        }
        target.DataManager.Hurt(damage, _heroManager, critical, professOver);
    }
}
