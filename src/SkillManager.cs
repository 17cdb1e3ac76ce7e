/*
 * Runs a hero's special skill. Setup caches the camera anchors and the friend and foe tags, then
 * preloads a pool of the skill's effect prefab named "E" plus the hero id. MakeEffect first passes
 * a one-second cooldown gate. It then branches on SkillType to spawn effects at targets, at screen
 * anchors or at the shot point, and applies DataManager.MySkillBiSha to HeroManager.SkillTargets,
 * in most branches after MySkillDelayTime. Setup must run before MakeEffect, because the camera,
 * anchors and pool name are only set there; Awake only fetches sibling components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;
using UnityEngine;

/// <summary>
/// 技能管理
/// </summary>
public class SkillManager : MonoBehaviour
{
    public RoleData RoleData;
    public DataManager DataManager;
    //英雄管理类
    [HideInInspector]
    public HeroManager HeroManager;
    //特效创建管理类
    [HideInInspector]
    public AttackEffectCreator AttackEffectCreator;

    [HideInInspector]
    public MainCameraManager MainCa;

    /// <summary>
    /// Selects the branch MakeEffect takes; Immediate and PassiveSkill apply the hit at once with
    /// no effect, and WeaponReplace does nothing there.
    /// </summary>
    public enum MySkillType
    {
        Immediate,
        FullScreen,
        HalfScreen,
        SingleOnceAll,
        SingleRow,
        Shot,
        Transformation,
        WeaponReplace,
        PassiveSkill
    }

    public MySkillType SkillType;

    public GameObject PreEffect;

    /// <summary>
    /// Instance count preloaded by ReLord; 0 is raised to 1.
    /// </summary>
    public int PreReLordNum;

    private void Awake()
    {
        // Components come from this GameObject and overwrite anything assigned in the inspector.
        RoleData = GetComponent<RoleData>();
        DataManager = GetComponent<DataManager>();
        HeroManager = GetComponent<HeroManager>();
        AttackEffectCreator = GetComponent<AttackEffectCreator>();
    }

    public void Setup()
    {
        // SetValue must come first, since ReLord needs _poolName and MainCa.
        SetValue();
        ReLord();
    }

    private void SetValue()
    {
        MainCa = Camera.main.GetComponent<MainCameraManager>();
        // Example: HeroId 12 gives pool name "E12"; every spawn here uses that pool, and spawned
        // EffectItems record it in MyPoolName.
        _poolName = "E" + RoleData.HeroId;
        _leftPoint = MainCa.HalfLeft.transform;
        _rightPoint = MainCa.HalfRight.transform;
        _MiddlePoint = MainCa.FullScreen.transform;

        _partner = gameObject.tag;
        // Any tag other than "Player", untagged included, makes "Player" the opposing side.
        _enemy = _partner == "Player" ? "Enemy" : "Player";
    }

    /// <summary>
    /// 预加载
    /// </summary>
    private void ReLord()
    {
        // With no prefab no pool is made, _preEffectPool stays null, and every spawning branch
        // later bails out on the same check.
        if (PreEffect == null)
        {
            return;
        }
        Breed.Instance().Create(_poolName, PreEffect);
        _preEffectPool = Breed.Instance().Get(_poolName);
        if (PreReLordNum == 0)
        {
            PreReLordNum = 1;
        }
        
        // Each preloaded object that carries an EffectItem is stamped with the pool name; a null
        // result leaves nothing to stamp.
        var objs = _preEffectPool.Preload(PreReLordNum, MainCa.EffectPool);
        if (objs == null)
        {
            return;
        }
        foreach (var o in objs)
        {
            var e = o.GetComponent<EffectItem>();
            if (e != null)
            {
                e.MyPoolName = _poolName;
            }
        }
    }

    public void RemovePool()
    {
        if (_preEffectPool != null)
        {
            _preEffectPool.Clear();
        }
    }

    /// <summary>
    /// 技能是否命中
    /// </summary>
    /// <returns></returns>
    private bool TrySkillHit()
    {
        //检查是否需要技能间距
        if (_needSkillSpace || HeroManager.SkillTargets.Count == 0 ||
            RoleData.SkillDataBiSha.Count == 0 || DataManager.MySkillBiSha == null)
        {
            return false;
        }
        // The gate fails while the previous one-second window is open, or when there are no
        // targets, no BiSha data or no damage delegate. On success it closes the window, and
        // SkillSpaceFree reopens it via Invoke after 1 s, so two MakeEffect calls within a second
        // produce one effect.
        _needSkillSpace = true;
        Invoke("SkillSpaceFree", 1f);

        return true;
    }

    /// <summary>
    ///  选中效果
    /// </summary>
    public void BeSelected(int i = 0)//攻击 or 治疗
    {
        // Only the flag changes; the seat position below is read and mirrored for Player heroes.
        RoleData.BeSelect = true;
        var test = MainCa.PosList[RoleData.Seat];
        if (tag == "Player")
        {
            test = new Vector3(-test.x, test.y, test.z);
        }
    }
    /// <summary>
    /// 取消选中
    /// </summary>
    public void CancelSelect()//攻击 or 治疗
    {
    }

    #region 基础技能
    /// <summary>
    /// 技能效果执行 作用于指定目标
    /// </summary>
    /// <param name="ob">目标</param>
    public void MySkillHit(HeroManager ob)
    {
       
        if (ob != null)
        {
            // Wraps the single target in a list so the same delegate serves one target;
            // Transformation calls this with the caster itself, and a null target does nothing.
            var manager = ob.GetComponent<HeroManager>();
            var targets = new List<HeroManager> {manager};
            DataManager.MySkillBiSha(HeroManager, DataManager, RoleData, targets);
        }
    }

    /// <summary>
    /// 技能效果执行 作用于当前技能多个目标
    /// </summary>
    /// <param name="targets">未使用，始终作用于当前技能目标</param>
    public void MySkillHit(List<HeroManager> targets = null)
    {
        // Without an assigned damage delegate nothing happens.
        if (DataManager.MySkillBiSha != null)
        {
            DataManager.MySkillBiSha(HeroManager, DataManager, RoleData, HeroManager.SkillTargets);
        }
        return;
    }
    //技能间隔空档
    //=====================================//

    private void SkillSpaceFree()
    {
        _needSkillSpace = false;
    }
    public void MakeEffect()
    {
        // Coroutine branches apply the hit later, while Immediate, PassiveSkill and Transformation
        // apply it within this call.
        if (!TrySkillHit())
        {
            return;
        }
        switch (SkillType)
        {
            case MySkillType.Immediate:
                MySkillHit();
                break;
            case MySkillType.FullScreen:
                StartCoroutine(ScreenEffect());
                break;
            case MySkillType.HalfScreen:
                StartCoroutine(HalfScreen());
                break;
            case MySkillType.SingleOnceAll:
                StartCoroutine(TargetOnceAll());
                break;
            case MySkillType.SingleRow:
                StartCoroutine(RowEffct());
                break;
            case MySkillType.Shot:
                StartCoroutine(ShotEffect());
                break;
            case MySkillType.Transformation:
                Transformation();
                break;
            case MySkillType.WeaponReplace:
                break;
            case MySkillType.PassiveSkill:
                MySkillHit();
                break;
            default:
                // Reached only by an integer cast to MySkillType outside its defined values.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// 单体全图
    /// </summary>
    /// <returns></returns>
    private IEnumerator TargetOnceAll()
    {
        if (PreEffect == null)
        {
            yield break;
        }
        if (HeroManager.SkillTargets == null || HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }
        // One effect is spawned per target, from last to first, under the EffectPool transform;
        // the hit for all targets is applied once, after the delay.
        for (var i = HeroManager.SkillTargets.Count - 1; i >= 0; i--)
        {

            // Offset -1 on z from the target's position.
            var position = HeroManager.SkillTargets[i].transform.position + new Vector3(0, 0, -1);

            var go = Breed.Instance().Get(_poolName).Spawn(position,
                Quaternion.Euler(Vector3.zero), MainCa.EffectPool.transform, false);
            var effectItem = go.GetComponent<EffectItem>();
            effectItem.MyPoolName = _poolName;

            effectItem.EffectGo(HeroManager, true, HeroManager.SkillTargets[i]);
        }
        yield return new WaitForSeconds(MySkillDelayTime);
        MySkillHit();
    }

    /// <summary>
    /// 全图
    /// </summary>
    /// <returns></returns>
    private IEnumerator ScreenEffect()
    {
        if (PreEffect == null || HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }
        // A single effect sits half a unit below the full-screen anchor with no parent, and it is
        // unspawned right after the hit rather than one second later as in HalfScreen.
        var position = _MiddlePoint.position + new Vector3(0, -0.5f, 0);
        var go = Breed.Instance().Get(_poolName).Spawn(position, Quaternion.Euler(Vector3.zero), null, false);
        go.GetComponent<EffectItem>().EffectGo(HeroManager, false, null);
        yield return new WaitForSeconds(MySkillDelayTime);
        MySkillHit();
        Breed.Instance().Get(_poolName).Unspawn(go);
    }

    /// <summary>
    /// 半屏
    /// </summary>
    /// <returns></returns>
    public bool BHalfScreenSpecial;
    private IEnumerator HalfScreen()
    {
        if (PreEffect == null || HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }
        var rotation = Vector3.zero;
        var position = Vector3.zero;
        // The side comes from the first target only: foes put the effect on the half opposite the
        // caster, allies on the caster's own half. Example: a Player hitting an Enemy uses the
        // right anchor, and so does an Enemy targeting Enemy-tagged heroes.
        if (HeroManager.SkillTargets[0].CompareTag(_enemy))
        {
            position = gameObject.CompareTag("Player") ? _rightPoint.position : _leftPoint.position;
        }
        else
        {
            position = gameObject.CompareTag("Player") ? _leftPoint.position : _rightPoint.position;
        }
        // BHalfScreenSpecial turns the effect -180 degrees about z instead of leaving it
        // unrotated.
        var go = Breed.Instance().Get(_poolName).Spawn(position, Quaternion.Euler(BHalfScreenSpecial ? new Vector3(0, 0, -180) : rotation), null, false);
        go.GetComponent<EffectItem>().EffectGo(HeroManager, false, null);
        yield return new WaitForSeconds(MySkillDelayTime);
        MySkillHit();
        yield return new WaitForSeconds(1f);
        Breed.Instance().Get(_poolName).Unspawn(go);
    }

    private Transform _leftPoint;
    private Transform _rightPoint;
    private Transform _MiddlePoint;
    private string _poolName;
    /// <summary>
    /// Cooldown flag shared by TrySkillHit and SkillSpaceFree.
    /// </summary>
    private bool _needSkillSpace;
    private string _partner;
    private string _enemy;
    /// <summary>
    /// Set only when ReLord finds a prefab; RemovePool checks it for null.
    /// </summary>
    private BreedPool _preEffectPool;

    /// <summary>
    /// 行
    /// </summary>
    /// <returns></returns>
    /// 
    public bool RowEffectIsCreat;
    private IEnumerator RowEffct()
    {
        if (PreEffect == null)
        {
            yield break;
        }
        if (HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }
        var position = HeroManager.SkillTargets[0].transform.position;
        // RowEffectIsCreat only decides whether a visual spawns at the first target's position;
        // the hit lands after the same delay either way.
        if (RowEffectIsCreat)
        {
            var go = Breed.Instance().Get(_poolName).Spawn(position, Quaternion.Euler(Vector3.zero), null, false);
            go.GetComponent<EffectItem>().EffectGo(HeroManager, true, null);

            yield return new WaitForSeconds(MySkillDelayTime);
            MySkillHit();
        }
        else
        {
            yield return new WaitForSeconds(MySkillDelayTime);
            MySkillHit();
        }
    }


    /// <summary>
    /// 飞行类特效
    /// </summary>
    private IEnumerator ShotEffect()
    {
        if (PreEffect == null)
        {
            yield break;
        }
        if (HeroManager.SkillTargets == null || HeroManager.SkillTargets.Count == 0)
        {
            yield break;
        }
        if (AttackEffectCreator.ShotPoint == null)
        {
            yield break;
        }
        // Spawns one projectile per target from the shot point, last target first; this coroutine
        // never calls MySkillHit itself.
        for (var i = HeroManager.SkillTargets.Count - 1; i >= 0; i--)
        {
            var go = Breed.Instance().Get(_poolName).Spawn(AttackEffectCreator.ShotPoint.transform.position,
                Quaternion.Euler(Vector3.zero), null, false);
            var et = go.GetComponent<EffectItem>();
            et.MyPoolName = _poolName;
            et.EffectShot(HeroManager, true, HeroManager.SkillTargets[i]);
        }
    }


    private void Shot(HeroManager target)
    {
        var sih = SetPosition(target);
        var h1 = transform.position.y - target.transform.position.y;
        var h2 = transform.position.x - target.transform.position.x;
        // Angle between caster and target in degrees (57.29578 converts radians); the absolute
        // deltas keep it within 0 to 90. Example: a target 3 below and 3 to the side gives 45.
        var angle = Mathf.Atan2(Mathf.Abs(h1), Mathf.Abs(h2))*57.29578f;
        // Any y rotation beyond 1 degree reverses the angle's sign.
        if (Math.Abs(sih.transform.localEulerAngles.y) > 1)
        {
            angle = -angle;
        }
        
        // A target above the caster (h1 < 0) tilts the effect by angle, and one below tilts it by
        // -angle, except that within 1 unit of height it stays level.
        if (h1 < 0)
        {
            sih.transform.localEulerAngles = new Vector3(0, sih.transform.rotation.eulerAngles.y, angle);
        }
        else
        {
            sih.transform.localEulerAngles = Mathf.Abs(h1) < 1
                ? new Vector3(0, sih.transform.rotation.eulerAngles.y, 0)
                : new Vector3(0, sih.transform.rotation.eulerAngles.y, -angle);
        }

        var et = sih.GetComponent<EffectItem>();
        et.EffectShot(null, false, null);
    }

    /// <summary>
    /// 切换英雄的方向
    /// </summary>
    private GameObject SetPosition(HeroManager target)
    {
        // The effect is spawned as a child of the shot point, rotated like the caster plus 45
        // degrees about z. Its local position is zeroed so it sits on the shot point, and Shot
        // then overwrites the rotation.
        var angle = transform.rotation.eulerAngles + new Vector3(0, 0, 45);

        var position = Vector3.zero;
        var go = Breed.Instance().Get(_poolName).Spawn(position, Quaternion.Euler(angle),
            AttackEffectCreator.ShotPoint.transform, false);
        go.transform.localPosition = Vector3.zero;

        var et = go.GetComponent<EffectItem>();

        et.Target = target;
        et.MyPoolName = _poolName;
        et.SourceObj = HeroManager;
        return go;
    }
    //变身
    private void Transformation()
    {
        // The hit goes to the caster before the model swap.
        MySkillHit(HeroManager);
        //计算比例
        var guiModelLocalScaleX = HeroManager.MyModel.transform.localScale.x;
        //隐藏自己的spine模型
        HeroManager.MyModel.SetActive(false);
        // Needs a direct child named SkillModel.
        var o = transform.FindChild("SkillModel").gameObject;
        o.SetActive(true);
        //设置变身模型的坐标
        var tarnformationT = o.transform;
        tarnformationT.localPosition = new Vector3(tarnformationT.localPosition.x,
            tarnformationT.localPosition.y, tarnformationT.localPosition.z - 0.1f);
        // Scale is 1.2 times the hidden model's. x keeps its sign so facing carries over, while y
        // uses the absolute value. Example: a model x scale of -1 gives (-1.2, 1.2, 1).
        tarnformationT.localScale = new Vector3(1.2f*guiModelLocalScaleX, 1.2f*Math.Abs(guiModelLocalScaleX), 1);
        //切换模型
        var skeletonAnimation = o.GetComponent<SkeletonAnimation>();
        // From here on HeroManager plays and receives animation events from the transformation
        // skeleton.
        HeroManager.MySkeletonAnimation = skeletonAnimation;
        HeroManager.SetupSetAnimationEvent(skeletonAnimation);

        // The flags are set before StateChangeCheck so the state is re-evaluated with them.
        RoleData.CanHurt = true;
        RoleData.CanHurtAnimation = false;
        HeroManager.StateChangeCheck();

    }
    #endregion
    private void WeaponReplace()
    {
        // All three names must be non-empty; otherwise the method logs and leaves the skeleton
        // unchanged.
        if (string.IsNullOrEmpty(WeapNewName) || string.IsNullOrEmpty(WeapSlotName) || string.IsNullOrEmpty(WeaponOldName))
        {
            print("换武器的技能没有数据");
            return;
        }
        HeroManager.MyModel.GetComponent<SkeletonAnimation>().skeleton.SetAttachment(WeapSlotName, WeapNewName);
        HeroManager.MyModel.GetComponent<SkeletonAnimation>().skeleton.SetSlotsToSetupPose();
    }

    public string WeapSlotName;//武器的slot名
    public string WeapNewName;//武器的新名字
    public string WeaponOldName;//武器的旧名字




    public bool ShotIsAll;//射击是否全中


    /// <summary>
    /// Seconds between spawning an effect and applying the hit, in every coroutine branch except
    /// ShotEffect.
    /// </summary>
    public float MySkillDelayTime;//技能延时时间
}
