/*
 * Runs one battle scene as a Unity component. Start reads the static GAMEMODE and asks GameSetup
 * to build the teams. StartGame, once called, puts that mode's state machine into Setup, and from
 * then on each step runs by assigning a state property. Normal and limited-time battles share one
 * state property, while PVP, FIELD, INFINITI, EXPERIENCE, SHOWGAME and BOSS each have their own;
 * each setter ignores a repeat of the current value and otherwise runs the handler for the new
 * state. Fight results arrive through GetGameWinMs, which starts a per-mode coroutine that either
 * moves to the next fight or wave, or ends the battle with win or fail panels and server calls
 * through Cmds1. Several ending paths check GameWin and GameOver so only one outcome is shown, and
 * HasGetServerMs, HasRepeatSendMS and DataSource.BWaitToOpenTreasure gate the waits around server
 * replies and treasure opening.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 管理游戏的主要逻辑
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference assigned in Start; DataSource.GameManager is set to the same instance
    /// there.
    /// </summary>
    public static GameManager Instace; //本脚本的单例化对象。

    /// <summary>
    /// Current endless-mode wave, counted from zero: the INFINITI branch of Start resets it to 0,
    /// ReLoadEnemyRes increments it, and the wave label shows Wave + 1.
    /// </summary>
    public int Wave;
    /// <summary>
    /// Last valid wave index in endless mode, set to the tower config count minus one, so 21
    /// configs allow waves 0 to 20.
    /// </summary>
    public int WaveMax;
    /// <summary>
    /// Set true by InfinitiGameWin and false by InfinitiGameOver, recording how the endless run
    /// ended.
    /// </summary>
    public bool BInfinitiWin;
    /// <summary>
    /// Teaching progress for the show battle: Teach moves it from 0 to 1 on its first pass and
    /// leaves it at 1 after that.
    /// </summary>
    private int step;
    /// <summary>
    /// Skill cooldowns copied by GetTeachCountTime from two heroes picked by fixed hero ids.
    /// </summary>
    private int cd1;
    private int cd2;
    public GameObject CurrentScence;
    public HeroManager TargetPlayer1;
    public HeroManager TargetPlayer2;
    public HeroManager TargetEnemy1;
    public HeroManager TargetEnemy2;
    public int RepeatCount;
    /// <summary>
    /// Recovery anchors for the three consecutive fights of a normal battle; Start fills them, and
    /// SetupNormalContinue and SetupFight2 choose the current one.
    /// </summary>
    public Vector3 FightRecoverPos1;
    public Vector3 FightRecoverPos2;
    public Vector3 FightRecoverPos3;
    /// <summary>
    /// Anchor of the fight in progress, assigned when fights 1 and 2 are set up.
    /// </summary>
    public Vector3 FightRecoverPosCurrent;
    /// <summary>
    /// False while skills are locked. LimitSkillUse clears it whenever a result arrives, and
    /// FreeSkillUse sets it once enough heroes are attacking.
    /// </summary>
    public bool SkillCanUse;
    public bool HasTimeOver;
    public bool HasGameOver;
    public bool XinShouFinish;
    /// <summary>
    /// Marks that the server answered after a battle. WinStep waits on it, and EnsureGameExit shows
    /// an error hint if it is still false 11 seconds later.
    /// </summary>
    public bool HasGetServerMs;
    /// <summary>
    /// Limits RepeatSendMs to a single retry: the first call sets it, and nothing in this class
    /// clears it.
    /// </summary>
    public bool HasRepeatSendMS;
    public bool GameStart;
    public int BossId;
    /// <summary>
    /// Set when a boss appears during a battle; ExitFightScence then loads boss mode instead of the
    /// main UI.
    /// </summary>
    public bool HasBoss;
    /// <summary>
    /// Set by the GetStrongEnemy callback once the boss data has arrived.
    /// </summary>
    public bool HasGetBossData;
    public Transform BloodBarManager;
    public Transform Tomb;
    public UIPanel ScreenFade;
    public UIAtlas UIAtlas;
    public GameObject SkillCamera;
    public GameSetup GameSetup;
    public PlotManagerInfinite PlotManagerInfinite;
    public PlotManagerCom PlotManagerCom;
    public PlotManagerNormal PlotManagerNormal;
    public UiSkillManager UiSkillManager;
    public MainCameraManager MainCameraManager;
    public GuideMananger GuideMameger;
    public FightResultManager FightResultManager;
    public EffectImageManager EffectImageManager;
    public TeamMainManager TeamMainManager;
    public PlotManagerBoss PlotManagerBoss;
    public RunDialogManager RunDialogManager;
    /// <summary>
    /// Level-up snapshot, written only when the server reports a higher level than nCurrLevel; _tlv
    /// and _tlead are passed on to NewBattleWin.AfterCmd.
    /// </summary>
    private int _clv;
    private int _tlv;
    private int _clead;
    private int _tlead;
    private int _tanlent;
    /// <summary>
    /// Test runs skip the SceneControl ready call in StartGame, and CheckRunDialog never shows the
    /// opening dialog for them.
    /// </summary>
    public bool IsTest;
    public bool TeachTur;
    /// <summary>
    /// Counts the passes through Teach; reaching 2 sets TeachTur.
    /// </summary>
    public int TeachStep;
    public bool GameFightStart;
    /// <summary>
    /// GameOver and GameWin guard each other: several result paths return early when the opposite
    /// flag is already set, so a late result cannot replace the one already shown.
    /// </summary>
    public bool GameOver;
    public bool GameWin;
    /// <summary>
    /// Stays false during an endless run and is set true by InfinitiGameWin.
    /// </summary>
    public bool GameInfi;
    public bool HasSendMsToServer;
    public bool FinishSetup;
    public Action OnFinishShowScence;
    public GameObject tab1;
    public GameObject tab2;
    public GameObject dialog;
    /// <summary>
    /// Player level captured from the cached role after a win reply. WinGameNormalGetRole compares
    /// it with the new role level; while it is 0 no level-up is detected.
    /// </summary>
    public int nCurrLevel;
    public newBattleWin NewBattleWin;
    private Action<HeroManager, int> _atkUpAction;
    /// <summary>
    /// Which of the three consecutive fights of a normal or limited battle is running (1 to 3). It
    /// also selects the enemy team in EnemyTeamIdle and EnemyPlaySpineAni_Win.
    /// </summary>
    public int FightNum = 1;
    /// <summary>
    /// Enemies chosen by SetTheDrapCard to carry drop cards; the list is cleared and refilled on
    /// each run.
    /// </summary>
    public List<HeroManager> DropHeroList = new List<HeroManager>();

    /// <summary>
    /// Side reported as the winner of a fight, passed to GetGameWinMs.
    /// </summary>
    public enum Winer
    {
        Player,
        Enemy
    }

    /// <summary>
    /// Registers this instance globally, resets per-battle flags and builds the scene for the
    /// current mode through GameSetup.
    /// </summary>
    private void Start()
    {
        DataSource.RefreshRoleInfo = false;
        Instace = this;
        GameStart = true;
        HasGetServerMs = false;
        DataSource.GameManager = this;
        DataSource.BWaitToOpenTreasure = false;
        // The three fight anchors lie 31 and 30 units apart along x: -19.5, 11.5 and 41.5.
        FightRecoverPos1 = new Vector3(-19.5f, 0, 0);
        FightRecoverPos2 = new Vector3(11.5f, 0, 0);
        FightRecoverPos3 = new Vector3(41.5f, 0, 0);
        // Makes sure the result panel starts hidden before setup begins.
        CloseResultPanel();
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
                GameSetup.SetupNormal();
                break;
            case GameMODE.PVP:
                GameSetup.SetupPvp();
                break;
            case GameMODE.INFINITI:
                Wave = 0;
                // With N tower configs the last wave index is N - 1; for example, 21 configs give
                // WaveMax 20.
                WaveMax = DataSource.PaTaZhenConfigs.Count - 1;
                GameSetup.SetupInfiniti();
                break;
            case GameMODE.LIMIT:
                // Limited, boss, show and trial battles set the clock's Time to 100 before their
                // setup runs.
                PlotManagerCom.Clock.Time = 100;
                GameSetup.SetupNormal();
                break;
            case GameMODE.BOSS:
                PlotManagerCom.Clock.Time = 100;
                GameSetup.SetupBoss();
                break;
            case GameMODE.SHOWGAME:
                PlotManagerCom.Clock.Time = 100;
                GameSetup.SetupShowGame();
                break;
            case GameMODE.EXPERIENCE:
                PlotManagerCom.Clock.Time = 100;
                GameSetup.SetupExperience();
                break;
            case GameMODE.FIELD:
                GameSetup.SetUpFiled();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    public void StartGame()
    {
        // Marks setup as finished and frees unused assets before the fight starts.
        FinishSetup = true;
        Resources.UnloadUnusedAssets();
        DataSource.AnimationTimeNor = true;
        // Test scenes run without the SceneControl ready call.
        if (!IsTest)
        {
            SceneControl.Instance.SceneFightReady();
        }
        // Effect images for each player hero, and the leader hero, are prepared before the state
        // machines run their setup handlers.
        PreLoadInfo();
        SetComInfo();
        // Assigning Setup runs the mode's setup handler through its state property. If the state
        // already equals Setup, the setter returns and no setup runs.
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
                NormalGameState = GameNormalstate.Setup;
                break;
            case GameMODE.PVP:
                GamePvpState = GamePvpstate.Setup;
                break;
            case GameMODE.INFINITI:
                InfinitiGameState = GameInfiniti.Setup;
                break;
            case GameMODE.LIMIT:
                NormalGameState = GameNormalstate.Setup;
                break;
            case GameMODE.EXPERIENCE:
                GameExperienceState = GameExperiencestate.Setup;
                break;
            case GameMODE.BOSS:
                GameBossState = GameBossstate.Setup;
                break;
            case GameMODE.SHOWGAME:
                GameShowState = GameShowstate.Setup;
                break;
            // Field battles reuse the PvP state machine, whose Setup handler is SetupPvp.
            case GameMODE.FIELD:
                GamePvpState = GamePvpstate.Setup;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Entered when team adjustment ends; switches the normal machine to EnemyTeamGoWalk, whose
    /// handler makes the enemy team walk.
    /// </summary>
    private IEnumerator FinishAdjuest_Normal()
    {
        NormalGameState = GameNormalstate.EnemyTeamGoWalk;
        yield break;
    }

    /// <summary>
    /// PvP, field and endless modes take no action when team adjustment ends.
    /// </summary>
    private IEnumerator FinishAdjuest_Pvp()
    {
        yield break;
    }

    private IEnumerator FinishAdjuest_Infiniti()
    {
        yield break;
    }

    /// <summary>
    /// 普通模式的战斗结果
    /// </summary>
    private IEnumerator GetGameWinMsNormal(Winer info)
    {
        // The result panel's auto-open starts with a 0.8-second delay before either outcome is
        // handled.
        StartCoroutine(NewBattleWin.AutoOpenDalay(0.8f));
        // Enemy victory is ignored if the player has already won. Otherwise GameOver is set at
        // once and the GameOver state follows one second later.
        if (info == Winer.Enemy)
        {
            if (GameWin) yield break;
            GameOver = true;
            yield return new WaitForSeconds(1f);
            NormalGameState = GameNormalstate.GameOver;
        }
        else
        {
            // Player victory is ignored once the battle is lost.
            if (GameOver) yield break;
            // Winning the third fight marks the whole battle as won before any wait, so a later
            // enemy result is rejected by the check above.
            if (FightNum == 3)
            {
                GameWin = true;
            }
            // Waits until no player hero is still casting a skill; the check also sets every live,
            // non-casting hero to Idle.
            yield return PlayerTeamCheckSkillState();
            // Captured before the next fight is set up: it is the position of the rightmost player
            // hero, used to place the next enemy team.
            Vector3 targetHeroPos = GetFirstHeroPos(TeamMainManager.PlayerTeamManager);
            yield return new WaitForSeconds(1.5f);
            // Heals the team by DataSource.HpRecover_WinStep between fights and runs the team
            // talent again.
            PlayerTeamRecoverHp(DataSource.HpRecover_WinStep);
            DoTeamTalent();
            // Fights 1 and 2 set up the next fight and move its enemy team into place. Fight 3
            // ends the battle through the GameWin state.
            switch (FightNum)
            {
                case 1:
                    SetupFight2();
                    // FightNum is already 2 here because SetupFight2 updated it, so
                    // SetEnemyTeamPos uses the camera's MiddlePos.
                    SetEnemyTeamPos(TeamMainManager.EnemyTeamManager2, targetHeroPos, FightNum);
                    break;
                case 2:
                    SetupFight3();
                    SetEnemyTeamPos(TeamMainManager.EnemyTeamManager3, targetHeroPos, FightNum);
                    break;
                case 3:
                    NormalGameState = GameNormalstate.GameWin;
                    yield break;
            }

            // Waits at most one 3-second interval while a treasure is pending, then continues
            // whether or not it has been opened.
            while (true) {
                if(!DataSource.BWaitToOpenTreasure)
                    break;

                yield return new WaitForSeconds(3);
                break;
            }

            // Passing through None first makes the TeamIdle assignment run even if the machine was
            // already in TeamIdle, because the setter ignores repeated values. None's handler also
            // idles the team, and TeamAdjustPos then lines the heroes up.
            NormalGameState = GameNormalstate.None;
            NormalGameState = GameNormalstate.TeamIdle;
            NormalGameState = GameNormalstate.TeamAdjustPos;
            // Restarts the enemy AI skill countdown for the new fight.
            EnemyTeamGoAiSkillUes();
        }
    }

    /// <summary>
    /// 限时副本的战斗结果
    /// </summary>
    private IEnumerator GetGameWinMsLimit(Winer info)
    {
        // Limited-time battles auto-open the result panel at once, without the delay used in
        // normal mode.
        NewBattleWin.AutoOpen();
        if (info == Winer.Enemy)
        {
            if (GameWin) yield break;
            // Unlike normal mode, a loss goes straight to GameOverLimit after one second, without
            // passing through the state machine.
            GameOver = true;
            yield return new WaitForSeconds(1f);
            StartCoroutine(GameOverLimit());
        }
        else
        {
            if (GameOver) yield break;
            if (FightNum == 3)
            {
                GameWin = true;
            }
            // Heals by a fixed 10 and idles the team before the next fight; there is no wait for
            // casting heroes here.
            PlayerTeamRecoverHp(10);
            PlayerTeamIdle();
            Vector3 targetHeroPos = GetFirstHeroPos(TeamMainManager.PlayerTeamManager);
            yield return new WaitForSeconds(1.5f);
            switch (FightNum)
            {
                case 1:
                    SetupFight2();
                    SetEnemyTeamPos(TeamMainManager.EnemyTeamManager2, targetHeroPos, FightNum);
                    break;
                case 2:
                    SetupFight3();
                    SetEnemyTeamPos(TeamMainManager.EnemyTeamManager3, targetHeroPos, FightNum);
                    break;
                case 3:
                    // The final limited-time fight runs GameWinLimit instead of entering the
                    // GameWin state.
                    StartCoroutine(GameWinLimit());
                    yield break;
            }

            while (true) {
                if(!DataSource.BWaitToOpenTreasure)
                    break;

                yield return new WaitForSeconds(3);
                break;
            }

            NormalGameState = GameNormalstate.None;
            NormalGameState = GameNormalstate.TeamIdle;
            NormalGameState = GameNormalstate.TeamAdjustPos;
            EnemyTeamGoAiSkillUes();
        }
    }

    private IEnumerator GetGameWinMsPvp(Winer info)
    {
        // PvP, field and boss results share one shape: lock skills, wait a second, then move the
        // mode's machine to Win or GameOver.
        LimitSkillUse();
        yield return new WaitForSeconds(1f);
        if (info == Winer.Player)
        {
            GameWin = true;
            GamePvpState = GamePvpstate.Win;
        }
        else
        {
            GameOver = true;
            GamePvpState = GamePvpstate.GameOver;
        }
    }

    private IEnumerator GetGameWinField(Winer info)
    {
        LimitSkillUse();
        yield return new WaitForSeconds(1f);
        if (info == Winer.Player)
        {
            GameWin = true;
            GameFieldStates = GameFieldState.Win;
        }
        else
        {
            GameOver = true;
            GameFieldStates = GameFieldState.GameOver;
        }
    }

    private IEnumerator GetGameWinMsBoss(Winer info)
    {
        LimitSkillUse();
        yield return new WaitForSeconds(1f);
        if (info == Winer.Player)
        {
            GameWin = true;
            GameBossState = GameBossstate.Win;
        }
        else
        {
            GameOver = true;
            GameBossState = GameBossstate.GameOver;
        }
    }

    private IEnumerator GetGameWinMsInfiniti(Winer info)
    {
        LimitSkillUse();
        yield return new WaitForSeconds(1.5f);
        if (info == Winer.Player)
        {
            // A won wave puts the enemy team back at its start position before StepWin loads the
            // next wave.
            TeamMainManager.EnemyTeamManager1.ResetTeamPos();
            InfinitiGameState = GameInfiniti.StepWin;
        }
        else
        {
            GameOver = true;
            InfinitiGameState = GameInfiniti.GameOver;
        }
    }

    private IEnumerator GetGameWinMsExperience(Winer info)
    {
        Debug.Log("[dalnotor:g]GetGameWinMsExperience");
        LimitSkillUse();
        yield return new WaitForSeconds(1f);
        if (info == Winer.Player)
        {
            // Trial results also honour the GameWin/GameOver guard, checked after the one-second
            // wait.
            if (GameOver) yield break;
            GameWin = true;
            GameExperienceState = GameExperiencestate.Win;
        }
        else
        {
            if (GameWin) yield break;
            GameOver = true;
            GameExperienceState = GameExperiencestate.GameOver;
        }
    }

    private IEnumerator GetGameShowMsNormal(Winer info)
    {
        // Show battles end in GameOver whichever side wins.
        yield return new WaitForSeconds(1.5f);
        GameShowState = GameShowstate.GameOver;
    }

    /// <summary>
    /// 接收战斗结果
    /// </summary>
    public void GetGameWinMs(Winer info)
    {
        // Every result first locks skills, drops queued skill casts and shows the coin reward of
        // the current enemy config, or 0 when there is none.
        LimitSkillUse();
        UiSkillManager.ClearQueueSkill();
        PlotManagerCom.SetCoinNum(DataSource.CurrentEnemyZhen == null ? 0 : DataSource.CurrentEnemyZhen.Coin);
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
                StartCoroutine(GetGameWinMsNormal(info));
                break;
            case GameMODE.PVP:
                StartCoroutine(GetGameWinMsPvp(info));
                break;
            case GameMODE.INFINITI:
                StartCoroutine(GetGameWinMsInfiniti(info));
                break;
            case GameMODE.LIMIT:
                StartCoroutine(GetGameWinMsLimit(info));
                break;
            case GameMODE.EXPERIENCE:
                StartCoroutine(GetGameWinMsExperience(info));
                break;
            case GameMODE.BOSS:
                StartCoroutine(GetGameWinMsBoss(info));
                break;
            case GameMODE.SHOWGAME:
                StartCoroutine(GetGameShowMsNormal(info));
                break;
            case GameMODE.FIELD:
                StartCoroutine(GetGameWinField(info));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Shows the server error hint if no server answer has arrived 11 seconds after this coroutine
    /// starts.
    /// </summary>
    private IEnumerator EnsureGameExit()
    {
        yield return new WaitForSeconds(11f);
        if (!HasGetServerMs)
        {
            Hint_ServerError();
        }
    }

    /// <summary>
    /// 队伍调整位置结束
    /// </summary>
    public void FinishAdjustTeam()
    {
        // Called when the team finishes adjusting position. Normal and limited modes then send the
        // enemy walking, and the other modes do nothing.
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
                StartCoroutine(FinishAdjuest_Normal());
                break;
            case GameMODE.PVP:
                StartCoroutine(FinishAdjuest_Pvp());
                break;
            case GameMODE.INFINITI:
                StartCoroutine(FinishAdjuest_Infiniti());
                break;
            case GameMODE.LIMIT:
                StartCoroutine(FinishAdjuest_Normal());
                break;
            case GameMODE.BOSS:
                break;
            case GameMODE.EXPERIENCE:
                break;
            case GameMODE.FIELD:
                StartCoroutine(FinishAdjuest_Pvp());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Boss出现，获取Boss数据
    /// </summary>
    public void BossAppearMs(string bossId)
    {
        // Marks the boss so that leaving the scene loads boss mode.
        HasBoss = true;
        if (DataSource.CurrentPlyaerTeam != null)
        {
            // Walks the team backwards so that removing an entry whose hero Type is -1 does not
            // skip the entry after it.
            for (int i = DataSource.CurrentPlyaerTeam.Count - 1; i >= 0; i--)
            {
                if (DataSource.CurrentPlyaerTeam[i].hero.Type == -1)
                {
                    DataSource.CurrentPlyaerTeam.Remove(DataSource.CurrentPlyaerTeam[i]);
                }
            }
        }

        // Requests the boss enemy. On success the reply is stored globally, and the current enemy
        // config is replaced by one that keeps its exp, coin and lilian values, takes the selected
        // chapter and section, and has an empty wave list.
        Cmds1.GetStrongEnemy(bossId, callback =>
        {
            HasGetBossData = true;
            Global.enimyCreateConfig = callback;
            int exp = DataSource.CurrentEnemyZhen.Exp;
            int coin = DataSource.CurrentEnemyZhen.Coin;
            int lilian = DataSource.CurrentEnemyZhen.Lilian;
            DataSource.CurrentEnemyZhen = new ZhenConfig
            {
                Exp = exp,
                Coin = coin,
                Lilian = lilian,
                Chapter = UIDataManager.Instance.chapterSelected,
                Stage = UIDataManager.Instance.sectionSelected,
                Waves = new List<HeroWaveConfig>()
            };
        }, error =>
        {
            // If the boss request fails, the UI level is loaded.
            SceneControl.Instance.LoadUILevel();
        });
    }

    #region 普通模式的游戏状态机

    /// <summary>
    /// Battle type; the static GAMEMODE value chooses which setup, state machine and result path
    /// run.
    /// </summary>
    public enum GameMODE
    {
        NORMAL, //普通模式
        PVP, //切磋逻辑
        INFINITI, //无尽模式
        LIMIT, //限时副本
        EXPERIENCE, //试炼副本
        BOSS, //boss模式
        SHOWGAME, //展示逻辑
        FIELD, //擂台赛
        /// <summary>
        /// MAZE has no case in the switches of Start, StartGame or GetGameWinMs, so it reaches
        /// their default branches, which throw.
        /// </summary>
        MAZE
    }

    /// <summary>
    /// Static, so the mode persists across scene loads; LoadBossMode switches it to BOSS before
    /// loading a boss fight.
    /// </summary>
    public static GameMODE GAMEMODE = GameMODE.NORMAL; // 游戏的模式

    /// <summary>
    /// States of the normal machine, which limited-time battles use as well.
    /// </summary>
    public enum GameNormalstate
    {
        None,
        Setup,
        PlayerTeamMove,
        TeamWalk,
        TeamAdjustPos,
        TeamIdle,
        StartFihgtAnimation,
        GameOver,
        CheckRecover,
        EnemyTeamGoWalk,
        PlayerTeamRecover,
        GameWin
    }

    /// <summary>
    /// 普通模式的战斗状态机
    /// </summary>
    public GameNormalstate NormalGameStep;

    /// <summary>
    /// 调用属性来获得战斗状态机
    /// </summary>
    public GameNormalstate NormalGameState
    {
        get { return NormalGameStep; }
        set
        {
            // Assigning the current state again is ignored, so a handler runs only on a real
            // change.
            if (value == NormalGameStep) return;
            // The field is updated before the handler runs. A handler that assigns another state
            // therefore triggers that state's handler normally, and that state is the one kept.
            NormalGameStep = value;

            switch (value)
            {
                case GameNormalstate.Setup:
                    SetupNormal();
                    break;
                case GameNormalstate.PlayerTeamMove:
                    PlayerTeamMove();
                    break;
                case GameNormalstate.TeamIdle:
                    PlayerTeamIdle();
                    break;
                case GameNormalstate.TeamAdjustPos:
                    PlayerTeamAdjustPos();
                    break;
                case GameNormalstate.TeamWalk:
                    TeamGoWalkBoth();
                    break;
                case GameNormalstate.EnemyTeamGoWalk:
                    EnemyTeamGoWalk();
                    break;
                case GameNormalstate.GameOver:
                    StartCoroutine(GameOverNormal());
                    break;
                case GameNormalstate.GameWin:
                    GameWinNormal();
                    break;
                // None also idles the player team, which lets callers pass through it to force a
                // fresh TeamIdle.
                case GameNormalstate.None:
                    PlayerTeamIdle();
                    break;
                case GameNormalstate.CheckRecover:
                    GameCheckRecoverNormal();
                    break;
                case GameNormalstate.PlayerTeamRecover:
                    PlayerTeamRecover();
                    break;
                
                default:
                    // States with no case, such as StartFihgtAnimation, throw when assigned.
                    throw new ArgumentOutOfRangeException("value");
            }
        }
    }

    /// <summary>
    /// Leadership captured together with nCurrLevel after a win reply; it becomes the starting
    /// leadership when a level-up is found.
    /// </summary>
    private int nCurrLeader = 0;
    private bool reSend = false;

    /// <summary>
    /// 普通模式的检测复活
    /// </summary>
    private void GameCheckRecoverNormal()
    {
        // Normal-mode revive check: shows the revive panel when one exists.
        RecoverTip();
    }

    /// <summary>
    /// 普通模式的GAMEOVER
    /// </summary>
    /// <returns></returns>
    private IEnumerator GameOverNormal()
    {
        // A battle that is already won ignores the loss.
        if (GameWin) yield break;
        GameOver = true;
      
        // Stops the current enemy team, waits one second, then plays the failure sequence.
        EnemyTeamIdle();
        yield return new WaitForSeconds(1f);
        AudioController.Play("战斗失败", AudioTool.soundVolume);
        MaskOn();

        // Enemies are disabled before the fail panel opens; EnemyTeamDisable does nothing in
        // endless mode.
        EnemyTeamDisable();
        TimeStop();
        Close_LabelTips();
        CloseUi();
        EnemyPlaySpineAni_Win();
        NewBattleWin.OpenFail();
        TalkingData_NormalFail();
        TeamMainManager.EnemyTeamManager.TeamReLayer();
    }

    /// <summary>
    /// 普通失败（TDA记录）
    /// </summary>
    public void TalkingData_NormalFail()
    {
        int chapter = UIDataManager.Instance.chapterSelected;
        int section = UIDataManager.Instance.sectionSelected;
    }

    /// <summary>
    /// 胜利方法···
    /// </summary>
    public void GameWinNormal()
    {
        // Skills are locked and the clock stopped before the GameOver check, so both stay stopped
        // even when the win is rejected.
        LimitSkillUse();
        TimeStop();
        if (GameOver) return;
        GameWin = true;

        TalkingData_NormalWin();

        PlayerPlaySpineAni_Win();
        CloseUi();

        // Stars are computed before they are saved locally and sent with the win request.
        CalculateSSS();
        StoreStarInLocal();
        GameWinNormal_SendMsToServer();
         // The first win of a chapter and stage plays a dialog; otherwise the win screen sequence
         // continues directly.
         if (CheckWinDialog()) {
             DoWinDialog();
        }
        else {
            GameWinNormalContinue();
        }
    }

    public void GameWinNormalContinue() {
        // Runs the rest of the win sequence as a coroutine so it can wait.
        StartCoroutine(Ie_GameWinNormalContinue());
    }

    private IEnumerator Ie_GameWinNormalContinue() {
        
        // Gives the win animation two seconds before the mask and result panel appear.
        yield return new WaitForSeconds(2f);

        AidSelectMediator.Instance.refresh = true;

        AudioController.Play("战斗胜利", AudioTool.soundVolume);
        MaskOn();
        PlayerTeamDisable();
        NewBattleWin.OpenWin();
        NewBattleWin.WinGo();
        yield return new WaitForSeconds(3f);

        // Drop cards are cleared three seconds after the win panel opens.
        DataSource.ClearDropFightCards();
    }

    /// <summary>
    /// 战斗胜利记录（TDA）
    /// </summary>
    public void TalkingData_NormalWin()
    {
        int chapter = DataSource.CurrentEnemyZhen.Chapter;
        int section = DataSource.CurrentEnemyZhen.Stage;
    }

    /// <summary>
    /// Decides whether the post-win dialog should play; limited-time battles never show it.
    /// </summary>
    private bool CheckWinDialog() {
        if (GAMEMODE == GameMODE.LIMIT)
            return false;

        var chap = DataSource.CurrentEnemyZhen.Chapter;
        var sec = DataSource.CurrentEnemyZhen.Stage;
        // The key is chapter*1000 + stage*10 + 1, prefixed with the user name; chapter 3 stage 5
        // gives 3051. CheckRunDialog builds its opening-dialog key the same way without the +1,
        // giving 3050.
        int nkey = (int) chap * 1000 + (int) sec * 10 + 1;
        
        // The key is written on the first check, so the dialog plays once per user, chapter and
        // stage.
        if (!PlayerPrefs.HasKey(UIDataManager.Instance.user.name + (nkey).ToString())) {
            PlayerPrefs.SetInt(UIDataManager.Instance.user.name + (nkey).ToString(), 1);
            return true;
        }
        return false;
    }

    private void DoWinDialog() {
        // Creates the dialog box only if none exists yet.
        if(RunDialogManager.IRunDialogBox == null)
            RunDialogManager.Creat_RunDialogBox();

        RunDialogManager.Go_WinDialog();
    }

    /// <summary>
    /// Moves the next enemy team to the mirror image of the rightmost player hero about a camera
    /// marker. Fight 3 uses EndPos, and every other number uses MiddlePos.
    /// </summary>
    private void SetEnemyTeamPos(TeamManager team, Vector3 pos, int num)
    {
        float dis;
        switch (num)
        {
            case 2:
                dis = MainCameraManager.MiddlePos;
                break;
            case 3:
                dis = MainCameraManager.EndPos;
                break;
            default:
                dis = MainCameraManager.MiddlePos;
                break;
        }
        // An empty or missing enemy roster leaves the team where it is.
        if (team.MyHeros == null || team.MyHeros.Count == 0) return;
        {
            // x = 2*dis - pos.x + 8. With dis 30 and the hero at 25, the team is placed at 43.
            float currentPos = dis - pos.x + dis;
            Vector3 endPos = new Vector3(currentPos + 8f, 0, 0);
     
            team.transform.position = endPos;
        }
    }

    /// <summary>
    /// 获取第一个英雄的位置
    /// </summary>
    /// <returns></returns>
    private Vector3 GetFirstHeroPos(TeamManager team)
    {
        // Returns the position of the hero furthest along +x; an empty team gives Vector3.zero.
        if (team.MyHeros.Count == 0) return Vector3.zero;
        // The comparison starts at 0, so when no hero is to the right of the origin the first list
        // entry's position is returned.
        float x = 0;
        HeroManager hero = team.MyHeros[0];
        foreach (var t in team.MyHeros)
        {
            var heroPos = t.Transform.position.x;
            if (heroPos > x)
            {
                x = heroPos;
                hero = t;
            }
        }

        return hero.Transform.position;
    }
    /// <summary>
    /// 检查新手阶段
    /// </summary>
    private void CheckTutorialStep()
    {
        // Advances the local guide step from 4 to 5 or from 6 to 7 and tells the server; the step
        // value in the server's reply then replaces the local one.
        if (UIDataManager.Instance.localGuideStep == 4) {
            UIDataManager.Instance.localGuideStep = 5;
            Cmds1.SetTutorialStep(5, step => { UIDataManager.Instance.localGuideStep = step; });
        } else if (UIDataManager.Instance.localGuideStep == 6) {
            UIDataManager.Instance.localGuideStep = 7;
            Cmds1.SetTutorialStep(7, step => { UIDataManager.Instance.localGuideStep = step; });
        }
    }

    /// <summary>
    /// 发送战场结束消息
    /// </summary>
    private void GameWinNormal_SendMsToServer()
    {
        // Captures the role's experience, level and leadership before the win request so the
        // result panel can show what changed.
        double exp = UIDataManager.Instance.role.RoleInfo.LvExp;
        double cExp = UIDataManager.Instance.role.RoleInfo.Exp;
        int v = UIDataManager.Instance.role.RoleInfo.Level;
        int leader = UIDataManager.Instance.role.RoleInfo.Leadership;
        NewBattleWin.BeforeCmd( cExp, exp, v,leader);
        // The win request uses the chapter and section chosen in the UI, the computed stars and
        // the helper hero's role id.
        Cmds1.Win(new WinInfo
        {
            Chapter = UIDataManager.Instance.chapterSelected,
            Star = DataSource.Win_star,
            Stage = UIDataManager.Instance.sectionSelected,
            TeamerId = DataSource.AidHeroRoleId
        }, data =>
        {
            //--本地数据处理--
            //将关卡的本地数据减1
            DataSource.CurrentEnemyZhen.LastNum--;
            // On success, both the enemy config and the UI data lose one remaining attempt for
            // this stage.
            UIDataManager.Instance.ReduceLevelLastTimes(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.sectionSelected, 1);
            // The level and leadership read here become the starting values for the level-up check
            // in WinGameNormalGetRole.
            nCurrLevel = UIDataManager.Instance.role.RoleInfo.Level;
            nCurrLeader = UIDataManager.Instance.role.RoleInfo.Leadership;
            UIDataManager.Instance.AddRewardData(data);
        },error =>
        {
             // A failed request goes to RepeatSendMs, which allows one retry.
             RepeatSendMs();
        });
    }


    /// <summary>
    /// 获取玩家数据，并开启派奖界面
    /// </summary>
    public void WinGameNormalGetRole(RoleInfo data2 = null)
    {
        // Fetches the updated role, detects a level-up, refreshes the result panel, replaces the
        // cached role info and sends UPDATE_ROLE_INFO.
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
            {
                Cmds1.GetNewRoleInfo(data =>
                {
                    int leader = data.Leadership;
                    double tempLvExp = 0;
                    // A level-up is detected only after a win reply has set nCurrLevel. For
                    // example, nCurrLevel 9 and a new level of 10 set NeedShengji and store 9 and
                    // 10.
                    if (nCurrLevel > 0 && nCurrLevel < data.Level)
                    {
                        NeedShengji = true;
                        _clv = nCurrLevel;
                        _tlv = data.Level;
                        _clead = nCurrLeader;
                        _tlead = leader;
                        _tanlent = 1;
                        tempLvExp = data.LvExp;
                    }

                    double lvExp = UIDataManager.Instance.role.RoleInfo.LvExp;
                    // When no level-up is found, _tlv and _tlead keep whatever values they already
                    // had, and the level-exp argument is 0.
                    NewBattleWin.AfterCmd(_tlv, NeedShengji, tempLvExp, _tlead);
                        
                    // The head card is looked up in the bag by the id in the new role info.
                    UIDataManager.Instance.HeadCard = UIDataManager.Instance.Bag.Find(t => t._id == data.HeadCardId);
                    UIDataManager.Instance.role.RoleInfo = data;
                    Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                    // Marks that the server replied, which EnsureGameExit checks.
                    HasGetServerMs = true;
                
                }, null);
                break;
            }
            case GameMODE.LIMIT:
            {
                Cmds1.GetNewRoleInfo(data =>
                {
                    // The limited, endless and boss branches set HasGetServerMs both at the start
                    // and at the end of the callback.
                    HasGetServerMs = true;
                    int leader = data.Leadership;
                    double tempLvExp = 0;
                    if (nCurrLevel > 0 && nCurrLevel < data.Level)
                    {
                        NeedShengji = true;
                        _clv = nCurrLevel;
                        _tlv = data.Level;
                        _clead = nCurrLeader;
                        _tlead = leader;
                        _tanlent = 1;
                        tempLvExp = data.LvExp;
                    }

                    double lvExp = UIDataManager.Instance.role.RoleInfo.LvExp;
                    NewBattleWin.AfterCmd(_tlv, NeedShengji, tempLvExp, _tlead);
                    UIDataManager.Instance.HeadCard = UIDataManager.Instance.Bag.Find(t => t._id == data.HeadCardId);
                    UIDataManager.Instance.role.RoleInfo = data;
                    Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                    HasGetServerMs = true;
                }, null);
                break;
            }
            case GameMODE.INFINITI:
            {
                Cmds1.GetNewRoleInfo(data =>
                {
                    HasGetServerMs = true;
                    int leader = data.Leadership;
                    double tempLvExp = 0;
                    if (nCurrLevel > 0 && nCurrLevel < data.Level)
                    {
                        NeedShengji = true;
                        _clv = nCurrLevel;
                        _tlv = data.Level;
                        _clead = nCurrLeader;
                        _tlead = leader;
                        _tanlent = 1;
                        tempLvExp = data.LvExp;
                    }

                    // Only the endless branch checks that the result panel exists before calling
                    // it.
                    if (NewBattleWin != null)
                    {
                        NewBattleWin.AfterCmd(_tlv, NeedShengji, tempLvExp, _tlead);
                    }

                    UIDataManager.Instance.HeadCard = UIDataManager.Instance.Bag.Find(t => t._id == data.HeadCardId);
                    UIDataManager.Instance.role.RoleInfo = data;
                    Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                    HasGetServerMs = true;
                }, null);
                break;
            }
            case GameMODE.BOSS:
                Cmds1.GetNewRoleInfo(data =>
                {
                    HasGetServerMs = true;
                    int leader = data.Leadership;
                    double tempLvExp = 0;
                    if (nCurrLevel > 0 && nCurrLevel < data.Level)
                    {
                        NeedShengji = true;
                        _clv = nCurrLevel;
                        _tlv = data.Level;
                        _clead = nCurrLeader;
                        _tlead = leader;
                        _tanlent = 1;
                        tempLvExp = data.LvExp;
                    }
                    NewBattleWin.AfterCmd(_tlv, NeedShengji, tempLvExp, _tlead);
                    UIDataManager.Instance.HeadCard = UIDataManager.Instance.Bag.Find(t => t._id == data.HeadCardId);
                    UIDataManager.Instance.role.RoleInfo = data;
                    Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                    HasGetServerMs = true;
                }, null);
                break;
            // Other modes only log a message and fetch nothing.
            default:
                Debug.Log("出现未处理的升级画面");
                break;
        }
    }

    public void stopALl() {
        // Stops every coroutine this component started, including pending result and wait
        // sequences.
        StopAllCoroutines();
    }

    public void OnFinish_WinGameNormal()
    {
        // Sends UPDATE_ROLE_INFO only when the role's tutorial step is 3.
        int tutorial = UIDataManager.Instance.role.RoleInfo.TutorialStep;
        if (tutorial == 3)
        {
            Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
        }
    }

    private void AnimationFinishNormal()
    {
        // Ends the fight-start animation: removes the mask, resumes the clock, team time and
        // cooldowns, then sets the mode's walking state.
        MaskOff();
        RecoverTime();
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
                NormalGameState = GameNormalstate.TeamWalk;
                break;
            case GameMODE.PVP:
                break;
            case GameMODE.INFINITI:
                InfinitiGameState = GameInfiniti.TeamGoFightBoth;
                break;
            case GameMODE.LIMIT:
                NormalGameState = GameNormalstate.TeamWalk;
                break;
            default:
                break;

        }
    }

    private bool CheckRunDialog()
    {
        // Decides whether the opening dialog runs before a fight; test runs and limited battles
        // never show it.
        if (IsTest)
        {
            return false;
        }
        if (GAMEMODE == GameMODE.LIMIT)
            return false;
        if (GAMEMODE == GameMODE.NORMAL)
        {

            var chap = DataSource.CurrentEnemyZhen.Chapter;
            var sec = DataSource.CurrentEnemyZhen.Stage;
            // Normal stages show it once per user, chapter and stage, using the key chapter*1000 +
            // stage*10.
            int nkey = (int) chap * 1000 + (int) sec * 10;
            if (!PlayerPrefs.HasKey(UIDataManager.Instance.user.name + (nkey).ToString()))
            {
                PlayerPrefs.SetInt(UIDataManager.Instance.user.name + (nkey).ToString(), 1);
                return true;
            }
        }

        if (GAMEMODE == GameMODE.BOSS)
        {
            // Boss fights show it every time the enemy is not a plot enemy and was found by the
            // current role.
            if (!Global.enimyCreateConfig.Enemy.IsPlot
                && Global.enimyCreateConfig.Enemy.FinderId == UIDataManager.Instance.role._id)
            {
                return true;
            }
        }
        return false;
    }

    private void DoRunDialog()
    {
        // Creates the dialog box and starts the opening dialog.
        RunDialogManager.Creat_RunDialogBox();
        RunDialogManager.Go_StartDialog();
    }

    private void SetupNormal()
    {
        // Setup handler of the normal machine, used by both normal and limited battles.
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        // Only normal battles request fight rewards here; the reply stores the rewards for display
        // and assigns drop cards.
        if (GAMEMODE == GameMODE.NORMAL)
        {
            Cmds1.Fight(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.sectionSelected, info =>
            {
                DataSource.RewardForShow = UIDataManager.Instance.GetRewardFromString(info);
                DataSource.GetFightReward(DataSource.RewardForShow);
                SetTheDrapCard();
            });
        }


        // Either the opening dialog runs, or the fight starts at once.
        if (CheckRunDialog())
        {
            DoRunDialog();
        }
        else
        {
            SetupNormalContinue();
        }
    }

    public void SetTheDrapCard()
    {
        // Gives each drop card to a random enemy, preferring enemies whose SystemId starts with 2.
        DropHeroList.Clear();
        // Copies the enemy list so removals here leave GameSetup.AllEnemyHeros unchanged.
        List<HeroManager> heroManagers = new List<HeroManager>(GameSetup.AllEnemyHeros);
        // Only the first character of SystemId is parsed, so any id starting with 2 qualifies.
        var heroList = heroManagers.Where(t => Convert.ToInt16(t.RoleData.SystemId.Substring(0, 1)) == 2).ToList();
        for (int i = 0; i < DataSource.DropFightCards.Count; i++)
        {
            if (heroList.Count > 0)
            {

                // Random.Range with int arguments excludes the upper bound, so the picked index
                // always lies within the list.
                var target = Random.Range(0, heroList.Count);
                heroList[target].RoleData.DropNum++;
                heroList[target].RoleData.DropAction = NewBattleWin.DropTreasure;
                DropHeroList.Add(heroList[target]);
                // A preferred enemy is removed after it gets a card, so each one carries at most
                // one card until that list runs out.
                heroList.Remove(heroList[target]);
            }
            else
            {
                // Once the preferred enemies run out, cards go to the full copy, which still holds
                // the enemies that already got a card; their DropNum is then incremented again.
                int target = Random.Range(0, heroManagers.Count);
                heroManagers[target].RoleData.DropNum++;
                heroManagers[target].RoleData.DropAction = NewBattleWin.DropTreasure;
                DropHeroList.Add(heroManagers[target]);
                heroManagers.Remove(heroManagers[target]);
            }
        }
    }
    public void SetupNormalContinue()
    {
        // Second half of normal setup, run directly or after the opening dialog.
        GameFightStart = true;
        int chapter = UIDataManager.Instance.chapterSelected;
        int stage = UIDataManager.Instance.sectionSelected;
        UiGrid();

        Open_LabelTips();
        // The pause button appears only once the guide has passed step 6, either locally or on the
        // server.
        if (UIDataManager.Instance.localGuideStep > 6 ||
            UIDataManager.Instance.role.RoleInfo.TutorialStep > 6)
        {
            Open_PauseButton();
        }
        // The camera starts at the first fight.
        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        FightNum = 1;
        FightRecoverPosCurrent = FightRecoverPos1;
        TeamMainManager.SetFight(FightNum);
        // Sets both teams walking toward the first fight.
        NormalGameState = GameNormalstate.TeamWalk;
        // Skills stay locked until FreeSkillUse sees enough heroes attacking.
        StartCoroutine(FreeSkillUse());
        UiSkillManager.StartCd();
        DoTeamTalent();
        Open_TimeOb();
        OpenUi();
        SwitchAtkUp();
        // Stages already cleared with three stars weaken their enemies.
        NormalEnemyDebuff(chapter, stage);
        StartTimeCount();
        EnemyTeamGoAiSkillUes();
    }

    /// <summary>
    /// 限时副本的胜利逻辑
    /// </summary>
    /// <returns></returns>
    private IEnumerator GameWinLimit()
    {
        // Reduces the remaining limited-time attempts before the win is reported.
        LimitSkillUse();
        UIDataManager.Instance.reduceLimitDupTime();
        TalkingData_LimitWin();
        TimeStop();
        yield return new WaitForSeconds(0.5f);
        AidSelectMediator.Instance.refresh = true;

        AudioController.Play("战斗胜利", AudioTool.soundVolume);

        CloseUi();

        // Stars are computed once for the request, and again three seconds later before the panel
        // opens.
        CalculateSSS();
        GameWinLimit_SendMsToServer();

        PlayerTeamIdle();
        yield return new WaitForSeconds(1f);

        PlayerPlaySpineAni_Win();
        yield return new WaitForSeconds(2f);

        MaskOn();
        CalculateSSS();
        NewBattleWin.OpenWin();
        NewBattleWin.WinGo();
    }

    /// <summary>
    /// 装载限时副本的GameOver
    /// </summary>
    /// <returns></returns>
    private IEnumerator GameOverLimit()
    {
        // Limited-time failure sequence. Unlike GameOverNormal it has no GameWin check of its own;
        // GetGameWinMsLimit checks that before starting it.
        EnemyTeamIdle();
        yield return new WaitForSeconds(1f);
        AudioController.Play("战斗失败", AudioTool.soundVolume);

        MaskOn();
        TimeStop();
        Close_LabelTips();
        CloseUi();
        EnemyPlaySpineAni_Win();
        NewBattleWin.OpenFail();
        TalkingData_LimitFail();
        TeamMainManager.EnemyTeamManager.TeamReLayer();
    }

    private void GameWinLimit_SendMsToServer()
    {
        // Uses the same starting values as the normal win, but the request takes chapter and stage
        // from the enemy config and does not reduce remaining attempts.
        double exp = UIDataManager.Instance.role.RoleInfo.LvExp;
        double cExp = UIDataManager.Instance.role.RoleInfo.Exp;
        int v = UIDataManager.Instance.role.RoleInfo.Level;
        int leader = UIDataManager.Instance.role.RoleInfo.Leadership;
        NewBattleWin.BeforeCmd(cExp, exp, v,leader);
        Cmds1.Win(new WinInfo
        {
            Chapter = DataSource.CurrentEnemyZhen.Chapter,
            Star = DataSource.Win_star,
            Stage = DataSource.CurrentEnemyZhen.Stage,
            TeamerId = DataSource.AidHeroRoleId,
        }, data =>
        {
            // Level and leadership read here become the starting values for the level-up check.
            nCurrLevel = UIDataManager.Instance.role.RoleInfo.Level;
            nCurrLeader = UIDataManager.Instance.role.RoleInfo.Leadership;
            UIDataManager.Instance.AddRewardData(data);
        },error=>
        {
            RepeatSendMs();
        });
    }

    private void GameFailLimit_SendMsToServer()
    {
    }

    private void TalkingData_LimitWin()
    {
    }

    public void TalkingData_LimitFail()
    {
    }

    #endregion

    #region Infiniti
    /// <summary>
    /// 无尽模式的状态机
    /// </summary>
    public enum GameInfiniti
    {
        None,
        Setup,
        ReStart,
        TeamGoFightBoth,
        ReLoadEnemyRes,
        PlayerTeamIdle,
        TeamIdle,
        StepWin,
        StartFihgtAnimation,
        GameOver,
        CheckRecover,
        PlayerTeamRecover,
        GameWin

    }

    /// <summary>
    /// Backing field for InfinitiGameState.
    /// </summary>
    public GameInfiniti InfinitiGameStep;

    public GameInfiniti InfinitiGameState
    {
        get { return InfinitiGameStep; }
        // Unlike the normal machine, the handler runs before the state field is updated, so a
        // handler that sets another state (ReLoadEnemyRes to GameWin) is then overwritten by this
        // value.
        set
        {
            // Repeated assignments are ignored.
            if (value == InfinitiGameStep) return;
            switch (value)
            {
                // None changes only the stored state; TeamIdle and StartFihgtAnimation have no
                // case and throw.
                case GameInfiniti.None:
                    break;
                case GameInfiniti.Setup:
                    SetupInfiniti();
                    break;
                case GameInfiniti.TeamGoFightBoth:
                    TeamGoWalkBoth();
                    break;
                case GameInfiniti.ReLoadEnemyRes:
                    ReLoadEnemyRes();
                    break;

                case GameInfiniti.PlayerTeamIdle:
                    PlayerTeamIdle();
                    break;
                case GameInfiniti.GameOver:
                    InfinitiGameOver();
                    break;
                case GameInfiniti.StepWin:
                    InfinitiStepWin();
                    break;
                case GameInfiniti.GameWin:
                    InfinitiGameWin();
                    break;
                case GameInfiniti.CheckRecover:
                    GameCheckRecoverInfi();
                    break;
                case GameInfiniti.ReStart:
                    ReStart();
                    break;
                case GameInfiniti.PlayerTeamRecover:
                    PlayerTeamRecover();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
            InfinitiGameStep = value;
        }
    }

    //--无尽模式函数体--
    /// <summary>
    /// 无尽模式设定
    /// </summary>
    private void SetupInfiniti()
    {
        // Setup handler of the endless machine: opens the battle UI, starts a 120-second wave
        // clock, resets to fight 1 and sets both teams walking.
        UiGrid();
        Close_LabelTips();
        Open_PauseButton();
        OpenUi();
        Open_TimeOb();
        Open_InifiTip();
        ReStartInifiTimeCount();
        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        FightNum = 1;
        // GameInfi stays false until the whole run is won.
        GameInfi = false;
        TeamMainManager.SetFight(FightNum);
        
        // Schedules the wave animation.
        Ani_Wave();
        SetDropCard();
        // Assigned while the outer setter is still handling Setup, so that setter then stores
        // Setup as the final state.
        InfinitiGameState = GameInfiniti.TeamGoFightBoth;
        StartCoroutine(FreeSkillUse());
        SwitchAtkUp();
        UiSkillManager.StartCd();
        ScreenFadeOut();




        // Endless fights are requested with chapter 100 and the current stage. The reply records
        // rewards, sends UPDATE_ROLE_INFO and assigns drop cards.
        Cmds1.Fight(100, DataSource.CurrentEnemyZhen.Stage, info =>
        {
            RewardForShow rewards = UIDataManager.Instance.GetRewardFromString(info);
            DataSource.GetFightReward(rewards);
            Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
            SetTheDrapCard();

        });
    }

    /// <summary>
    /// 无尽模式的检测复活
    /// </summary>
    private void GameCheckRecoverInfi()
    {
        // The endless-mode revive check shares RecoverTip with normal mode.
        RecoverTip();
    }

    /// <summary>
    /// 无尽模式重开战斗
    /// </summary>
    private void ReStart()
    {
        // Starts the next wave: clears the win and server flags, closes the win panel and restarts
        // the 120-second clock.
        GameWin = false;
        HasGetServerMs = false;
        NewBattleWin.CloseWin();
        Open_InifiTip();
        // The fifth wave (Wave 4) shows the boss tip.
        if (Wave + 1 == 5)
        {
            PlotManagerNormal.Go_ShowBossTip();
        }
        ReStartInifiTimeCount();
        Resources.UnloadUnusedAssets();
        // Requests rewards for the next wave, resets the treasure drop and reassigns drop cards
        // when the reply arrives.
        Cmds1.Fight(100, DataSource.CurrentEnemyZhen.Stage, info =>
        {
            RewardForShow rewards = UIDataManager.Instance.GetRewardFromString(info);
            DataSource.GetFightReward(rewards);
            NewBattleWin.ResetDropTreasure();
            SetTheDrapCard();
        });

        // Continues in Restart_CallBack, which rebuilds the scene.
        ChangeScence();
    }

    private IEnumerator Restart_CallBack()
    {
        // Waits at most one 3-second interval for a pending treasure.
        while (true) {
            if(!DataSource.BWaitToOpenTreasure)
                break;

            yield return new WaitForSeconds(3);
            break;
        }

        // Shows the heroes that ReLoadEnemyRes hid, reopens UI and cooldowns, then puts both teams
        // and every hero back at their origins before they walk.
        Facade.Instance.SendNotification("UPDATE_BAG");
        DisplayHero();
        MaskOff();
        OpenUi();
        ContinueCd();
        UiSkillManager.StartCd();
        ResetPos_PlayerTeam();
        ResetPos_EnemyTeam();
        ResetHerosPos_PlayerTeam();
        ResetHerosPos_EnemyTeam();
        SetDropCard();
        // Forces a garbage collection while the scene is rebuilt.
        System.GC.Collect();
        TeamGoWalkBoth();
        SetLabelFight_Infiniti();
        StartCoroutine(FreeSkillUse());
        EnemyTeamGoAiSkillUes();
        // Turns auto battle back on for the new wave when it was enabled.
        if (DataSource.BAutoFight)
        {
            UiSkillManager.AutoBtnClick();
        }
    }

    private void SetDropCard()
    {
    }

    private void ChangeScence()
    {
        // Runs the restart sequence as a coroutine.
        StartCoroutine(Restart_CallBack());
    }

    /// <summary>
    /// 无尽模式加载敌方角色
    /// </summary>
    private void ReLoadEnemyRes()
    {
        // Hides both teams, advances the wave and loads the next enemies; past the last wave the
        // run is won instead.
        HideHeros();
        Wave++;
        // With WaveMax 20, Wave reaching 21 ends the run and sets DataSource.PataWin.
        if (Wave > WaveMax)
        {
            DataSource.PataWin = true;
            InfinitiGameState = GameInfiniti.GameWin;
            return;
        }

        // The static enemy list is emptied before the new enemy resources load.
        HeroManager.Enemy1Heros.Clear();
        GameSetup.InfiLoadResEnemy();
    }

    private void HideHeros()
    {
        // Hidden here and shown again by DisplayHero in Restart_CallBack.
        TeamMainManager.PlayerTeamManager.gameObject.SetActive(false);
        TeamMainManager.EnemyTeamManager1.gameObject.SetActive(false);
    }

    private void DisplayHero()
    {
        TeamMainManager.PlayerTeamManager.gameObject.SetActive(true);
        TeamMainManager.EnemyTeamManager1.gameObject.SetActive(true);
    }

    private void Ani_Wave()
    {
        // Invoke looks up Ani_Wait by name at runtime, so that method name must match a method on
        // this component.
        Invoke("Ani_Wait", 0.1f);
    }

    private void EnemyTeamMove()
    {
        // Moves the enemy team toward the current fight.
        TeamMainManager.EnemyTeamManager.TeamMove(FightNum);
    }

    private void EnemyTeamGoWalk()
    {
        TeamMainManager.EnemyTeamManager.TeamWalk();
    }

    private void PlayTeamGoWalk()
    {
        TeamMainManager.PlayerTeamManager.TeamWalk();
    }

    /// <summary>
    /// 无尽模式关卡设定
    /// </summary>
    private void SetLabelFight_Infiniti()
    {
        // Wave label sprites are named by the wave number counted from one; Wave 0 shows sprite
        // "1".
        int wave = Wave + 1;
        PlotManagerInfinite.value.spriteName = wave.ToString();
    }

    /// <summary>
    /// 无尽失败记录（TDA）
    /// </summary>
    public void TalkingData_InfiniFail()
    {
    }

    /// <summary>
    /// 无尽失败逻辑
    /// </summary>
    private void InfinitiGameOver()
    {
        // Endless failure: clears lingering effects, refreshes the bag, stops the clock and shows
        // the fail panel.
        ForceRemoveBreedPlot();
        Facade.Instance.SendNotification("UPDATE_BAG");
        AudioController.Play("Ui_fail", AudioTool.soundVolume);
        MaskOn();
        TalkingData_InfiniFail();
        TimeStop();
        CloseUi();
        EnemyPlaySpineAni_Win();
        NewBattleWin.OpenFail();
        // Resets the opened-treasure count.
        DataSource.OpenTreasureNum = 0;
        TeamMainManager.EnemyTeamManager.TeamReLayer();
        BInfinitiWin = false;
        // Requests a role info refresh after the lost run.
        DataSource.RefreshRoleInfo = true;
    }

    private void InfinitiGameWin()
    {
        // Endless run completed: records the win, opens the win panel with the starting values and
        // increments the local max floor count.
        BInfinitiWin = true;
        DataSource.RefreshRoleInfo = false;
        CloseUi();
        GameInfi = true;
        ForceRemoveBreedPlot();
        Facade.Instance.SendNotification("UPDATE_BAG");
        MaskOn();
        NewBattleWin.OpenWin();
        double exp = UIDataManager.Instance.role.RoleInfo.LvExp;
        double cExp = UIDataManager.Instance.role.RoleInfo.Exp;
        int v = UIDataManager.Instance.role.RoleInfo.Level;
        int leader = UIDataManager.Instance.role.RoleInfo.Leadership;
        NewBattleWin.BeforeCmd(cExp, exp, v,leader);
        NewBattleWin.WinGo();
        DataSource.OpenTreasureNum = 0;

          Debug.Log("[dalnotor:g]InfinitiGameWin");
        // Only the cached role info is incremented; no request is sent here.
        UIDataManager.Instance.role.RoleInfo.MaxFloorNum++;
        PlayerPlaySpineAni_Win();
    }

    /// <summary>
    /// 无尽逻辑
    /// </summary>
    private void InfinitiStepWin()
    {
        // Wave won: removes fallen enemies, updates the first wave's attempt count, reports the
        // wave to the server, then waits in WinStep before loading the next wave.
        InfinitiClearEnemyData();
        SetInfo();
        GameWin = true;
        Close_InifiTip();
        PlayerPlaySpineAni_Win();
        StopCd();
        CloseUi();
        // Reports one endless wave with chapter 100, the stage and the helper's role id.
        WinInfo info = new WinInfo
        {
            Chapter = 100,
            Count = 1,
            TeamerId = DataSource.AidHeroRoleId,
            Stage = DataSource.CurrentEnemyZhen.Stage
        };
        //一份返回数据
        Cmds1.Win(info, reward =>
        {
            Debug.Log("[dalnotor:g]" + reward.Message);
            // The reward text in the reply becomes the display rewards, and the five-wave prize
            // string is handed to DupPrizeView.
            DataSource.RewardForShow = UIDataManager.Instance.GetRewardFromString(reward.Message);
            DupPrizeView.WinPrize = reward.Win5Str;
            DataSource.GetFightReward(DataSource.RewardForShow, true);
            UIDataManager.Instance.AddRewardData(reward);
        });

        // The next wave loads from WinStep, independently of the Win reply.
        StartCoroutine(WinStep());
    }

    private IEnumerator WinStep()
    {
        // After half a second, loads the next wave if a server reply has arrived and no treasure
        // is pending; otherwise waits one frame plus up to 3 seconds and then loads it anyway.
        yield return new WaitForSeconds(0.5f);
        if (HasGetServerMs && !DataSource.BWaitToOpenTreasure)
            InfinitiGameState = GameInfiniti.ReLoadEnemyRes;
        else {
            while (true) {
                yield return null;
                if (HasGetServerMs && !DataSource.BWaitToOpenTreasure) {
                    break;
                }

                yield return new WaitForSeconds(3f);
                break;
            }
            
            InfinitiGameState = GameInfiniti.ReLoadEnemyRes;
        }
    }

    private void InfinitiClearEnemyData()
    {
        // Deactivates and destroys each tomb child. Destroy takes effect at the end of the frame,
        // so childCount stays the same while the loop runs.
        if (Tomb.childCount > 0)
        {
            for (int i = 0; i < Tomb.childCount; i++)
            {
                Tomb.GetChild(i).gameObject.SetActive(false);
                Destroy(Tomb.GetChild(i).gameObject);
            }
        }
        System.GC.Collect();
    }

    /// <summary>
    /// 接受并设置返回值
    /// </summary>
    private void SetInfo()
    {
        // The first wave uses one attempt of the first tower config while any remain.
        if (Wave + 1 == 1 && DataSource.PaTaZhenConfigs[0].LastNum > 0)
        {
            DataSource.PaTaZhenConfigs[0].LastNum--;
        }
        // Wave 20 sets GameWin.
        if (Wave == 20)
        {
            GameWin = true;
        }
    }

    /// <summary>
    /// 显示派奖界面
    /// </summary>
    /// <returns></returns>
    private IEnumerator IE_ShowAward()
    {
        // Masks the screen after two seconds.
        yield return new WaitForSeconds(2f);
        MaskOn();
    }

    private IEnumerator IE_ShowAwardLimit()
    {
        yield return new WaitForSeconds(2f);
        MaskOn();
    }

    private void ShowAwardLimit()
    {
    }

    #endregion

    #region PVP

    /// <summary>
    /// PvP states; the field, trial and boss enums have the same members.
    /// </summary>
    public enum GamePvpstate
    {
        None,
        Setup,
        TeamBothGoMove,
        StartAnimationGo,
        Win,
        GameOver
    }

    /// <summary>
    /// Backing field for GamePvpState.
    /// </summary>
    public GamePvpstate GamePvpStep;
    
    /// <summary>
    /// Callback run five seconds after the PvP win is reported, if one is set.
    /// </summary>
    public Action OnFinishPvpWin;

    public GamePvpstate GamePvpState
    {
        get { return GamePvpStep; }
        set
        {
            // The handler runs before the field changes, so the TeamBothGoMove that SetupPvp
            // assigns is replaced by Setup when this setter finishes.
            if (GamePvpStep == value) return;
            switch (value)
            {
                case GamePvpstate.None:
                    break;
                case GamePvpstate.Setup:
                    SetupPvp();
                    break;
                case GamePvpstate.TeamBothGoMove:
                    TeamGoWalkBoth();
                    break;
                case GamePvpstate.Win:
                    StartCoroutine(PvpWin());
                    break;
                case GamePvpstate.GameOver:
                    StartCoroutine(PvpGameOver());
                    break;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
            GamePvpStep = value;
        }
    }

    /// <summary>
    /// Setup handler for PvP, also used by field battles: opens the UI, starts a 120-second clock
    /// and sets both teams walking.
    /// </summary>
    private void SetupPvp()
    {
        OpenUi();
        UiGrid();
        Open_PauseButton();
        Close_LabelTips();
        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        ScreenFadeOut();
        FightNum = 1;
        TeamMainManager.SetFight(FightNum);
        // Runs TeamGoWalkBoth immediately through the setter.
        GamePvpState = GamePvpstate.TeamBothGoMove;
        StartCoroutine(FreeSkillUse());
        UiSkillManager.StartCd();
        Open_TimeOb();
        StartTimeCountPVP();
        SwitchAtkUp();
        EnemyTeamGoAiSkillUes();
    }


    /// <summary>
    /// PvP win: locks skills, idles the team and stops the clock, plays the win animation, masks
    /// the screen and reports the result.
    /// </summary>
    private IEnumerator PvpWin()
    {
        LimitSkillUse();

        PlayerTeamIdle();
        TimeStop();
        yield return new WaitForSeconds(1);
        CloseUi();
        PlayerPlaySpineAni_Win();
        yield return new WaitForSeconds(2.5f);
        MaskOn();

        ChallengeMediator.refresh = true;
        GameWinPvp_SendToServer();
        yield return new WaitForSeconds(5);

        if (OnFinishPvpWin != null) {
            OnFinishPvpWin();
        }
    }

    private void GameFailPvp_SendToServer()
    {
        // Reports a PvP loss with winNum -1. The success callback replaces the cached role with
        // the reply, keeping the local talents, and opens the fail panel.
        Cmds1.PvPFinish(new JjcSaveConfig
            {
                mRoleID = Global.CurrentRole._id,
                thisRoleID = Global.ChallengeRole._id,
                winNum = -1,
                Nick = Global.ChallengeRole.Nick,
                BeginTime = DateTime.Now,
            },
            callback =>
            {
                // Differences are new minus old values; 1150 coins after a fight and 1000 before
                // give 150.
                int coins = callback.RoleInfo.Coin - UIDataManager.Instance.role.RoleInfo.Coin;
                double exp = callback.RoleInfo.Exp - UIDataManager.Instance.role.RoleInfo.Exp;
                int gold = callback.RoleInfo.Diamond - UIDataManager.Instance.role.RoleInfo.Diamond;
                int winCount = callback.RoleInfo.WinCount - UIDataManager.Instance.role.RoleInfo.WinCount;

                int trank = UIDataManager.Instance.role.jjcRank;
                int crank = callback.jjcRank;
                int mrank = callback.jjcScore;
                HasGetServerMs = true;
                // Talents from the local role are copied onto the reply before it replaces the
                // cached role.
                callback.Talents = UIDataManager.Instance.role.Talents;
                UIDataManager.Instance.role = callback;
                NewBattleWin.OpenFail();
            },
            error =>
            {
                RepeatSendMs();
            });
    }

    /// <summary>
    /// Reports a PvP win with winNum 1.
    /// </summary>
    private void GameWinPvp_SendToServer()
    {
        Cmds1.PvPFinish(new JjcSaveConfig
            {
                mRoleID = Global.CurrentRole._id,
                thisRoleID = Global.ChallengeRole._id,
                winNum = 1,
                Nick = Global.ChallengeRole.Nick,
                BeginTime = DateTime.Now,
            },
            callback =>
            {
                // Each figure is the reply's value minus the cached value, read before the cached
                // role is replaced.
                int coins = callback.RoleInfo.Coin - UIDataManager.Instance.role.RoleInfo.Coin;
                double exp = callback.RoleInfo.Exp - UIDataManager.Instance.role.RoleInfo.Exp;
                int gold = callback.RoleInfo.Diamond - UIDataManager.Instance.role.RoleInfo.Diamond;
                int winCount = callback.RoleInfo.WinCount - UIDataManager.Instance.role.RoleInfo.WinCount;
                Debug.Log("[dalnotor:g]coins:" + coins + "   exp:" + exp + "   gold:" + gold + "   shengDian:" +
                          winCount);
                int trank = UIDataManager.Instance.role.jjcRank;
                int crank = callback.jjcRank;
                int mrank = callback.jjcScore;
                callback.Talents = UIDataManager.Instance.role.Talents;
                UIDataManager.Instance.role = callback;
                // Opens the PvP win panel with rank, score, win-count and diamond figures taken
                // from the reply.
                PvpFightAni_Win(coins, exp, gold, trank, crank, mrank, winCount);
                
                HasGetServerMs = true;
            },
            error =>
            {
                RepeatSendMs();
            });
    }

    /// <summary>
    /// PvP loss: idles the enemy, waits two seconds, reports the loss and closes the UI.
    /// </summary>
    private IEnumerator PvpGameOver()
    {
        EnemyTeamIdle();
        GameOver = true;
        yield return new WaitForSeconds(2);
        AudioController.Play("Ui_fail", AudioTool.soundVolume);
        // Report is sent after the two-second wait, unlike the win, which reports after the
        // animation.
        GameFailPvp_SendToServer();
        MaskOn();
        TimeStop();
        CloseUi();
      
        EnemyPlaySpineAni_Win();
        // Re-layers the enemy team five seconds after the report.
        yield return new WaitForSeconds(5);
        TeamMainManager.EnemyTeamManager.TeamReLayer();
    }

    #endregion

    #region 擂台

    /// <summary>
    /// Field (arena) states, driven the same way as the PvP machine.
    /// </summary>
    public enum GameFieldState
    {
        None,
        Setup,
        TeamBothGoMove,
        StartAnimationGo,
        Win,
        GameOver
    }

    public GameFieldState GameFieldStep;

    public GameFieldState GameFieldStates
    {
        get { return GameFieldStep; }
        set
        {
            // The handler runs before the stored state is updated.
            if (GameFieldStep == value) return;
            switch (value)
            {
                case GameFieldState.None:
                    break;
                case GameFieldState.Setup:
                    SetupField();
                    break;
                case GameFieldState.TeamBothGoMove:
                    TeamGoWalkBoth();
                    break;
                case GameFieldState.Win:
                    StartCoroutine(FieldWin());
                    break;
                case GameFieldState.GameOver:
                    StartCoroutine(FieldGameOver());
                    break;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
            GameFieldStep = value;
        }
    }

    /// <summary>
    /// 设置擂台
    /// </summary>
    private void SetupField()
    {
        // Field battles set up exactly like PvP.
        SetupPvp();
    }


    /// <summary>
    /// 执行胜利逻辑
    /// </summary>
    /// <returns></returns>
    private IEnumerator FieldWin()
    {
        // Field win: locks skills, idles the team, stops the clock and plays the win animation
        // before reporting.
        LimitSkillUse();
        PlayerTeamIdle();
        TimeStop();
        yield return new WaitForSeconds(1);
        CloseUi();
        PlayerPlaySpineAni_Win();
        yield return new WaitForSeconds(2.5f);
        MaskOn();

        ChallengeMediator.refresh = true;
        // Reports a field win with 1; FieldGameOver reports -1.
        GameWinField_SendToServer(1);
    }

    /// <summary>
    /// 擂台结束，发送结果
    /// </summary>
    private void GameWinField_SendToServer(int num)
    {
        // Sends the result to FengFieldData. A positive value opens the PvP win panel with that
        // number in every slot; anything else opens the fail panel.
        FengFieldData.Instance.fightResult(num);
        if (num > 0) {
            NewBattleWin.OpenPvpWin(num,num,num,num,num);
        } else {
            NewBattleWin.OpenFail();
        }
    }


    /// <summary>
    /// 设置擂台GameOver
    /// </summary>
    private IEnumerator FieldGameOver()
    {
        // A field loss follows the PvP loss timing.
        EnemyTeamIdle();
        GameOver = true;
        yield return new WaitForSeconds(2);
        AudioController.Play("Ui_fail", AudioTool.soundVolume);
        GameWinField_SendToServer(-1);
        MaskOn();
        TimeStop();
        CloseUi();
      
        EnemyPlaySpineAni_Win();
        yield return new WaitForSeconds(5);
        TeamMainManager.EnemyTeamManager.TeamReLayer();
    }
    #endregion

    #region Experience

    /// <summary>
    /// Trial (experience) battle states.
    /// </summary>
    public enum GameExperiencestate
    {
        None,
        Setup,
        TeamBothGoMove,
        StartAnimationGo,
        Win,
        GameOver
    }

    /// <summary>
    /// 试炼模式的战斗状态机
    /// </summary>
    public GameExperiencestate GameExperiencestep;

    /// <summary>
    /// 调用属性来获得战斗状态机
    /// </summary>
    public GameExperiencestate GameExperienceState
    {
        get { return GameExperiencestep; }
        set
        {
            // The handler runs before the stored state is updated.
            if (GameExperiencestep == value) return;
            switch (value)
            {
                case GameExperiencestate.None:
                    break;
                case GameExperiencestate.Setup:
                    SetupExperience();
                    break;
                case GameExperiencestate.TeamBothGoMove:
                    TeamGoWalkBoth();
                    break;
                case GameExperiencestate.Win:
                    StartCoroutine(ExperienceGameWin());
                    break;
                case GameExperiencestate.GameOver:
                    StartCoroutine(ExperienceGameOver());
                    break;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
            GameExperiencestep = value;
        }
    }

    //--试炼副本函数体--

    private void SetupExperience()
    {
        // Setup handler for trials: restores saved hero states first, then opens the UI with the
        // clock hidden and sets both teams walking.
        SetupExperienceData();
        int chapter = UIDataManager.Instance.chapterSelected;
        int stage = UIDataManager.Instance.sectionSelected;
        OpenUi();
        UiGrid();
        UiSkillManager.StartCd();
        // The clock object stays hidden in trials, although StartTimeCount still starts the
        // countdown.
        Close_TimeOb();

        Close_LabelTips();
        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        ScreenFadeOut();
        
        FightNum = 1;
        TeamMainManager.SetFight(FightNum);
        GameExperienceState = GameExperiencestate.TeamBothGoMove;
        StartCoroutine(FreeSkillUse());
        SwitchAtkUp();
        StartTimeCount();
        EnemyTeamGoAiSkillUes();
    }

    /// <summary>
    /// 设置试炼副本的中途战斗数据
    /// </summary>
    private void SetupExperienceData()
    {
        // Restores saved trial progress: key 0 holds the player's heroes and the stage number
        // holds the enemies, matched by SystemId.
        if (DataSource.LilianCardInfoConfig.ContainsKey(0))
        {
            List<LiLianCardInfoConfig> playerConfigs = DataSource.LilianCardInfoConfig[0];
            foreach (var VARIABLE in playerConfigs)
            {
                foreach (HeroManager hero in TeamMainManager.PlayerTeamManager.MyHeros)
                {
                    if (VARIABLE._id == hero.RoleData.SystemId)
                    {
                        hero.RoleData.Hp = VARIABLE.HP;
                        hero.RoleData.HasJueXing = VARIABLE.UseSKill;
                        Debug.Log("[dalnotor:g]Cd时间是" + VARIABLE.CD);
                        // The saved CD is truncated to an int.
                        hero.RoleData.SkillCd_Current = (int) VARIABLE.CD;

                        // A hero saved with its awaken skill used triggers that skill again at
                        // once.
                        if (hero.RoleData.HasJueXing)
                        {
                            hero.DataManager.UseJueXingSkillImmediate();
                        }
                    }
                }
            }
        }

        if (DataSource.LilianCardInfoConfig.ContainsKey(DataSource.CurrentEnemyZhen.Stage))
        {
            List<LiLianCardInfoConfig> EnemyConfigs = DataSource.LilianCardInfoConfig[DataSource.CurrentEnemyZhen.Stage];
            foreach (var VARIABLE in EnemyConfigs)
            {
                // Walks the enemy list backwards by index.
                for (int i = TeamMainManager.EnemyTeamManager1.MyHeros.Count-1; i>=0;i--)
                {
                    if (VARIABLE._id == TeamMainManager.EnemyTeamManager1.MyHeros[i].RoleData.SystemId)
                    {
                        HeroManager hero = TeamMainManager.EnemyTeamManager1.MyHeros[i];
                        hero.RoleData.Hp = VARIABLE.HP;
                        hero.RoleData.HasJueXing = VARIABLE.UseSKill;
                        hero.RoleData.SkillCd_Current = (int) VARIABLE.CD;
                        if (hero.RoleData.HasJueXing)
                        {
                            hero.DataManager.UseJueXingSkillImmediate();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 装载试炼副本的GameOver
    /// </summary>
    /// <returns></returns>
    private IEnumerator ExperienceGameOver()
    {
        // Trial loss: stops cooldowns, saves both sides' current state under key 0 and the stage
        // key, then plays the fail sequence.
        EnemyTeamIdle();

        StopCd();
        List<LiLianCardInfoConfig> playerData = GetExpSaveData_Player();
        List<LiLianCardInfoConfig> enemyData = GetExpSaveData_Enemy();
        Debug.Log("[dalnotor:g]传的章节：" + DataSource.CurrentEnemyZhen.Stage);
        // Uses the same two keys that SetupExperienceData reads back.
        Dictionary<int, List<LiLianCardInfoConfig>> ChapterData = new Dictionary<int, List<LiLianCardInfoConfig>>();
        ChapterData.Add(0,playerData);
        ChapterData.Add(DataSource.CurrentEnemyZhen.Stage, enemyData);
        // The save reply is ignored.
        Cmds1.SaveLiLianCardsInfo(ChapterData, data => { });
        TalkingData_ExperFail();

        yield return new WaitForSeconds(2);
        AudioController.Play("Ui_fail", AudioTool.soundVolume);
        MaskOn();

        EnemyTeamDisable();
        TimeStop();
        Close_LabelTips();
        CloseUi();
        EnemyPlaySpineAni_Win();
        NewBattleWin.OpenFail();
        TeamMainManager.EnemyTeamManager.TeamReLayer();
        // Re-layers the enemy team once more after three seconds.
        yield return new WaitForSeconds(3f);
        TeamMainManager.EnemyTeamManager.TeamReLayer();
    }

    /// <summary>
    /// 试炼通过记录（TDA）
    /// </summary>
    public void TalkingData_ExperWin()
    {
        var chapter = DataSource.CurrentEnemyZhen.Stage;
    }


    /// <summary>
    /// 试炼失败记录（TDA）
    /// </summary>
    public void TalkingData_ExperFail()
    {
        var chapter = DataSource.CurrentEnemyZhen.Stage;
    }

    /// <summary>
    /// 试炼胜利
    /// </summary>
    /// <returns></returns>
    private IEnumerator ExperienceGameWin()
    {
        // Trial win: saves both sides' state, records the coin count before the request, then
        // reports the win; the reply drives the result panel.
        LimitSkillUse();
        TimeStop();
        StopCd();
        TalkingData_ExperWin();
        yield return new WaitForSeconds(0.5f);
        AudioController.Play("战斗胜利", AudioTool.soundVolume);
        CloseUi();



        List<LiLianCardInfoConfig> playerData = GetExpSaveData_Player();
        List<LiLianCardInfoConfig> enemyData = GetExpSaveData_Enemy();
        Debug.Log("[dalnotor:g]传的章节：" + DataSource.CurrentEnemyZhen.Stage);

        Dictionary<int, List<LiLianCardInfoConfig>> ChapterData = new Dictionary<int, List<LiLianCardInfoConfig>>();
        ChapterData.Add(0, playerData);
        ChapterData.Add(DataSource.CurrentEnemyZhen.Stage, enemyData);
        Cmds1.SaveLiLianCardsInfo(ChapterData, data => { });

        double exp = UIDataManager.Instance.role.RoleInfo.LvExp;
        double cExp = UIDataManager.Instance.role.RoleInfo.Exp;
        int v = UIDataManager.Instance.role.RoleInfo.Level;
        int leader = UIDataManager.Instance.role.RoleInfo.Leadership;
        NewBattleWin.BeforeCmd(cExp, exp, v,leader);
        // Coin balance before the reward, used by StatisticsManager.LogUserCoin in the reply.
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;//购买金币开始前剩余金币
        StatisticsManager.Instance.CoinType = 4;
        Debug.Log("[dalnotor:r]当前经验是" + cExp);
        // Reports the stage and NPC id; the reply sets HasGetServerMs, applies rewards and opens
        // the win panel.
        Cmds1.WinToLiLian(DataSource.CurrentEnemyZhen.Stage.ToString(), DataSource.CurrentEnemyZhen.NPCid, list =>
        {
            HasGetServerMs = true;
            DataSource.RewardForShow = UIDataManager.Instance.GetRewardFromString(list.Message);
            DataSource.GetFightReward(DataSource.RewardForShow);
            ExperienceMediator.Instance.Win();
            CalculateSSS();
            
                NewBattleWin.OpenWin();
                nCurrLevel = UIDataManager.Instance.role.RoleInfo.Level;
                // _tlv always takes the reply's level, while the other level-up fields change only
                // when a level-up is found.
                _tlv = list.roleInfo.Level;
                var newLeader = list.roleInfo.Leadership;
                var cleader = UIDataManager.Instance.role.RoleInfo.Leadership;
                double tempLvExp = 0;
                // nCurrLevel was read from the cached role just before this comparison.
                if (nCurrLevel > 0 && nCurrLevel < list.roleInfo.Level)
                {
                    NeedShengji = true;
                    _clv = nCurrLevel;
                    _tlv = list.roleInfo.Level;
                    _clead = cleader;
                    _tlead = newLeader;
                    _tanlent = 1;
                    tempLvExp = list.roleInfo.LvExp;
                }
                NewBattleWin.AfterCmd(_tlv, NeedShengji, tempLvExp, _tlead);
            NewBattleWin.WinGo();
            MaskOn();
            UIDataManager.Instance.AddRewardData(list);
            StatisticsManager.Instance.LogUserCoin();
        }, null);
        // The team idles and plays its win animation without waiting for the reply.
        PlayerTeamIdle();
        yield return new WaitForSeconds(1f);

        PlayerPlaySpineAni_Win();
    }

    #endregion

    #region 展示副本状态逻辑

    /// <summary>
    /// Show (guided) battle states.
    /// </summary>
    public enum GameShowstate
    {
        None,
        Setup,
        Teach,
        TeachFinish,
        Continue,
        TeamBothGoMove,
        GameOver
    }

    /// <summary>
    /// 展示模式的战斗状态机
    /// </summary>
    public GameShowstate GameShowstep;

    public GameShowstate GameShowState
    {
        get { return GameShowstep; }
        set
        {
            // The handler runs before the stored state is updated.
            if (GameShowstep == value) return;
            switch (value)
            {
                case GameShowstate.None:
                    break;
                case GameShowstate.Setup:
                    // Setup in the show battle hides the skill bar and opens the guide dialog
                    // instead of starting the fight.
                    DoOpeningAnime();
                    break;
                case GameShowstate.TeamBothGoMove:
                    TeamGoWalkBoth();
                    break;
                case GameShowstate.Teach:
                    StartCoroutine(Teach());
                    break;
                case GameShowstate.GameOver:
                    StartCoroutine(ShowGameOver());
                    break;
                case GameShowstate.Continue:
                    break;
                case GameShowstate.TeachFinish:
                    TeachFinish();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
            GameShowstep = value;
        }
    }

    //--函数体--

    /// <summary>
    /// 装载展示模式的GameOver
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowGameOver()
    {
        // End of the show battle: enemy win animation, then mask, hide the UI and enemy team, and
        // open the closing dialog.
        GameOver = true;
        EnemyPlaySpineAni_Win();
        yield return new WaitForSeconds(1.5f);
        MaskOn();
        CloseUi();
        // Only the first enemy team is hidden.
        TeamMainManager.EnemyTeamManager1.gameObject.SetActive(false);
        DoAfterBattleAnime();
    }

    /// <summary>
    /// 调用教学
    /// </summary>
    /// <returns></returns>
    private IEnumerator Teach()
    {
        // Waits frame by frame until normal animation timing returns before teaching.
        if (!DataSource.AnimationTimeNor)
        {
            while (true)
            {
                yield return null;
                if (DataSource.AnimationTimeNor)
                    break;
            }
        }
        
        PauseTime();
        UiSkillManager.OpenSkillButton();
        // The second pass sets TeachTur.
        TeachStep++;
        if (TeachStep == 2) TeachTur = true;

        // The first pass teaches one hero and moves step to 1; every later pass teaches the other
        // one.
        if (step == 0)
        {
            step = 1;
            TeachXiaoQiao();
            yield break;
        }
        if (step == 1)
        {
            step = 1;
            TeachJiangZiYa();
        }
    }

    /// <summary>
    /// 打开小乔对话框
    /// </summary>
    private void TeachXiaoQiao()
    {
        GuideMameger.Go_XiaoQiao();
    }

    private void TeachFinish()
    {
        print("TeachFinish");
    }

    /// <summary>
    /// 打开姜子牙的对话框
    /// </summary>
    private void TeachJiangZiYa()
    {
        GuideMameger.Go_JiangZiYa();
    }

    /// <summary>
    /// 打开新手指导
    /// </summary>
    private void DoXinShouYinDao()
    {
        GuideMameger.Creat_DialogBox();
    }

    /// <summary>
    /// 打开结束对话
    /// </summary>
    private void DoAfterBattleAnime()
    {
        GuideMameger.Go_DialogBox2();
    }

    /// <summary>
    /// 打开教你怎么放技能
    /// </summary>
    private void DoTeachSkill()
    {
        GuideMameger.Creat_TeachSkillUse();
    }

    /// <summary>
    /// 获取新手指导的放技能
    /// </summary>
    private void GetTeachCountTime()
    {
        // Records the skill cooldowns of two specific heroes into cd1 and cd2.
        foreach (var hero in TeamMainManager.PlayerTeamManager.MyHeros)
        {
            if (hero.RoleData.HeroId == "40501")
            {
                cd1 = hero.RoleData.SkillCD_Use;
            }
            if (hero.RoleData.HeroId == "40504")
            {
                cd2 = hero.RoleData.SkillCD_Use;
            }
        }
    }

    private void Close_SpecialUiSaet()
    {
    }

    /// <summary>
    /// 开始动画
    /// </summary>
    private void DoOpeningAnime()
    {
        // Hides the skill bar while the opening guide dialog plays.
        UiSkillManager.gameObject.SetActive(false);
        DoXinShouYinDao();
    }

    /// <summary>
    /// 设置新手指导
    /// </summary>
    public void SetupShowGame()
    {
        // Sets up the guided show battle. No server reply is involved, so HasGetServerMs is set at
        // the start.
        UiSkillManager.gameObject.SetActive(true);
        HasGetServerMs = true;

        UiGrid();
        DoTeachSkill();
        Close_PauseButton();
        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        FightNum = 1;
        FightRecoverPosCurrent = FightRecoverPos1;
        TeamMainManager.SetFight(FightNum);
        GameShowState = GameShowstate.TeamBothGoMove;
        ScreenFadeOut();
        StartCoroutine(FreeSkillUse());
        // Player and enemy cooldowns come from values prepared by GameSetup.
        UiSkillManager.StartCd(GameSetup.MyHeroCd);
        StartTimeCount();
        TeamMainManager.EnemyTeamManager.TeamAiGoSkillCount(GameSetup.MyEnemyCd);
        // When the show battle has a boss, the first enemy becomes DataSource.Boss and the boss
        // panel is set up.
        if (GameSetup.BBoss)
        {
            SetShowBossHp();
            StartCoroutine(SetShowGameBoss());
        }
    }

    private IEnumerator SetShowGameBoss()
    {
        // Shows the boss panel with the boss's current HP.
        if (TeamMainManager.EnemyTeamManager1.MyHeros != null)
        {
            PlotManagerBoss.Boss.SetActive(true);
            PlotManagerBoss.Setup(DataSource.Boss.RoleData);
            PlotManagerBoss.SetHp(DataSource.Boss.RoleData.Hp_Current);
        }

        // Polls every 0.3 seconds until the boss has a passive skill or HeroAiManager.Bwalk is
        // true, then sets the boss cooldown display once.
        while (true)
        {
            if (DataSource.Boss.RoleData.IsBeiDongSkill == 1)
            {
                PlotManagerBoss.SetBossCd(DataSource.Boss.RoleData);
                yield break;
            }
            if (HeroAiManager.Bwalk)
            {
                PlotManagerBoss.SetBossCd(DataSource.Boss.RoleData);
                yield break;
            }

            yield return new WaitForSeconds(0.3f);
        }
    }

    private void SetShowBossHp()
    {
        if (TeamMainManager.EnemyTeamManager1.MyHeros != null)
        {
            // The first enemy counts as the boss.
            DataSource.Boss = TeamMainManager.EnemyTeamManager1.MyHeros[0];
        }
    }
    #endregion

    #region BossGame

    /// <summary>
    /// Boss battle states.
    /// </summary>
    public enum GameBossstate
    {
        None,
        Setup,
        TeamBothGoMove,
        StartAnimationGo,
        Win,
        GameOver
    }

    /// <summary>
    /// Boss模式的战斗状态机
    /// </summary>
    public GameBossstate GameBossStep;

    public GameBossstate GameBossState
    {
        get { return GameBossStep; }
        set
        {
            // The handler runs before the stored state is updated.
            if (GameBossStep == value) return;
            switch (value)
            {
                case GameBossstate.None:
                    break;
                case GameBossstate.Setup:
                    SetupBoss();
                    break;
                case GameBossstate.TeamBothGoMove:
                    TeamGoWalkBoth();
                    break;
                case GameBossstate.Win:
                    StartCoroutine(BossGameWin());
                    break;
                case GameBossstate.GameOver:
                    StartCoroutine(BossGameOver());
                    break;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
            GameBossStep = value;
        }
    }

    /// <summary>
    /// 调用设置Boss模式
    /// </summary>
    public void SetupBoss()
    {
        // Setup handler for boss battles; the opening dialog may run first.
        if (CheckRunDialog())
        {
            DoRunDialog();
        }
        else
        {
            SetupBossContinue();
        }
    }

    public void SetupBossContinue()
    {
        // Starts the boss fight with stats from the boss config, an enlarged boss and the boss
        // panel.
        OpenUi();
        UiGrid();
        // Boss stats must be applied before SetupBossSpecalInfo, which works on DataSource.Boss.
        SetBossHp();
        SetupBossSpecalInfo();

        Open_PauseButton();
        Close_LabelTips();
        Close_TimeOb();
        MainCameraManager.transform.position = new Vector3(0, 0, -50);
        TeamMainManager.EnemyTeamManager1.TeamOpenAnimation();
        ScreenFadeOut();
        FightNum = 1;
        TeamMainManager.SetFight(FightNum);
        GamePvpState = GamePvpstate.TeamBothGoMove;
        StartCoroutine(FreeSkillUse());
        SwitchAtkUp();
        UiSkillManager.StartCd();
        EnemyTeamGoAiSkillUes();
        SetBossIconInfo();
    }

    /// <summary>
    /// 设置BOSS的血量
    /// </summary>
    private void SetBossHp()
    {
        // Makes the first enemy the boss and copies max health, current health, level and attack
        // from the boss config; without a config nothing changes.
        if (TeamMainManager.EnemyTeamManager1.MyHeros != null)
        {
            if (Global.enimyCreateConfig == null)
            {
                return;
            }
            // The damage counter reported to the server at the end starts at 0.
            DataSource.MakeDamageBoss = 0;
            EnimyCreateConfig enimyCreate = Global.enimyCreateConfig;
            DataSource.Boss = TeamMainManager.EnemyTeamManager1.MyHeros[0];
            DataSource.Boss.RoleData.HpMax = enimyCreate.Enemy.Health;
            DataSource.Boss.RoleData.Hp = enimyCreate.Enemy.CurrHealth;
            DataSource.Boss.RoleData.Level = enimyCreate.Enemy.Level;
            DataSource.Boss.RoleData.BaseATK = enimyCreate.Enemy.Attack;
            DataSource.Boss.RoleData.ATK = enimyCreate.Enemy.Attack;

        }
    }

    /// <summary>
    /// 设置Boss的状态
    /// </summary>
    private void SetupBossSpecalInfo()
    {
        if (DataSource.Boss != null)
        {
            Transform transBoss = DataSource.Boss.Transform;
            // The scale grows by a random factor between 1.5 and 2, so a unit scale ends between
            // 1.5 and 2.
            transBoss.localScale *= UnityEngine.Random.Range(1.5f, 2f);
            // Moves the boss 2.5 down in local y and 1 lower in local z.
            transBoss.localPosition = new Vector3(transBoss.localPosition.x, transBoss.localPosition.y - 2.5f, transBoss.localPosition.z - 1);
            DataSource.Boss.DataManager.HurtRate = 15;
        }
    }

    private void SetBossIconInfo()
    {
        if (DataSource.Boss != null)
        {
            EnimyCreateConfig enimyCreate = Global.enimyCreateConfig;
            // Shows the boss panel with the current health from the config.
            PlotManagerBoss.Boss.SetActive(true);
            PlotManagerBoss.Setup(DataSource.Boss.RoleData);
            PlotManagerBoss.SetHp(enimyCreate.Enemy.CurrHealth);
            PlotManagerBoss.SetBossCd(DataSource.Boss.RoleData);
        }

    }

    public void SetBossSkill()
    {
        // Resets the boss cooldown display.
        PlotManagerBoss.ResetCd();
    }

    /// <summary>
    /// Boss胜利
    /// </summary>
    /// <returns></returns>
    private IEnumerator BossGameWin()
    {
        // Boss win: locks skills, flags the boss view for refresh, then after a second plays the
        // win animation and reports the damage.
        LimitSkillUse();
        PlayerTeamIdle();
        BossMediator.Instance.refresh = true;
        yield return new WaitForSeconds(1f);
        PlayerPlaySpineAni_Win();
        CloseUi();
        TimeStop();
        MaskOn();
        // Makes sure a leader hero is set for the result display.
        SetAppearPerson();
        BossGameSendMs_Win();
        // Clears news flag 18 in the main scene.
        MainSceneManager.SetHasNews(18, false);
    }

    private void BossFightAni_Win()
    {
    }

    /// <summary>
    /// Boss失败的游戏逻辑
    /// </summary>
    /// <returns></returns>
    private IEnumerator BossGameOver()
    {
        // Boss loss: reports damage and the boss's remaining HP immediately, then plays the
        // failure visuals.
        EnemyTeamIdle();
        BossGameSendMs_Fail();
        AudioController.Play("Ui_fail", AudioTool.soundVolume);

        BossMediator.Instance.refresh = true;
        MaskOn();
        TimeStop();
        CloseUi();
       
        EnemyPlaySpineAni_Win();
        TeamMainManager.EnemyTeamManager.TeamReLayer();
        yield return new WaitForSeconds(3);
    }

    private void BossGameSendMs_Win()
    {
        // Reports boss damage with remaining HP 0; without a boss config nothing is sent.
        if (Global.enimyCreateConfig != null)
        {
            double exp = UIDataManager.Instance.role.RoleInfo.LvExp;
            double cExp = UIDataManager.Instance.role.RoleInfo.Exp;
            int v = UIDataManager.Instance.role.RoleInfo.Level;
            int leader = UIDataManager.Instance.role.RoleInfo.Leadership;
            NewBattleWin.BeforeCmd(cExp, exp, v,leader);
            
            Cmds1.WinToEnemy(Global.enimyCreateConfig._id, DataSource.MakeDamageBoss, 0, callback =>
            {
                
                UIDataManager.Instance.AddRewardData(callback);
                DataSource.RewardForShow = UIDataManager.Instance.GetRewardFromString(callback.Message);
                DataSource.GetFightReward(DataSource.RewardForShow);

                // Clears the boss config after a successful report, so a later call sends nothing.
                Global.enimyCreateConfig = null;
                CalculateSSS();
                    NewBattleWin.OpenWin();
                    nCurrLevel = UIDataManager.Instance.role.RoleInfo.Level;
                    nCurrLeader = UIDataManager.Instance.role.RoleInfo.Leadership;
                    NewBattleWin.WinGo();
                
            }, error =>
            {
                RepeatSendMs();
            });
        }
    }


    private void BossGameSendMs_Fail()
    {
        // Reports damage and the boss's remaining HP; on success it still opens the win panel,
        // passing true.
        if (Global.enimyCreateConfig != null)
        {

            double exp = UIDataManager.Instance.role.RoleInfo.LvExp;
            double cExp = UIDataManager.Instance.role.RoleInfo.Exp;
            int v = UIDataManager.Instance.role.RoleInfo.Level;
            int leader = UIDataManager.Instance.role.RoleInfo.Leadership;
            NewBattleWin.BeforeCmd(cExp, exp, v,leader);
            
            //发送通知
            Cmds1.WinToEnemy(Global.enimyCreateConfig._id, DataSource.MakeDamageBoss, DataSource.Boss.RoleData.Hp_Current, callback =>
            {
                HasGetServerMs = true;
                
                DataSource.RewardForShow = UIDataManager.Instance.GetRewardFromString(callback.Message);
                DataSource.GetFightReward(DataSource.RewardForShow);


                UIDataManager.Instance.AddRewardData(callback);

                NewBattleWin.OpenWin(true);
                CalculateSSS();
                nCurrLevel = UIDataManager.Instance.role.RoleInfo.Level;
                nCurrLeader = UIDataManager.Instance.role.RoleInfo.Leadership;
                
                NewBattleWin.WinGo();
                
            },error =>
            {
                RepeatSendMs();
            });
        }
        else
        {
            // Without a boss config, the UI level loads directly.
            SceneControl.Instance.LoadUILevel();
        }
    }

    private void WaitGetBossData()
    {
        // Loads boss mode only once the boss data has arrived; otherwise returns without action.
        if (HasGetBossData)
        {
            LoadBossMode();
            return;
        }
    }

    #endregion

    private void StartFihgtAnimation()
    {
        // Plays the fight-start signal, masks the screen and pauses time.
        FightStartAnimationOn();
        MaskOn();
        PauseTime();
    }

    private IEnumerator WaitHeroUseSkill()
    {
        // Waits up to three seconds, checking once per second, for the player team to leave its
        // skill state.
        if (TeamMainManager.PlayerTeamManager.TeamHasSkillState())
        {
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(1f);
                if (!TeamMainManager.PlayerTeamManager.TeamHasSkillState())
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 用于控制显示战斗波数的Icon
    /// </summary>
    public void SetLabelFightNum_Normal()
    {
        // Unity null check: without the normal plot manager nothing is shown.
        if (!PlotManagerNormal) return;
        // Fights 2 and 3 change the fight-number sprite; fight 3 also shows the boss tip.
        switch (FightNum)
        {
            case 2:
                PlotManagerNormal.LabelCurrentFightNum.spriteName = "2";
                break;
            case 3:
                PlotManagerNormal.LabelCurrentFightNum.spriteName = "3";
                PlotManagerNormal.Go_ShowBossTip();
                break;
        }
    }

    /// <summary>
    /// 玩家队伍获得恢复HP的效果
    /// </summary>
    private void PlayerTeamRecoverHp(int val)
    {
        // Heals each player hero by val through SkillTool and adds an HP effect buff with value 0.
        for (int i = 0; i < TeamMainManager.PlayerTeamManager.MyHeros.Count; i++)
        {

            SkillTool.HpRecoverHpMAXPoint(TeamMainManager.PlayerTeamManager.MyHeros[i], val);
            BuffSystem.AddBuff_EffectHp(TeamMainManager.PlayerTeamManager.MyHeros[i], 0);
        }
    }

    /// <summary>
    /// 停止双方队伍技能CD计时
    /// </summary>
    private void StopCd()
    {
        // Pauses skill countdowns: player heroes with a passive skill stop their awaken count and
        // the rest stop their CD; enemy AI cooldowns stop for the first enemy team only.
        UiSkillManager.StopCd();
        foreach (HeroManager hero in TeamMainManager.PlayerTeamManager.MyHeros)
        {
            if (hero.RoleData.IsBeiDongSkill == 1)
            {
                hero.RoleData.StopJueXingCount();
            }
            else
            {
                hero.CdStop();
            }
        }

        foreach (HeroManager hero in TeamMainManager.EnemyTeamManager1.MyHeros)
        {
            hero.HeroAiManager.StopCd();
        }
    }

    /// <summary>
    /// 继续双方队伍技能CD计时
    /// </summary>
    private void ContinueCd()
    {
        // Mirror of StopCd that resumes the same counters.
        foreach (HeroManager hero in TeamMainManager.PlayerTeamManager.MyHeros)
        {
            if (hero.RoleData.IsBeiDongSkill == 1)
            {
                hero.RoleData.OpenJueXingCount();
            }
            else
            {
                hero.CdContinue();
            }
        }

        foreach (HeroManager hero in TeamMainManager.EnemyTeamManager1.MyHeros)
        {
            hero.HeroAiManager.ContinueCd();
        }
    }

    /// <summary>
    /// 设置玩家队伍的移动
    /// </summary>
    private void PlayerTeamMove()
    {
        // Sets the player team walking.
        TeamMainManager.PlayerTeamManager.TeamWalk();
    }

    /// <summary>
    /// 玩家队伍位置调整
    /// </summary>
    private void PlayerTeamAdjustPos()
    {
        // Orders heroes left to right by x, links each to its right-hand neighbour as adjust
        // target, gives the last one none, and starts adjusting from the leftmost.
        List<HeroManager> heroSort = new List<HeroManager>(TeamMainManager.PlayerTeamManager.MyHeros.ToArray());
        heroSort.Sort((a, b) =>
        {
            Vector3 aPosition = a.Transform.position;
            return aPosition.x.CompareTo(b.Transform.position.x);
        });

        for (int i = 0; i < heroSort.Count - 1; i++)
        {
            heroSort[i].GetAdjustTarget(heroSort[i + 1]);
        }

        heroSort[0].State = HeroManager.MyState.AdjustPos;
        heroSort[heroSort.Count - 1].GetAdjustTarget(null);
    }

    /// <summary>
    /// 玩家队伍复活
    /// </summary>
    private void PlayerTeamRecover()
    {
        TeamMainManager.PlayerTeamManager.TeamRevive();
    }

    /// <summary>
    /// 玩家队伍设置失活
    /// </summary>
    private void PlayerTeamDisable()
    {
        // Endless mode keeps both teams enabled after a result.
        if (GAMEMODE == GameMODE.INFINITI)
            return;
        TeamMainManager.PlayerTeamManager.TeamDisable();
    }

    /// <summary>
    /// 敌方队伍设置失活
    /// </summary>
    private void EnemyTeamDisable()
    {
        if (GAMEMODE == GameMODE.INFINITI)
            return;
        TeamMainManager.EnemyTeamManager.TeamDisable();
    }

    /// <summary>
    /// 距离合适后选择技能释放技能
    /// </summary>
    public void EnemyTeamGoAiSkillUes()
    {
        // Starts the enemy team's AI skill countdown.
        TeamMainManager.EnemyTeamManager.TeamAiGoSkillCount();
    }

    /// <summary>
    /// 渐透效果
    /// </summary>
    /// <param name="val"></param>
    private void ScreenValue(float val)
    {
        // Tween callback that sets the fade panel's alpha.
        ScreenFade.alpha = val;
    }

    /// <summary>
    /// 渐显效果，无启动类内方法直接调用
    /// </summary>
    private void ScreenFadeOut()
    {
        // Without a fade panel, no fade runs.
        if (!ScreenFade) return;
        ScreenFade.alpha = 1;
        // Fades alpha from 1 to 0 over three seconds.
        LeanTween.value(gameObject, ScreenValue, 1, 0, 3f).setOnComplete(Finish_ScreenFadeOut);
    }

    private void Finish_ScreenFadeOut()
    {
    }

    /// <summary>
    /// 执行队伍的天赋
    /// </summary>
    public void DoTeamTalent()
    {
        // Runs the player team's talent action if one is assigned; normal battles call it at the
        // start and after each won fight.
        if (TeamMainManager.PlayerTeamManager.TalentChunShuAction != null)
        {
            TeamMainManager.PlayerTeamManager.TalentChunShuAction();
        }
    }

    /// <summary>
    /// 重置双方队伍位置
    /// </summary>
    private void ResetPos_PlayerTeam()
    {
        // Resets team positions; the helpers below then zero each hero's local position.
        TeamMainManager.PlayerTeamManager.ResetTeamPos();
    }

    private void ResetPos_EnemyTeam()
    {
        TeamMainManager.EnemyTeamManager.ResetTeamPos();
    }

    /// <summary>
    /// 重置双方队伍英雄的位置
    /// </summary>
    private void ResetHerosPos_PlayerTeam()
    {
        for (int i = 0; i < TeamMainManager.PlayerTeamManager.MyHeros.Count; i++)
        {
            TeamMainManager.PlayerTeamManager.MyHeros[i].Transform.localPosition = Vector3.zero;
        }
    }

    private void ResetHerosPos_EnemyTeam()
    {
        for (int i = 0; i < TeamMainManager.EnemyTeamManager.MyHeros.Count; i++)
        {
            TeamMainManager.EnemyTeamManager.MyHeros[i].Transform.localPosition = Vector3.zero;
        }
    }

    private void LimitSkillUse()
    {
        // Locks skills and hides the skill tip.
        SkillCanUse = false;
        UiSkillManager.CloselSkillTip();
    }

    /// <summary>
    /// 开放技能的按键
    /// </summary>
    /// <returns></returns>
    public IEnumerator FreeSkillUse()
    {
        // Polls every half second until enough heroes are attacking, then unlocks skills and shows
        // the tip.
        var myheros = GameSetup.PlayerTeam.MyHeros;
        while (true)
        {
            int count = 0;
            bool bAll = true;
            // With four or more heroes, two attacking heroes whose Character is not 0 are enough.
            if (myheros.Count >= 4)
            {
                for (int i = 0; i < myheros.Count; i++)
                {
                    if (myheros[i].State == HeroManager.MyState.Attack)
                    {
                        // Heroes with Character 0 are never counted.
                        if (myheros[i].RoleData.Character == 0) continue;
                        count++;
                    }
                }
                if (count >= 2)
                {
                    break;
                }
            }
            else
            {
                // With fewer than four heroes, every hero whose Character is not 0 must be
                // attacking. For example, three heroes where the Character-0 one is idle and the
                // other two attack unlock skills; an empty team unlocks at once.
                for (int i = 0; i < myheros.Count; i++)
                {
                    if (myheros[i].State != HeroManager.MyState.Attack)
                    {
                        if (myheros[i].RoleData.Character == 0) continue;
                        bAll = false;
                        break;
                    }
                }
                if (bAll)
                {
                    break;
                }
            }
            
            yield return new WaitForSeconds(0.5f);
        }
        SkillCanUse = true;
        UiSkillManager.OpenSkillTip();
    }

    private void FightStartAnimationOn()
    {
        PlotManagerCom.FightSignal.PlayBegin();
    }

    private void RecoverTip()
    {
        // Shows the revive panel if there is one; otherwise moves the normal machine to GameOver,
        // whatever the mode.
        if (PlotManagerCom.Recover)
        {
            print("RecoverTip1");
            PlotManagerCom.Recover.gameObject.SetActive(true);
        }
        else
        {
            print("RecoverTip2");
            NormalGameState = GameNormalstate.GameOver;
        }
    }

    private void MaskOn()
    {
        MainCameraManager.MaskScreenOn();
    }

    private void MaskOff()
    {
        MainCameraManager.MaskScreenOff();
    }

    private void RepeatSendMs()
    {
        // Retries a failed result report once, after one second, choosing the win or fail report
        // by GameWin.
        if (HasRepeatSendMS) { return; }
        HasRepeatSendMS = true;
        if (GameWin)
        {
            switch (GAMEMODE)
            {
                case GameMODE.NORMAL:
                {
                    StartCoroutine(Ie_RepeatSendMs_NormalWin());
                    break;
                }
                case GameMODE.PVP:
                {
                    StartCoroutine(Ie_RepeatSendMs_PvpWin());
                    break;
                }
                case GameMODE.INFINITI:
                {
                    StartCoroutine(Ie_RepeatSendMs_InifiWin());
                    break;
                }
                case GameMODE.LIMIT:
                {
                    StartCoroutine(Ie_RepeatSendMs_LimitWin());
                    break;
                }
                // Trial and show battles have no retry.
                case GameMODE.EXPERIENCE:
                {

                    break;
                }
                case GameMODE.BOSS:
                {
                    StartCoroutine(Ie_RepeatSendMs_BOSSWin());
                    break;
                }
                case GameMODE.SHOWGAME:
                {

                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        else
        {
            switch (GAMEMODE)
            {
                case GameMODE.NORMAL:
                {
                    StartCoroutine(Ie_RepeatSendMs_NormalFail());
                    break;
                }
                case GameMODE.PVP:
                {
                    StartCoroutine(Ie_RepeatSendMs_PvpFail());
                    break;
                }
                case GameMODE.INFINITI:
                { 
                    StartCoroutine(Ie_RepeatSendMs_LimitFail());
                    break;
                }
                case GameMODE.LIMIT:
                {
                    StartCoroutine(Ie_RepeatSendMs_InifiFail());
                    break;
                }
                case GameMODE.EXPERIENCE:
                {

                    break;
                }
                case GameMODE.BOSS:
                {
                    StartCoroutine(Ie_RepeatSendMs_BOSSFail());
                    break;
                }
                case GameMODE.SHOWGAME:
                {

                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    private void Hint_ServerError()
    {
        // Shows the server error hint.
        PlotManagerCom.HintServerError.SetActive(true);
    }

    private IEnumerator Ie_RepeatSendMs_LimitWin()
    {
        yield return new WaitForSeconds(1f);
        GameWinLimit_SendMsToServer();
    }

    private IEnumerator Ie_RepeatSendMs_LimitFail()
    {
        yield return new WaitForSeconds(1f);
    }

    private IEnumerator Ie_RepeatSendMs_BOSSWin()
    {
        yield return new WaitForSeconds(1f);
        BossGameSendMs_Win();
    }

    private IEnumerator Ie_RepeatSendMs_BOSSFail()
    {
        yield return new WaitForSeconds(1f);
        BossGameSendMs_Fail();
    }

    private IEnumerator Ie_RepeatSendMs_InifiWin()
    {
        yield return new WaitForSeconds(1f);
    }

    private IEnumerator Ie_RepeatSendMs_InifiFail()
    {
        yield return new WaitForSeconds(1f);
    }

    private IEnumerator Ie_RepeatSendMs_PvpWin()
    {
        yield return new WaitForSeconds(1f);
        GameWinPvp_SendToServer();
    }

    private IEnumerator Ie_RepeatSendMs_PvpFail()
    {
        yield return new WaitForSeconds(1f);
        GameFailPvp_SendToServer();
    }

    private IEnumerator Ie_RepeatSendMs_NormalWin()
    {
        yield return new WaitForSeconds(1f);
        GameWinNormal_SendMsToServer();
    }

    private IEnumerator Ie_RepeatSendMs_NormalFail()
    {
        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// 控制移动摄像机到第二战
    /// </summary>
    /// <returns></returns>
    public IEnumerator MoveCamera()
    {
        // After waiting at most 3 seconds for a pending treasure, shows the cut-scene tip and
        // moves the camera to fight 2 or 3.
        while (true) {
            if(!DataSource.BWaitToOpenTreasure)
                break;

            yield return new WaitForSeconds(3);
            break;
        }

        Open_CutscenesTip();
        ClearBloodBar();
        switch (FightNum)
        {
            case 2:
                CameraMoveToFight2();
                break;
            case 3:
                CameraMoveToFight3();
                break;
        }
    }

    private void ClearBloodBar()
    {
    }

    #region 时间

    /// <summary>
    /// 暂停时间
    /// </summary>
    public void PauseTime()
    {
        // Full pause: team time, clock and cooldowns.
        TeamMainManager.PauseTime();
        PlotManagerCom.Clock.StopTime();
        StopCd();
    }

    /// <summary>
    /// 停止时间
    /// </summary>
    public void TimeStop()
    {
        // Stops only the clock, unlike PauseTime.
        PlotManagerCom.Clock.StopTime();
    }

    /// <summary>
    /// 时间到-- Game Over
    /// </summary>
    public void TimeOver()
    {
        // The clock ran out. This is ignored once the battle has an outcome; otherwise both teams
        // idle and the mode's loss sequence starts 1.5 seconds later.
        if (GameOver || GameWin) return;
        PlayerTeamIdle();
        EnemyTeamIdle();
        StartCoroutine(Wait());
    }

    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.5f);
        switch (GAMEMODE)
        {
            // Normal and limited battles both use GameOverNormal on time-out; boss and show
            // battles do nothing.
            case GameMODE.NORMAL:
                StartCoroutine(GameOverNormal());
                break;
            case GameMODE.PVP:
                StartCoroutine(PvpGameOver());
                break;
            case GameMODE.INFINITI:
                InfinitiGameOver();
                break;
            case GameMODE.LIMIT:
                StartCoroutine(GameOverNormal());
                break;
            case GameMODE.EXPERIENCE:
                StartCoroutine(ExperienceGameOver());
                break;
            case GameMODE.BOSS:
                break;
            case GameMODE.SHOWGAME:
                break;
            case GameMODE.FIELD:
                GameFieldStates = GameFieldState.GameOver;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// 恢复时间
    /// </summary>
    public void RecoverTime()
    {
        // Undoes PauseTime: clock, team time and cooldowns.
        ContinuTimeCount();
        TeamMainManager.RecoverTime();
        ContinueCd();
    }

    /// <summary>
    /// 双方英雄移动
    /// </summary>
    private void TeamGoWalkBoth()
    {
        PlayTeamGoWalk();
        EnemyTeamGoWalk();
    }

    /// <summary>
    /// 开启一般关卡倒计时
    /// </summary>
    private void StartTimeCount()
    {
        // The clock starts from the enemy config's LastTime; with no config it does not start.
        if (DataSource.CurrentEnemyZhen == null) { return; }
        int timeCount = DataSource.CurrentEnemyZhen.LastTime;
        PlotManagerCom.Clock.StarTimeCount(timeCount);
    }

    /// <summary>
    /// 重新开始无尽关卡倒计时
    /// </summary>
    private void ReStartInifiTimeCount()
    {
        // Endless waves and PvP use a fixed 120 on the clock.
        PlotManagerCom.Clock.StarTimeCount(120);
    }

    /// <summary>
    /// 开启pvp倒计时
    /// </summary>
    private void StartTimeCountPVP()
    {
        PlotManagerCom.Clock.StarTimeCount(120);
    }

    /// <summary>
    /// 继续倒计时
    /// </summary>
    private void ContinuTimeCount()
    {
        PlotManagerCom.Clock.ContinuTimeCount();
    }

    /// <summary>
    /// 根据关卡不同得到不同的特殊状态
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    private void NormalEnemyDebuff(int chapter, int stage)
    {
        // Changes every enemy's max HP by -25.0 through SkillTool when the stage's saved star
        // count is 3.
        List<HeroManager> enemyHero = GameSetup.AllEnemyHeros;
        int startnum = 0;
        // startnum is read straight after the call, so it reflects only a callback that has
        // already run by then.
        UIDataManager.Instance.GetLevelStar(chapter, stage,x=>{startnum = x;});
        if (startnum == 3)
        {
            foreach (var heroManager in enemyHero)
            {
                SkillTool.HpMax_Change(heroManager, -25.0);
            }
        }
    }

    /// <summary>
    /// 质变分
    /// </summary>
    private void SwitchAtkUp()
    {
        // Raises each player hero's attack by BaseATK times the guild science value for its
        // country 1 to 4; BaseATK 200 and a value of 0.05 add 10. Other countries get nothing.
        List<HeroManager> playHero = GameSetup.AllPlayerHeros;
        foreach (var heroManager in playHero)
        {
            switch (heroManager.RoleData.Country)
            {
                case 1:
                    SkillTool.ATK_ChangValue(heroManager, (int)(heroManager.RoleData.BaseATK * GetGuildScientValueByName("仁蜀之师")));
                    break;
                case 2:
                    SkillTool.ATK_ChangValue(heroManager, (int)(heroManager.RoleData.BaseATK * GetGuildScientValueByName("江东之虎")));
                    break;
                case 3:
                    SkillTool.ATK_ChangValue(heroManager, (int)(heroManager.RoleData.BaseATK * GetGuildScientValueByName("魏武之强")));
                    break;
                case 4:
                    SkillTool.ATK_ChangValue(heroManager, (int)(heroManager.RoleData.BaseATK * GetGuildScientValueByName("国士无双")));
                    break;
            }
        }
    }

    //获取生崇光环值
    private double GetGuildScientValueByName(string scientname)
    {
        // Looks up a guild science by name and returns the Per value for the guild's level in it,
        // or 0 when the guild config, the science lists or that level's entry is missing.
        SociatyConfig sociatyConfig = UIDataManager.Instance.sociatyConfig;
        if (sociatyConfig != null)
        {
            Dictionary<string, int> SociatyScience = sociatyConfig.SociatyScience;
            List<SociatyScienceConfig> SociatyScienceConfigs = UIDataManager.Instance.SociatyScienceConfigs;
            if (SociatyScience != null && SociatyScienceConfigs != null)
            {
                SociatyScienceConfig scientConfig = SociatyScienceConfigs.Find(x => x.Name == scientname);
                if (SociatyScience.ContainsKey(scientConfig._id) && scientConfig.SociatyParame.ContainsKey(SociatyScience[scientConfig._id]))
                {
                    double value = scientConfig.SociatyParame[SociatyScience[scientConfig._id]].Per;
                    return value;
                }
            }

        }
        return 0;
    }

    #endregion

    /// <summary>
    /// 干掉UI -返回主游戏界面
    /// </summary>
    public void CloseUi()
    {
        // Hides the battle UI through a coroutine so it can first wait for a pending treasure.
        StartCoroutine(CloseMyUi());
    }

    private IEnumerator CloseMyUi() {
        // Auto-opens the result panel first.
        NewBattleWin.AutoOpen();
        while (true) {
            if(!DataSource.BWaitToOpenTreasure)
                break;

            yield return new WaitForSeconds(3);
            break;
        }
        
        if(PlotManagerCom.Clock)
            PlotManagerCom.Clock.gameObject.SetActive(false);

        if(UiSkillManager)
            UiSkillManager.gameObject.SetActive(false);
        if(PlotManagerCom.SkillBackSprite)
            PlotManagerCom.SkillBackSprite.SetActive(false);
        if(PlotManagerCom.PauseButton)
            PlotManagerCom.PauseButton.SetActive(false);
        // AutoBtn also gates the speed control, coin and treasure widgets, and the time scale is
        // restored here.
        if (PlotManagerCom.AutoBtn) {
            PlotManagerCom.AutoBtn.gameObject.SetActive(false);
            PlotManagerCom.SpeedControl.gameObject.SetActive(false);
            PlotManagerCom.Coin.SetActive(false);
            PlotManagerCom.Treasure.SetActive(false);
            PlotManagerCom.ExitSetTimeScale();
        }

        if(PlotManagerBoss)
            PlotManagerBoss.gameObject.SetActive(false);
        if(PlotManagerNormal.LabelTips)
            PlotManagerNormal.LabelTips.SetActive(false);
    }

    /// <summary>
    /// 开启一般UI -开启战斗界面
    /// </summary>
    private void OpenUi()
    {
        // Shows the battle UI; the pause button stays hidden while NewGuildManager.isGuilding is
        // true.
        if (PlotManagerCom.Clock)
            PlotManagerCom.Clock.gameObject.SetActive(true);

        if (UiSkillManager != null)
            UiSkillManager.gameObject.SetActive(true);
        if (PlotManagerCom.SkillBackSprite)
            PlotManagerCom.SkillBackSprite.SetActive(true);
        if (PlotManagerCom.PauseButton)
            PlotManagerCom.PauseButton.SetActive(!NewGuildManager.isGuilding);
        // AutoBtn gates the time-scale setup and the coin and treasure widgets.
        if (PlotManagerCom.AutoBtn) {
            PlotManagerCom.StartSetTimeScale();
            PlotManagerCom.SetByLevel();
            PlotManagerCom.Coin.SetActive(true);
            PlotManagerCom.Treasure.SetActive(true);
        }
    }

    private void Open_InifiTip()
    {
        // Shows the endless-mode tip.
        PlotManagerInfinite.Tip.SetActive(true);
    }

    private void Close_InifiTip()
    {
        PlotManagerInfinite.Tip.SetActive(false);
    }

    /// <summary>
    /// 开启时间对象
    /// </summary>
    private void Open_TimeOb()
    {
        // Shows the clock object.
        if (PlotManagerCom.Clock.gameObject)
            PlotManagerCom.Clock.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭时间对象
    /// </summary>
    private void Close_TimeOb()
    {
        if (PlotManagerCom.Clock.gameObject)
            PlotManagerCom.Clock.gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭结果
    /// </summary>
    private void CloseResultPanel()
    {
        // Closes the win panel.
        NewBattleWin.CloseWin();
    }

    /// <summary>
    /// 开启结果
    /// </summary>
    private void Open_ResultPanel()
    {
    }

    /// <summary>
    /// 开启过场提示
    /// </summary>
    public void Open_CutscenesTip()
    {
        if (PlotManagerNormal.CutScenceTip)
            PlotManagerNormal.CutScenceTip.SetActive(true);
    }

    /// <summary>
    /// 关闭过长提示
    /// </summary>
    public void Close_CutscenesTip()
    {
        if (PlotManagerNormal.CutScenceTip)
            PlotManagerNormal.CutScenceTip.SetActive(false);
    }

    /// <summary>
    /// 打开技能摄像机
    /// </summary>
    public void Open_SkillCamera()
    {
        SkillCamera.SetActive(true);
    }

    /// <summary>
    /// 关闭技能摄像机
    /// </summary>
    public void Close_SkillCamera()
    {
        SkillCamera.SetActive(false);
    }

    /// <summary>
    /// 关闭关卡名字
    /// </summary>
    private void Close_LabelTips()
    {
        if (PlotManagerNormal.LabelTips)
            PlotManagerNormal.LabelTips.SetActive(false);
    }

    /// <summary>
    /// 关闭暂停按钮
    /// </summary>
    private void Close_PauseButton()
    {
        if (PlotManagerCom.PauseButton)
            PlotManagerCom.PauseButton.SetActive(false);
    }

    /// <summary>
    /// 开启暂停按钮
    /// </summary>
    private void Open_PauseButton()
    {
        if (PlotManagerCom.PauseButton)
            PlotManagerCom.PauseButton.SetActive(true);
    }

    /// <summary>
    /// 开启关卡名字
    /// </summary>
    private void Open_LabelTips()
    {
        if (PlotManagerNormal.LabelTips)
            PlotManagerNormal.LabelTips.SetActive(true);
    }

    /// <summary>
    /// 调用战斗标识-胜利
    /// </summary>
    private void PlayFightSignal_Win()
    {
        //战斗顺利的特效
        PlotManagerCom.FightSignal.PlayWin();
    }

    private void PlayFightSignal_bossWin()
    {
        //战斗顺利的特效
        PlotManagerCom.FightSignal.PlayBossWin();
    }

    private void PlayFightSignal_pvpWin()
    {
        //战斗顺利的特效
        PlotManagerCom.FightSignal.PlayPvpWin();
    }

    private void PlayFightSignal_pvpnormalWin()
    {
        //战斗顺利的特效
        PlotManagerCom.FightSignal.PlayPvpNormalWin();
    }

    private void PlayFightSignal_pvpFail()
    {
        PlotManagerCom.FightSignal.PlayPvpFail();
    }

    /// <summary>
    /// 玩家队伍播放胜利动画
    /// </summary>
    private void PlayerPlaySpineAni_Win()
    {
        // The player team plays its win animation and is re-layered.
        TeamMainManager.PlayerTeamManager.TeamWin();
        TeamMainManager.PlayerTeamManager.TeamReLayer();
    }

    /// <summary>
    /// 敌方队伍播放胜利动画
    /// </summary>
    private void EnemyPlaySpineAni_Win()
    {
        // Picks the enemy team of the current fight; a FightNum outside 1 to 3 does nothing.
        switch (FightNum)
        {
            case 1:
                TeamMainManager.EnemyTeamManager1.TeamWin();
                break;
            case 2:
                TeamMainManager.EnemyTeamManager2.TeamWin();
                break;
            case 3:
                TeamMainManager.EnemyTeamManager3.TeamWin();
                break;
        }
    }

    private void EnemyTeamIdle()
    {
        switch (FightNum)
        {
            case 1:
                TeamMainManager.EnemyTeamManager1.TeamIdle();
                break;
            case 2:
                TeamMainManager.EnemyTeamManager2.TeamIdle();
                break;
            case 3:
                TeamMainManager.EnemyTeamManager3.TeamIdle();
                break;
        }
    }

    /// <summary>
    /// 调动战斗标识之失败
    /// </summary>
    private void PlayFightSignal_Fail()
    {
        if (PlotManagerCom.FightSignal)
            PlotManagerCom.FightSignal.PlayFail();
    }

    private void PlayFightBoss_Fail()
    {
        if (PlotManagerCom.FightSignal)
            PlotManagerCom.FightSignal.BossFail();
    }

    /// <summary>
    /// 玩家队伍进入待机
    /// </summary>
    private void PlayerTeamIdle()
    {
        TeamMainManager.PlayerTeamManager.TeamIdle();
    }

    /// <summary>
    /// 玩家队伍检查技能状态
    /// </summary>
    private IEnumerator PlayerTeamCheckSkillState()
    {
        // Idles every live hero that is not casting and remembers the last one found casting.
        // While that hero casts, polls every 0.2 seconds, then reruns the whole check, so the
        // coroutine ends only after a pass finds no hero casting.
        HeroManager skillHero = new HeroManager();
        bool hasSkillHero = false;
        foreach (HeroManager hero in TeamMainManager.PlayerTeamManager.MyHeros)
        {
            if (hero.State == HeroManager.MyState.Die)
            {
            }
            else if (hero.State == HeroManager.MyState.Skill)
            {
                skillHero = hero;
                hasSkillHero = true;
                continue;
            }
            else
            {
                hero.State = HeroManager.MyState.Idle;
            }
        }

        if (hasSkillHero)
        {
            while (true)
            {
                yield return new WaitForSeconds(0.2f);
                if (skillHero.State != HeroManager.MyState.Skill)
                {
                    yield return PlayerTeamCheckSkillState();
                    yield break;
                }
            }
        }
        else
        {
            // With no hero casting, waits one second.
            yield return new WaitForSeconds(1f);
        }
    }

    private void SetupFight2()
    {
        // Moves to fight 2: updates the label and recovery anchor, clears player buffs and opens
        // the second enemy team.
        FightNum = 2;
        SetLabelFightNum_Normal();
        FightRecoverPosCurrent = FightRecoverPos2;
        PlayerTeamClearBuff();
        TeamMainManager.SetFight(FightNum);
        TeamMainManager.EnemyTeamManager2.TeamOpenAnimation();
    }

    private void SetupFight3()
    {
        // Moves to fight 3 in the same way.
        FightNum = 3;
        SetLabelFightNum_Normal();
        PlayerTeamClearBuff();
        TeamMainManager.SetFight(FightNum);
        TeamMainManager.EnemyTeamManager3.TeamOpenAnimation();
    }

    private void Nor_Fight_Result_Win()
    {
        PlayFightSignal_Win();
    }

    private void NormalFightAni_Fail()
    {
    }

    private void InfinitiFightAni_Fail()
    {
    }

    /// <summary>
    /// Pvp战斗胜利动画
    /// </summary>
    private void PvpFightAni_Win(int coins, double exp, int gold, int crank, int trank, int mrank,int winCount)
    {
        // Makes sure a leader hero is set before the PvP win panel opens.
        if (GameSetup.LeaderHero == null)
            GameSetup.LeaderHero = GameSetup.AllPlayerHeros[0].GetComponent<RoleData>();

        NewBattleWin.OpenPvpWin(crank,trank,mrank,winCount,gold);
    }

    private void SetAppearPerson()
    {
        // Defaults the leader hero to the first player hero.
        if (GameSetup.LeaderHero == null)
            GameSetup.LeaderHero = GameSetup.AllPlayerHeros[0].RoleData;
    }


    /// <summary>
    /// 玩家队伍清除Buff
    /// </summary>
    private void PlayerTeamClearBuff()
    {
        // Clears buffs from the player team between fights.
        TeamMainManager.PlayerTeamManager.TeamClearBuff();
    }

    /// <summary>
    /// 发给Ui表格信息
    /// </summary>
    private void UiGrid()
    {
        // Builds the skill grid.
        UiSkillManager.GoGrid();
    }

    private void StoreScence()
    {
    }

    /// <summary>
    /// 退场按钮出场
    /// </summary>
    public void ExitOn()
    {
        // Shows the exit button.
        PlotManagerCom.ActiveExitButton();
    }

    private void ExitOnImite()
    {
    }

    /// <summary>
    /// 获得试炼进度
    /// </summary>
    /// <returns></returns>
    private List<LiLianCardInfoConfig> GetExpSaveData_Player()
    {
        // Saves each player hero's SystemId, HP, hero id, awaken use, CD and seat for the trial.
        List<LiLianCardInfoConfig> datas = new List<LiLianCardInfoConfig>();
        foreach (var hero in GameSetup.AllPlayerHeros)
        {
            Debug.Log("[dalnotor:g]hero.RoleData.SystemId:" + hero.RoleData.SystemId + "   hero.RoleData.Hp:" + hero.RoleData.Hp
                + "   hero.RoleData.HeroId:" + hero.RoleData.HeroId);
            Debug.Log("[dalnotor:g]hero.RoleData.HasJueXing:" + hero.RoleData.HasJueXing + "   hero.RoleData.SkillCd_Current:" + hero.RoleData.SkillCd_Current
                + "   Position:" + hero.RoleData.Seat);
            LiLianCardInfoConfig infoConfig = new LiLianCardInfoConfig
            {
                _id = hero.RoleData.SystemId,
                HP = hero.RoleData.Hp,
                Card_Id = hero.RoleData.HeroId,
                UseSKill = hero.RoleData.HasJueXing,
                CD = hero.RoleData.SkillCd_Current,
                Position = hero.RoleData.Seat
            };
            datas.Add(infoConfig);
        }
        // An empty team still yields one blank entry, so the saved list is never empty.
        if (datas.Count == 0) {
            datas.Add(new LiLianCardInfoConfig());
        }
        return datas;
    }

    private List<LiLianCardInfoConfig> GetExpSaveData_Enemy()
    {
        // Same record for every enemy hero.
        List<LiLianCardInfoConfig> datas = new List<LiLianCardInfoConfig>();
        foreach (var hero in GameSetup.AllEnemyHeros)
        {
            Debug.Log("[dalnotor:g]hero.RoleData.SystemId:" + hero.RoleData.SystemId + "   hero.RoleData.Hp:" + hero.RoleData.Hp
                + "   hero.RoleData.HeroId:" + hero.RoleData.HeroId);
            Debug.Log("[dalnotor:g]hero.RoleData.HasJueXing:" + hero.RoleData.HasJueXing + "   hero.RoleData.SkillCd_Current:" + hero.RoleData.SkillCd_Current
                + "   Position:" + hero.RoleData.Seat);
            LiLianCardInfoConfig infoConfig = new LiLianCardInfoConfig
            {
                _id = hero.RoleData.SystemId,
                HP = hero.RoleData.Hp,
                Card_Id = hero.RoleData.HeroId,
                UseSKill = hero.RoleData.HasJueXing,
                CD = hero.RoleData.SkillCd_Current,
                Position = hero.RoleData.Seat
            };
            datas.Add(infoConfig);
        }
        if (datas.Count == 0) {
            datas.Add(new LiLianCardInfoConfig());
        }
        return datas;
    }

    /// <summary>
    /// 计算是否获得三个星星
    /// </summary>
    private void CalculateSSS()
    {
        // Stars compare the player team's current list with all player heroes: 5 of 5 gives 3, 3
        // of 5 (more than half) gives 2, and 2 of 5 gives 1.
        int totalPlayer = GameSetup.AllPlayerHeros.Count;
        int totldeadNum = TeamMainManager.PlayerTeamManager.MyHeros.Count;
        if (totldeadNum == totalPlayer)
        {
            DataSource.Win_star = 3;
        }
        else if (totldeadNum > totalPlayer*0.5)
        {
            DataSource.Win_star = 2;
        }
        else
        {
            DataSource.Win_star = 1;
        }
    }

    /// <summary>
    /// 保存星级数据
    /// </summary>
    private void StoreStarInLocal()
    {
        // Saves the stars locally for the enemy config's chapter and stage.
        int chapter = DataSource.CurrentEnemyZhen.Chapter;
        int stage = DataSource.CurrentEnemyZhen.Stage;
        UIDataManager.Instance.SetLevelStar(chapter, stage, DataSource.Win_star);
    }

    /// <summary>
    /// 当纯属数据出现，移动镜头
    /// </summary>
    private void CameraMoveToFight2()
    {
        MainCameraManager.MoveToFight2();
    }

    private void CameraMoveToFight3()
    {
        MainCameraManager.MoveToFight3();
    }

    /// <summary>
    /// Set when a level-up is detected; ExitFightScence shows the level-up panel once and then
    /// clears it.
    /// </summary>
    public bool NeedShengji;

    /// <summary>
    /// 退出战斗场景
    /// </summary>
    public void ExitFightScence(bool bWin = false)
    {
        // The first exit after a level-up shows the upgrade panel instead of leaving; the next
        // call leaves.
        if (NeedShengji)
        {
            AudioController.Play("Levelup_01", AudioTool.soundVolume);
            NeedShengji = false;
            PlotManagerCom.PauseButton.SetActive(false);
            PlotManagerCom.FightSignal.gameObject.SetActive(false);
            NewBattleWin.OpenUpGrade();
        }
        else
        {
            // A boss that appeared takes over: boss mode loads once its data has arrived.
            if (HasBoss)
            {
                if (HasGetBossData)
                {
                    LoadBossMode();
                }
                else
                {
                    WaitGetBossData();
                }
            }
            else
            {
                // Returns to the UI. Endless runs also show the prize view, passing Wave on a win
                // and Wave + 1 on a loss.
                SceneControl.Instance.LoadUILevel();
                if (GAMEMODE == GameMODE.INFINITI)
                {
                    if (bWin)
                    {
                        DupPrizeView.showDupPrize(true, Wave);
                    }
                    else
                    {
                        DupPrizeView.showDupPrize(false, Wave + 1);
                    }
                
                }

                Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
            }
        }
    }

    public void ExitFightScenceFail()
    {
        // Leaves after a loss.
        SceneControl.Instance.LoadUILevel();
        switch (GAMEMODE)
        {
            case GameMODE.NORMAL:
            {
                TalkingData_NormalFail();
                break;
            }
            case GameMODE.PVP:
            {

                break;
            }
            case GameMODE.INFINITI:
            {

                TalkingData_InfiniFail();
                break;
            }
            case GameMODE.LIMIT:
            {

                TalkingData_LimitFail();
                break;
            }
            case GameMODE.EXPERIENCE:
            {

                TalkingData_ExperFail();
                break;
            }
            case GameMODE.BOSS:
            {

                break;
            }
            case GameMODE.SHOWGAME:
            {

                break;
            }
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// 加载Boss模式
    /// </summary>
    private void LoadBossMode()
    {
        // Switches the static mode to BOSS and loads a random fight level from 1 to 17;
        // Random.Range with int arguments excludes 18.
        SceneControl.Instance.battleType = SceneControl.BattleType.Boss;
        GAMEMODE = GameMODE.BOSS;
        int random = UnityEngine.Random.Range(1, 18);
        SceneControl.Instance.LoadFightLevel(random, 1);
    }

    private void AddFriendShip()
    {
    }


    public void Animation_ShengJi(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0, int tanlent = 0)
    {
        // Starts the level-up coroutine with the given values.
        StartCoroutine(Ani_ShengJi(currentLv, uplv,currentlead,uplead,tanlent));
    }

    IEnumerator Ani_ShengJi(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0, int tanlent = 0)
    {
        yield return new WaitForSeconds(0.1f);
    }

    private void ForceRemoveBreedPlot()
    {
        // Removes pooled effects from both teams.
        PlayerTeamForceRemovePlot();
        EnemyTeamForceRemovePlot();
    }

    /// <summary>
    /// 玩家队伍强制移除特效
    /// </summary>
    private void PlayerTeamForceRemovePlot()
    {
        TeamMainManager.PlayerTeamManager.TeamForceRemovePool();
    }

    /// <summary>
    /// 敌方队伍强制移除特效
    /// </summary>
    private void EnemyTeamForceRemovePlot()
    {
        TeamMainManager.EnemyTeamManager.TeamForceRemovePool();
    }

    public void PlayerTeamRevive()
    {
    }

    /// <summary>
    /// 开启战斗
    /// </summary>
    public void StartReviveFight()
    {
        // Sends both teams to fight after a revive.
        TeamMainManager.BothTeamGoFight("Player");
    }

    /// <summary>
    /// 得到复活的信息
    /// </summary>
    /// <param name="b"></param>
    public void GetReviveMs(bool b)
    {
        // Only normal and endless modes react.
        if (b)
        {
            // Accepting the revive sets the recover state; declining sets GameOver.
            switch (GAMEMODE)
            {
                case GameMODE.NORMAL:
                    {
                        NormalGameState = GameNormalstate.PlayerTeamRecover;
                        break;
                    }
                case GameMODE.INFINITI:
                    {
                        InfinitiGameState = GameInfiniti.PlayerTeamRecover;
                        break;
                    }
                case GameMODE.PVP:
                    {
                        break;
                    }
            }
        }
        else
        {
            switch (GAMEMODE)
            {
                case GameMODE.NORMAL:
                    {
                        NormalGameState = GameNormalstate.GameOver;
                        break;
                    }
                case GameMODE.INFINITI:
                    {
                        InfinitiGameState = GameInfiniti.GameOver;
                        break;
                    }
                case GameMODE.PVP:
                    {
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// 预加载资料
    /// </summary>
    private void PreLoadInfo()
    {
        // Sets up effect images for every player hero.
        foreach (HeroManager TheHero in TeamMainManager.PlayerTeamManager.MyHeros)
        {
            EffectImageManager.Setup(TheHero.RoleData);
        }
    }

    private void SetComInfo()
    {
        // Defaults the leader hero to the first player hero.
        if (GameSetup.LeaderHero == null)
            GameSetup.LeaderHero = TeamMainManager.PlayerTeamManager.MyHeros[0].RoleData;
    }

    /// <summary>
    /// 音量控制
    /// </summary>
    /// <param name="ao"></param>
    /// <returns></returns>
    public IEnumerator AudioCon(AudioObject ao) {
        // Lowers music to 60% for the clip's length, then restores the saved volume; 1.0 becomes
        // 0.6 and then 1.0 again. A null audio object changes nothing.
        if (ao == null) {
            yield break;
        }
        float value = AudioTool.musicVolume;
        AudioTool.musicVolume *= 0.6f;
        yield return new WaitForSeconds(ao.clipLength);
        // Restores the saved value, overwriting any volume change made while the clip played.
        AudioTool.musicVolume = value;
    }
}
