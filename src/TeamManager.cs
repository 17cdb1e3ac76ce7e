/*
 * Runs one side of a battle: it holds the team's heroes and six seats, marches the team to
 * waypoints, removes the two formation buffs, and fires a healing-based talent action. Setup must
 * run after MyHeros is filled, because it reads each hero's row and adds every HpMax into TotalHp,
 * which GetHpRecoverValue later uses as its threshold. Once TeamMove sets Move, Update walks the
 * team toward WaitPoint and calls TeamIdle on arrival. HeroDie tells teammates, then the opposing
 * team through TeamMainManager, refreshes the row flags, and reports the match result when MyHeros
 * is empty. Run the seat methods as SetupSeatNum, SetSeat, then SetGetSeatManager, since the later
 * two read the SeatNum values the first assigns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamManager : MonoBehaviour
{
    public GameManager GameManager;
    public TeamMainManager TeamMainManager;
    public TeamManager PlyaerTeamManager;
    public TeamManager Enemy1TeamManager;
    public TeamManager Enemy2TeamManager;
    public TeamManager Enemy3TeamManager;
    /// <summary>
    /// 我方的武将
    /// </summary>
    public List<HeroManager> MyHeros = new List<HeroManager>();

    /// <summary>
    /// 当前的对手
    /// </summary>
    public List<HeroManager> CurentEnemyHeros = new List<HeroManager>();
    public TeamManager CurentEnemyTeam;

    public bool HasRow1Hero;
    public bool HasRow2Hero;
    public bool Gamer;
    public bool Move;
    public int MyTeamHeroDieCount;

    /// <summary>
    /// Filled by SetupSeatNum from this object's children. Seats 1-3 form row 1 and seats 4-6 form
    /// row 2.
    /// </summary>
    public SeatManager[] Seats = new SeatManager[6];

    public TalentSkillManager TalentSkillManager;

    public Vector3 MyPosition;
    /// <summary>
    /// Copied from DataSource in Setup. Until then it is zero, so Update cannot move the team.
    /// </summary>
    private float _teamMoveSpeed;

    /// <summary>
    /// Only the x coordinate of the march target; y and z of the target are always zero. TeamMove
    /// picks it from Wait1, Wait2 or Wait3.
    /// </summary>
    public float WaitPoint;
    public float Wait1;
    public float Wait2;
    public float Wait3;
    private bool _hasArrive;

    public bool HasTeamBuff1;
    public bool HasTeamBuff2;

    public GameObject GameObject;
    public Transform Transform;

    public SeatManager MoveSeat;

    #region 天赋相关
    /// <summary>
    /// Running sum of every hero's HpMax, built by CalcaulataTotalHp. Half of it is the healing
    /// needed to fire TalentNiePanAction.
    /// </summary>
    public int TotalHp;
    public int RecoverTotalHp;
    /// <summary>
    /// While true, GetHpRecoverValue counts healing. It is cleared when the threshold is reached,
    /// so the action fires once each time this is set.
    /// </summary>
    public bool NiePan;
    public Action TalentChunShuAction;
    public Action TalentNiePanAction;

    #endregion

    private void Awake()
    {
        GameObject = gameObject;
        Transform = transform;
    }

    private void Update()
    {
        if (Move)
        {
            // Moves at _teamMoveSpeed units per second. The variable below holds the plain
            // distance, and arrival counts once it falls under 0.5 units rather than at an exact
            // match.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(WaitPoint, 0, 0), _teamMoveSpeed * Time.deltaTime);
            float sqrMagnitude = (transform.position - new Vector3(WaitPoint, 0, 0)).magnitude;
            if (sqrMagnitude < 0.5f)
            {
                Move = false;
                TeamIdle();
            }
        }
    }

    /// <summary>
    /// 设置我的队伍
    /// </summary>
    public void Setup()
    {
        _teamMoveSpeed = DataSource.TeamMoveSpeed;
        gameObject.transform.position = MyPosition;
        GameObject = gameObject;

        // These loops only set the row flags to true. A row with no hero keeps whatever value the
        // flag already had.
        for (int i = 0; i < MyHeros.Count; i++)
        {
            if (MyHeros[i].RoleData.Row == 1)
            {
                HasRow1Hero = true;
            }

            if (MyHeros[i].RoleData.Row == 2)
            {
                HasRow2Hero = true;
            }
        }

        CalcaulataTotalHp();
    }

    public bool TeamHasSkillState()
    {
        // Returns true at the first hero in the Skill state. An empty team returns false.
        for (int i = 0; i < MyHeros.Count; i++)
        {
            if (MyHeros[i].State == HeroManager.MyState.Skill)
            {
                return true;
            }
        }

        return false;
    }

    public void ResetTeamPos()
    {
        Transform.position = MyPosition;
    }

    /// <summary>
    /// 计算总的最大生命值
    /// </summary>
    private void CalcaulataTotalHp()
    {
        for (int i = 0; i < MyHeros.Count; i++)
        {
            TotalHp += MyHeros[i].RoleData.HpMax;
        }
    }

    /// <summary>
    /// 统计总回复的生命值
    /// </summary>
    /// <param name="val"></param>
    public void GetHpRecoverValue(int val)
    {
        // Healing counts only while NiePan is set. Example: TotalHp 1000, heals of 300 then 250
        // give 550, which is at least 500, so NiePan turns off and the action runs once.
        if (!NiePan)
        {
            return;
        }
        RecoverTotalHp += val;
        if (RecoverTotalHp >= TotalHp * 0.5f)
        {
            NiePan = false;
            if (TalentNiePanAction != null)
            {
                TalentNiePanAction();
            }
        }
    }


    #region 部队动作
    public void TeamCloseAnimation()
    {
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].TeamCloseAnimation();
        }
    }

    public void TeamOpenAnimation()
    {
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].TeamOpenAnimation();
        }
    }

    public void TeamDisable()
    {
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].GameObject.SetActive(false);
        }
    }

    public void TeamForceRemovePool()
    {
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].ForceRemovePool();
        }
    }

    public void TeamIdle()
    {
        // Stops the footstep loop that TeamMove or TeamWalk started.
        AudioController.Stop("Attack_foodstep", AudioTool.soundVolume);
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].State = HeroManager.MyState.Idle;
        }
    }

    public void TeamMove(int fightNum, float speed = 0)
    {
        AudioController.Play("Attack_foodstep", AudioTool.soundVolume, 0, 0);
        // Only fightNum 1-3 choose a waypoint. Any other value keeps the previous WaitPoint, but
        // Move is still set.
        switch (fightNum)
        {
            case 1:
                WaitPoint = Wait1;
                break;
            case 2:
                WaitPoint = Wait2;
                break;
            case 3:
                WaitPoint = Wait3;
                break;
            default:
                break;
        }
        Move = true;

        for (int i = 0; i < MyHeros.Count; i++)
        {
        }
    }

    public void TeamReLayer()
    {
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].MyModel.gameObject.layer = 10;
        }
    }

    public void TeamWin()
    {
        for (int i = 0; i < MyHeros.Count; i++)
        {
            if (MyHeros[i].State == HeroManager.MyState.Win)
            {
                continue;
            }

            MyHeros[i].State = HeroManager.MyState.Win;
        }
    }

    /// <summary>
    /// 队伍ai行动
    /// </summary>
    public void TeamAiGoSkillCount()
    {
        // Each hero advances its AI skill counter and gets a fixed 50 passed to CdFightUp.
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].HeroAiManager.SkillCountGo();
            SkillTool.CdFightUp(MyHeros[i], 50);
        }
    }

    public void TeamAiGoSkillCount(Dictionary<int, int> cdList)
    {
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].HeroAiManager.SkillCountGo();
            // Cooldown values are keyed by seat number. A hero whose seat has no entry gets 0.
            SkillTool.CdFightUp(MyHeros[i], cdList.ContainsKey(MyHeros[i].RoleData.Seat) ? cdList[MyHeros[i].RoleData.Seat] : 0);
        }
    }
    #endregion

    #region 部队队形Buff
    /// <summary>
    /// 清除队伍Buff
    /// </summary>
    public void TeamClearBuff()
    {
        // Each buff is removed only while its flag is set, so a second call does not subtract the
        // 30 again.
        if (HasTeamBuff1)
        {
            ClearBuff1();
        }
        if (HasTeamBuff2)
        {
            ClearBuff2();
        }

    }

    private void ClearBuff1()
    {
        HasTeamBuff1 = false;
        // Buff 1 is removed only from heroes not in row 2, for example a row-1 hero gets
        // ATKS_Change(-30).
        for (int i = 0; i < MyHeros.Count; i++)
        {
            if (MyHeros[i].RoleData.Row == 2)
            {
                //这里只能移除自动行为，不能在这边移除技能调用的行为
                continue;
            }
            SkillTool.ATKS_Change(MyHeros[i], -30f);
        }
    }

    private void ClearBuff2()
    {
        HasTeamBuff2 = false;
        // The mirror of ClearBuff1: heroes in row 1 are skipped and every other hero loses 30.
        for (int i = 0; i < MyHeros.Count; i++)
        {
            if (MyHeros[i].RoleData.Row == 1)
            {
                //这里只能移除自动行为，不能在这边移除技能调用的行为
                continue;
            }
            SkillTool.ATKS_Change(MyHeros[i], -30f);
        }
    }
    #endregion

    #region 部队战场复活
    /// <summary>
    /// 当无法再站位时，不包含无武将时
    /// </summary>
    public void TeamRevive()
    {
        // Moves the team to the current recovery point, seats every stored player hero, then
        // revives them. Seating comes before Revive so each hero comes back already parented at
        // its seat. MyHeros is then replaced by HeroManager.PlayerHeros.
        Vector3 pos = GameManager.FightRecoverPosCurrent;
        Transform.position = pos;
        Dictionary<int, HeroManager> heroList = GameManager.GameSetup.StoreAllPlayerHeros;
        SetPlayerHeroPosition(heroList);
        RevivHeros(heroList);
        MyHeros = HeroManager.PlayerHeros;
    }
    private void SetPlayerHeroPosition(Dictionary<int, HeroManager> list)
    {
        foreach (var item in list)
        {
            // Keys are seat numbers 1-6 and map to array index key-1. A key outside that range
            // throws IndexOutOfRangeException.
            SeatManager seat = Seats[item.Key - 1];
            seat.MyHero = item.Value;
            item.Value.RoleData.SeatManager = seat;
            item.Value.transform.parent = seat.transform;
            item.Value.transform.position = seat.transform.position;
            item.Value.transform.rotation = seat.transform.rotation;
            // Taken from the seat so the hero's recorded seat matches the seat it was parented to.
            item.Value.RoleData.Seat = seat.SeatNum;
        }
    }

    private void RevivHeros(Dictionary<int, HeroManager> list)
    {
        foreach (var item in list)
        {
            item.Value.Revive();
        }
    }
    #endregion

    public void TeamGetTargetList()
    {

    }

    public void TeamStopAnimation()
    {
        for (int i = MyHeros.Count - 1; i >= 0; i--)
        {
            MyHeros[i].TeamStopAnimation();
        }
    }

    public void TeamRecoverAnimation()
    {
        for (int i = MyHeros.Count - 1; i >= 0; i--)
        {
            MyHeros[i].TeamRecoverAnimation();
        }
    }

    public void TeamWalk()
    {
        AudioController.Play("Attack_foodstep", AudioTool.soundVolume, 0, 0);
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].State = HeroManager.MyState.Walk;
            // Heroes can take damage while walking. TeamEnsureNoerror sets CanHurt back to false.
            MyHeros[i].RoleData.CanHurt = true;
        }
    }

    public void TeamGetSkillMs()
    {
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].DataManager.CheckSkillUes();
        }
    }

    public void TeamGetPartnerDieMs(HeroManager hero)
    {
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].DataManager.GetPartnerDieMs(hero);
        }

        SendHeroDieToEnemyTeam(hero);
    }

    private void SendHeroDieToEnemyTeam(HeroManager hero)
    {
        // The side is chosen by tag. A team tagged Player notifies the enemy team's heroes; any
        // other tag notifies the player team's heroes.
        if (gameObject.CompareTag("Player"))
        {
            for (int i = 0; i < TeamMainManager.EnemyTeamManager.MyHeros.Count; i++)
            {
                TeamMainManager.EnemyTeamManager.MyHeros[i].DataManager.GetEnemyDieMs(hero);
            }
        }
        else
        {
            for (int i = 0; i < TeamMainManager.PlayerTeamManager.MyHeros.Count; i++)
            {
                TeamMainManager.PlayerTeamManager.MyHeros[i].DataManager.GetEnemyDieMs(hero);
            }
        }
    }

    public void TeamEnsureNoerror()
    {
        for (int i = 0; i < MyHeros.Count; i++)
        {
            MyHeros[i].RoleData.CanHurt = false;
        }
    }

    public void HeroDie(HeroManager hero, int seat = 0)
    {
        TeamGetPartnerDieMs(hero);

        // The death count goes up on every call. When heroes remain, only the row flags are
        // refreshed. When MyHeros is empty, the opposite side is reported as winner, based on this
        // team's Player tag.
        MyTeamHeroDieCount++;
        if (MyHeros.Count > 0)
        {
            CheckAliveRowHero();
        }
        else
        {
            if (GameObject.CompareTag("Player"))
            {
                TeamMainManager.GetTeamOverMs(GameManager.Winer.Enemy);
            }
            else
            {
                TeamMainManager.GetTeamOverMs(GameManager.Winer.Player);
            }
        }


    }

    private void CheckAliveRowHero()
    {
        // This only clears HasRow1Hero and HasRow2Hero and never sets them back to true.
        bool row1 = false;
        bool row2 = false;
        for (int i = 0; i < MyHeros.Count; i++)
        {
            if (MyHeros[i].RoleData.Row == 1)
            {
                row1 = true;
            }
            if (MyHeros[i].RoleData.Row == 2)
            {
                row2 = true;
            }
        }

        if (!row1)
        {
            HasRow1Hero = false;
        }
        if (!row2)
        {
            HasRow2Hero = false;
        }
    }

    #region 设置位置及站位编号
    /// <summary>
    /// 设置格子号
    /// </summary>
    public void SetupSeatNum()
    {
        // Child i becomes seat i+1. Seats has room for six, so a seventh child throws
        // IndexOutOfRangeException.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform trs = transform.GetChild(i);
            Seats[i] = trs.GetComponent<SeatManager>();
            Seats[i].SeatNum = i + 1;
            if (i + 1 <= 3)
            {
                Seats[i].Row = 1;
            }
            else
            {
                Seats[i].Row = 2;
            }
        }
    }

    /// <summary>
    /// 设置格子类型
    /// </summary>
    public void SetSeat()
    {
        // One seat in each row gets each role: 1 and 4 fight, 2 and 5 middle, 3 and 6 back. Every
        // Seats entry must be filled first, or a NullReferenceException follows.
        for (int i = 0; i < Seats.Length; i++)
        {
            if (Seats[i].SeatNum == 1 || Seats[i].SeatNum == 4)
            {
                Seats[i].FightSeat = true;
                Seats[i].Middle = false;
                Seats[i].Back = false;
            }

            if (Seats[i].SeatNum == 2 || Seats[i].SeatNum == 5)
            {
                Seats[i].FightSeat = false;
                Seats[i].Middle = true;
                Seats[i].Back = false;
            }

            if (Seats[i].SeatNum == 3 || Seats[i].SeatNum == 6)
            {
                Seats[i].FightSeat = false;
                Seats[i].Middle = false;
                Seats[i].Back = true;
            }
        }
    }

    /// <summary>
    /// 获得格子引用
    /// </summary>
    public void SetGetSeatManager()
    {
        // Each seat gets references to the head, middle and back seats of its own row by array
        // index. These indices match seat numbers only after SetupSeatNum has run.
        for (int i = 0; i < Seats.Length; i++)
        {
            if (Seats[i].SeatNum <= 3)
            {
                Seats[i].HeadSeat = Seats[0];
                Seats[i].MiddleSeat = Seats[1];
                Seats[i].BackSeat = Seats[2];
            }
            if (Seats[i].SeatNum > 3)
            {
                Seats[i].HeadSeat = Seats[3];
                Seats[i].MiddleSeat = Seats[4];
                Seats[i].BackSeat = Seats[5];
            }
        }
    }
    #endregion
}
