/*
 * Picks battle targets for the hero this component sits on, reading both sides from
 * RoleData.Team.MyHeros and RoleData.Team.CurentEnemyHeros. GetSkillTarget routes a SkillType plus
 * a side (Type) to a single-hero picker. GetSkillTargets routes a SkillTypes value to a list
 * picker, whose side comes from RoleData.SkillTargetType through SelectOwernOrEnmey. Awake must
 * run before any picker that reads RoleData or HeroManager, because it caches them from the same
 * GameObject. Several list pickers return the list object read from RoleData.Team rather than a
 * new list, so callers that modify a result may be modifying that list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TargetSelect : MonoBehaviour
{
    //==============================SkillTargetType===========================================
    public enum SkillType
    {
        /// <summary>
        /// Each value selects one of the single-target pickers in GetSkillTarget. CurrentEnemy has
        /// no picker there, so it yields null.
        /// </summary>
        RandomOne,
        HpHight,
        Hplow,
        HpMaxHight,
        HightAtk,
        CurrentEnemy,
    }
    /// <summary>
    /// Multi-target selectors dispatched by GetSkillTargets. For most of them the side comes from
    /// RoleData.SkillTargetType, not from this value.
    /// </summary>
    public enum SkillTypes
    {
        //1随机1个目标
        Random1,
        //2随机2个目标
        Random2,
        //3随机3个目标
        Random3,
        //4横排
        Horizontal,
        //5全体
        All,
        //6竖排前
        VerticalFront,
        //7 竖排后
        VerticalBack,
        //8 生命值最高
        HpHight,
        //9生命值最低
        Hplow,
        //10最大生命值最高
        HpMaxHight,
        //11攻击力最高
        HightAtk,
        //12当前攻击目标
        CurrentEnemy,
        //13 竖排后（支援）
        VerticalBackBoth,
    }

    /// <summary>
    /// Cached in Awake from the same GameObject.
    /// </summary>
    [HideInInspector]public DataManager DataManager;

    /// <summary>
    /// The caster's data, cached in Awake; it supplies Team, Seat, SkillTargetType and Target to
    /// the pickers.
    /// </summary>
    [HideInInspector]public RoleData RoleData;

    /// <summary>
    /// The caster's own HeroManager, which Owner wraps in a list.
    /// </summary>
    [HideInInspector]public HeroManager HeroManager;

    /// <summary>
    /// Holds whatever hero was last passed to TargetByRay.
    /// </summary>
    [HideInInspector]public HeroManager MyRayHeros;

    //==============================targetType============================================

    public enum Type
    {
        /// <summary>
        /// The single-target pickers compare the side against this value's number, 0, to choose the
        /// caster's team; enemy (1) selects the enemy list.
        /// </summary>
        owner,
        enemy,
    }

    void Awake()
    {
        // GetComponent searches only this GameObject, so RoleData, HeroManager and DataManager
        // must be attached alongside TargetSelect, or these fields stay null.
        RoleData = GetComponent<RoleData>();
        HeroManager = GetComponent<HeroManager>();
        DataManager = GetComponent<DataManager>();
    }
    public void Setup()
    {
    }

    #region 根据敌我和技能来选择目标

    /// <summary>
    /// Returns null for CurrentEnemy, and for an empty side in every case except RandomOne, which
    /// needs at least one hero to index.
    /// </summary>
    public HeroManager GetSkillTarget(SkillType skillType, Type type)
    {
        HeroManager target = null;

        switch (skillType)
        {
            case SkillType.RandomOne:
                target = RandomOne(type);
                break;
            case SkillType.HpHight:
                target = HpHightOne(type);
                break;
            case SkillType.Hplow:
                target = HpLowOne(type);
                break;
            case SkillType.HpMaxHight:
                target = HpMaxHightOne(type);
                break;
            case SkillType.HightAtk:
                target = HightAtkOne(type);
                break;
            case SkillType.CurrentEnemy:
                break;
            default:
                throw new ArgumentOutOfRangeException("type");
        }
        return target;

    }

    #endregion

    #region 技能选择单目标

    /// <summary>
    /// Scans from the last entry to the first and replaces on ties (&gt;=), so among equal Hp the
    /// earliest list entry wins; e.g. Hp [50, 80, 80] selects index 1. Because the scan starts from
    /// 0, a side with no heroes or only negative Hp yields null.
    /// </summary>
    public HeroManager HpHightOne(Type type) //生命值最高
    {
        int maxHp = 0;
        HeroManager target = null;
        List<HeroManager> sourceList;
        if (((int)type) == (int)TargetSelect.Type.owner)
        {
            sourceList = RoleData.Team.MyHeros;
        }
        else
        {
            sourceList = RoleData.Team.CurentEnemyHeros;
        }

        for (int i = sourceList.Count - 1; i >= 0; i--)
        {
            int hp = sourceList[i].RoleData.Hp;
            if (hp >= maxHp)
            {
                maxHp = hp;
                target = sourceList[i];
            }
        }
        return target;
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so the index lies in 0..Count-1. The
    /// side must hold at least one hero, because Range(0,0) returns 0 and that index is read
    /// without a count check.
    /// </summary>
    public HeroManager RandomOne(Type type) //随机选择一个对象
    {
        List<HeroManager> sourceList;
        if (((int)type) == (int)TargetSelect.Type.owner)
        {
            sourceList = RoleData.Team.MyHeros;
        }
        else
        {
            sourceList = RoleData.Team.CurentEnemyHeros;
        }

        int index = UnityEngine.Random.Range(0, sourceList.Count);
       
        HeroManager target = sourceList[index];
        return target;
    }

    /// <summary>
    /// Mirror of HpHightOne. Starting at int.MaxValue with &lt;= lets any hero qualify, and ties
    /// resolve to the earliest list entry; an empty side gives null.
    /// </summary>
    public HeroManager HpLowOne(Type type) //生命值最低
    {
        int lowHp = int.MaxValue;
        HeroManager target = null;
        List<HeroManager> sourceList; //带上敌我
        if (((int)type) == (int)TargetSelect.Type.owner)
        {
            sourceList = RoleData.Team.MyHeros;
        }
        else
        {
            sourceList = RoleData.Team.CurentEnemyHeros;
        }


        for (int i = sourceList.Count - 1; i >= 0; i--)
        {
            int hp = sourceList[i].RoleData.Hp;
            if (hp <= lowHp)
            {
                lowHp = hp;
                target = sourceList[i];
            }
        }

        return target;
    }
    /// <summary>
    /// 选中目标按照从小到大排序，num如果超出数量，直接返回
    /// </summary>
    public List<HeroManager> HpLowOneMore(Type type, int num = 0) //生命值最低
    {
        // This is a copy of the team's list, so the sort below leaves MyHeros and
        // CurentEnemyHeros in their original order.
        List<HeroManager> sourceList = new List<HeroManager>(type == Type.owner ? RoleData.Team.MyHeros : 
            RoleData.Team.CurentEnemyHeros);

        // Sorts ascending by current Hp using subtraction. List.Sort is not stable, so heroes with
        // equal Hp may come out in either order.
        sourceList.Sort((x, y) => { return x.RoleData.Hp - y.RoleData.Hp; });

        List<HeroManager> target = new List<HeroManager>();
        // The default num of 0 takes this branch and returns an empty list. With 4 heroes, num 2
        // gives the two lowest and num 6 gives all 4 sorted.
        if (num <= sourceList.Count)
        {
            for (int i = 0; i < num; i++)
            {
                target.Add(sourceList[i]);
            }
        }
        else
        {
            target.AddRange(sourceList);
        }
        // Logs each chosen hero's name before returning.
        target.ForEach(x=>Debug.Log("[dev:b]HpLowOneMore"+x.RoleData.Name));
        return target;
    }

    /// <summary>
    /// Same scan as HpHightOne but on HpMax. Ties favour the earliest entry, and an empty side
    /// returns null.
    /// </summary>
    public HeroManager HpMaxHightOne(Type type) //最大生命值最高
    {
        int maxHp = 0;
        HeroManager target = null;
        List<HeroManager> sourceList;
        if (((int)type) == (int)TargetSelect.Type.owner)
        {
            sourceList = RoleData.Team.MyHeros;
        }
        else
        {
            sourceList = RoleData.Team.CurentEnemyHeros;
        }

        for (int i = sourceList.Count - 1; i >= 0; i--)
        {
            int hp = sourceList[i].RoleData.HpMax;
            if (hp >= maxHp)
            {
                maxHp = hp;
                target = sourceList[i];
            }
        }
        return target;
    }

    /// <summary>
    /// Same scan on ATK. A hero needs ATK of at least 0 to be picked, and equal ATK resolves to the
    /// earliest list entry.
    /// </summary>
    public HeroManager HightAtkOne(Type type) //攻击力最高
    {
        int maxAtk = 0;
        HeroManager target = null;
        List<HeroManager> sourceList;
        if (((int)type) == (int)TargetSelect.Type.owner)
        {
            sourceList = RoleData.Team.MyHeros;
        }
        else
        {
            sourceList = RoleData.Team.CurentEnemyHeros;
        }

        for (int i = sourceList.Count - 1; i >= 0; i--)
        {
            int atk = sourceList[i].RoleData.ATK;
            if (atk >= maxAtk)
            {
                maxAtk = atk;
                target = sourceList[i];
            }
        }
        return target;
    }
    #endregion

    #region 技能选择多个目标

    /// <summary>
    /// Most cases draw on SelectOwernOrEnmey, so the side follows RoleData.SkillTargetType.
    /// CurrentEnemy uses RoleData.Target instead, and VerticalBackBoth returns null.
    /// </summary>
    public List<HeroManager> GetSkillTargets(SkillTypes type)
    {
        List<HeroManager> targets;

        switch (type)
        {
            case SkillTypes.Random1: //随机选择一个
                targets = RandomNum(1);
                break;
            case SkillTypes.Random2://随机选择2个
                targets = RandomNum(2);
                break;
            case SkillTypes.Random3: //随机选择3个
                targets = RandomNum(3);
                break;
            case SkillTypes.Horizontal: //第1排或第二排
                targets = Horizontal();
                break;
            case SkillTypes.All://全体
                targets = All();
                break;
            case SkillTypes.VerticalFront: //前一排
                targets = VerticalFront();
                break;
            case SkillTypes.VerticalBack: //后一排
                targets = VerticalBack();
                break;
            case SkillTypes.HpHight: //生命值最高
                targets = HpHight();
                break;
            case SkillTypes.Hplow: //生命值最低
                targets = Hplow();
                break;
            case SkillTypes.HpMaxHight: //生命值上线最高
                targets = HpMaxHight();
                break;
            case SkillTypes.HightAtk: //攻击力最高
                targets = HightAtk();
                break;
            case SkillTypes.CurrentEnemy://当前攻击目标
                targets = CurrentEnemy();
                break;
            case SkillTypes.VerticalBackBoth:
                targets = VerticalBackBoth();
                break;
            default:
                throw new ArgumentOutOfRangeException("type");
        }
        return targets;
    }


    /// <summary>
    /// Wraps the caster's own HeroManager in a one-element list.
    /// </summary>
    public List<HeroManager> Owner() //获得技能释放者
    {
        HeroManager ownerHeroManager = HeroManager;
        List<HeroManager> owners = new List<HeroManager>() { ownerHeroManager };
        return owners;
    }

    /// <summary>
    /// Unlike the other pickers, null or empty input returns null rather than an empty list.
    /// </summary>
    public List<HeroManager> Random1(List<HeroManager> list)  //从目标列表中随机选择一个   技能fisrt用
    {
        List<HeroManager> targets = new List<HeroManager>();

        if (list == null || list.Count == 0)
        {
            return null;
        }

        int index = UnityEngine.Random.Range(0, list.Count);
        HeroManager target = list[index];
        targets.Add(target);
        return targets;
    }

    /// <summary>
    /// targetType 0 reads the caster's team and 1 the enemy team; any other value gives an empty
    /// list. The index is read without a count check, so the chosen side must hold at least one
    /// hero.
    /// </summary>
    public List<HeroManager> RandomOne(int  targetType) //随机1个
    {
        List<HeroManager> sourceList;
        switch (targetType)
        {
            case 0: //自己
                sourceList = RoleData.Team.MyHeros;
                break;
            case 1:
                sourceList = RoleData.Team.CurentEnemyHeros;
                break;
                
            default:
                sourceList = new List<HeroManager>(){};
                break;
        }

        List<HeroManager> targets = new List<HeroManager>();

        int index = UnityEngine.Random.Range(0, sourceList.Count);
        HeroManager target = sourceList[index];
        targets.Add(target);
        return targets;
    }

    /// <summary>
    /// The side comes from SelectOwernOrEnmey, so it follows RoleData.SkillTargetType.
    /// </summary>
    public List<HeroManager> RandomNum(int num)  //随机水个
    {
        List<HeroManager> targets = new List<HeroManager>();
        List<HeroManager> list;

        list = SelectOwernOrEnmey();

        //数量够，直接返回
        if (list.Count <= num)
        {
            // When the side has num heroes or fewer, the list from SelectOwernOrEnmey is returned
            // as it is.
            return list;
        }

        //随机取几个
        List<HeroManager> copyList = new List<HeroManager>(list);
        // Draws without replacement: each pass picks from what remains, removes it, and stops once
        // num are taken. With 5 heroes and num 2, the first draw is from 5 and the second from 4,
        // then the check 2 > 1 breaks.
        for (int i = copyList.Count - 1; i >= 0; i--)
        {
            int index = UnityEngine.Random.Range(0, copyList.Count);
            targets.Add(copyList[index]);
            copyList.Remove(copyList[index]);
            if (targets.Count > num - 1) //大于等于num直接返回
            {
                break;
            }
        }
        return targets;
    }

    /// <summary>
    /// Maps targetType to a side the same way as RandomOne(int).
    /// </summary>
    public List<HeroManager> RandomTwo(int targetType)  //随机2个
    {
        List<HeroManager> sourceList;

        switch (targetType)
        {
            case 0:
                sourceList = RoleData.Team.MyHeros;
                break;
            case 1:
                sourceList = RoleData.Team.CurentEnemyHeros;
                break;
            default:
                sourceList = new List<HeroManager>();
                break;
        }


        List<HeroManager> targets = new List<HeroManager>();
        int count = sourceList.Count;

        // A single hero is returned alone via SelectFirst.
        if (count  < 2 && count > 0) //当只有1个选择中的时候，只返回1个
        {
              return SelectFirst(sourceList);


        }
        int index1 = UnityEngine.Random.Range(0, count);
        int index2 = UnityEngine.Random.Range(0, count);

        // The two draws are independent and can coincide; instead of redrawing, the first two
        // entries are used. With no heroes both draws are 0, so they are reset here, and the empty
        // check below returns before any index is read.
        if (index1 == index2)
        {
            index1 = 0;
            index2 = 1;
        }

        if (sourceList.Count == 0)
        {
            return targets;
        }

        HeroManager target1 = sourceList[index1];
        HeroManager target2 = sourceList[index2];
      
        targets.Add(target1);
        targets.Add(target2);
        return targets;
    }

    /// <summary>
    /// The caller must pass a non-empty list.
    /// </summary>
    private List<HeroManager> SelectFirst(List<HeroManager> list)  //选中第一个
    {
        List<HeroManager> target = new List<HeroManager>() { list[0] };
        return target;
    }

    /// <summary>
    /// Below 3 heroes this falls back to RandomTwo(targetType), which keeps the same side. At
    /// exactly 3, the live list is returned.
    /// </summary>
    public List<HeroManager> RandomThree(int targetType) //随机3个
    {
        List<HeroManager> sourceList;
        List<HeroManager> targets = new List<HeroManager>();
        switch (targetType)
        {
            case 0:
                sourceList = RoleData.Team.MyHeros;
                break;
            case 1:
                sourceList = RoleData.Team.CurentEnemyHeros;
                break;
            default:
                sourceList = new List<HeroManager>();
                break;
        }

        int count = sourceList.Count;
        if (count < 3)
        {
            // So 1 hero gives 1 target, 2 heroes give both, and an empty side gives an empty list.
            return RandomTwo(targetType); //如果数量不够3个，就随机2个
        }
        if (count == 3)
        {
            targets = sourceList;
            return targets;
        }

        int index1 = UnityEngine.Random.Range(0, count);
        int index2 = UnityEngine.Random.Range(0, count);
        int index3 = UnityEngine.Random.Range(0, count);

        // Any collision among the three independent draws falls back to the first three list
        // entries rather than redrawing. With 4 heroes only 24 of the 64 equally likely draws are
        // all distinct, so the result is usually entries 0, 1 and 2.
        if (index1 == index2 || index1 == index3 || index2 == index3)
        {
            HeroManager target1 = sourceList[0];
            HeroManager target2 = sourceList[1];
            HeroManager target3 = sourceList[2];
            targets.Add(target1);
            targets.Add(target2);
            targets.Add(target3);
            return targets;
        }

        HeroManager bTarget1 = sourceList[index1];
        HeroManager bTarget2 = sourceList[index2];
        HeroManager bTarget3 = sourceList[index3];

        targets.Add(bTarget1);
        targets.Add(bTarget2);
        targets.Add(bTarget3);
        return targets;
    }

    /// <summary>
    /// Random1 to Random6 are fixed-count wrappers over RandomNum. They share its side selection
    /// and its return of the source list when the side has no more heroes than requested.
    /// </summary>
    public List<HeroManager> Random1()  //随机1个
    {
        List<HeroManager> target = RandomNum(1);
        return target;
    }

    public List<HeroManager> Random2() //随机2个
    {
        List<HeroManager> target = RandomNum(2);
        return target;
    }

    public List<HeroManager> Random3() //随机3个
    {
        List<HeroManager> target = RandomNum(3);
        return target;
    }

    public List<HeroManager> Random4() //随机4个
    {
        List<HeroManager> target = RandomNum(4);
        return target;
    }

    public List<HeroManager> Random5() //随机5个
    {
        List<HeroManager> target = RandomNum(5);
        return target;
    }

    public List<HeroManager> Random6() //随机6个
    {
        List<HeroManager> target = RandomNum(6);
        return target;
    }

    /// <summary>
    /// The caster's Seat picks the row: seats 1-3 form one row and 4-6 the other. Matching heroes
    /// are collected in reverse list order, and if none match the whole side is returned; e.g. a
    /// caster at seat 5 facing foes only in seats 1 and 2 hits both.
    /// </summary>
    public List<HeroManager> Horizontal() //横排 1:2:3 ||4:5:6
    {
        List<HeroManager> sourceList = SelectOwernOrEnmey();
        List<HeroManager> target = new List<HeroManager>();
        if (RoleData.Seat <= 3) //为上排
        {
            for (int i = sourceList.Count - 1; i >= 0; i--)
            {
                if (sourceList[i].RoleData.Seat <= 3)
                {
                    target.Add(sourceList[i]);
                }
            }
            return target.Count == 0 ? sourceList : target;
        }

        for (int i = sourceList.Count - 1; i >= 0; i--) //下排
        {
            if (sourceList[i].RoleData.Seat > 3) 
            {
                target.Add(sourceList[i]);
            }
        }
        return target.Count == 0 ? sourceList : target;
    }

    /// <summary>
    /// Returns the side list from SelectOwernOrEnmey itself.
    /// </summary>
    public List<HeroManager> All() //全体
    {
        List<HeroManager> sourceList = SelectOwernOrEnmey();
        return sourceList;
    }

    /// <summary>
    /// 0 is the caster's team, 1 the enemy team, and other values a new empty list.
    /// </summary>
    public List<HeroManager> AllTargets(int targetType)
    {
        List<HeroManager> sourceList;
        switch (targetType)
        {
            case 0:
                sourceList = RoleData.Team.MyHeros;
                break;
            case 1:
                sourceList = RoleData.Team.CurentEnemyHeros;
                break;
            default:
                sourceList = new List<HeroManager>();
                break;
        }
        return sourceList;
    }

    /// <summary>
    /// Only seats 1 and 4 qualify. Unlike Horizontal there is no fallback, so the list is empty
    /// when neither seat is occupied.
    /// </summary>
    public List<HeroManager> VerticalFront() //目标单体或群体前排 1:4
    {
        List<HeroManager> sourceList = SelectOwernOrEnmey();
        List<HeroManager> target = new List<HeroManager>();

        for (int i = sourceList.Count - 1; i >= 0; i--)
        {
            if (sourceList[i].RoleData.Seat == 1 || sourceList[i].RoleData.Seat == 4)
            {
                target.Add(sourceList[i]);
            }
        }
        return target;
    }

    /// <summary>
    /// Splits the side into seats 1-3 and seats above 3, sorts each group by Seat, and takes the
    /// highest seat in each group, so at most two heroes come back. If seat 3 is gone but seats 1
    /// and 2 remain, seat 2 is chosen.
    /// </summary>
    public List<HeroManager> VerticalBack() //目标单体或群体后排 1:2:3||4:5:6
    {
        //如果选择的那行某个死了，会补上
        List<HeroManager> sourceList = SelectOwernOrEnmey();
        List<HeroManager> target = new List<HeroManager>();
        List<HeroManager> first = new List<HeroManager>();
        List<HeroManager> second = new List<HeroManager>();
        
        //1.先把上下两排分开
        for (int i = sourceList.Count - 1; i >= 0; i--)
        {
            if (sourceList[i].RoleData.Seat <=3 ) //上排
            {
                first.Add(sourceList[i]);
            }
            else
            {
                second.Add(sourceList[i]);
            }
        }
        //2.取离最后的一个
        first.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        second.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        if (first.Count != 0)
        {
            HeroManager t = first[(first.Count - 1)];//第一排最后一个
            target.Add(t);
        }
        if (second.Count != 0)
        {
            HeroManager t = second[(second.Count - 1)];//第二排最后一个
            target.Add(t);

        }
        return target;
    }

    /// <summary>
    /// Same tie and threshold rules as HpHightOne, but an empty side yields a list holding one null
    /// entry rather than an empty list.
    /// </summary>
    public List<HeroManager> HpHight() //生命值最高
    {
        List<HeroManager> sourceList = SelectOwernOrEnmey();
        List<HeroManager> t = new List<HeroManager>();
        int maxHp = 0;
        HeroManager target = null;
        for (int i = sourceList.Count - 1; i >= 0; i--)
        {
            int hp = sourceList[i].RoleData.Hp;
            if (hp >= maxHp)
            {
                maxHp = hp;
                target = sourceList[i];
            }
        }
        t.Add(target);
        return t;
    }

    /// <summary>
    /// Picks the lowest current Hp, with ties going to the earliest entry. An empty side gives a
    /// one-element list containing null.
    /// </summary>
    public List<HeroManager> Hplow() //生命值最低
    {
        List<HeroManager> sourceList = SelectOwernOrEnmey();
        List<HeroManager> t = new List<HeroManager>();
        int lowHp = int.MaxValue;
        HeroManager target = null;
        for (int i = sourceList.Count - 1; i >= 0; i--)
        {
            int hp = sourceList[i].RoleData.Hp;
            if (hp <= lowHp)
            {
                lowHp = hp;
                target = sourceList[i];
            }
        }
        t = new List<HeroManager>() { target };
        return t;
    }

    /// <summary>
    /// Uses a strict &gt; on HpMax, so unlike the other scans a tie goes to the later list entry:
    /// HpMax [100, 100] picks index 1. A side whose HpMax values are all 0 or less yields a list
    /// holding null.
    /// </summary>
    public List<HeroManager> HpMaxHight() //最大生命值最高
    {
        List<HeroManager> sourceList = SelectOwernOrEnmey();
        List<HeroManager> t = new List<HeroManager>();
        int maxHp = 0;
        HeroManager target = null;
        for (int i = sourceList.Count - 1; i >= 0; i--)
        {
            if (sourceList[i].RoleData.HpMax > maxHp)
            {
                maxHp = sourceList[i].RoleData.HpMax;
                target = sourceList[i]; 
            }
        }
        t = new List<HeroManager>() { target };
        return t;
    }

    /// <summary>
    /// Picks the highest ATK, with ties going to the earliest entry. An empty side gives a list
    /// holding null.
    /// </summary>
    public List<HeroManager> HightAtk() //攻击力最高
    {
        List<HeroManager> sourceList = SelectOwernOrEnmey();
        List<HeroManager> t = new List<HeroManager>();
        int maxAtk = 0;
        HeroManager target = null;
        for (int i = sourceList.Count - 1; i >= 0; i--)
        {
            int atk = sourceList[i].RoleData.ATK;
            if (atk >= maxAtk)
            {
                maxAtk = atk;
                target = sourceList[i];
            }
        }
        t = new List<HeroManager>() { target };
        return t;
    }

    public List<HeroManager> CurrentEnemy() //当前攻击目标
    {
        // Depends on RoleData.Target being set; the HeroManager is fetched from that object's
        // components.
        return new List<HeroManager>(){ RoleData.Target.GetComponent<HeroManager>() };
    }


    /// <summary>
    /// Returns null, not an empty list, so callers of GetSkillTargets receive null for
    /// VerticalBackBoth.
    /// </summary>
    public List<HeroManager> VerticalBackBoth()
    {
        return null;
    }

    /// <summary>
    /// SkillTargetType 0 selects the caster's team; any other value selects CurentEnemyHeros.
    /// </summary>
    private List<HeroManager> SelectOwernOrEnmey()
    {
        return (RoleData.SkillTargetType == 0) ? RoleData.Team.MyHeros : RoleData.Team.CurentEnemyHeros;
    }
    #endregion

    /// <summary>
    /// Only records the hero; no target selection happens here.
    /// </summary>
    public void TargetByRay(HeroManager hero)//被射线瞄到了
    {
        MyRayHeros = hero;
    }
}
