/*
 * Drives one fighter in battle by moving it, picking targets, attacking, casting its skill, dying
 * and reviving, with every state change going through Spine animations and polling coroutines.
 * Awake caches the sibling components and the "Model" child. Setup must run next: it configures
 * those components, speed, facing, attack range, blood bar, animation mixes and callbacks, and the
 * target-picking delegates, then enters the fighter into the static side lists. Every assignment
 * to State runs a Try check, stops the running coroutines, and then a State_ method records the
 * state, plays the animation and starts the loops that later assign State again. Spine Event and
 * Complete callbacks deliver hits, skill phases and the end of a skill, while the attack-rate
 * timer calls StateChangeCheck to choose the next state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class HeroManager : MonoBehaviour
{
    /// <summary>
    /// Filled in Detail_Skill, either by the SelectSkillTargets delegate or, for SkillType 14, by
    /// the ray hero or a Random1 pick.
    /// </summary>
    public List<HeroManager> SkillTargets = new List<HeroManager>();

    /// <summary>
    /// Static, so one list per side is shared by every HeroManager: Setup_Register adds to it and
    /// Die_UnRegistered removes from it. List.Add allows duplicates, so registering twice without
    /// dying in between leaves two entries.
    /// </summary>
    public static List<HeroManager> PlayerHeros = new List<HeroManager>();
    /// <summary>
    /// Non-player fighters are split by RoleData.Wave; a wave other than 1, 2 or 3 lands in no
    /// list.
    /// </summary>
    public static List<HeroManager> Enemy1Heros = new List<HeroManager>();
    public static List<HeroManager> Enemy2Heros = new List<HeroManager>();
    public static List<HeroManager> Enemy3Heros = new List<HeroManager>();
    /// <summary>
    /// Each member maps in AnimationChange to the Spine animation of the same name on track 0.
    /// </summary>
    private enum MyAnimation
    {
        Idle,
        Attack,
        Win,
        Die,
        Walk,
        Hurt,
        Skill
    }

    /// <summary>
    /// Walk, AdjustPos and Escape all play the Walk animation; they differ in which coroutines run.
    /// </summary>
    public enum MyState
    {
        Idle,
        Attack,
        Win,
        Skill,
        Die,
        Hurt,
        Escape,
        Walk,
        AdjustPos
    }

    /// <summary>
    /// Writing this field directly skips the setter's Die lock and Try checks; ResetData does this
    /// to bring a dead fighter back to Idle.
    /// </summary>
    public MyState _state;
    private SkeletonAnimation _myIconAnimation;
    private GameObject _shadow;
    private bool _modelHasMove;
    private GameObject _myHeroIcon;

    /// <summary>
    /// Once _state is Die, every assignment here is ignored, so death is final until ResetData
    /// writes the field directly.
    /// </summary>
    public MyState State
    {
        get { return _state; }
        set
        {
            if (_state == MyState.Die)
                return;

            // A refused Hurt leaves everything as it was. Every other assignment first restores
            // the speed multiplier and stops all running coroutines, even when the Try check below
            // then refuses the change. Such a refused change leaves the fighter in its old state
            // with no walk or check loop running.
            if (value == MyState.Hurt && !TryHurt())
                return;
            // Undoes any speed set by a previous state, such as Walk's DataSource.WalkSpeedAdd or
            // the 0 set by BuffAffect_AddIce.
            MySkeletonAnimation.timeScale = RoleData.AnimationSpeed_Use;
            // When a coroutine makes the assignment, this stops that coroutine as well, which is
            // why each such assignment is followed by yield break. The Detail_ step called below
            // starts fresh coroutines. Calls queued with Invoke, such as ResetJueXing and
            // SkillUseWuDi, are not coroutines and keep their schedule.
            StopAllCoroutines();
            switch (value)
            {
                case MyState.Idle:
                    if (TryIdle())
                        State_Idle();
                    break;
                case MyState.Attack:
                    if (TryAttack())
                        State_Attack();
                    break;
                case MyState.Win:
                    if (TryWin())
                        State_Win();
                    break;
                case MyState.Hurt:
                    if (TryHurt())
                        State_Hurt();
                    break;
                case MyState.Die:
                    if (TryDie())
                        State_Die();
                    break;
                case MyState.Skill:
                    if (TrySkill())
                        State_Skill();
                    break;
                case MyState.Escape:
                    if (TryEscape())
                        State_Escape();
                    break;
                case MyState.Walk:
                    // A frozen fighter (RoleData.HasDebuffIce) cannot start walking.
                    if (TyrWalk())
                        State_Walk();
                    break;
                case MyState.AdjustPos:
                    if (TryAdjust())
                        State_AdjuestPos();
                    break;
                default:
                    // Reached only for an integer cast to MyState that names no member.
                    throw new ArgumentOutOfRangeException("value");
            }
        }
    }

    /// <summary>
    /// Filled in Awake from gameObject and transform.
    /// </summary>
    public GameObject GameObject;
    public Transform Transform;

    public DataManager DataManager;
    public RoleData RoleData;
    public AttackEffectCreator AttackEffectCreator;
    public SkillManager SkillManager;
    public ModelManager ModelManager;
#pragma warning disable 108
    public SkeletonAnimation MySkeletonAnimation;
#pragma warning restore 108
    public GameManager GameManager;
    public AudioHeroOp AudioHeroOp;
    public TargetSelect TargetSelect;
    public GameObject MyModel;
    public HeroAiManager HeroAiManager;
    public Action AttackAudio;
    /// <summary>
    /// Bound in Setup_SetGetTargetMode and called without a null check by TryAttack, GetMoveSpeed
    /// and the polling loops, so no state change may happen before Setup.
    /// </summary>
    public Func<HeroManager> SelectAttackTarget;
    /// <summary>
    /// Stays null when RoleData.SkillType is outside 0 to 13; Detail_Skill then keeps the list it
    /// built itself.
    /// </summary>
    public Func<List<HeroManager>> SelectSkillTargets;
    public GameObject BloodBarOp;
    public bool HasWinFight;
    public SkeletonDataAsset SubSkeletonDataAsset;
    private GameObject _dropCard;
    private bool _isDie1;
    /// <summary>
    /// Movement per second along local x: positive for players, negated DataSource.GoFightSpeed for
    /// enemies. GetMoveSpeed may reverse it toward a target.
    /// </summary>
    private Vector3 _speed;
    private Vector3 _escapSpeed;
    /// <summary>
    /// The model's resting scale, taken after Setup_SetValue has flipped enemies. Facing changes
    /// restore to it, and SetModelScale and Skill_SetScale multiply it.
    /// </summary>
    private Vector3 _myScale;
    private float _skillScale;
    private float _goFillUpSpeed;
    public HeroManager TargetFrontOne;
    private float _storeMyAnimationTime;
    public bool CanGoFight;
    /// <summary>
    /// Compared with the full 3D distance to the target, so a difference in z counts as well.
    /// </summary>
    public float MyAttackRange;
    private bool _needMove;
    private MyAnimation _myAnimation;
    /// <summary>
    /// The next fighter in the AdjustPos chain; Updata_AdjustPos walks toward it and then hands the
    /// AdjustPos state to it.
    /// </summary>
    public HeroManager AdjuestTarget;
    public bool NeedMove;

    /// <summary>
    /// Needs the sibling components and a child named "Model" that carries ModelManager and
    /// SkeletonAnimation; if one is missing, the lookups below throw or later calls fail.
    /// </summary>
    private void Awake()
    {
        GameObject = gameObject;
        Transform = transform;

        TargetSelect = GetComponent<TargetSelect>();

        DataManager = GetComponent<DataManager>();
        RoleData = GetComponent<RoleData>();
        SkillManager = GetComponent<SkillManager>();
        MyModel = transform.FindChild("Model").gameObject;
        ModelManager = MyModel.GetComponent<ModelManager>();
        AttackEffectCreator = GetComponent<AttackEffectCreator>();
        HeroAiManager = GetComponent<HeroAiManager>();

        MySkeletonAnimation = MyModel.GetComponent<SkeletonAnimation>();

        var skeletonDataAsset = MySkeletonAnimation.skeletonDataAsset;
        // The scale is written to the skeleton's data asset, not to this SkeletonAnimation
        // instance.
        skeletonDataAsset.scale = 0.052f;

        // Adds a new AudioHeroOp on each Awake; Setup_SetAudio configures it.
        AudioHeroOp = gameObject.AddComponent<AudioHeroOp>();
    }

    /// <summary>
    /// The order matters: Setup_SetValue flips enemies before Setup_SetAnimationInfo stores
    /// _myScale, and registration comes last. Calling Setup twice subscribes the Spine callbacks
    /// twice, moves the model another 0.1 in z and registers the fighter twice.
    /// </summary>
    public void Setup()
    {
        Setup_SetupRelate();

        Setup_SetValue();

        Setup_AttackRange();
        Setup_SetBloodBar();
        Setup_SetAnimationInfo();
        Setup_SetHeroIcon();
        Setup_Modle();
        Setup_SetIsDropCard();

        Setup_SetAudio();

        Setup_SetSkillSelectMode();
        Setup_SetGetTargetMode();

        Setup_Register();
    }

    /// <summary>
    /// Also runs when the death fade deactivates the object. In INFINITI mode a player hero keeps
    /// its pools after a won game; in every other case both pools are removed.
    /// </summary>
    private void OnDisable()
    {
        if (GameManager.GAMEMODE == GameManager.GameMODE.INFINITI && RoleData.tag == "Player")
        {
            if (GameManager.GameWin)
                return;
        }
        AttackEffectCreator.RemoveAllPrePool();
        SkillManager.RemovePool();
    }

    /// <summary>
    /// Removes both pools without the mode and win check that OnDisable applies.
    /// </summary>
    public void ForceRemovePool()
    {
        AttackEffectCreator.RemoveAllPrePool();
        SkillManager.RemovePool();
    }

    /// <summary>
    /// Revive calls this again; Die_UnRegistered has already removed the fighter, so the entry is
    /// not duplicated.
    /// </summary>
    private void Setup_Register()
    {
        if (GameObject.CompareTag("Player"))
        {
            PlayerHeros.Add(this);
        }
        else
        {
            switch (RoleData.Wave)
            {
                case 1:
                    Enemy1Heros.Add(this);
                    break;
                case 2:
                    Enemy2Heros.Add(this);
                    break;
                case 3:
                    Enemy3Heros.Add(this);
                    break;
            }
        }
    }

    private void Setup_SetupRelate()
    {
        DataManager.Setup();
        ModelManager.Setup();
        TargetSelect.Setup();
        AttackEffectCreator.Setup();
        SkillManager.Setup();
        HeroAiManager.Setup();
    }

    /// <summary>
    /// Reads timeScale before any state change, so AnimationSpeed_Base and AnimationSpeed_Use start
    /// as the skeleton's authored speed.
    /// </summary>
    private void Setup_SetValue()
    {
        RoleData.AnimationSpeed_Base = MySkeletonAnimation.timeScale;
        RoleData.AnimationSpeed_Use = MySkeletonAnimation.timeScale;

        _goFillUpSpeed = DataSource.GoFillSpeed;
        if (GameObject.CompareTag("Enemy"))
        {
            _speed = -DataSource.GoFightSpeed;
            _escapSpeed = DataSource.EscapeSpeed;
            // Enemies face the other way through a negative x scale on the model, matching their
            // negated speed.
            MyModel.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }
        else
        {
            MyModel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _speed = DataSource.GoFightSpeed;
        }
        _skillScale = DataSource.SkillScale;

        CanGoFight = true;
    }

    /// <summary>
    /// A fighter with Character 0 gets Dis_Front in any seat. Others get Dis_Middle in the fight
    /// seat. In the middle seat they get Dis_Middle plus 6 unless the hero in the head seat has
    /// Character 0; that head seat is expected to hold a hero. In the back seat they get Dis_Back.
    /// </summary>
    private void Setup_AttackRange()
    {
        if (RoleData.Character == 0)
        {
            MyAttackRange = DataSource.Dis_Front;
            return;
        }
        MyAttackRange = DataSource.Dis_Middle;

        if (RoleData.SeatManager.FightSeat)
            return;

        if (RoleData.SeatManager.Middle)
        {
            MyAttackRange = DataSource.Dis_Middle;
            HeroManager forntHero = RoleData.SeatManager.HeadSeat.MyHero;

            if (forntHero.RoleData.Character == 0)//front 
                return;
            else
            {
                // Example: a middle-seat fighter behind a head-seat hero whose Character is not 0
                // gets Dis_Middle + 6.
                MyAttackRange += 6;
            }
        }
        // Checked after the middle branch, so a back seat overrides any value set above.
        if (RoleData.SeatManager.Back)
        {
            MyAttackRange = DataSource.Dis_Back;
        }
    }

    /// <summary>
    /// No bar is made for enemies in BOSS mode, or in SHOWGAME mode when GameSetup.BBoss is set.
    /// RoleData.BloodBarOp then stays unset, and the callers test it before use.
    /// </summary>
    private void Setup_SetBloodBar()
    {
        if ((GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
            && tag == "Enemy")
            return;
        if ((GameManager.GAMEMODE == GameManager.GameMODE.SHOWGAME)
            && GameSetup.BBoss
            && tag == "Enemy")
            return;

        // The prefab is loaded from a Resources folder named "BloodBar" and parented under
        // GameManager.BloodBarManager before its local scale is set.
        BloodBarOp = (GameObject)Instantiate(Resources.Load("BloodBar"));
        BloodBarOp.transform.parent = GameManager.BloodBarManager;
        BloodBarOp.transform.localScale = new Vector3(0.0137f, 0.0227f, 1);
        BloodBarOp.GetComponent<BloodBarOp>().Setup(RoleData, this);
        RoleData.BloodBarOp = BloodBarOp.GetComponent<BloodBarOp>();
    }

    private void Setup_SetAnimationInfo()
    {
        // Unity's integer Random.Range excludes its maximum, so the value lies between -10 and 9.
        var skillAtk = Random.Range(-10, 10);
        SkillTool.ATKS_Change(this, skillAtk);
        
        Setup_SetAnimationMix();
        SetupSetAnimationEvent(MySkeletonAnimation);

        // Only z is forced to 1; the x sign set by Setup_SetValue is kept.
        MyModel.transform.localScale = new Vector3(
            MyModel.transform.localScale.x, MyModel.transform.localScale.y, 1f);
        _myScale = MyModel.transform.localScale;

        RoleData.CanHurtAnimation = true;
    }

    /// <summary>
    /// Blend times in seconds, used when track 0 switches from the first animation to the second.
    /// </summary>
    private void Setup_SetAnimationMix()
    {
        MySkeletonAnimation.state.Data.SetMix("Attack", "Idle", 0.5f);
        MySkeletonAnimation.state.Data.SetMix("Walk", "Idle", 0.5f);
        MySkeletonAnimation.state.Data.SetMix("Skill", "Idle", 0.35f);
        MySkeletonAnimation.state.Data.SetMix("Attack", "Walk", 0.2f);
        MySkeletonAnimation.state.Data.SetMix("Attack", "Win", 0.75f);
        MySkeletonAnimation.state.Data.SetMix("Idle", "Walk", 0f);
        // Walk to Idle is set twice; the later call replaces the earlier one, so the blend is 0.75
        // s.
        MySkeletonAnimation.state.Data.SetMix("Walk", "Idle", 0.75f);
        MySkeletonAnimation.state.Data.SetMix("Skill", "Die", 0.3f);
        MySkeletonAnimation.state.Data.SetMix("Die", "Idle", 0f);
    }

    /// <summary>
    /// Public so another skeleton can route its events here. Both handlers read
    /// MySkeletonAnimation, not the skeleton that raised the event.
    /// </summary>
    public void SetupSetAnimationEvent(SkeletonAnimation skeletonAnimation)
    {
        skeletonAnimation.state.Event += Animation_Event;
        skeletonAnimation.state.Complete += Animation_Complete;
    }

    private void Setup_SetHeroIcon()
    {
        if (GameObject.CompareTag("Player"))
        {
        }
    }

    private void Setup_SetShadow()
    {
        _shadow = (GameObject)Instantiate(Resources.Load("Shadow"));
        _shadow.transform.parent = transform;
        _shadow.transform.localPosition = new Vector3(0, 0, 0.5f);
    }

    /// <summary>
    /// Needs an object tagged "Team" in the scene to parent the card under; CardShow plays the card
    /// later.
    /// </summary>
    private void Setup_SetIsDropCard()
    {
        if (!RoleData.IsDropItem)
            return;
        _dropCard = (GameObject)Instantiate(Resources.Load("DropCard"));
        _dropCard.transform.parent = GameObject.FindWithTag("Team").transform;
        _dropCard.GetComponent<DropCard>().Setup(GameObject);
    }

    /// <summary>
    /// SkillType 0 to 13 picks a TargetSelect method. Any other value, including 14, which
    /// Detail_Skill handles, leaves the delegate unchanged.
    /// </summary>
    private void Setup_SetSkillSelectMode()
    {
        switch (RoleData.SkillType)
        {
            case 0:
                SelectSkillTargets = TargetSelect.Owner;
                break;
            case 1:
                SelectSkillTargets = TargetSelect.Random1;
                break;
            case 2:
                SelectSkillTargets = TargetSelect.Random2;
                break;
            case 3:
                SelectSkillTargets = TargetSelect.Random3;
                break;
            case 4:
                SelectSkillTargets = TargetSelect.Horizontal;
                break;
            case 5:
                SelectSkillTargets = TargetSelect.All;
                break;
            case 6:
                SelectSkillTargets = TargetSelect.VerticalFront;
                break;
            case 7:
                SelectSkillTargets = TargetSelect.VerticalBack;
                break;
            case 8:
                SelectSkillTargets = TargetSelect.HpHight;
                break;
            case 9:
                SelectSkillTargets = TargetSelect.Hplow;
                break;
            case 10:
                SelectSkillTargets = TargetSelect.HightAtk;
                break;
            case 11:
                SelectSkillTargets = TargetSelect.HpMaxHight;
                break;
            case 12:
                SelectSkillTargets = TargetSelect.CurrentEnemy;
                break;
            case 13:
                SelectSkillTargets = TargetSelect.VerticalBackBoth;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The lambda reads RoleData.Sound each time it plays, so a later change to the sound takes
    /// effect.
    /// </summary>
    private void Setup_SetAudio()
    {
        AttackAudio = () =>
        {
            AudioController.Play(RoleData.Sound, AudioTool.soundVolume, 0f, 0f);
        };

        AudioHeroOp.Setup(RoleData);
    }

    /// <summary>
    /// Moves the model 0.1 units along negative z in local space; each call moves it again.
    /// </summary>
    private void Setup_Modle()
    {
        MyModel.transform.localPosition -= new Vector3(0, 0, 0.1f);
    }

    /// <summary>
    /// Players aim at the enemy targets held by GameManager, enemies at the player targets. Row 1
    /// tries the row-1 target first, and any other row tries row 2 first, each falling back to the
    /// other row when null.
    /// </summary>
    private void Setup_SetGetTargetMode()
    {
        if (GameObject.CompareTag("Player"))
        {
            if (RoleData.Row == 1)
                SelectAttackTarget = TargetIsEnemyRow1;
            else
                SelectAttackTarget = TargetIsEnemyRow2;
        }
        else
        {
            if (RoleData.Row == 1)
                SelectAttackTarget = TargetIsPlayerRow1;
            else
                SelectAttackTarget = TargetIsPlayerRow2;
        }
    }

    private void Setup_Delegate_AudioFighterAttack()
    {
    }

    private void Setup_Delegate_AudioAncherAttack()
    {
    }

    private void Setup_Delegate_AudioWizardAttack()
    {
    }

    /// <summary>
    /// Slots go back to their setup pose before each switch, so attachments swapped by the previous
    /// animation do not carry over.
    /// </summary>
    private void AnimationChange(MyAnimation type)
    {
        ClearSlots();
        switch (type)
        {
            case MyAnimation.Idle:
                AnimateIdle();
                break;
            case MyAnimation.Attack:
                AnimateAttack();
                break;
            case MyAnimation.Win:
                AnimateWin();
                break;
            case MyAnimation.Die:
                AnimateDie();
                break;
            case MyAnimation.Walk:
                AnimateWalk();
                break;
            case MyAnimation.Hurt:
                AnimateHurt();
                break;
            case MyAnimation.Skill:
                AnimateSkill();
                break;
            default:
                throw new ArgumentOutOfRangeException("type");
        }
    }

    private void SetAnimtionTimeScale(float val)
    {
        MySkeletonAnimation.timeScale = val;
    }

    private void ClearSlots()
    {
        //當技能類型為武器切換技能時，不時行清空槽位的動作，以免武器消失
        if (SkillManager.SkillType == SkillManager.MySkillType.WeaponReplace)
            return;
        MySkeletonAnimation.skeleton.SetSlotsToSetupPose();
    }

    /// <summary>
    /// Idle, Walk and Win loop. Attack, Hurt, Skill and Die play once, so their Complete callback
    /// can start the next step.
    /// </summary>
    private void AnimateIdle()
    {
        MySkeletonAnimation.state.SetAnimation(0, "Idle", true);
    }

    private void AnimateWalk()
    {
        MySkeletonAnimation.state.SetAnimation(0, "Walk", true);
    }

    private void AnimateAttack()
    {
        MySkeletonAnimation.state.SetAnimation(0, "Attack", false);
    }

    private void AnimateWin()
    {
        MySkeletonAnimation.state.SetAnimation(0, "Win", true);
    }

    private void AnimateHurt()
    {
        MySkeletonAnimation.state.SetAnimation(0, "Hurt", false);
    }

    private void AnimateSkill()
    {
        MySkeletonAnimation.state.SetAnimation(0, "Skill", false);
    }

    private void AnimateDie()
    {
        MySkeletonAnimation.state.SetAnimation(0, "Die", false);
    }

    private void State_Idle()
    {
        _state = MyState.Idle;
        AnimationChange(MyAnimation.Idle);
        Detail_Idle();
    }

    private void State_Attack()
    {
        _state = MyState.Attack;
        AnimationChange(MyAnimation.Attack);
        Detail_Attack();
    }

    private void State_Win()
    {
        _state = MyState.Win;
        AnimationChange(MyAnimation.Win);
        Detail_Win();
    }

    private void State_Die()
    {
        _state = MyState.Die;
        AnimationChange(MyAnimation.Die);
        Detail_Die();
    }

    private void State_Skill()
    {
        _state = MyState.Skill;
        AnimationChange(MyAnimation.Skill);
        Detail_Skill();
    }

    private void State_Walk()
    {
        _state = MyState.Walk;
        AnimationChange(MyAnimation.Walk);
        Detail_Walk();
    }

    /// <summary>
    /// Plays the walk loop, but Detail_AdjustPos moves the fighter toward AdjuestTarget rather than
    /// toward the enemy.
    /// </summary>
    private void State_AdjuestPos()
    {
        _state = MyState.AdjustPos;
        AnimationChange(MyAnimation.Walk);
        Detail_AdjustPos();
    }

    private void State_Hurt()
    {
        _state = MyState.Hurt;
        AnimationChange(MyAnimation.Hurt);
        Detail_Hurt();
    }

    /// <summary>
    /// Only the walk loop plays; no Detail step and no movement coroutine start here.
    /// </summary>
    private void State_Escape()
    {
        _state = MyState.Escape;
        AnimationChange(MyAnimation.Walk);
    }

    private bool TryIdle()
    {
        return true;
    }

    private bool TryAdjust()
    {
        return true;
    }

    private bool TyrWalk()
    {
        if (RoleData.HasDebuffIce) //被冰冻
            return false;
        else
            return true;
    }

    /// <summary>
    /// Has a side effect: RoleData.Target is replaced even when the check fails. RangeIn_Target
    /// needs a non-null target, so the null test must come first.
    /// </summary>
    private bool TryAttack()
    {
        RoleData.Target = SelectAttackTarget();
        if (RoleData.Target == null
            || !RangeIn_Target()
            || GameManager.HasTimeOver
            || GameManager.GameOver)
            return false;
        else
            return true;
    }

    private bool TryWin()
    {
        return true;
    }

    /// <summary>
    /// A skill needs: not frozen, normal animation time, GameManager allowing skills, and a
    /// DataManager.MySkillBiSha handler.
    /// </summary>
    private bool TrySkill()
    {
        if (RoleData.HasDebuffIce || !DataSource.AnimationTimeNor
            || !GameManager.SkillCanUse
            || DataManager.MySkillBiSha == null)
            return false;
        else
        {
            return true;
        }
    }

    private bool TryGoFillUp()
    {
        Debug.Log("TryGoFillUp");

        NeedMove = true;

        if (State == MyState.Skill)
            return false;
        else
            return true;
    }

    /// <summary>
    /// A hurt reaction is refused while casting, while frozen, or when RoleData.CanHurtAnimation is
    /// false.
    /// </summary>
    private bool TryHurt()
    {
        if (!RoleData.CanHurtAnimation
            || _state == MyState.Skill
            || RoleData.HasDebuffIce)
            return false;
        else
            return true;
    }

    /// <summary>
    /// NeedMove is set before the check, so it stays true even when this returns false.
    /// </summary>
    private bool TryGoFight()
    {
        NeedMove = true;
        if (!CanGoFight || State == MyState.Skill)
            return false;
        else
            return true;
    }

    private bool TryTeamWalk()
    {
        return true;
    }

    /// <summary>
    /// RoleData.CanDie false makes the Die assignment a no-op.
    /// </summary>
    private bool TryDie()
    {
        if (!RoleData.CanDie)
            return false;

        return true;
    }

    private bool TryEscape()
    {
        return true;
    }

    /// <summary>
    /// The fighter leaves the side lists and becomes unhurtable before the seat, team and killer
    /// are told of the death. The fade started by Die_SetDisable runs for 3 s, so the remaining
    /// steps here run while the body is still active.
    /// </summary>
    private void Detail_Die()
    {
        Die_UnRegistered();
        Die_SetCantHurt();
        Die_MakeFarAway();
        Die_ClearPool();
        Die_DieSendMsToUiSeat();
        // Overrides the AnimationSpeed_Use the setter just restored, so the Die animation plays at
        // speed 1 whatever buffs were active.
        SetAnimtionTimeScale(1.0f);
        Die_SetDisable();
        Die_SendDieMs();

        DieSetupFuJiang();
        DieShowSoul();
        DieDropTreasure();
    }

    private void DieDropTreasure()
    {
        if (RoleData.DropAction != null)
            RoleData.DropAction(this);
    }

    private void DieShowSoul()
    {
        BuffSystem.AddDeath(this, 3);
    }

    private void DieSetupFuJiang()
    {
        if (DataManager.MySpeciaSkill != null)
            DataManager.MySpeciaSkill(this, DataManager, RoleData, null);
    }

    /// <summary>
    /// Restores the resting scale, undoing a walk flip or the skill enlargement.
    /// </summary>
    private void Detail_Idle()
    {
        MyModel.transform.localScale = _myScale;
    }

    private void Die_ClearPool()
    {
        AttackEffectCreator.RemoveAllPrePool();
        SkillManager.RemovePool();
    }

    /// <summary>
    /// Walk uses its own animation speed until the next State assignment restores
    /// AnimationSpeed_Use.
    /// </summary>
    private void Detail_Walk()
    {
        MySkeletonAnimation.timeScale = DataSource.WalkSpeedAdd;

        if (State == MyState.Die)
            return;

        // Character 0 fighters also watch the partner ahead, so they stop behind it before
        // reaching their own target.
        if (RoleData.Character == 0) // front 
        {
            StartCoroutine(Updata_CheckParterPosIn());
            StartCoroutine(Updata_CheckTargetPosIn_Walk());
        }
        else //mid back
        {
            StartCoroutine(Updata_CheckTargetPosIn_Walk());
        }

        // Started last on purpose: the checkers run up to their first yield at once and reset the
        // model scale to _myScale, so GetMoveSpeed flips relative to the resting scale.
        StartCoroutine(Updata_Walk());
    }

    /// <summary>
    /// Hides the blood bar while repositioning. Updata_Walk moves the fighter, and Updata_AdjustPos
    /// decides when to stop and pass the chain on.
    /// </summary>
    private void Detail_AdjustPos()
    {
        if (RoleData.BloodBarOp)
            RoleData.BloodBarOp.BarDisappear();

        StartCoroutine(Updata_Walk());
        StartCoroutine(Updata_AdjustPos());
    }

    /// <summary>
    /// TryAttack has just found a target in range. Facing is set toward it before the range watcher
    /// starts, and the hit itself comes from the "Attack" animation event.
    /// </summary>
    private void Detail_Attack()
    {
        RoleData.Target = SelectAttackTarget();
        SetAttackDirect(RoleData.Target);
        StartCoroutine(Updata_Updata_CheckTargetPosIn_Attack());
    }
    private void Detail_Hurt()
    {

    }

    private void Detail_Win()
    {

    }

    /// <summary>
    /// While casting, the fighter cannot be hurt, cannot take the four debuffs, and plays at
    /// _skillScale size. RestDefense, DetailSkillRest and Ani_SkillEnd undo these when the skill's
    /// events and completion arrive.
    /// </summary>
    private void Detail_Skill()
    {
        if (RoleData.SkillType == 14)
        {
            SkillTargets = TargetSelect.MyRayHeros == null ? TargetSelect.Random1() : new List<HeroManager>{TargetSelect.MyRayHeros};
        }

        // For SkillType 0 to 13 the delegate result replaces whatever the SkillType 14 branch
        // chose.
        if (SelectSkillTargets != null)
            SkillTargets = SelectSkillTargets();

        RoleData.Team.TeamGetSkillMs();

        // Restored by RestDefense when the skill's event carries 0; TalentCanHurt is restored
        // later by SkillUseWuDi.
        RoleData.CanHurt = false;
        if (RoleData.TalentSkill)
            RoleData.TalentCanHurt = false;
        // Invoke keeps its timer through StopAllCoroutines, so ResetJueXing runs 8 s later even if
        // the state changes meanwhile.
        if (RoleData.IsBeiDongSkill == 1)
        {
            RoleData.HasJueXing = true;
            Invoke("ResetJueXing", 8f);
        }

        AudioController.Play(RoleData.HeroId, AudioTool.soundVolume, 0f, 0f);
        CanBeBuff(false);

        // Multiplies the current scale; Ani_SkillEnd goes back to _myScale, not by dividing.
        MyModel.transform.localScale *= _skillScale;
        RoleData.Team.TeamMainManager.SkillShowOn();
        GameManager.EffectImageManager.Setup(RoleData);
        GameManager.EffectImageManager.UiAnimation(this);

        SkillAnimationShow();

        // For these two HeroIds TalentCanHurt returns after 2 s regardless of the talent delay
        // used in DetailSkillRest.
        if (RoleData.HeroId == "10506" || RoleData.HeroId == "40506")
        {
            MakeSureCanHurt();
        }
    }

    /// <summary>
    /// HeroId 40506 keeps HasJueXing and its counters once set.
    /// </summary>
    private void ResetJueXing()
    {
        if (RoleData.HeroId == "40506")
            return;
        RoleData.AllDamage = 0;
        RoleData.HurtDamageAll = 0;
        RoleData.HasJueXing = false;
        RoleData.JueXingCount = 0;
    }

    /// <summary>
    /// Runs at the end of a skill, from Animation_Complete or ImmediateResetSkill: debuffs are
    /// allowed again, the DataManager end hook runs, and for talent skills TalentCanHurt comes back
    /// after a delay.
    /// </summary>
    public void DetailSkillRest()
    {
        CanBeBuff(true);
        if (DataManager.CheckSkillEnd != null)
            DataManager.CheckSkillEnd(this, DataManager, RoleData, null);

        if (RoleData.TalentSkill)
        {
            int timeBuTing = RoleData.Team.TalentSkillManager.JiGaoYiChou;
            // The delay is an int number of seconds taken from the team's
            // TalentSkillManager.JiGaoYiChou.
            Invoke("SkillUseWuDi", timeBuTing);
        }
    }

    private void SkillUseWuDi()
    {
        RoleData.TalentCanHurt = true;
    }

    /// <summary>
    /// Polls every 0.1 s and pauses while the animation is stopped or nearly stopped (|timeScale| ≤
    /// 0.2) or time is not normal. No target leads to Idle; a target in range leads to Attack.
    /// </summary>
    IEnumerator Updata_CheckTargetPosIn_Walk()
    {
        MyModel.transform.localScale = _myScale;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            //如果在闪烁攻击動畫不進行位置和狀態的換算
            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f && DataSource.AnimationTimeNor)
            {
                RoleData.Target = SelectAttackTarget();
                if (!RoleData.Target)
                {
                    State = MyState.Idle;
                    yield break;
                }
                if (RangeIn_Target())
                {
                    //並沒有切換Idle的狀態，立即切換開始等待動畫播放
                    State = MyState.Attack;
                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// Stops a walking fighter once it is close to the hero in the seat ahead, then waits for that
    /// hero to move away.
    /// </summary>
    IEnumerator Updata_CheckParterPosIn()
    {
        MyModel.transform.localScale = _myScale;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f && DataSource.AnimationTimeNor)
            {
                RoleData.Target = SelectAttackTarget();
                if (!RoleData.Target)
                {
                    State = MyState.Idle;
                    yield break;
                }
                if (RangeIn_Partner())
                {
                    // Idle must come before StartCoroutine, because the setter's StopAllCoroutines
                    // would kill a watcher started earlier.
                    State = MyState.Idle;
                    HeroManager partner = GetNearPartner();
                    StartCoroutine(Updata_CheckParterPosOut(partner));
                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// Resumes walking once the partner is more than 6.5 units away.
    /// </summary>
    IEnumerator Updata_CheckParterPosOut(HeroManager partner)
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            //如果在闪烁攻击動畫不進行位置和狀態的換算
            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f && DataSource.AnimationTimeNor)
            {
                if (RangeOut_Partner(partner))
                {
                    State = MyState.Walk;
                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// Counts only unfrozen, normal-time ticks in fixed 0.2 s steps. Example: with AttackRate_Use
    /// 1.0, StateChangeCheck runs after 5 counted ticks, about 1 s, which can start the next
    /// Attack. A state change to Walk or Idle stops this timer first.
    /// </summary>
    IEnumerator Updata_AttackRate()
    {
        float timecount = 0f;
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            //如果在闪烁攻击動畫不進行位置和狀態的換算
            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f && DataSource.AnimationTimeNor)
            {
                // Counts only ticks that pass the check above, so a stopped animation does not
                // advance the attack timer.
                timecount += 0.2f; //Time.deltaTime 在更改该物件时理论上会出现率速的画面

                if (timecount >= RoleData.AttackRate_Use)
                {
                    StateChangeCheck();
                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// Runs while in Attack. When the target leaves range, it waits a random 0.3 to 0.7 s before
    /// walking, so fighters do not all move on the same frame.
    /// </summary>
    IEnumerator Updata_Updata_CheckTargetPosIn_Attack()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            //如果在闪烁攻击動畫不進行位置和狀態的換算
            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f && DataSource.AnimationTimeNor)
            {
                RoleData.Target = SelectAttackTarget();
                if (!RoleData.Target)
                {
                    State = MyState.Idle;
                    yield break;
                }
                else if (RangeOut_Target() && RoleData.Target)
                {
                    //止攻的時候再離開的時候會改變移動狀態
                    //這時候只有往前的移動而走不回去
                    float time = Random.Range(0.3f, 0.7f);
                    yield return new WaitForSeconds(time);
                    State = MyState.Walk;
                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// Polls every frame. When AdjuestTarget is gone, or a destroyed object that Unity treats as
    /// null, this fighter is the end of the chain: it walks and tells GameManager the adjustment is
    /// finished. Otherwise it walks until within 9 units of the target, then starts the target
    /// adjusting.
    /// </summary>
    IEnumerator Updata_AdjustPos()
    {
        while (true)
        {
            yield return null;
            //如果在闪烁攻击動畫不進行位置和狀態的換算
            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f && DataSource.AnimationTimeNor)
            {
                if (!AdjuestTarget)
                {
                    State = MyState.Walk;
                    SendMsToGameManager();
                    yield break;
                }

                // Full 3D distance; the handover below happens at less than 9 units.
                float dis = (AdjuestTarget.Transform.position - Transform.position).magnitude;
                if (dis < 9)
                {
                    AdjuestTarget.State = MyState.AdjustPos;
                    State = MyState.Walk;
                    yield break;
                }

            }
        }
    }


    /// <summary>
    /// Calling with no argument clears the target, which makes this fighter the end of its
    /// AdjustPos chain.
    /// </summary>
    public void GetAdjustTarget(HeroManager target = null)
    {
        AdjuestTarget = target;
    }

    /// <summary>
    /// Strictly less than MyAttackRange. RoleData.Target must be non-null.
    /// </summary>
    private bool RangeIn_Target()
    {
        float a = (RoleData.Target.Transform.position - Transform.position).magnitude;
        if (a < MyAttackRange)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// The camera move runs as a coroutine on this fighter, so a later State change would stop it.
    /// </summary>
    private void SendMsToGameManager()
    {
        StartCoroutine(GameManager.MoveCamera());
        GameManager.FinishAdjustTeam();
    }

    private bool RangeOut_Partner(HeroManager partner)
    {
        float a = (Transform.position - partner.Transform.position).magnitude;
        if (a > 6.5f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Strictly greater than MyAttackRange. At exactly the range, neither this nor RangeIn_Target
    /// holds: TryAttack refuses, but the attack watcher does not leave either.
    /// </summary>
    private bool RangeOut_Target()
    {
        float a = (RoleData.Target.Transform.position - Transform.position).magnitude;
        if (a > MyAttackRange)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A back-seat fighter counts as arrived within 8 units of the middle-seat hero; a middle-seat
    /// fighter within 6.5 units of the head-seat hero. A fighter in any other seat returns false.
    /// </summary>
    private bool RangeIn_Partner()
    {
        if (RoleData.SeatManager.Back && RoleData.SeatManager.MiddleSeat.MyHero)
        {
            HeroManager partner = RoleData.SeatManager.MiddleSeat.MyHero;
            float disP = (Transform.position - partner.Transform.position).magnitude;
            if (disP < 8)
            {
                return true;
            }
        }
        if (RoleData.SeatManager.Middle && RoleData.SeatManager.HeadSeat.MyHero)
        {
            HeroManager partner = RoleData.SeatManager.HeadSeat.MyHero;
            float disP = (Transform.position - partner.Transform.position).magnitude;
            if (disP < 6.5f)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same seat rule as RangeIn_Partner: back seat pairs with the middle hero, any other seat with
    /// the head hero.
    /// </summary>
    private HeroManager GetNearPartner()
    {
        if (RoleData.SeatManager.Back)
        {
            return RoleData.SeatManager.MiddleSeat.MyHero;
        }
        return RoleData.SeatManager.HeadSeat.MyHero;
    }

    /// <summary>
    /// The speed and direction are fixed once when the loop starts, and the fighter then moves in
    /// its local space each frame. The direction only changes through a new Walk or AdjustPos
    /// state.
    /// </summary>
    IEnumerator Updata_Walk()
    {
        RoleData.Target = SelectAttackTarget();
        Vector3 speed = GetMoveSpeed();
        while (true)
        {
            yield return null;
            if (Math.Abs(MySkeletonAnimation.timeScale) > 0.2f && DataSource.AnimationTimeNor)
            {
                Transform.Translate(speed * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Example: a player with _speed (s,0,0) and a target at x ≤ its own gets (-s,0,0), and its
    /// model's x scale is negated. Enemies turn when the target's x is ≥ their own. With no target,
    /// _speed is returned and the facing is untouched.
    /// </summary>
    private Vector3 GetMoveSpeed()
    {
        Vector3 speed = _speed;
        RoleData.Target = SelectAttackTarget();
        if (!RoleData.Target)
            return speed;
        if (GameObject.CompareTag("Player"))
        {
            if (RoleData.Target.Transform.position.x <= Transform.position.x)
            {
                speed *= -1;
                MyModel.transform.localScale = new Vector3(
                    -1.0f * MyModel.transform.localScale.x,
                    MyModel.transform.localScale.y,
                    MyModel.transform.localScale.z);
            }
            else
            {
                MyModel.transform.localScale = _myScale;
            }
        }
        else
        {
            if (RoleData.Target.Transform.position.x >= Transform.position.x)
            {
                speed *= -1;
                MyModel.transform.localScale = new Vector3(
                    -1.0f * MyModel.transform.localScale.x,
                    MyModel.transform.localScale.y,
                    MyModel.transform.localScale.z);
            }
            else
            {
                MyModel.transform.localScale = _myScale;
            }
        }

        return speed;
    }

    /// <summary>
    /// Flips only when the model faces the wrong way, so repeated attacks do not toggle the facing;
    /// otherwise it restores _myScale.
    /// </summary>
    private void SetAttackDirect(HeroManager target)
    {
        if (GameObject.CompareTag("Player"))
        {
            if (target.Transform.position.x <= Transform.position.x)
            {
                if (MyModel.transform.localScale.x > 0)
                {
                    MyModel.transform.localScale = new Vector3(
                        -1.0f * MyModel.transform.localScale.x,
                        MyModel.transform.localScale.y,
                        MyModel.transform.localScale.z);
                }
            }
            else
            {
                MyModel.transform.localScale = _myScale;
            }
        }
        else
        {
            if (target.Transform.position.x >= Transform.position.x)
            {
                if (MyModel.transform.localScale.x < 0)
                {
                    MyModel.transform.localScale = new Vector3(
                        -1.0f * MyModel.transform.localScale.x,
                        MyModel.transform.localScale.y,
                        MyModel.transform.localScale.z);
                }
            }
            else
            {
                MyModel.transform.localScale = _myScale;
            }
        }
    }

    /// <summary>
    /// True for a Character 0 fighter outside the fight seat.
    /// </summary>
    private bool FighterNeedWait()
    {
        if (RoleData.Character == 0
            && !RoleData.SeatManager.FightSeat)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Chooses the next state: attack when in range from the fight seat, or from any seat for
    /// Character other than 0; otherwise walk when a target exists and idle when none does. Each
    /// TryAttack call replaces RoleData.Target.
    /// </summary>
    public void StateChangeCheck()
    {
        if (State == MyState.Die)
            return;

        if (RoleData == null || RoleData.SeatManager == null)
            return;

        // The Attack assignment runs TryAttack once more inside the setter.
        if (RoleData.SeatManager.FightSeat && TryAttack())
        {
            State = MyState.Attack;
            return;
        }
        if (RoleData.Character != 0 && TryAttack())
        {
            State = MyState.Attack;
            return;
        }
        
        // Example: a Character 0 fighter in a middle seat never attacks from here; it walks, and
        // its partner watcher may stop it.
        RoleData.Target = SelectAttackTarget();
        State = RoleData.Target == null ? MyState.Idle : MyState.Walk;
    }

    /// <summary>
    /// Scales both the current and the resting scale, so later restores keep the new size.
    /// </summary>
    public void SetModelScale(float val)
    {
        MyModel.transform.localScale *= val;
        _myScale *= val;
    }

    /// <summary>
    /// The highlight added here is removed by ShowSkillStop.
    /// </summary>
    public void SkillAnimationShow()
    {
        RoleData.Team.TeamMainManager.MakeHightLine(MyModel, true);
        SkillTool.ATKS_SetModleValue(this, 100);
        MySkeletonAnimation.AnimationName = "Skill";
        MySkeletonAnimation.skeleton.SetSlotsToSetupPose();
    }

    /// <summary>
    /// Queued with Invoke, so StopAllCoroutines does not cancel it.
    /// </summary>
    void MakeSureCanHurt()
    {
        Invoke("SkillUseWuDi", 2f);
    }

    /// <summary>
    /// Decides by MySkeletonAnimation.AnimationName, not by the finished track entry. Attack
    /// completion does nothing here because Updata_AttackRate paces the next attack; looping Idle,
    /// Walk and Win are ignored.
    /// </summary>
    public void Animation_Complete(Spine.AnimationState state, int trackindex, int loopcount)
    {
        switch (MySkeletonAnimation.AnimationName)
        {
            case "Hurt":
                CheckMoveAndTryAttack();
                break;
            case "Die":
                // Adds 1 to z after the Die animation, on top of the 10 added by Die_MakeFarAway.
                Transform.position = new Vector3(transform.position.x,
                    transform.position.y, transform.position.z + 1f);
                break;
            // The order matters: restore scale, undo the skill's protections, apply end-of-skill
            // buffs, then pick the next state.
            case "Skill":
                Ani_SkillEnd();
                DetailSkillRest();
                CheckSkillEndBuff();
                StateChangeCheck();
                break;
        }
    }

    /// <summary>
    /// The "Attack" event marks the hit frame. If no hit is allowed during normal time, no timer
    /// starts, and the attack range watcher handles the move to Walk or Idle.
    /// </summary>
    public void Animation_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        switch (e.Data.Name)
        {
            case "Attack":
                if (Ani_TryAttackHit())
                {
                    Ani_AttackHit();
                    StartCoroutine(Updata_AttackRate());
                }
                else if (!DataSource.AnimationTimeNor)
                {
                    // The rate timer waits for normal time before picking the next state.
                    StartCoroutine(Updata_AttackRate());
                }
                break;
            case "Skill":
                Ani_SkillJudge(e.Int);
                break;
        }
    }

    /// <summary>
    /// Uses RangeOut_Target, so a target at exactly MyAttackRange still gets hit.
    /// </summary>
    private bool Ani_TryAttackHit()
    {
        RoleData.Target = SelectAttackTarget();
        if (RoleData.Target == null || RangeOut_Target() || !DataSource.AnimationTimeNor)
            return false;
        else
            return true;
    }

    private bool Ani_TrySkillHit()
    {
        if (SkillTargets.Count == 0 || !DataSource.AnimationTimeNor)
            return false;
        else
            return true;
    }

    private void Ani_AttackHit()
    {
        DataManager.HitObj(RoleData.Target);
        if (AttackAudio != null)
            AttackAudio();
    }

    private void Ani_SkillEnd()
    {
        MyModel.transform.localScale = _myScale;
        if (State == MyState.Die)
            return;
    }

    void SkillEndOther()
    {
        if (DataSource.Boss != null)
        {
            GameManager.SetBossSkill();
        }
    }

    void CheckSkillEndBuff()
    {
        if (DataManager.SkillEndBuff != null)
        {
            DataManager.SkillEndBuff(this, DataManager.SkillEndProType, DataManager.SkillEndValue);
        }
    }

    /// <summary>
    /// The skill's event integer picks the phase: 0 ends the showcase and makes the fighter
    /// hurtable again, 1 plays the sound and spawns the effect; other values do nothing.
    /// </summary>
    private void Ani_SkillJudge(int num = 0)
    {
        switch (num)
        {
            case 0:
                ShowSkillStop();
                RestDefense();
                break;
            case 1:
                if (!DataSource.AnimationTimeNor) //慢动作特效
                {
                    RoleData.Team.TeamMainManager.SkillShowOff();
                }
                AudioHeroOp.Go_SkillSfx();
                SkillManager.MakeEffect();
                break;
        }
    }

    void ShowSkillStop()
    {
        RoleData.Team.TeamMainManager.SkillShowOff();
        RoleData.Team.TeamMainManager.MakeHightLine(MyModel, false);
    }

    void RestDefense()
    {
        RoleData.CanHurt = true;
    }

    /// <summary>
    /// A pending escape takes priority over the normal follow-up after being hurt.
    /// </summary>
    private void Ani_HurtEnd()
    {
        if (RoleData.isEscape == true)
        {
            RoleData.isEscape = false;
            State = MyState.Escape;
        }
        else
            HurtEndStateCheck();
    }

    public void TeamCloseAnimation()
    {
        MySkeletonAnimation.enabled = false;
    }

    public void TeamOpenAnimation()
    {
        MySkeletonAnimation.enabled = true;
    }

    /// <summary>
    /// Stopping time also pauses every polling loop and Updata_Walk, because they check |timeScale|
    /// &gt; 0.2.
    /// </summary>
    public void TeamStopAnimation()
    {
        MySkeletonAnimation.timeScale = 0;
    }

    /// <summary>
    /// Restores AnimationSpeed_Use, not the walk speed Detail_Walk set.
    /// </summary>
    public void TeamRecoverAnimation()
    {
        MySkeletonAnimation.timeScale = RoleData.AnimationSpeed_Use;
    }

    public void TeamAiSkillUse()
    {
        HeroAiManager.SkillCountGo();
    }

    public void TeamBloodBarDisactivate()
    {
        BloodBarDisactivate();
    }

    /// <summary>
    /// The row fallbacks chosen in Setup_SetGetTargetMode: the preferred row's target, or the other
    /// row's when it is null.
    /// </summary>
    private HeroManager TargetIsEnemyRow1()
    {
        return GameManager.TargetEnemy1 ?? GameManager.TargetEnemy2;
    }

    private HeroManager TargetIsEnemyRow2()
    {
        return GameManager.TargetEnemy2 ?? GameManager.TargetEnemy1;
    }

    private HeroManager TargetIsPlayerRow1()
    {
        return GameManager.TargetPlayer1 ?? GameManager.TargetPlayer2;
    }

    private HeroManager TargetIsPlayerRow2()
    {
        return GameManager.TargetPlayer2 ?? GameManager.TargetPlayer1;
    }

    /// <summary>
    /// Fades alpha from 1 to 0 over 3 s on a tween tied to GameObject, which ResetData cancels on
    /// revive.
    /// </summary>
    void Die_SetDisable()
    {
        LeanTween.value(GameObject, Die_SetTweenValue, 1, 0.0f, 3.0f).setOnComplete(Die_OnFinishDisable);
    }

    void Die_SetTweenValue(float val)
    {
        MySkeletonAnimation.skeleton.A = val;
        // Runs on every tween update, so the body goes under GameManager.Tomb on the first tick
        // and stays there.
        Transform.parent = GameManager.Tomb; //把角色移到墳塚層級下面
    }
    /// <summary>
    /// Alpha goes back to 1 after hiding, so a revived fighter is visible again.
    /// </summary>
    void Die_OnFinishDisable()
    {
        GameObject.SetActive(false);
        MySkeletonAnimation.skeleton.A = 1.0f;
    }

    void Die_SetCantHurt()
    {
        RoleData.CanHurt = false;
    }

    /// <summary>
    /// Distances here use the full 3D magnitude, so the 10 added to z also adds to the distance
    /// between this body and other fighters.
    /// </summary>
    void Die_MakeFarAway()
    {
        Transform.position += new Vector3(0, 0, 10);
    }

    /// <summary>
    /// RoleData.DamageSource must hold whoever dealt the killing damage, since its DataManager is
    /// called without a check.
    /// </summary>
    void Die_SendDieMs()
    {
        RoleData.SeatManager.GetDieMS(this);
        RoleData.Team.HeroDie(this, 0);
        RoleData.DamageSource.DataManager.KillOne(this);
        if (GameObject.CompareTag("Player"))
            return;
    }

    /// <summary>
    /// Only players have a UI seat to mark; enemies return early.
    /// </summary>
    void Die_DieSendMsToUiSeat()
    {
        if (GameObject.CompareTag("Enemy"))
            return;
        RoleData.UiSeat.UiState = UISeat.State.CdDie;
    }

    void CheckMoveAndTryAttack()
    {
        StateChangeCheck();
    }

    private void Die_UnRegistered()
    {
        if (GameObject.CompareTag("Player"))
        {
            PlayerHeros.Remove(this);
            // Points the team at the shared static list itself, which now lacks this hero.
            RoleData.Team.MyHeros = PlayerHeros;
        }
        else
        {
            switch (RoleData.Wave)
            {
                case 1:
                    Enemy1Heros.Remove(this);
                    break;
                case 2:
                    Enemy2Heros.Remove(this);
                    break;
                case 3:
                    Enemy3Heros.Remove(this);
                    break;
            }
        }
    }

    /// <summary>
    /// Registers the fighter again before resetting it; the reset expects the object to be back
    /// under a SeatManager parent.
    /// </summary>
    public void Revive()
    {
        Setup_Register();
        ResetData();
    }

    void ResetData()
    {
        // Stops a death fade still running, so its completion cannot deactivate the revived
        // fighter.
        LeanTween.cancel(GameObject);
        RoleData.Hp = RoleData.HpMax;
        RoleData.CanHurt = true;
        // The setter ignores everything while the state is Die, so the field is cleared first; the
        // State assignment then plays Idle and runs Detail_Idle.
        _state = MyState.Idle;
        State = MyState.Idle;
        ClearSlots();
        // The death fade moved the fighter under Tomb; TeamRevive has already put it back under
        // its seat.
        GameObject.transform.parent.GetComponent<SeatManager>().MyHero = this;
        MySkeletonAnimation.skeleton.A = 1f;
        GameObject.SetActive(true);
        if (_shadow != null)
            _shadow.SetActive(true);
        RoleData.UiSeat.Revive();
    }

    private void CardShow()
    {
        if (_dropCard != null)
            _dropCard.GetComponent<DropCard>().Animation();
    }
    void BloodBarDisactivate()
    {
        if (RoleData.BloodBarOp)
            RoleData.BloodBarOp.BarRemove();
    }

    /// <summary>
    /// Runs the whole end-of-skill sequence without waiting for the Skill animation to complete,
    /// and also restarts the player's cooldown UI and the boss skill hook.
    /// </summary>
    public void ImmediateResetSkill()
    {
        ResetCdRun();
        ShowSkillStop();
        Ani_SkillEnd();
        DetailSkillRest();
        CheckSkillEndBuff();
        StateChangeCheck();
        SkillEndOther();
    }
    /// <summary>
    /// False blocks all four debuffs while casting; DetailSkillRest passes true.
    /// </summary>
    void CanBeBuff(bool t)
    {
        RoleData.CanFrozen = t;
        RoleData.CanFired = t;
        RoleData.CanThundered = t;
        RoleData.CanPoisoned = t;
    }

    /// <summary>
    /// Sets the root transform to the model's resting scale; MyModel is left unchanged.
    /// </summary>
    public void ReScale()
    {
        transform.localScale = _myScale;
    }

    void ResetCdRun()
    {
        if (GameObject.CompareTag("Enemy"))
            return;
        RoleData.UiSeat.UiState = UISeat.State.CdRun;
    }

    /// <summary>
    /// Pauses a running player cooldown; a ready skill and enemies are left alone.
    /// </summary>
    public void CdStop()
    {
        if (RoleData.UiSeat.UiState == UISeat.State.CdReady
            || GameObject.CompareTag("Enemy"))
            return;
        RoleData.UiSeat.UiState = UISeat.State.CdWait;
    }

    /// <summary>
    /// Resumes the cooldown unless it is ready or the skill is already firing.
    /// </summary>
    public void CdContinue()
    {
        if (RoleData.UiSeat.UiState == UISeat.State.CdReady
            || GameObject.CompareTag("Enemy")
            || RoleData.UiSeat.UiState == UISeat.State.SkillGo)
            return;
        RoleData.UiSeat.UiState = UISeat.State.CdRun;
    }

    /// <summary>
    /// Reads the seat from transform.parent instead of RoleData.SeatManager. Unlike
    /// StateChangeCheck, it has no Walk fallback: a Character 0 fighter outside the fight seat
    /// idles.
    /// </summary>
    public void AttackTry()
    {
        if (State == MyState.Die)
            return;

        if (transform.parent.GetComponent<SeatManager>().FightSeat)
        {
            State = MyState.Attack;
        }
        else if (RoleData.Character == 0)
        {
            State = MyState.Idle;
        }
        else
        {
            State = MyState.Attack;
        }
    }

    /// <summary>
    /// Changes only the resting scale, so it shows at the next restore to _myScale, such as
    /// Ani_SkillEnd.
    /// </summary>
    public void Skill_SetScale(float val)
    {
        _myScale *= val;
    }

    /// <summary>
    /// Calls State_Attack or State_Idle directly, skipping the setter, so running coroutines keep
    /// going and the time scale is not restored.
    /// </summary>
    private void HurtEndStateCheck()
    {
        if (State == MyState.Die)
            return;

        if (RoleData.SeatManager.FightSeat && TryAttack())
            State_Attack();
        else
            State_Idle();
    }

    /// <summary>
    /// Only Character 0 fighters have their UI seat set to CdReady here.
    /// </summary>
    public void TryCdReady()
    {
        if (RoleData.Character != 0)
            return;
        RoleData.UiSeat.UiState = UISeat.State.CdReady;
    }

    /// <summary>
    /// Freezes the fighter by stopping its loops and pausing the animation; while HasDebuffIce is
    /// set, the Walk, Skill and Hurt checks also refuse.
    /// </summary>
    public void BuffAffect_AddIce()
    {
        StopAllCoroutines();
        MySkeletonAnimation.timeScale = 0;
    }
    /// <summary>
    /// Restores the animation speed, then StateChangeCheck restarts the right loop.
    /// </summary>
    public void BuffAffect_ClearIce()
    {
        MySkeletonAnimation.timeScale = RoleData.AnimationSpeed_Use;
        StateChangeCheck();
    }

    public void BuffAffect_AddIce_AddFire()
    {

    }
    public void BuffAffect_AddThunder()
    {

    }
    public void BuffAffect_AddPoinson()
    {

    }

    public void BuffAffect_ClearIce_AddFire()
    {

    }
    public void BuffAffect_ClearThunder()
    {

    }
    public void BuffAffect_ClearPoinson()
    {
    }
}
