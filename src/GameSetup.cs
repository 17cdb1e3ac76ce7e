/*
 * Builds a battle scene for one of several game modes and starts the game once both sides are on
 * the field. Each public Setup* entry point clears static hero data, runs Setup to prepare
 * tweening, the sound table and skill data, and then asks the nested SetPlayer and SetEnemy
 * loaders to fetch hero assets. Each loader fills a RoleData from its config and reports back
 * through the check method that matches GameManager.GAMEMODE. Those methods raise the LoadCount
 * fields against the ResCount fields, and they raise _check once per finished side. When _check
 * reaches 2, a finish routine runs SetupHeros to fix seats, attach skills and build the skill UI,
 * adds any mode-specific tweaks, and calls GameManager.StartGame. GAMEMODE must already match the
 * entry point in use, because the loaders dispatch on it and throw for any mode they do not list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameSetup : MonoBehaviour
{
    #region prefabReObject

    /// <summary>
    /// Inspector references. Setup, SetupHeros and the loaders call into these without null checks,
    /// so each must be assigned in the scene before any Setup* entry point runs. SetTeamInfo
    /// touches all three enemy teams in every mode.
    /// </summary>
    public SkillLeaderData SkillLeaderData;
    public SkillFuJiangData SkillFuJiangData;
    public SkillBiSha SkillBiSha;
    public SkillLianXie SkillLianXie;
    public MyPoolManager MyPoolManager;
    public TeamMainManager TeamMainManager;
    public TeamManager PlayerTeam;
    public TeamManager EnemyTeam1;
    public TeamManager EnemyTeam2;
    public TeamManager EnemyTeam3;
    public UiSkillManager UiSkillManager;
    public GameManager GameManager;

    #endregion

    #region UnitySetting

    [HideInInspector]
    public bool IsTest;

    //掉落系统
    public DropSystem DropSystem;
    private WWW _www;
    private bool _startRes;
    public EffectImageManager EffectImageManager;

    #endregion

    #region gameData

    /// <summary>
    /// Per side, ResCount holds how many heroes were requested and LoadCount rises as loaded heroes
    /// report back; a side counts as done once LoadCount reaches ResCount. SetEnemy.CreateGo also
    /// raises LoadCountEnemys for a null config but calls no check. Only the Infiniti loaders reset
    /// the Load counters to 0. The Normal and Show enemy loaders add to ResCountEnemys rather than
    /// assign it.
    /// </summary>
    public int ResCountPlayers; //加载卡牌数目
    public int LoadCountPlayers; //加载好卡牌个数
    public int LoadCountEnemys;
    public int ResCountEnemys; //加载卡牌数目
    public int BeginTotalHp; //计算伤害对比数据
    /// <summary>
    /// Index of the last slot in UiSkillManager.Seats that SetUi(HeroManager) filled. Starting at
    /// -1 gives the first hero slot 0, and the shown code only ever increments it.
    /// </summary>
    private int _seatNum = -1; //卡片位置
    /// <summary>
    /// Counts how many of the two sides (players, enemies) have finished loading for the current
    /// mode; the mode's finish routine runs when it reaches 2.
    /// </summary>
    private int _check;
    public SetShowGame SetShowGame;
    /// <summary>
    /// Copied from SetShowGame in SetupShowGame. Because it is static, every GameSetup shares it
    /// and it keeps its value after this component is destroyed.
    /// </summary>
    public static bool BBoss;
    /// <summary>
    /// Set in SetPlayer.FinishLoadPlay to the RoleData of a player hero whose config Type is 1. If
    /// several have Type 1, the last one to finish loading wins; if none does, the field keeps its
    /// previous value.
    /// </summary>
    public RoleData LeaderHero;
    private int _paTaPlayerHerosCount;
    private int _paTaEnemyHerosCount;
    private int _paTaPlayerHasLoad;
    private int _paTaEnemyHasLoad;
    /// <summary>
    /// Maps a card id (RoleData.HeroId) to a sound name, built in Setup. Both load callbacks read
    /// it, so Setup must run before any asset request; an id that is not in the table leaves
    /// RoleData.Sound as the prefab had it.
    /// </summary>
    private Dictionary<string, string> _soundDictionary;
    /// <summary>
    /// Filled by SetPlayer.Finish in the order that loads complete, so the list has no useful order
    /// until SetupHeros sorts it by seat.
    /// </summary>
    public List<HeroManager> AllPlayerHeros = new List<HeroManager>();
    /// <summary>
    /// Keyed by the seat number that SetPlayerHeroPosition assigns. The first hero stored for a
    /// seat is kept and later ones with the same key are skipped. Neither ClearData nor the loaders
    /// empty this dictionary, so entries from an earlier battle on this component remain.
    /// </summary>
    public Dictionary<int, HeroManager> StoreAllPlayerHeros = new Dictionary<int, HeroManager>();
    public List<HeroManager> AllEnemyHeros = new List<HeroManager>();
    /// <summary>
    /// FinishLoadEnemy appends to DropHeros and DropHerosQu together for each enemy whose prefab
    /// RoleData has IsDropItem set, so index i of one list matches index i of the other.
    /// </summary>
    public List<HeroConfig> DropHeros = new List<HeroConfig>();
    /// <summary>
    /// Config _ids that ExperienceStartLoadEnemy marked as dead. In EXPERIENCE mode,
    /// NormalResStartLoadEnemys subtracts this count from the expected total and skips any config
    /// whose _id is listed.
    /// </summary>
    public List<string> storeRemoveHero = new List<string>();
    /// <summary>
    /// Card ids rebuilt in Setup. SetBiShaSkill returns early for a hero whose HeroId is in this
    /// list, before it assigns any BiSha data.
    /// </summary>
    public List<string> XiaoBing = new List<string>();
    public List<int> DropHerosQu = new List<int>();
    /// <summary>
    /// Seat to value, filled only by MakeShowData from the SetShowGame arrays. MyHeroCd skips a
    /// repeated seat, while MyEnemyCd.Add throws on one.
    /// </summary>
    public Dictionary<int, int> MyHeroCd = new Dictionary<int, int>();
    public Dictionary<int, int> MyEnemyCd = new Dictionary<int, int>();
    /// <summary>
    /// Seat to local scale for show-mode enemies, filled by MakeShowData. ShowStartLoadRes reads it
    /// when BBoss is set and falls back to Vector3.one for any seat that has no entry.
    /// </summary>
    private readonly Dictionary<int, Vector3> _myEnemyScale = new Dictionary<int, Vector3>();

    #endregion

    #region GameSetup

    /// <summary>
    /// Per-battle initialisation that every entry point runs after ClearData and before requesting
    /// assets. It initialises both tween libraries, reassigns XiaoBing and the sound table
    /// (assignment, so a repeat call replaces the old contents rather than adding to them),
    /// prepares the four skill components and the pool.
    /// </summary>
    private void Setup()
    {
        //动画初始化
        Holoville.HOTween.HOTween.Init(true, true, true);
        XiaoBing = new List<string>
        {
            "40125","40126","40127","40128","40129","40130","40131","40132","40133"
        };
        // Keys are compared with RoleData.HeroId and values are copied into RoleData.Sound. A
        // collection initializer calls Add, so a repeated key would throw ArgumentException when
        // Setup runs; each id may appear once.
        _soundDictionary = new Dictionary<string, string>()
        {
            {"10508","大刀"},
            {"10510","能量波"},
            {"10512","重击1"},
            {"10513","能量波"},
            {"10514","能量波"},
            {"10515","射箭"},
            {"10517","大刀"},
            {"10518","大刀"},
            {"10319","能量波"},
            {"10320","重击1"},
            {"10321","重击1"},
            {"10322","射箭"},
            {"10323","突刺"},
            {"10324","射箭"},
            {"20507","突刺"},
            {"20511","重击1"},
            {"20512","射箭"},
            {"20513","能量波"},
            {"20514","射箭"},
            {"20515","重击2"},
            {"20516","激光枪"},
            {"20517","重击1"},
            {"20518","突刺"},
            {"20319","突刺"},
            {"20320","突刺"},
            {"20321","重击1"},
            {"20322","射箭"},

            {"20323","重击2"},
            {"20324","能量波"},
            {"30508","激光枪"},
            {"30509","激光枪"},
            {"30510","突刺"},
            {"30511","能量波"},
            {"30512","重击1"},
            {"30513","大刀"},
            {"30516","能量波"},
            {"30517","大刀"},
            {"30518","突刺"},
            {"30319","能量波"},
            {"30320","能量波"},
            {"30321","射箭"},
            {"30322","突刺"},

            {"30323","能量波"},
            {"30324","能量波"},
            {"40501","能量波"},
            {"40512","激光枪"},
            {"40514","激光枪"},
            {"40515","激光枪"},
            {"40518","能量波"},
            {"40319","激光枪"},
            {"40320","大刀"},
            {"40321","能量波"},
            {"40322","重击2"},
            {"40323","射箭"},
            {"40324","重击1"},

            {"40125","突刺"},
            {"40126","突刺"},
            {"40127","重击1"},
            {"40128","射箭"},
            {"40129","射箭"},
            {"40130","射箭"},
            {"40131","能量波"},
            {"40132","能量波"},
            {"40133","重击2"},

            {"10501","突刺"},
            {"10502","能量波"},
            {"10503","大刀"},
            {"10504","突刺"},
            {"10505","突刺"},
            {"10506","突刺"},
            {"10507","射箭"},
            {"10509","射箭"},
            {"10511","大刀"},
            {"10516","激光枪"},
            {"20501","大刀"},
            {"20502","大刀"},
            {"20503","重击1"},
            {"20504","射箭"},
            {"20505","激光枪"},
            {"20506","激光枪"},
            {"20508","激光枪"},
            {"20509","射箭"},
            {"20510","能量波"},
            {"30501","大刀"},
            {"30502","激光枪"},
            {"30503","大刀"},
            {"30504","能量波"},
            {"30505","能量波"},
            {"30506","激光枪"},
            {"30507","大刀"},
            {"30514","射箭"},
            {"30515","射箭"},
            {"40502","激光枪"},
            {"40503","重击1"},
            {"40504","能量波"},
            {"40505","激光枪"},
            {"40506","突刺"},
            {"40507","重击1"},
            {"40508","能量波"},
            {"40509","能量波"},
            {"40510","突刺"},
            {"40511","能量波"},
            {"40513","能量波"},
            {"40516","重击1"},
            {"40517","能量波"},

            {"50001","锤子攻击"},
            {"50002","拳头攻击"},
            {"50003","激光攻击"}
        };

        LeanTween.init(200);
        // SkillSetup and MyPoolManager.Setup run here, before any hero is requested, so they have
        // already run by the time SetupHeros calls GetBiShaJi, GetLeaderSkill, GetFuJiangJiNeng
        // and GetLianXieJiNeng.
        SkillSetup();
        MyPoolManager.Setup();
    }


    /// <summary>
    /// Empties DataSource.DropFragment and the four static HeroManager hero lists. SetTeamInfo
    /// later hands those static lists to the team managers, so whatever they held from an earlier
    /// battle is gone before the new battle fills them.
    /// </summary>
    private void ClearData()
    {
        DataSource.DropFragment.Clear();
        HeroManager.PlayerHeros.Clear();
        HeroManager.Enemy1Heros.Clear();
        HeroManager.Enemy2Heros.Clear();
        HeroManager.Enemy3Heros.Clear();
    }

    /// <summary>
    /// Runs from every finish routine once both sides have reported. First it places player heroes,
    /// because StoreAllPlayerHeros and SetUi both read the renumbered Seat. Then it attaches skills
    /// and sets up each hero, builds the skill UI, places enemies, and finally wires drops, teams,
    /// active skills, arrows and player talents.
    /// </summary>
    private void SetupHeros()
    {

        // With no player heroes, the sort and placement are skipped. The rest still runs: SetUi
        // finds both halves empty and fills no UI slot.
        if (AllPlayerHeros.Count != 0)
        {
            //首先根据产地位置排序
            //1 2 3      4 5 6
            AllPlayerHeros.Sort(
                (HeroManager a, HeroManager b) =>
                    a.GetComponent<RoleData>().Seat - b.GetComponent<RoleData>().Seat);
            SetPlayerHeroPosition(AllPlayerHeros);
        }


        foreach (HeroManager o in AllPlayerHeros)
        {
            if (!StoreAllPlayerHeros.ContainsKey(o.RoleData.Seat))
            {
                StoreAllPlayerHeros.Add(o.RoleData.Seat, o);
            }
            // Player heroes get their FuJiang, leader, LianXie and BiSha skills before o.Setup
            // runs. SetLeaderSkill only acts on Type 1 or -1.
            SetFuJiangSkill(o);
            SetLeaderSkill(o);
            SetLianXieSkill(o);
            SetBiShaSkill(o);
            o.Setup();
        }
        SetUi(AllPlayerHeros);

        //复制敌方到seat中
        SetEnemyHeroPosition();

        //敌方的配置信息
        //几人组队共有多少敌人
        //根据卡牌产生结果给卡牌分类
        //将卡牌放到相对应的位置上去
        //卡牌加载出来之后要给他设定名称，这样计算技能buff的时候才能确定
        foreach (HeroManager o in AllEnemyHeros)
        {
            // Enemies get the same four skill lookups, with BiSha first. After Setup each one also
            // runs TeamCloseAnimation.
            SetBiShaSkill(o);
            SetFuJiangSkill(o);
            SetLeaderSkill(o);
            SetLianXieSkill(o);
            var myHero = o.GetComponent<HeroManager>();
            myHero.Setup();
            myHero.TeamCloseAnimation();
        }


        // DropSystem.Setup runs only now, after the loaded enemies have already called AddDropCard
        // in FinishLoadEnemy.
        DropSystem.Setup();
        // SetTeamInfo must come before SetAllHeroUseSkill and TeamMainManager.Setup here, because
        // it is what gives each TeamManager its MyHeros list for this battle.
        SetTeamInfo();

        //设置技能
        SetAllHeroUseSkill();
        SetAllHeroPreLoadArrow();
        TeamMainManager.Setup();
        // Talents from UIDataManager go only to PlayerTeam. The Pvp and Field finish routines give
        // EnemyTeam1 its talents afterwards.
        List<TalentConfig> talent = UIDataManager.Instance.Talents;
        PlayerTeam.TalentSkillManager.Setup(talent);
    }

    #endregion

    #region GameModeSetting

    /// <summary>
    /// 开始游戏的数据初始化
    /// </summary>
    /// 
    public void SetupNormal()
    {
        // Entry point for NORMAL battles. The NORMAL and LIMIT cases in SetPlayer.Finish and
        // SetEnemy.Finish both report to the Normal check methods.
        ClearData();


        //游戏的重置
        Setup();
        var du = DataSource.CurrentEnemyZhen.Stage;

        //开启资源加载	
        NormalStartLoadRes();
    }

    /// <summary>
    /// Applies boss scaling to enemies by the first character of RoleData.SystemId. Case 1 applies
    /// DataSource.ModleDes. Case 2 applies DataSource.ModleAdd and adds a boss ring. Any other
    /// digit leaves the enemy unchanged.
    /// </summary>
    private void SetBoss()
    {
        foreach (HeroManager eheroManager in AllEnemyHeros)
        {
            string str = eheroManager.RoleData.SystemId;
            string a = str.Substring(0, 1);

            // Converts a single character, so an id starting with '2' gives 2. A non-digit first
            // character makes Convert.ToInt16 throw FormatException, and an empty SystemId makes
            // Substring throw first.
            Int16 i = Convert.ToInt16(a);
            switch (i)
            {
                case 0:
                    break;
                case 1:
                    eheroManager.SetModelScale(DataSource.ModleDes);
                    break;
                case 2:
                    eheroManager.SetModelScale(DataSource.ModleAdd);
                    BuffSystem.AddBossRing(eheroManager);
                    break;
            }

        }
    }


    /// <summary>
    /// Players are requested before enemies. This order does not decide which side finishes first:
    /// _check counts finished sides whichever order the callbacks arrive in.
    /// </summary>
    private void NormalStartLoadRes()
    {
        NormalResStartLoadPlayers();
        NormalResStartLoadEnemys();
    }

    /// <summary>
    /// Shared by the Normal, Pvp, Boss and Experience paths. The expected count is summed over
    /// every wave before any request goes out, so it is in place even if a callback fires during
    /// the loop. For example, waves with 3 and 2 non-null heroes add 5; in EXPERIENCE with one _id
    /// in storeRemoveHero the total becomes 4. A null CurrentEnemyZhen requests nothing and leaves
    /// ResCountEnemys unchanged.
    /// </summary>
    public void NormalResStartLoadEnemys()
    {
        AllEnemyHeros.Clear();
        if (DataSource.CurrentEnemyZhen != null)
        {
            foreach (HeroWaveConfig hw in DataSource.CurrentEnemyZhen.Waves)
            {
                ResCountEnemys += hw.Heros.Count(h => h.Value != null);
            }
            if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
            {
                ResCountEnemys -= storeRemoveHero.Count;
            }
            // A 1-based wave number passed to CreateGo. It becomes RoleData.Wave, and only waves 1
            // to 3 map to EnemyTeam1 to EnemyTeam3.
            int w = 0;
            foreach (HeroWaveConfig hw in DataSource.CurrentEnemyZhen.Waves)
            {
                w++;
                foreach (KeyValuePair<string, HeroConfig> hwheros in hw.Heros)
                {
                    SetEnemy setEnemy = new SetEnemy();
                    // A null config in this loop is skipped; it is left out of the expected total
                    // above.
                    if (hwheros.Value == null)
                    {

                    }
                    else if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE && storeRemoveHero.Contains(hwheros.Value._id))
                    {
                        Debug.Log("[wbx:g]即将移除的" + hwheros.Value._id);
                    }
                    else
                    {
                        // Each config gets its own SetEnemy because the loader keeps seat, config
                        // and wave in fields until its asset callback fires.
                        setEnemy.CreateGo(hwheros.Key, hwheros.Value, this, w);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The expected count is the team size. Each BattleConfig gets its own SetPlayer because the
    /// instance holds its config in a field until the callback fires; a shared loader would let a
    /// later config overwrite an earlier one.
    /// </summary>
    public void NormalResStartLoadPlayers()
    {
        AllPlayerHeros.Clear();
        ResCountPlayers = DataSource.CurrentPlyaerTeam.Count;
        foreach (BattleConfig bc in DataSource.CurrentPlyaerTeam)
        {
            SetPlayer setPlayer = new SetPlayer();
            setPlayer.CreatGo(bc, this);
            //这里的LoadCountPlayers没有+1。
        }
    }

    /// <summary>
    /// Called once per loaded player hero through SetPlayer.Finish. The side is reported as soon as
    /// the counter reaches or passes the expected count.
    /// </summary>
    public void NormalResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            NormalResHasLoadPlayers();
        }
    }

    void NormalResHasLoadPlayers()
    {
        NormalResCheckBoth();
    }

    /// <summary>
    /// Enemy counterpart of NormalResCheckPlayers, reached through SetEnemy.Finish for NORMAL and
    /// LIMIT.
    /// </summary>
    public void NoralResCheckEnemy()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            NormalResHasLoadEnemy();
        }
    }

    public void NormalResHasLoadEnemy()
    {
        NormalResCheckBoth();
    }

    /// <summary>
    /// The first finished side brings _check to 1 and the second to 2. At 2 the counter is reset to
    /// 0, so a later battle on the same component counts from zero, and then the finish routine
    /// runs.
    /// </summary>
    void NormalResCheckBoth()
    {
        _check++;
        if (_check == 2)
        {
            _check = 0;
            NormalFinishAllRes();
        }
    }

    /// <summary>
    /// Heroes are placed and set up, boss scaling is applied to the enemies, and only then does
    /// GameManager.StartGame run.
    /// </summary>
    void NormalFinishAllRes()
    {
        SetupHeros();
        SetBoss();
        GameManager.StartGame();
    }

    #endregion

    #region InfinitiMode

    /// <summary>
    /// Entry point for INFINITI. The first load requests both sides for GameManager.Wave; later
    /// waves go through InfiLoadResEnemy alone, which InfiResHasLoadEnemy handles separately.
    /// </summary>
    public void SetupInfiniti()
    {
        ClearData();

        //游戏的重置
        Setup();

        InfinitiStartLoadRes();
    }

    /// <summary>
    /// Set-up for enemy waves after the first. It places only the enemies, gives them only a BiSha
    /// skill (no FuJiang, leader or LianXie lookup), and runs Setup, SetSkill and the arrow
    /// preload. It then calls TeamMainManager.UpdateTarget, leaving players, the UI, team lists and
    /// talents as they were.
    /// </summary>
    private void SetupInfiEnemys()
    {
        SetEnemyHeroPosition();
        foreach (HeroManager o in AllEnemyHeros)
        {
            SetBiShaSkill(o);
            var myHero = o.GetComponent<HeroManager>();
            myHero.Setup();
            o.DataManager.SetSkill();
            myHero.AttackEffectCreator.PreLoardArrow();
        }
        TeamMainManager.UpdateTarget();
    }

    public void InfinitiStartLoadRes()
    {
        InfiLoadResPlays();
        InfiLoadResEnemy();
    }

    /// <summary>
    /// Resets LoadCountPlayers to 0 and sets the expected count to the team size before requesting
    /// any player hero.
    /// </summary>
    public void InfiLoadResPlays()
    {
        LoadCountPlayers = 0;
        AllPlayerHeros.Clear();
        ResCountPlayers = DataSource.CurrentPlyaerTeam.Count;
        foreach (BattleConfig bc in DataSource.CurrentPlyaerTeam)
        {
            SetPlayer setPlayer = new SetPlayer();
            setPlayer.CreatGo(bc, this);
        }
    }

    /// <summary>
    /// Loads only the first wave of the PaTaZhenConfigs entry indexed by GameManager.Wave, and
    /// every enemy gets wave 1, so all of them join EnemyTeam1. The expected count is Heros.Count,
    /// null entries included. A null entry still reaches CreateGo, which raises LoadCountEnemys
    /// itself without calling InfiResCheckEnemys.
    /// </summary>
    public void InfiLoadResEnemy()
    {
        int currentWave = GameManager.Wave;
        LoadCountEnemys = 0;
        // Must run before AllEnemyHeros.Clear, since it walks that list to find the previous
        // wave's enemies.
        InfiClearEnemyData();
        AllEnemyHeros.Clear();
        ResCountEnemys = DataSource.PaTaZhenConfigs[currentWave].Waves[0].Heros.Count;
        // CurrentEnemyZhen is replaced so that later readers of DataSource see this wave's config.
        DataSource.CurrentEnemyZhen = DataSource.PaTaZhenConfigs[currentWave];
        Debug.Log("[wbx:g]赋值" + currentWave + "Stage" + DataSource.CurrentEnemyZhen.Stage);
        foreach (
            KeyValuePair<string, HeroConfig> hwheros in DataSource.CurrentEnemyZhen.Waves[0].Heros)
        {
            SetEnemy setEnemy = new SetEnemy();
            setEnemy.CreateGo(hwheros.Key, hwheros.Value, this, 1);
        }
    }

    public void InfiResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            InfiResHasLoadPlay();
        }
    }

    public void InfiResCheckEnemys()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            InfiResHasLoadEnemy();
        }
    }

    void InfiResHasLoadPlay()
    {
        InfiResCheckBoth();
    }

    /// <summary>
    /// For wave 0 the enemy side joins the two-side check, so the first battle waits for players
    /// too. For any other wave the new enemies are set up at once and InfinitiGameState becomes
    /// ReStart, without waiting on the player side.
    /// </summary>
    void InfiResHasLoadEnemy()
    {
        if (GameManager.Wave == 0)
        {
            InfiResCheckBoth();
        }
        else
        {
            SetupInfiEnemys();
            GameManager.InfinitiGameState = GameManager.GameInfiniti.ReStart;
        }
    }

    /// <summary>
    /// Passes each enemy in AllEnemyHeros to Object.Destroy. Unity defers the destruction to the
    /// end of the frame, and the list keeps its entries until the caller clears it.
    /// </summary>
    void InfiClearEnemyData()
    {
        foreach (var enemy in AllEnemyHeros)
        {
            Destroy(enemy);
        }
    }

    void InfiResCheckBoth()
    {
        _check++;
        if (_check >= 2)
        {
            InfiFinishAllRes();
        }
    }

    void InfiFinishAllRes()
    {
        SetupHeros();
        SetBoss();
        GameManager.StartGame();
    }
    #endregion

    #region PvpSetting


    /// <summary>
    /// Entry point for PVP. It reuses the Normal loaders, but because GAMEMODE is PVP their
    /// callbacks dispatch to the Pvp check methods.
    /// </summary>
    public void SetupPvp()
    {
        ClearData();

        //游戏的重置
        Setup();

        PvpStartLoad();
    }

    void PvpStartLoad()
    {
        PvpStartLoadPlayer();
        PvpStartLoadEnemy();
    }

    void PvpStartLoadPlayer()
    {
        NormalResStartLoadPlayers();
    }

    void PvpStartLoadEnemy()
    {
        NormalResStartLoadEnemys();
    }

    void PvpResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            PvpResHasLoadPlayer();
        }
    }

    void PvpResCheckEnemys()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            PvpResHasLoadEnemy();
        }
    }

    void PvpResHasLoadPlayer()
    {

        PvpResCheckBoth();
    }

    void PvpResHasLoadEnemy()
    {


        PvpResCheckBoth();
    }

    void PvpResCheckBoth()
    {
        _check++;
        if (_check >= 2)
        {
            _check = 0;
            PvpFinishRes();
        }
    }

    /// <summary>
    /// Stats are boosted before SetupHeros runs. After setup, EnemyTeam1 receives talents built
    /// from Global.ChallengeRole.Talents, and then the game starts.
    /// </summary>
    void PvpFinishRes()
    {
        SetPvpMoreHp();
        SetupHeros();
        SetEnemyTalentSkill();
        GameManager.StartGame();
    }

    /// <summary>
    /// Boosts every hero on both sides: HpMax is multiplied by 1.6 and truncated, Hp is refilled to
    /// that value, and the skill cooldown base is multiplied by 0.8 and truncated. For example,
    /// HpMax 1000 becomes 1600 and a cooldown of 10 becomes 8. The Field finish routine uses this
    /// as well.
    /// </summary>
    void SetPvpMoreHp()
    {
        foreach (var hero in AllPlayerHeros)
        {
            hero.RoleData.HpMax = (int)(hero.RoleData.HpMax * 1.6f);
            hero.RoleData.Hp = hero.RoleData.HpMax;
            hero.RoleData.SkillCD_Base = (int)(hero.RoleData.SkillCD_Base * 0.8f);
            hero.RoleData.SkillCD_Use = hero.RoleData.SkillCD_Base;
        }

        foreach (var hero in AllEnemyHeros)
        {
            hero.RoleData.HpMax = (int)(hero.RoleData.HpMax * 1.6f);
            hero.RoleData.Hp = hero.RoleData.HpMax;
            hero.RoleData.SkillCD_Base = (int)(hero.RoleData.SkillCD_Base * 0.8f);
            // Enemies start one unit below their new base cooldown. With a base of 10 the new base
            // is 8, players start at 8 and enemies at 7.
            hero.RoleData.SkillCD_Use = hero.RoleData.SkillCD_Base - 1;
        }
    }

    void SetEnemyTalentSkill()
    {
        List<TalentConfig> talent = UIDataManager.Instance.ChangeSimpleTalentConfig(Global.ChallengeRole.Talents);
        EnemyTeam1.TalentSkillManager.Setup(talent);
    }

    #endregion

    #region GameMode

	/// <summary>
	/// Entry point for BOSS. Loading only starts if GetBossInfo finds Global.enimyCreateConfig.
	/// </summary>
	public void SetupBoss()
	{
		ClearData();

		//游戏的重置
		Setup();

		GetBossInfo();
	}

	/// <summary>
	/// Builds a one-hero enemy formation from Global.enimyCreateConfig, storing the boss coin and
	/// exp rewards in DataSource. Without a config it returns to the UI level and nothing is
	/// loaded, so StartGame is never reached.
	/// </summary>
	void GetBossInfo()
	{
        if (Global.enimyCreateConfig != null)
        {
            EnimyCreateConfig bossInfo = Global.enimyCreateConfig;
            // The base hero config is looked up by the boss Name, and the boss stats below are
            // written onto that object. That same object is then placed in the wave, so
            // FinishLoadEnemy reads the values set here.
            bossInfo.Enemy.Hero = UIDataManager.Instance.GetHeroBaseConfigByName(bossInfo.Enemy.Name);
            Log.Cly("aaaaaaaaaaaaaa" + bossInfo.Enemy.Hero.Name, string.Empty);
            DataSource.BossCoin = bossInfo.Enemy.Coin;
            DataSource.BossExp = bossInfo.Enemy.Exp;
            bossInfo.Enemy.Hero.ATKS = bossInfo.Enemy.AttackSpeed;
            bossInfo.Enemy.Hero.Critical = bossInfo.Enemy.CriticalChance;
            bossInfo.Enemy.Hero.CriticalAdd = bossInfo.Enemy.CriticalHurt;
            bossInfo.Enemy.Hero.CardId = bossInfo.Enemy.CardID;
            bossInfo.Enemy.Hero.ATKS = bossInfo.Enemy.AttackSpeed;
            // The index in lvData of the first entry whose Quality equals the boss quality, found
            // with Find and then IndexOf.
            bossInfo.Enemy.Hero.CurrQualityIndex =
                bossInfo.Enemy.Hero.lvData.IndexOf(bossInfo.Enemy.Hero.lvData.Find(a => a.Quality == bossInfo.Enemy.Quality));
            bossInfo.Enemy.Hero.Level = bossInfo.Enemy.Level;
            bossInfo.Enemy.Hero.Name = bossInfo.Enemy.Name;
            bossInfo.Enemy.Hero.SkillKill = bossInfo.Enemy.SkillKill;
            // One wave holding one hero at seat "1". NormalResStartLoadEnemys will number this
            // wave 1, so the boss joins EnemyTeam1.
            DataSource.CurrentEnemyZhen = new ZhenConfig
            {
                Waves = new List<HeroWaveConfig>
			                    {
			                        new HeroWaveConfig
			                            {
			                                Heros = new Dictionary<string, HeroConfig>
			                                            {
			                                                {"1", bossInfo.Enemy.Hero}
			                                            }
			                            }
			                    }
            };
            BossStartLoad();
        }
        else
        {
            SceneControl.Instance.LoadUILevel(null);
        }
	}

	void BossStartLoad()
	{
		BossStartLoadPlayer();
		BossStartLoadEnemy();
	}

	void BossStartLoadPlayer()
	{
        NormalResStartLoadPlayers();
	}

	void BossStartLoadEnemy()
	{
        NormalResStartLoadEnemys();
	}

	void BossResCheckPlayers()
	{
		LoadCountPlayers++;
		if (LoadCountPlayers >= ResCountPlayers)
		{
			BossResHasLoadPlayer();
		}
	}

	void BossResCheckEnemys()
	{
		LoadCountEnemys++;
		if (LoadCountEnemys >= ResCountEnemys)
		{
			BossResHasLoadEnemy();
		}
	}

	void BossResHasLoadPlayer()
	{

		BossResCheckBoth();
	}

	void BossResHasLoadEnemy()
	{


		BossResCheckBoth();
	}

	void BossResCheckBoth()
	{
		_check++;
		if (_check >= 2)
		{
			_check = 0;
			BossFinishRes();
		}
	}

	/// <summary>
	/// Runs after SetupHeros, because SetTeamInfo inside it is what assigns EnemyTeam1.MyHeros. The
	/// boss quality from the config then replaces the value FinishLoadEnemy took from lvData[0].
	/// </summary>
	void BossFinishRes()
	{
        SetupHeros();
        if (EnemyTeam1.MyHeros.Count > 0)
        {
            EnemyTeam1.MyHeros[0].RoleData.Quality = Global.enimyCreateConfig.Enemy.Quality;
        }
        GameManager.StartGame();
	}

	#endregion

    #region ExperienceMode

    /// <summary>
    /// Entry point for EXPERIENCE. The player side loads as in Normal; the enemy side first works
    /// out which enemies to leave out.
    /// </summary>
    public void SetupExperience()
    {
        ClearData();
        //游戏的重置
        Setup();
        ExperienceStartLoad();
    }

    void ExperienceStartLoad()
    {
        ExperienceStartLoadPlayer();
        ExperienceStartLoadEnemy();
    }

    void ExperienceStartLoadPlayer()
    {
        NormalResStartLoadPlayers();
    }

    /// <summary>
    /// Enemies with recorded HP of 0 or less from the earlier run are collected for removal. An
    /// enemy in wave 0 with no entry in the record is ordered as HP 0 and kept.
    /// </summary>
    void ExperienceStartLoadEnemy()
    {
        // storeRemoveHero is cleared and then refilled from the saved record before
        // NormalResStartLoadEnemys reads it. If the stage has no record, the list stays empty and
        // every enemy loads. Only wave 0 of the formation is checked here.
        List<LiLianCardInfoConfig> enemyinfo = new List<LiLianCardInfoConfig>();
        Dictionary<string, LiLianCardInfoConfig> enemyinfos = new Dictionary<string, LiLianCardInfoConfig>();
        storeRemoveHero.Clear();
        if (DataSource.LilianCardInfoConfig.ContainsKey(DataSource.CurrentEnemyZhen.Stage))
        {
            enemyinfo = DataSource.LilianCardInfoConfig[DataSource.CurrentEnemyZhen.Stage];
            HeroWaveConfig hw = DataSource.CurrentEnemyZhen.Waves[0];
            foreach (LiLianCardInfoConfig d in enemyinfo)
            {
                // Dictionary.Add throws ArgumentException if the record holds the same _id twice.
                enemyinfos.Add(d._id, d);
                Debug.Log("[wbx:g]敌人网络保存信息：" + d._id + "  卡片ID：" + d.Card_Id + "  血量:" + d.HP);
            }
            Dictionary<string, HeroConfig> enemys = hw.Heros;
            var enemyStoreHp =
                from heroConfig
                    in enemys
                where heroConfig.Value != null
                orderby enemyinfos.ContainsKey(heroConfig.Value._id) ? enemyinfos[heroConfig.Value._id].HP : 0
                select heroConfig;
            foreach (var hwheros in enemyStoreHp)
            {
                Debug.Log("[wbx:g]敌人阵容信息" + hwheros.Value._id);
                // An _id with no entry in the record is never added, whatever the ordering above
                // gave it.
                if (enemyinfos.ContainsKey(hwheros.Value._id) && enemyinfos[hwheros.Value._id].HP <= 0)
                {
                    storeRemoveHero.Add(hwheros.Value._id);
                    Debug.Log("[wbs:g]移除的敌人" + hwheros.Value._id);
                }
            }
        }

        //加载敌方。。除了死亡的。
        NormalResStartLoadEnemys();
    }

    void ExperienceResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            ExperienceResHasLoadPlayer();
        }
    }

    void ExperienceResCheckEnemys()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            ExperienceResHasLoadEnemy();
        }
    }

    void ExperienceResHasLoadPlayer()
    {

        ExperienceResCheckBoth();
    }

    void ExperienceResHasLoadEnemy()
    {


        ExperienceResCheckBoth();
    }

    void ExperienceResCheckBoth()
    {
        _check++;
        if (_check >= 2)
        {
            _check = 0;
            ExperienceFinishRes();
        }
    }

    /// <summary>
    /// Unlike PvP and Field, this path applies no HP boost, no boss scaling and no enemy talents
    /// before starting the game.
    /// </summary>
    void ExperienceFinishRes()
    {
        SetupHeros();
        GameManager.StartGame();
    }

    #endregion

    #region 演示

    /// <summary>
    /// Entry point for SHOWGAME. MakeShowData runs first and writes DataSource.CurrentPlyaerTeam
    /// and CurrentEnemyZhen; ClearData does not touch either of these, so the show data survives
    /// into loading.
    /// </summary>
    public void SetupShowGame()
    {
        BBoss = SetShowGame.BBoss;
        MakeShowData();

        ClearData();

        //游戏的重置
        Setup();
        ShowStartLoadRes();
    }

    /// <summary>
    /// Builds a player BattleConfig from the SetShowGame parallel arrays at index count. Every
    /// array read here needs more than count entries, or an IndexOutOfRangeException is thrown. The
    /// skill LevelData and AddDelt are keyed by the same quality value placed in the single lvData
    /// entry, and every show hero gets the same fixed _id, name, skill text and skill level 99.
    /// </summary>
    static BattleConfig SetMyHero(SetShowGame setShowGame, int count)
    {
        return new BattleConfig
        {
            seat = setShowGame.MyHeroSeats[count],
            hero = new HeroConfig
            {
                CardId = setShowGame.MyHeroId[count],
                _id = "00565",
                Name = "貂蝉",
                Character = setShowGame.MyHeroJob[count],
                Level = 1,
                lvData = new List<HeroLevelData>
                           {
                               new HeroLevelData()
                                   {
                                       ATK = setShowGame.MyHeroAtk[count],
                                       Hp_Max = setShowGame.MyHeroHp[count],
                                       Quality = setShowGame.MyHeroQulity[count]
                                   }
                           },
                DF = setShowGame.MyHeroDf[count],
                Dodge = setShowGame.MyHeroDodge[count], Critical = setShowGame.MyHeroCritical[count],
                CriticalAdd = setShowGame.MyHeroCriticalAdd[count],
                SkillKill = new SkillKillConfig
                                {
                                    Name = "我擦",
                                    SkillCD = setShowGame.MyHeroSkillCd[count],
                                    LevelData = new Dictionary<int, SkillData>
					                            {
						                            {
						                            setShowGame.MyHeroQulity[count],
						                            new SkillData()
						                                {
						                                    Values =
						                                        {
						                                            setShowGame.MyHeroSkillData1[count],
						                                            setShowGame.MyHeroSkillData2[count],
						                                            setShowGame.MyHeroSkillData3[count]
						                                        }
						                                }
						                            }
					                            },
                                    AddDelt = new Dictionary<int, List<int>>
						                            {
						                                {
						                                setShowGame.MyHeroQulity[count],
						                                new List<int>(){100,100,100}
						                                }
						                            },
                                    Desc = "我擦擦",
                                    SkillTargetType = setShowGame.MyHeroSkillTarget[count],
                                    IsBeiDongSkill = setShowGame.MyHeroIsBeiDong[count],
                                    SkillType = setShowGame.MyHeroSkillType[count],
                                    Level = 99
                                },
                SkillVice = new SkillCaptainConfig
				                {
                                    LevelData = new Dictionary<int, SkillData2>
				                                    {
						                            {
							                            setShowGame.MyHeroQulity[count],
							                            new SkillData2
							                                {
							                                    Values =
							                                                 {
							                                                     setShowGame.MyHerosFujiangData1[count],
							                                                     setShowGame.MyHerosFujiangData2[count],
							                                                     setShowGame.MyHerosFujiangData3[count]
							                                                 }
							                                }
						                            }
				                                    },
                                    SkillViceId = setShowGame.MyHerosFujiang[count]
				                }, //角色的强化属性

                SkillCaptain = new SkillConfig
                {
                    LevelData = new Dictionary<int, SkillData2>()
                }
                ,//队长技能
            }
        };
    }

    /// <summary>
    /// Builds an enemy HeroConfig from the SetShowGame enemy arrays at index count, with one lvData
    /// entry and skill data keyed by that entry's quality. ATKS is not set here; in SHOWGAME,
    /// FinishLoadEnemy keeps the config's ATKS as it stands and uses the character's rate whenever
    /// that value is below 0.4.
    /// </summary>
    static HeroConfig SetEnemyHero(SetShowGame setShowGame, int count)
    {
        return new HeroConfig
        {
            _id = "0aa1",
            CardId = setShowGame.MyEnemyId[count],
            Name = setShowGame.MyEnemyName[count],
            SkillKill = new SkillKillConfig
                            {
                                IsBeiDongSkill = setShowGame.MyEnemyIsBeiDong[count],
                                SkillTargetType = setShowGame.MyEnemySkillTarget[count],
                                SkillCD = setShowGame.MyEnemySkillCd[count],
                                SkillType = setShowGame.MyEnemySkillType[count],
                                LevelData = new Dictionary<int, SkillData>
					                        {
					                        {
					                        setShowGame.MyEnemyQulity[count],
					                        new SkillData()
					                            {
					                                Values =
					                                    {
					                                        setShowGame.MyEnemySkillData1[count],
					                                        setShowGame.MyEnemySkillData2[count],
					                                        setShowGame.MyEnemySkillData3[count]
					                                    }
					                            }
					                        }
					                        },
                                Level = 99
                            },
            SkillVice = new SkillCaptainConfig
                            {
                                LevelData = new Dictionary<int, SkillData2>
					                        {
					                            {
					                            setShowGame.MyEnemyQulity[count],
					                            new SkillData2
					                                {
					                                    Values =
					                                        {
					                                            setShowGame.MyEnemyFujiangData1[count],
					                                            setShowGame.MyEnemyFujiangData2[count],
					                                            setShowGame.MyEnemyFujiangData3[count]
					                                        }
					                                }
					                            }
					                        },
                                SkillViceId = setShowGame.MyEnemyFujiang[count]
                            },
            Level = 1,
            lvData = new List<HeroLevelData>
                     {
                         new HeroLevelData()
                             {
                                 ATK = setShowGame.MyEnemyAtk[count],
                                 ATKDelta = 100,
                                 Hp_Max = setShowGame.MyEnemyHp[count],
                                 Hp_MaxDelta = 100,
                                 Quality = setShowGame.MyEnemyQulity[count]
                             }
                     },
            Character = setShowGame.MyEnemyJob[count],

        };
    }

    /// <summary>
    /// Clear empties the current list object and a new list is then assigned, so any other holder
    /// of the old list sees it empty. Enemy seats become string keys, so seat 3 becomes "3", which
    /// FinishLoadEnemy parses back to 3. A repeated enemy seat throws from Dictionary.Add, while a
    /// repeated hero seat is only skipped in MyHeroCd.
    /// </summary>
    private void MakeShowData()
    {
        DataSource.CurrentPlyaerTeam.Clear();
        DataSource.CurrentPlyaerTeam = new List<BattleConfig>();
        for (int i = 0; i < SetShowGame.MyHeroNum; i++)
        {
            DataSource.CurrentPlyaerTeam.Add(SetMyHero(SetShowGame, i));
            if (!MyHeroCd.ContainsKey(SetShowGame.MyHeroSeats[i]))
            {
                MyHeroCd.Add(SetShowGame.MyHeroSeats[i], SetShowGame.MyHeroSkillCdGo[i]);
            }
        }
        Dictionary<string, HeroConfig> enemyHeros = new Dictionary<string, HeroConfig>();
        for (int i = 0; i < SetShowGame.MyEnemyHeroNum; i++)
        {
            enemyHeros.Add(SetShowGame.MyEnemySeats[i] + "", SetEnemyHero(SetShowGame, i));
            MyEnemyCd.Add(SetShowGame.MyEnemySeats[i], SetShowGame.MyEnemySkillCdGo[i]);
            _myEnemyScale.Add(SetShowGame.MyEnemySeats[i], SetShowGame.MyEnemyScale[i]);
        }
        // The enemy formation goes into TestWaves, which only ShowResStartLoadEnemys reads. Waves
        // is left unset.
        DataSource.CurrentEnemyZhen = new ZhenConfig
        {
            _id = "0000",
            Chapter = 1,
            Coin = 4000,
            Exp = 500,
            Name = "测试数据",
            Stage = 1,
            TestWaves = new List<TestHeroWaveConfig>
			            {
			                new TestHeroWaveConfig
			                    {
			                        Heros = enemyHeros
			                    }
			            }
        };
    }

    /// <summary>
    /// Requests both sides and then, when BBoss is set, rescales the heroes in
    /// TeamMainManager.PlayerTeamManager.CurentEnemyHeros and moves each 2.5 down and 1 toward
    /// negative z. The scale comes from _myEnemyScale by seat, with Vector3.one as the fallback.
    /// </summary>
    private void ShowStartLoadRes()
    {
        ShowResStartLoadPlayers();
        ShowResStartLoadEnemys();
        var eheros = TeamMainManager.PlayerTeamManager.CurentEnemyHeros;
        if (SetShowGame.BBoss)
        {
            foreach (var eheroManager in eheros)
            {
                eheroManager.transform.localScale = _myEnemyScale.ContainsKey(eheroManager.RoleData.Seat) ? _myEnemyScale[eheroManager.RoleData.Seat] : Vector3.one;
                eheroManager.transform.localPosition = new Vector3(eheroManager.transform.localPosition.x,
                                                               eheroManager.transform.localPosition.y - 2.5f,
                                                               eheroManager.transform.localPosition.z - 1f);
            }
        }
    }

    /// <summary>
    /// Unlike the Normal loader, this counts every entry, null ones included. A null config reaches
    /// CreateGo, which raises LoadCountEnemys itself.
    /// </summary>
    public void ShowResStartLoadEnemys()
    {
        AllEnemyHeros.Clear();
        foreach (TestHeroWaveConfig hw in DataSource.CurrentEnemyZhen.TestWaves)
        {
            ResCountEnemys += hw.Heros.Count;
        }
        int w = 0;
        foreach (TestHeroWaveConfig hw in DataSource.CurrentEnemyZhen.TestWaves)
        {
            w++;
            foreach (KeyValuePair<string, HeroConfig> hwheros in hw.Heros)
            {
                SetEnemy setEnemy = new SetEnemy();
                setEnemy.CreateGo(hwheros.Key, hwheros.Value, this, w);
            }
        }
    }

    public void ShowResStartLoadPlayers()
    {
        AllPlayerHeros.Clear();
        ResCountPlayers = DataSource.CurrentPlyaerTeam.Count;
        foreach (BattleConfig bc in DataSource.CurrentPlyaerTeam)
        {
            SetPlayer setPlayer = new SetPlayer();
            setPlayer.CreatGo(bc, this);
            //这里的LoadCountPlayers没有+1。
        }
    }

    public void ShowResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            ShowResHasLoadPlayers();
        }
    }

    void ShowResHasLoadPlayers()
    {
        ShowResCheckBoth();
    }

    public void ShowResCheckEnemy()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            ShowResHasLoadEnemy();
        }
    }

    public void ShowResHasLoadEnemy()
    {
        ShowResCheckBoth();
    }

    /// <summary>
    /// Same two-side rule as the other modes: _check is reset to 0 at 2, and then the heroes are
    /// set up and the game starts.
    /// </summary>
    void ShowResCheckBoth()
    {
        _check++;
        if (_check == 2)
        {
            _check = 0;
            ShowFinishAllRes();
        }
    }

    void ShowFinishAllRes()
    {
        SetupHeros();
        GameManager.StartGame();
    }
    #endregion

    #region FieldSetting

    /// <summary>
    /// Entry point for FIELD. Players load through the Normal loader; enemies come from
    /// DataSource.MyFieldEnemys.
    /// </summary>
    public void SetUpFiled()
    {
        ClearData();

        //游戏的重置
        Setup();

        FiledLoadPlayerHeros();
        FiledLoadEnemyHeros();
    }

    /// <summary>
    /// The expected count is MyFieldEnemys.Count. Each key becomes the seat string and each value
    /// is converted with GetHeroFromSimple, and every field enemy is wave 1, so all of them join
    /// EnemyTeam1.
    /// </summary>
    void FiledLoadEnemyHeros()
    {
        AllEnemyHeros.Clear();
        ResCountEnemys = DataSource.MyFieldEnemys.Count;
        if (DataSource.MyFieldEnemys != null)
        {
            foreach (var item in DataSource.MyFieldEnemys)
            {
                var setEnemy = new SetEnemy();
                setEnemy.CreateGo(item.Key.ToString(), item.Value.GetHeroFromSimple(), this, 1);
            }
        }

    }

    void FiledLoadPlayerHeros()
    {
        NormalResStartLoadPlayers();
    }

    /// <summary>
    /// Both Field check methods go straight to FieldResCheckBoth once their side's counter reaches
    /// its expected count.
    /// </summary>
    void FeildResCheckPlayers()
    {
        LoadCountPlayers++;
        if (LoadCountPlayers >= ResCountPlayers)
        {
            FieldResCheckBoth();
        }
    }

    void FeildResCheckEnemys()
    {
        LoadCountEnemys++;
        if (LoadCountEnemys >= ResCountEnemys)
        {
            FieldResCheckBoth();
        }
    }

    void FieldResCheckBoth()
    {
        _check++;
        if (_check >= 2)
        {
            _check = 0;
            FieldFinishRes();
        }
    }

    /// <summary>
    /// Applies the same HP and cooldown boost as PvP before SetupHeros. Talents come from
    /// FengFieldData.Instance: enemyFiefConfig.role when type is 0, and enemycountyFiefInfo.role
    /// for any other type.
    /// </summary>
    void FieldFinishRes()
    {
        SetPvpMoreHp();
        SetupHeros();
        SetEnemyTalentSkill(FengFieldData.Instance.type == 0 ? FengFieldData.Instance.enemyFiefConfig.role.Talents : FengFieldData.Instance.enemycountyFiefInfo.role.Talents);
        GameManager.StartGame();
    }

    /// <summary>
    /// With a null list it logs and returns, so EnemyTeam1 gets no talents. Otherwise the simple
    /// configs are converted through UIDataManager and handed to EnemyTeam1.TalentSkillManager.
    /// </summary>
    void SetEnemyTalentSkill(List<TalentSimpleConfig> talent)
    {
        if (talent == null)
        {
            Debug.Log("talenttalent Is NULL");
            return;
        }
        List<TalentConfig> a = UIDataManager.Instance.ChangeSimpleTalentConfig(talent);
        EnemyTeam1.TalentSkillManager.Setup(a);
    }

    #endregion

    /// <summary>
    /// Seats are first compacted by EnemyHerosFixSeat, so Seat - 1 indexes the team's Seats array.
    /// RoleData.Wave picks the team; a wave outside 1 to 3 finds no SeatManager. Each enemy is
    /// parented to its seat at local offset (0, 0, 0.1) and takes the seat's rotation.
    /// </summary>
    void SetEnemyHeroPosition()
    {
        //调整所有敌人卡牌的位置
        EnemyHerosFixSeat();
        for (int i = 0; i < AllEnemyHeros.Count; i++)
        {
            SeatManager seat = null;
            switch (AllEnemyHeros[i].RoleData.Wave)
            {
                case 1:
                    seat = EnemyTeam1.Seats[AllEnemyHeros[i].RoleData.Seat - 1];
                    break;
                case 2:
                    seat = EnemyTeam2.Seats[AllEnemyHeros[i].RoleData.Seat - 1];
                    break;
                case 3:
                    seat = EnemyTeam3.Seats[AllEnemyHeros[i].RoleData.Seat - 1];
                    break;
            }
            AllEnemyHeros[i].RoleData.SeatManager = seat;
            seat.MyHero = AllEnemyHeros[i];
            AllEnemyHeros[i].transform.parent = seat.transform;
            AllEnemyHeros[i].transform.localPosition = new Vector3(0, 0, 0.1f);
            AllEnemyHeros[i].transform.rotation = seat.transform.rotation;
        }
    }

    /// <summary>
    /// Renumbers player seats without gaps, keeping order within each row: row 1 becomes 1, 2, 3
    /// and every other row becomes 4, 5, 6. For example, seats 2, 5, 6 become 1, 4, 5. Any Row
    /// value other than 1 counts as the second row.
    /// </summary>
    void PlayerHerosFixSeat()
    {
        var rowList1 = new List<HeroManager>();
        var rowList2 = new List<HeroManager>();
        for (int i = 0; i < AllPlayerHeros.Count; i++)
        {
            if (AllPlayerHeros[i].RoleData.Row == 1)
            {
                rowList1.Add(AllPlayerHeros[i]);
            }
            else
            {
                rowList2.Add(AllPlayerHeros[i]);
            }
        }
        rowList1.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        rowList2.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        for (int i = 0; i < rowList1.Count; i++)
        {
            rowList1[i].RoleData.Seat = i + 1;
        }
        for (int i = 0; i < rowList2.Count; i++)
        {
            rowList2[i].RoleData.Seat = i + 4;
        }

    }

    /// <summary>
    /// Does the same compaction for enemies, separately for waves 1, 2 and 3; an enemy with any
    /// other wave is left as it is. In each wave's first row, every hero after the first also gets
    /// a BoxCollider of size (5, 5, 2). For example, wave-1 front seats 3 and 1 become 1 and 2, and
    /// the hero that was at seat 3 gets the resized collider.
    /// </summary>
    void EnemyHerosFixSeat()
    {
        var wv1rowList1 = new List<HeroManager>();
        var wv1rowList2 = new List<HeroManager>();
        var wv2rowList1 = new List<HeroManager>();
        var wv2rowList2 = new List<HeroManager>();
        var wv3rowList1 = new List<HeroManager>();
        var wv3rowList2 = new List<HeroManager>();
        for (int i = 0; i < AllEnemyHeros.Count; i++)
        {
            switch (AllEnemyHeros[i].RoleData.Wave)
            {
                case 1:
                    if (AllEnemyHeros[i].RoleData.Row == 1)
                    {
                        wv1rowList1.Add(AllEnemyHeros[i]);
                    }
                    else
                    {
                        wv1rowList2.Add(AllEnemyHeros[i]);
                    }
                    break;
                case 2:
                    if (AllEnemyHeros[i].RoleData.Row == 1)
                    {
                        wv2rowList1.Add(AllEnemyHeros[i]);
                    }
                    else
                    {
                        wv2rowList2.Add(AllEnemyHeros[i]);
                    }
                    break;
                case 3:
                    if (AllEnemyHeros[i].RoleData.Row == 1)
                    {
                        wv3rowList1.Add(AllEnemyHeros[i]);
                    }
                    else
                    {
                        wv3rowList2.Add(AllEnemyHeros[i]);
                    }
                    break;
            }
        }
        wv1rowList1.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        wv1rowList2.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        wv2rowList1.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        wv2rowList2.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        wv3rowList1.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        wv3rowList2.Sort((a, b) => a.RoleData.Seat - b.RoleData.Seat);
        for (int i = 0; i < wv1rowList1.Count; i++)
        {
            wv1rowList1[i].RoleData.Seat = i + 1;
            if (i > 0)
            {
                wv1rowList1[i].GetComponent<BoxCollider>().size = new Vector3(5f, 5f, 2f);
            }
        }
        for (int i = 0; i < wv1rowList2.Count; i++)
        {
            wv1rowList2[i].RoleData.Seat = i + 4;
        }
        for (int i = 0; i < wv2rowList1.Count; i++)
        {
            wv2rowList1[i].RoleData.Seat = i + 1;
            if (i > 0)
            {
                wv2rowList1[i].GetComponent<BoxCollider>().size = new Vector3(5f, 5f, 2f);
            }
        }
        for (int i = 0; i < wv2rowList2.Count; i++)
        {
            wv2rowList2[i].RoleData.Seat = i + 4;
        }
        for (int i = 0; i < wv3rowList1.Count; i++)
        {
            wv3rowList1[i].RoleData.Seat = i + 1;
            if (i > 0)
            {
                wv3rowList1[i].GetComponent<BoxCollider>().size = new Vector3(5f, 5f, 2f);
            }
        }
        for (int i = 0; i < wv3rowList2.Count; i++)
        {
            wv3rowList2[i].RoleData.Seat = i + 4;
        }

    }

    /// <summary>
    /// Compacts seats first so that Seat - 1 indexes PlayerTeam.Seats. Each hero is parented to its
    /// seat and moved to the seat's world position and rotation. Afterwards Seat is replaced by
    /// seat.SeatNum, so the final numbering comes from the SeatManager.
    /// </summary>
    void SetPlayerHeroPosition(List<HeroManager> list)
    {
        PlayerHerosFixSeat();
        for (int i = 0; i < list.Count; i++)
        {
            SeatManager seat = PlayerTeam.Seats[list[i].RoleData.Seat - 1];
            seat.MyHero = list[i];
            list[i].RoleData.SeatManager = seat;
            list[i].transform.parent = seat.transform;
            list[i].transform.position = seat.transform.position;
            list[i].transform.rotation = seat.transform.rotation;
            list[i].RoleData.Seat = seat.SeatNum;
        }
    }

    void SkillSetup()
    {
        SkillBiSha.Setup();
        SkillLeaderData.Setup();
        SkillFuJiangData.Setup();
        SkillLianXie.Setup();
    }

    /// <summary>
    /// Orders heroes for the skill UI by pairing the front half (seat 3 or less) with the back half
    /// and then reversing. For example, left 1, 2 and right 4, 5, 6 pair up as 1, 4, 2, 5, 6;
    /// reversed this gives 6, 5, 2, 4, 1, which fill UI slots 0 to 4. If one half is empty, the
    /// other is simply reversed, so 1, 2, 3 fills slots with 3, 2, 1. The input arrives already
    /// sorted by seat from SetupHeros.
    /// </summary>
    void SetUi(IEnumerable<HeroManager> list)
    {
        var leftList = new List<HeroManager>();
        var rightList = new List<HeroManager>();
        var orderList = new List<HeroManager>();

        foreach (var current in list)
        {
            if (current.RoleData.Seat <= 3)
            {
                leftList.Add(current);
            }
            else
            {
                rightList.Add(current);
            }
        }

        if (leftList.Count == 0 || rightList.Count == 0)
        {
            if (leftList.Count == 0)
            {
                rightList.Reverse();
                foreach (var current in rightList)
                {
                    SetUi(current);
                }
            }
            else
            {
                leftList.Reverse();
                foreach (var current in leftList)
                {
                    SetUi(current);
                }
            }
            return;
        }

        if (leftList.Count <= rightList.Count)
        {
            for (int i = 0, max = leftList.Count; i < max; i++)
            {
                orderList.Add(leftList[0]);
                orderList.Add(rightList[0]);
                leftList.RemoveAt(0);
                rightList.RemoveAt(0);
            }
            if (rightList.Count != 0)
            {
                orderList.AddRange(rightList);
            }
        }
        else
        {
            for (int i = 0, max = rightList.Count; i < max; i++)
            {
                orderList.Add(leftList[0]);
                orderList.Add(rightList[0]);
                leftList.RemoveAt(0);
                rightList.RemoveAt(0);
            }
            if (leftList.Count != 0)
            {
                orderList.AddRange(leftList);
            }
        }
        orderList.Reverse();
        foreach (var hero in orderList)
        {
            SetUi(hero);
        }
    }

    /// <summary>
    /// Takes the next UI slot and links it to the hero: the frame is white for Type -1, the icon is
    /// loaded from Resources at FightHeroIcon/C plus the HeroId, and the slot's HP sprite is shared
    /// by RoleData and the hero's BloodBarOp. More heroes than UiSkillManager.Seats has entries
    /// would index past the end of that array.
    /// </summary>
    void SetUi(HeroManager hero)
    {
        _seatNum++;
        UISeat temp = UiSkillManager.Seats[_seatNum];
        if (hero.RoleData.Type == -1)
        {
            temp.FrameKuang.spriteName = "zhandou_figframewhite";
        }
        string resName = "C" + hero.RoleData.HeroId;
        temp.HeroIcon.mainTexture = Resources.Load("FightHeroIcon/" + resName) as Texture;
        hero.RoleData.UiHpBloodBar = temp.Hp;
        BloodBarOp tempHp = hero.BloodBarOp.GetComponent<BloodBarOp>();
        tempHp.UiHpSprite = temp.Hp;
        hero.RoleData.UiSeat = temp;
        tempHp.MyUiSeat = temp;
        temp.Setup(hero);
        temp.SetupBeiDong();
    }

    void SetFuJiangSkill(HeroManager o)
    {
        o.DataManager.MySpeciaSkill = SkillFuJiangData.GetFuJiangJiNeng(o);
    }

    void SetLianXieSkill(HeroManager o)
    {
        o.DataManager.MyLianXieSkill = SkillLianXie.GetLianXieJiNeng(o);
    }

    /// <summary>
    /// A hero with IsBeiDongSkill 1 that is not in XiaoBing has SkillBiSha.JueXingJiNeng subscribed
    /// to both CheckDF and CheckAfterHitEnemy, and its JueXing count opened. A hero in XiaoBing
    /// returns before MySkillBiSha is set, while every other hero gets it from GetBiShaJi.
    /// </summary>
    void SetBiShaSkill(HeroManager o)
    {
        if (o.RoleData.IsBeiDongSkill == 1)
        {
            if (XiaoBing.Contains(o.RoleData.HeroId)) return;
            o.DataManager.CheckDF += SkillBiSha.JueXingJiNeng;
            o.DataManager.CheckAfterHitEnemy += SkillBiSha.JueXingJiNeng;
            o.RoleData.OpenJueXingCount();
        }

        var o1 = SkillBiSha.GetBiShaJi(o);
        o.DataManager.MySkillBiSha = o1;
    }

    /// <summary>
    /// Only heroes of Type 1 or -1 get a leader skill; every other hero keeps MySkillLeader as it
    /// was.
    /// </summary>
    void SetLeaderSkill(HeroManager o)
    {
        if (o.RoleData.Type == 1 || o.RoleData.Type == -1)
        {
            o.GetComponent<DataManager>().MySkillLeader = SkillLeaderData.GetLeaderSkill(o);
        }
    }

    void SetAllHeroUseSkill()
    {
        foreach (var myHero in AllPlayerHeros)
        {
            myHero.DataManager.SetSkill();
        }
        foreach (var myHero in AllEnemyHeros)
        {
            myHero.DataManager.SetSkill();
        }
    }

    void SetAllHeroPreLoadArrow()
    {
        foreach (var myHero in AllPlayerHeros)
        {
            myHero.AttackEffectCreator.PreLoardArrow();
        }
        foreach (var myHero in AllEnemyHeros)
        {
            myHero.AttackEffectCreator.PreLoardArrow();
        }
    }

    /// <summary>
    /// Gives each TeamManager the matching static hero list from HeroManager, the same lists that
    /// ClearData emptied at the start of the battle.
    /// </summary>
    void SetTeamInfo()
    {
        PlayerTeam.MyHeros = HeroManager.PlayerHeros;
        EnemyTeam1.MyHeros = HeroManager.Enemy1Heros;
        EnemyTeam2.MyHeros = HeroManager.Enemy2Heros;
        EnemyTeam3.MyHeros = HeroManager.Enemy3Heros;
    }

    /// <summary>
    /// Loads one player hero: CreatGo keeps the config and requests the asset, FinishLoadPlay
    /// builds RoleData from the config, and Finish registers the hero and reports to the check
    /// method for the current mode.
    /// </summary>
    public class SetPlayer
    {
        private BattleConfig _battleConfig;
        private GameSetup _gameSetup;

        public void CreatGo(BattleConfig config, GameSetup gameSetup)
        {
            _gameSetup = gameSetup;
            _battleConfig = config;
            ResManager.Instance.getHeorRes(_battleConfig.hero.CardId, FinishLoadPlay);
        }

        public void CreatGoById(string heroid, GameSetup gameSetup)
        {
            _gameSetup = gameSetup;
            ResManager.Instance.getHeorRes(heroid, FinishLoadPlay);
        }
        
        /// <summary>
        /// Adds the hero to AllPlayerHeros and calls the player check method chosen by
        /// GameManager.GAMEMODE. NORMAL and LIMIT share NormalResCheckPlayers, and any mode not
        /// listed throws ArgumentOutOfRangeException.
        /// </summary>
        void Finish(HeroManager hero)
        {
            hero.GameManager = _gameSetup.GameManager;
            _gameSetup.AllPlayerHeros.Add(hero);
            switch (GameManager.GAMEMODE)
            {
                case GameManager.GameMODE.NORMAL:
                    _gameSetup.NormalResCheckPlayers();
                    break;
                case GameManager.GameMODE.PVP:
                    _gameSetup.PvpResCheckPlayers();
                    break;
                case GameManager.GameMODE.INFINITI:
                    _gameSetup.InfiResCheckPlayers();
                    break;
                case GameManager.GameMODE.LIMIT:
                    _gameSetup.NormalResCheckPlayers();
                    break;
                case GameManager.GameMODE.EXPERIENCE:
                    _gameSetup.ExperienceResCheckPlayers();
                    break;
            	case GameManager.GameMODE.BOSS:
					_gameSetup.BossResCheckPlayers();	
            		break;
                case GameManager.GameMODE.SHOWGAME:
                    _gameSetup.ShowResCheckPlayers();
                    break;
                case GameManager.GameMODE.FIELD:
                    _gameSetup.FeildResCheckPlayers();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        void FinishLoadPlay(LoadHelper data)
        {
            // A seat of 0 returns before anything is instantiated. Finish is then never called, so
            // this hero does not count toward LoadCountPlayers.
            if (_battleConfig.seat == 0)
            {
                return;
            }
            GameObject role = null;
            // An INSIDE resource is instantiated from its GameObject; any other type is
            // instantiated from the asset bundle's mainAsset at (0, 100, 0). If the result is not
            // a GameObject, the method returns without reporting.
            if (data.resType == ResManager.RES_TYPE.INSIDE)
            {

                role = Instantiate(data.gameObj) as GameObject;
            }
            else
            {
                role = Instantiate(data.www.assetBundle.mainAsset, new Vector3(0, 100, 0), new Quaternion()) as GameObject;
            }
            if (role == null)
            {
                return;
            }
            role.tag = "Player";
            var roleData = role.GetComponent<RoleData>();
            roleData.SystemId = _battleConfig.hero._id;
            roleData.tag = "Player";
            roleData.EnemyTag = "Enemy";
            roleData.Team = _gameSetup.PlayerTeam;
            roleData.HeroId = _battleConfig.hero.CardId;
            if (_gameSetup._soundDictionary.ContainsKey(roleData.HeroId))
            {
                roleData.Sound = _gameSetup._soundDictionary[roleData.HeroId];
            }
            roleData.Name = _battleConfig.hero.Name;
            roleData.Sex = _battleConfig.hero.Sex;
            // Quality is taken from the lvData entry at CurrQualityIndex, so that index must be
            // inside lvData.
            roleData.Quality = _battleConfig.hero.lvData[_battleConfig.hero.CurrQualityIndex].Quality;
            roleData.Level = _battleConfig.hero.Level;
            roleData.Character = _battleConfig.hero.Character;
            roleData.Type = _battleConfig.hero.Type;
            roleData.FightValue = _battleConfig.hero.HeroFightNum();
            if (roleData.Type == 1)
            {
                _gameSetup.LeaderHero = roleData;
            }
            roleData.ATK = _battleConfig.hero.GetAtkData();
            roleData.BaseATK = roleData.ATK;
            // An ATKS below 0.4 falls back to the character's rate. Use then adds a random offset
            // between -0.1 and 0.1, rounded to 2 places. For example, base 1.0 with an offset of
            // +0.05 gives Use 1.05, Count_Base 1.0 and Count_Use round(1 / 1.05, 2) = 0.95.
            if (_battleConfig.hero.ATKS < 0.4f)
            {
                roleData.AttackRate_Base = DataSource.GetAttackRate(roleData.Character);
            }
            else
            {
                roleData.AttackRate_Base = _battleConfig.hero.ATKS;
            }
            //对发射概率进行一个小范围的随机，并保存到最后需要使用的引用中。
            double tyr = roleData.AttackRate_Base +
                         UnityEngine.Random.Range(-0.1f, 0.1f);
            double tyr1 = Math.Round(tyr, 2);
            roleData.AttackRate_Use = tyr1;
            roleData.AttackCount_Base = Math.Round(1 / roleData.AttackRate_Base, 2);
            roleData.AttackCount_Use = Math.Round(1 / roleData.AttackRate_Use, 2);

            roleData.Critical = (int)_battleConfig.hero.Critical;
            roleData.CriticalAdd = _battleConfig.hero.CriticalAdd;
            roleData.Dodge = (int)_battleConfig.hero.Dodge;
            roleData.DF = _battleConfig.hero.DF;
            // Defense is scaled by 0.01 for both damage reductions, so a Defense of 30 gives 0.3.
            roleData._aSubPhyDamage = _battleConfig.hero.Defense * 0.01f;
            roleData._aSubSkillDamage = _battleConfig.hero.Defense * 0.01f;
            roleData.Country = _battleConfig.hero.Country;
            roleData.HpMax = (int)_battleConfig.hero.GetHpData();
            roleData.BaseHp = roleData.HpMax;
            roleData.Mode = _battleConfig.hero.Mode;
            roleData.Seat = _battleConfig.seat;
            // With no SkillKill config, the hero is marked IsBeiDongSkill 1, so SetBiShaSkill
            // later hooks JueXingJiNeng unless the hero is in XiaoBing. The skill data fields then
            // keep the prefab's values.
            if (_battleConfig.hero.SkillKill == null)
            {
                roleData.IsBeiDongSkill = 1;
            }
            else
            {
                roleData.SkillName = _battleConfig.hero.SkillKill.Name;
                roleData.SkillDescribe = _battleConfig.hero.SkillKill.Desc;
                roleData.IsBeiDongSkill = _battleConfig.hero.SkillKill.IsBeiDongSkill;
                roleData.SkillCD_Base = _battleConfig.hero.SkillKill.SkillCD;
                roleData.SkillCD_Use = _battleConfig.hero.SkillKill.SkillCD;
                roleData.SkillTargetType = _battleConfig.hero.SkillKill.SkillTargetType;
                roleData.SkillType = _battleConfig.hero.SkillKill.SkillType;
                roleData.SkillDataBiSha = _battleConfig.hero.GetSkillKillData();
                roleData.SkillDataLeader = _battleConfig.hero.GetSkillCaptionData();
                roleData.SkillLeader = _battleConfig.hero.SkillCaptain;
                roleData.SkillDataSpecial = _battleConfig.hero.GetSkillViceData();
                roleData.SkillFuJiang = _battleConfig.hero.SkillVice;
            }
            // Seats 1 to 3 set Row 1 and seats 4 to 6 set Row 2. Any other seat leaves Row as the
            // prefab had it, and PlayerHerosFixSeat then treats it as the second row.
            switch (roleData.Seat)
            {

                case 1:
                    roleData.Row = 1;
                    break;
                case 2:
                    roleData.Row = 1;
                    break;
                case 3:
                    roleData.Row = 1;
                    break;
                case 4:
                    roleData.Row = 2;
                    break;
                case 5:
                    roleData.Row = 2;
                    break;
                case 6:
                    roleData.Row = 2;
                    break;
            }
            Finish(role.GetComponent<HeroManager>());
        }
    }

    /// <summary>
    /// Loads one enemy hero along the same path as SetPlayer, keeping the seat string and wave
    /// number as well. RoleData.Wave decides both the enemy team and where the hero sits.
    /// </summary>
    public class SetEnemy
    {
        private HeroConfig _heroInfo;
        private string _seat;
        private GameSetup _gameSetup;
        private int _w;
        private HeroSimpleConfig _heroSimpleConfig;
        /// <summary>
        /// A null config counts as loaded straight away by raising LoadCountEnemys, but no check
        /// method is called for it.
        /// </summary>
        public void CreateGo(string seat, HeroConfig info, GameSetup gameSetup, int wave = 0)
        {
            if (info == null)
            {
                gameSetup.LoadCountEnemys++;
                return;
            }
            _seat = seat;
            _gameSetup = gameSetup;
            _w = wave;
            _heroInfo = info;
            ResManager.Instance.getHeorRes(_heroInfo.CardId, FinishLoadEnemy);
        }

        /// <summary>
        /// Adds the hero to AllEnemyHeros and calls the enemy check method chosen by
        /// GameManager.GAMEMODE. NORMAL and LIMIT share NoralResCheckEnemy, and any mode not listed
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        void Finish(HeroManager hero)
        {
            hero.GameManager = _gameSetup.GameManager;
            _gameSetup.AllEnemyHeros.Add(hero.GetComponent<HeroManager>());
            switch (GameManager.GAMEMODE)
            {
                case GameManager.GameMODE.NORMAL:
                    _gameSetup.NoralResCheckEnemy();
                    break;
                case GameManager.GameMODE.PVP:
                    _gameSetup.PvpResCheckEnemys();
                    break;
                case GameManager.GameMODE.INFINITI:
                    _gameSetup.InfiResCheckEnemys();
                    break;
                case GameManager.GameMODE.LIMIT:
                    _gameSetup.NoralResCheckEnemy();
                    break;
                case GameManager.GameMODE.BOSS:
                    _gameSetup.BossResCheckEnemys();
                    break;
                case GameManager.GameMODE.EXPERIENCE:
                    _gameSetup.ExperienceResCheckEnemys();
                    break;
                case GameManager.GameMODE.SHOWGAME:
                    _gameSetup.ShowResCheckEnemy();
                    break;
                case GameManager.GameMODE.FIELD:
                    _gameSetup.FeildResCheckEnemys();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void FinishLoadEnemy(LoadHelper data)
        {
            GameObject role = null;
            if (data.resType == ResManager.RES_TYPE.INSIDE)
            {

                role = Instantiate(data.gameObj) as GameObject;
            }
            else
            {
                role = Instantiate(data.www.assetBundle.mainAsset, new Vector3(0, 100, 0), new Quaternion()) as GameObject;
            }
            if (role == null)
            {
                return;
            }
            role.tag = "Enemy";
            var roleData = role.GetComponent<RoleData>();
            roleData.HeroId = _heroInfo.CardId;
            if (_gameSetup._soundDictionary.ContainsKey(roleData.HeroId))
            {
                roleData.Sound = _gameSetup._soundDictionary[roleData.HeroId];
            }
            roleData.SystemId = _heroInfo._id;
            roleData.tag = "Enemy";
            roleData.EnemyTag = "Player";
            // Enemies always take quality from the first lvData entry, not from CurrQualityIndex
            // as players do.
            roleData.Quality = _heroInfo.lvData[0].Quality;
            roleData.Type = _heroInfo.Type;
            roleData.Level = _heroInfo.Level;
            roleData.Name = _heroInfo.Name;
            // IsDropItem is read as the prefab set it; this method never assigns it. Each drop
            // enemy is recorded in DropHeros, DropHerosQu and DropSystem.
            if (roleData.IsDropItem)
            {
                _gameSetup.DropHeros.Add(_heroInfo);
                _gameSetup.DropHerosQu.Add(roleData.Quality);
                _gameSetup.DropSystem.AddDropCard(roleData.HeroId, roleData.Quality, roleData.Level, roleData.Name);
            }
            roleData.Sex = _heroInfo.Sex;
            roleData.Character = _heroInfo.Character;
            roleData.ATK = _heroInfo.GetAtkData();
            roleData.BaseATK = roleData.ATK;
            roleData.Critical = (int)_heroInfo.Critical;
            roleData.CriticalAdd = _heroInfo.CriticalAdd;
            roleData.Dodge = (int)_heroInfo.Dodge;
            // Outside SHOWGAME, the config's ATKS is overwritten with the base config's ATKS found
            // by CardId. This writes to the HeroConfig object itself, so anything else holding
            // that config sees the new value.
            if (GameManager.GAMEMODE != GameManager.GameMODE.SHOWGAME)
            {
                _heroInfo.ATKS = UIDataManager.Instance.GetHeroBaseConfigByID(_heroInfo.CardId).ATKS;
            }
            if (_heroInfo.ATKS < 0.4f)
            {
                roleData.AttackRate_Base = DataSource.GetAttackRate(roleData.Character);
            }
            else
            {
                roleData.AttackRate_Base = _heroInfo.ATKS;
            }
            // The same jitter and rounding as for players: base plus a random offset between -0.1
            // and 0.1, rounded to 2 places, and counts as 1 / rate rounded to 2 places.
            double tyr = roleData.AttackRate_Base +
                         UnityEngine.Random.Range(-0.1f, 0.1f);
            double tyr1 = Math.Round(tyr, 2);
            roleData.AttackRate_Use = tyr1;
            roleData.AttackCount_Base = Math.Round(1 / roleData.AttackRate_Base, 2);
            roleData.AttackCount_Use = Math.Round(1 / roleData.AttackRate_Use, 2);
            roleData.DF = _heroInfo.DF;
            roleData._aSubPhyDamage = _heroInfo.Defense * 0.01f;
            roleData._aSubSkillDamage = _heroInfo.Defense * 0.01f;
            roleData.Country = _heroInfo.Country;
            roleData.HpMax = (int)_heroInfo.GetHpData();
            roleData.BaseHp = roleData.HpMax;

            // Enemies always get Mode 0, while players copy Mode from their config.
            roleData.Mode = 0;
            roleData.Wave = _w;
            // The seat string is parsed back to a number, so "3" gives 3. A non-numeric key throws
            // FormatException.
            roleData.Seat = int.Parse(_seat);
            if (_heroInfo.SkillKill != null)
            {
                roleData.SkillName = _heroInfo.SkillKill.Name;
                roleData.SkillCD_Base = _heroInfo.SkillKill.SkillCD;
                roleData.SkillCD_Use = _heroInfo.SkillKill.SkillCD;
                roleData.SkillTargetType = _heroInfo.SkillKill.SkillTargetType;
                roleData.IsBeiDongSkill = _heroInfo.SkillKill.IsBeiDongSkill;
                roleData.SkillType = _heroInfo.SkillKill.SkillType;
                // PVP and EXPERIENCE enemies get the full BiSha and leader skill data; every other
                // mode uses GetEnemySkillKillData and sets no leader skill.
                if (GameManager.GAMEMODE == GameManager.GameMODE.PVP || GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
                {
                    roleData.SkillDataBiSha = _heroInfo.GetSkillKillData();
                    roleData.SkillDataLeader = _heroInfo.GetSkillCaptionData();
                    roleData.SkillLeader = _heroInfo.SkillCaptain;
                }
                else
                {
                    roleData.SkillDataBiSha = _heroInfo.GetEnemySkillKillData();
                }
                roleData.SkillDataSpecial = _heroInfo.GetSkillViceData();
                roleData.SkillFuJiang = _heroInfo.SkillVice;
            }
            else
            {
                // Enemies without a SkillKill get IsBeiDongSkill 0, while players without one get
                // 1, so SetBiShaSkill hooks no JueXing handlers for such an enemy.
                roleData.IsBeiDongSkill = 0;
            }


            // Waves 1 to 3 select EnemyTeam1 to EnemyTeam3; any other wave leaves Team as the
            // prefab had it.
            switch (roleData.Wave)
            {
                case 1:
                    roleData.Team = _gameSetup.EnemyTeam1;
                    break;
                case 2:
                    roleData.Team = _gameSetup.EnemyTeam2;
                    break;
                case 3:
                    roleData.Team = _gameSetup.EnemyTeam3;
                    break;
            }

            // Row comes from the seat as it stands before EnemyHerosFixSeat renumbers it: seats 1
            // to 3 set Row 1 and seats 4 to 6 set Row 2.
            switch (roleData.Seat)
            {
                case 1:
                    roleData.Row = 1;
                    break;
                case 2:
                    roleData.Row = 1;
                    break;
                case 3:
                    roleData.Row = 1;
                    break;
                case 4:
                    roleData.Row = 2;
                    break;
                case 5:
                    roleData.Row = 2;
                    break;
                case 6:
                    roleData.Row = 2;
                    break;
            }

            Finish(role.GetComponent<HeroManager>());
        }
    }

    public delegate void OnResvoid();
}
