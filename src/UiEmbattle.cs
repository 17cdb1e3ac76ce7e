/*
 * Runs a formation screen for placing heroes on six seats split into two rows before a fight, and
 * starts the fight for the current game mode. On enable it derives the game mode from the scene's
 * battle type, loads that mode's stored team, cleans it and spawns pooled card objects. Each
 * loaded card reports back through CheckResoure, and once the reports reach ResCount the rows,
 * leader, optional aid hero, seat markers and fight value are settled and IsLoadHeros opens the
 * screen to input. Players add heroes from a bag within the leadership total and position cap, and
 * RemoveHero undoes the leadership, fight value and team slot. Commit copies the row cards into
 * DataSource.CurrentPlyaerTeam and hands over to a per-mode starter, while OnDisable writes the
 * team back to UIDataManager and returns cards and blood bars to their pools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using PureMVC.Patterns;

public partial class UiEmbattle : MonoBehaviour
{
	/// <summary>
	/// Blood bars spawned from the "UiBloodBar" pool, keyed by the hero _id passed to
	/// CreatBloodBar. Dictionary.Add throws on a repeated key, so an id must be removed
	/// (RemoveBloodBar) or the dictionary cleared (CreatCardItem) before it is added again.
	/// </summary>
	public System.Collections.Generic.Dictionary<string,GameObject> DicStoreBloodBar=new System.Collections.Generic.Dictionary<string, GameObject>();
	/// <summary>
	/// Trial-mode (EXPERIENCE) records by hero _id, filled in CreatCardItem from
	/// DataSource.LilianCardInfoConfig[0]. Their HP decides whether a hero is skipped and how full
	/// its blood bar starts, both at setup and when a hero is added from the bag.
	/// </summary>
	public System.Collections.Generic.Dictionary<string,LiLianCardInfoConfig> Infoheros=new System.Collections.Generic.Dictionary<string, LiLianCardInfoConfig>(); 
    
    /// <summary>
    /// Only consulted in Clear_AllData: the aid hero's object is destroyed and its entry removed
    /// there when AidBattleConfig's hero _id is a key here.
    /// </summary>
    public System.Collections.Generic.Dictionary<string,GameObject> LoadHeros=new System.Collections.Generic.Dictionary<string, GameObject>();

    private const float FDistance = 10;//封地距离
    /// <summary>
    /// Static, so it can be set before the screen is enabled and is shared by every instance. While
    /// it is true, Commit only closes the screen through OnDefenceZhenSaved, and both that handler
    /// and OnDisable set it back to false.
    /// </summary>
    public static bool IsDefence=false;//是否是防守阵容

    public bool HasSetup;//是否角色初始化完成
    /// <summary>
    /// Sum of CardItem.FightValue over the cards. CalculateAllFightValue rebuilds it from
    /// CardItem.CList, while TeamFightSet_Add and TeamFightSet_Sub adjust it by one card as heroes
    /// are added or removed; each change also rewrites TeamFightLabel.
    /// </summary>
    public int TeamFightValue;//队伍总战斗力
    public UILabel TeamFightLabel;

    /// <summary>
    /// Team slots for the current mode. Removing a hero clears a slot's fields instead of removing
    /// the slot, so slot i here keeps lining up with slot i of the stored list StoreLastTeam copies
    /// into, and StoreHeroInTeam refills the first empty slot.
    /// </summary>
    public System.Collections.Generic.List<BattleConfig> SelectCurrentTeam=new List<BattleConfig>();//当前显示布阵列表
    /// <summary>
    /// Set true on each enable and cleared by Wati 0.6 seconds later through Invoke.
    /// </summary>
    public bool NeedWait;//是否需要等待
    public GameObject IgnoreBox;

    /// <summary>
    /// Card last passed to SelectCard or SerCurrentCard; the detail and set-leader buttons act on
    /// it, and RemoveHero sets it back to null.
    /// </summary>
    public GameObject CurrentCard;//当前选中卡牌
    public EmbatPlotWarning EmbatPlotWarning;

    public CardMsLoad CardMsLoad;//英雄介绍影子……

    /// <summary>
    /// 是否已加载英雄资源，在这个之前布阵会无效
    /// </summary>
    public bool IsLoadHeros=false;   
    
    /// <summary>
    /// Tint for Flag and FlagFrame while the selected card is neither the leader nor an aid card
    /// (see CheckLeader).
    /// </summary>
    public Color Color;//领导力光效颜色   
    public UIPanel Tip;
    public UILabel ChangeLabel;//变更队伍按钮text

    /// <summary>
    /// 背包
    /// </summary>
    public Transform Bag;

    /// <summary>
    /// Front row: SetPosition puts cards with seat 3 or lower here and the rest into Row2, and the
    /// bag triggers stop adding to a row once it holds three cards.
    /// </summary>
    public MyUiGrid Row1;
    public MyUiGrid Row2;
    /// <summary>
    /// Row that the next bag pick goes into; set by the Row1 or Row2 trigger just before ShowBag
    /// and read by AddHero.
    /// </summary>
    public MyUiGrid CurrentRow;
    public GameObject Rows;
    /// <summary>
    /// Found by the name "Camera3DUi" on enable when not assigned; Heros_Open and Heros_Close
    /// toggle it together with SeatsEffectAll, and the blood bar pool preloads its instances under
    /// it.
    /// </summary>
    public GameObject Camera3D;//用于场景英雄模型显示

    public List<ChooseTeam> TemTeams;

	public GameObject Guide;//引导图
	public GameObject TipsOverMaxPos;//提示超上限.
	/// <summary>
	/// Created from TipsOverMaxPos on first use, parented under "Camera3DUi", and then reused by
	/// CheckWarningTips and ShowBag, which each rewrite its label and replay its alpha tween.
	/// </summary>
	private GameObject InsTipsOverMaxPos;
    public GameObject LeaderTip;
    public GameObject Guide1;
    public GameObject Guide3;
    public GameObject Guide4;
    public GameObject Guide5;
    public GameObject Guide6;
    public GameObject Guide7;
    public GameObject Guide8;
    public GameObject AidHeroGameObject;
    /// <summary>
    /// Set true once the aid card has been placed by CheckAidHerosRes or
    /// CheckAidHerosResOhterIsNull; Setup resets it.
    /// </summary>
    public bool AidHeroHasLoad=false;//援军是否已加载
	/// <summary>
	/// Read in Clear_AllData to find and destroy the previous aid object.
	/// </summary>
	public BattleConfig AidBattleConfig;//援军配置
    #region 数据池
    /// <summary>
    /// Cards that have reported loading through CheckResoure during this setup; SetDefaultLeader,
    /// SetPosition and SetLayer walk it, and Clear_AllData empties it.
    /// </summary>
    public List<CardItem> CardsList;
    /// <summary>
    /// OnEnable assigns this from the battle type, while Setup's team number comes from
    /// ChoseTeamNum on GameManager.GAMEMODE.
    /// </summary>
    public int ChooseTeamNum;//当前队伍选择
    public GameObject PreCardItem;
    public GameObject PreBloodBar;
    /// <summary>
    /// Card pool under the "CardItem" key in Breed. Try_CreatPool checks only this field, and
    /// CreatPool and CreatPoolBloodBar are called as a pair, so both pools come into being
    /// together.
    /// </summary>
    private BreedPool _cardPool;//对象池
    private BreedPool _cardPoolBlood;
    #endregion

    public bool Draging;//拖拽开关
    /// <summary>
    /// ResCount is the number of cards that must report loading: DataCorrection_PlayerCurrentTeam
    /// adds one per kept hero and SureHasOneHero takes one off per dropped hero. LordResCount
    /// counts the reports in CheckResoure. Example: three kept heroes give ResCount 3, and the
    /// third CheckResoure call runs the finishing steps. Clear_AllData zeroes both.
    /// </summary>
    public int ResCount;//需要加载的资源数量
    public int LordResCount;
    public GameObject AidHero;//援军对象
    public GameObject DragObj;
    public MyUiButton BChangeMode;//切换模式按键
    public MyUiButton BDetails;//战士详细信息
    public GameObject GuangZhuHong;
    public GameObject GuangZhuLan;
    public GameObject BlankCard;
    public GameObject DragHeroTip;

    public UISprite Flag;//领导旗帜
    public UISprite FlagFrame;//领导旗子边框
    public UnityEngine.Transform StoreLoadHeros;

    public UILabel LabelAid;
    public UILabel LabelLeader;
    public UILabel LabelLeadshipTotal;
    public UILabel LabelLeadshipCurrent;

    /// <summary>
    /// Seat sprites indexed directly by seat number, and SetSeatsEffect uses seats 1 to 6, so the
    /// list needs at least seven entries; SeatsEffect is indexed the same way.
    /// </summary>
    public List<UISprite> AttackModeSeatList;//进攻模式布阵

    public GameObject SeatsEffectAll;
    public List<GameObject> SeatsEffect;//布阵位置特效
	public int step;//当前新手引导步骤

    /// <summary>
    /// Re-entry guard for Commit: set on the first press and cleared by the mode starters, the
    /// error and defence handlers, or OnDisable.
    /// </summary>
    public bool HasCommit=false;
    public HintManager HintManager;//提示框脚本
    /// <summary>
    /// LeadShipTotal comes from the role's Leadership and LeadShipCurrent is the sum of the placed
    /// heroes' leadership. Both are shown in labels, and TryAddHero parses those label texts rather
    /// than the fields, so every change must also update the labels, as the LeaderShipSet methods
    /// do.
    /// </summary>
    public int LeadShipTotal;//总领导力    
    public int LeadShipCurrent;//当前领导力
    public GameObject DragOutTips;//拖动到UI以外的提示
	public GameObject Trigger_Commit;
	public GameObject Trigger_ShowHeroDes;
	public GameObject Trigger_Row1;
	public GameObject Trigger_Row2;
	public GameObject Trigger_SetLeader;

	private Ray _ray;
	private RaycastHit _rayhit;
	public GameObject HitOb;
    private MyUiGrid _tryAddUiGrid;
    private Camera _camMain;
    /// <summary>
    /// Awake runs before the first OnEnable, so the trigger handlers are in place before Setup and
    /// before any input.
    /// </summary>
    void Awake()
    {
		UIEventListener.Get(Trigger_Commit).onClick=OnClick_Commit;
		UIEventListener.Get(Trigger_ShowHeroDes).onClick=OnClick_ShowHeroDes;
		UIEventListener.Get(Trigger_SetLeader).onClick=OnClick_SetLeader;
		UIEventListener.Get(Trigger_Row1).onClick=OnClick_ShowBag_Row1;
		UIEventListener.Get(Trigger_Row2).onClick=OnClick_ShowBag_Row2;
    }

    public GameObject[] Guide_StepList;
    public int astep = 0;

	/// <summary>
	/// Steps the guide sequence: each click raises astep and moves the visible entry of
	/// Guide_StepList forward by one. For example, astep 0 becomes 1, which hides entry 0 and shows
	/// entry 1. Clicks past the fourth change nothing, and Guide_StepList needs at least five
	/// entries. ResetGuide sets astep back to 0.
	/// </summary>
	private void OnClick_Guide(GameObject ob)
	{
		//全部关闭
		resetGuidld ();

		astep ++;
		switch (astep) {
		case 1:
			Guide_StepList [0].SetActive (false);	
			Guide_StepList [1].SetActive (true);	
			break;
		case 2:
			Guide_StepList [1].SetActive (false);	
			Guide_StepList [2].SetActive (true);	
			break;
		case 3:
			Guide_StepList [2].SetActive (false);	
			Guide_StepList [3].SetActive (true);	
			break;
		case 4:
			Guide_StepList [3].SetActive (false);	
			Guide_StepList [4].SetActive (true);	
			break;
		default:
			break;
		}
	}
    /// <summary>
    /// OnEnable runs before Start on the first activation, and Setup there may already have built
    /// the pools, so Start creates each pool only if it is still missing.
    /// </summary>
    void Start()
    {
        if (_cardPool == null)
        {
            CreatPool();
        }
        if (_cardPoolBlood == null)
        {
            CreatPoolBloodBar();
        }
        transform.localPosition= Vector3.zero;
    }

	/// <summary>
	/// Returns the step guide to its first entry: the guides are hidden, astep is 0, Guide is
	/// hidden and Guide_StepList[0] is active again.
	/// </summary>
	private void ResetGuide()
	{
		resetGuidld ();
		astep = 0;
		Guide.SetActive (false);
		Guide_StepList [0].SetActive (true);
	}

    /// <summary>
    /// Runs at each enable and again from DoTeach1. It restarts the step guide and requests the NPC
    /// dialog list when fewer than two entries are cached; the callback stores the list when it
    /// arrives. Guide is shown only when the local guide step is 4.
    /// </summary>
    private void SetOther()
    {
        ResetGuide ();
		Debug.Log("进入布阵新手步骤为"+UIDataManager.Instance.localGuideStep);
        if (DataSource.DiaList.Count < 2)
        {
            Cmds1.GetNpcDialogList((callback) =>
            {
                DataSource.DiaList = callback;
            }, null);
        }

        if (UIDataManager.Instance.localGuideStep == 4 )
        {
            resetGuidld();
            Guide.SetActive(true);
        }
        else
        {
            resetGuidld();
        }
    }

    /// <summary>
    /// Hides Guide, Guide1 and Guide3 to Guide7; Guide8 is not touched. The step-specific methods
    /// call this first and then show their own object.
    /// </summary>
    public void resetGuidld()
    {
        Guide.SetActive(false);
        Guide1.SetActive(false);
        Guide3.SetActive(false);
        Guide4.SetActive(false);
        Guide5.SetActive(false);
        Guide6.SetActive(false);
        Guide7.SetActive(false);
    }
    /// <summary>
    /// Records the selected card; at local guide step 6, selecting a card moves the leader tutorial
    /// on to Guide7.
    /// </summary>
    public void SerCurrentCard(GameObject ob)
    {
        CurrentCard = ob;
        if (UIDataManager.Instance.localGuideStep != 6)
            return;
        TeachSelectCardSetLeader();
    }

    /// <summary>
    /// Resets the screen for the next enable. The team is stored before the row cards are reset and
    /// the rows cleared, because TryStoreTeam and StoreLastTeam read Row1 and Row2. With both rows
    /// empty, nothing is written back.
    /// </summary>
    void OnDisable()
    {
        Guide.SetActive(false);
        HasSetup = false;
        if (AidHero != null)
        {
            AidHero.GetComponent<CardItem>().Rest();
        }
        IsDefence = false;//在这里是为了防止布阵界面关闭后才进行资源下载导致的问题
        IsLoadHeros = false;
        HasCommit = false;
        TeamFightValue = 0;
        TeamFightLabel.text = string.Empty;
		if (TryStoreTeam())
		{
            StoreLastTeam();
        }
        BlankCard.SetActive(true);
        for (int i = 0; i < Row1.List.Count; i++)
        {
            Row1.List[i].GetComponent<CardItem>().Rest();
        }
        for (int i = 0; i < Row2.List.Count; i++)
        {
            Row2.List[i].GetComponent<CardItem>().Rest();
        }

        // Blood bars go back to their pool before the rows are cleared, and the bag is then told
        // to refresh through the UPDATE_BAG notification.
        ClearBloodBarExp();
        Row1.Clear();
        Row2.Clear();
        Facade.Instance.SendNotification("UPDATE_BAG");
        if (AidHero == null)
            return;
    }
    /// <summary>
    /// 等待开关
    /// </summary>
    void Wati()
    {
        NeedWait = false;
    }
    /// <summary>
    /// 在初始化之前进行数据获取 完了再进行布阵
    /// </summary>
    void OnEnable()
    {
        SetOther();       
        // Camera3D has to be set before Setup, since CreatPoolBloodBar preloads under it.
        if(Camera3D==null)
            Camera3D = GameObject.Find("Camera3DUi");
        NeedWait = true;
        Invoke("Wati", 0.6f);
        // Start, WeekDup and unlisted battle types leave GameManager.GAMEMODE as it was, so the
        // previous mode carries over to ChoseTeamNum and to Commit.
        switch (SceneControl.Instance.battleType)
        {
            case SceneControl.BattleType.Start:
                break;
            case SceneControl.BattleType.Level:
                GameManager.GAMEMODE = GameManager.GameMODE.NORMAL;
                ChooseTeamNum = 1;
                break;
            case SceneControl.BattleType.Challenge:
                GameManager.GAMEMODE = GameManager.GameMODE.PVP;
                ChooseTeamNum = 2;
                break;
            case SceneControl.BattleType.PaTaDup:
                GameManager.GAMEMODE = GameManager.GameMODE.INFINITI;
                ChooseTeamNum = 1;
                break;
            case SceneControl.BattleType.TimeLimitDup:
                GameManager.GAMEMODE = GameManager.GameMODE.LIMIT;
                ChooseTeamNum = 1;
                break;
            case SceneControl.BattleType.WeekDup:
                break;
            default:
                break;
        }
        Heros_Open();
        // Setup's team number is mapped from the mode rather than taken from ChooseTeamNum.
        Setup(ChoseTeamNum(GameManager.GAMEMODE));
    }

    /// <summary>
    /// Maps a game mode to its stored team number: PVP gives 2, EXPERIENCE 3, FIELD 4, and every
    /// other mode 1. StoreLastTeam writes PVP, FIELD and EXPERIENCE changes back to these same
    /// numbers.
    /// </summary>
    int ChoseTeamNum(GameManager.GameMODE mode)
    {
        switch (mode)
        {
            case GameManager.GameMODE.NORMAL:
                return 1;
            case GameManager.GameMODE.PVP:
                return 2;
            case GameManager.GameMODE.BOSS:
                return 1;
            case GameManager.GameMODE.EXPERIENCE:
                return 3;
            case GameManager.GameMODE.FIELD:
                return 4;
            case GameManager.GameMODE.INFINITI:
                return 1;
            case GameManager.GameMODE.LIMIT:
                return 1;
            default:
                return 1;
        }
    }

    private void Test_Action2(List<BattleConfig> list,int num)
    {
        print("第"+num+"队数量为： "+list.Count);

        int b = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].hero != null)
            {
                if (list[i].hero.Type == -1)
                {

                }
                b++;
            }
        }
    }

    private void Test_Action1()
    {
    }


    /// <summary>
    /// 根据玩家保存的阵型进行初始化
    /// 有阵型加载阵型
    /// 无阵型加载主角
    /// </summary>
    public void Setup(int teamNum)
    {
        // Setup runs at most once per enable. OnDisable and ChooseTeam.Select clear HasSetup.
        if (HasSetup)
            return;
        HasSetup = true;
        // Loads this mode's stored team; CheckPlayerTeamHasPerson counts any slot holding a hero,
        // aid slots included.
        SelectCurrentTeam = GetStoreTeam(teamNum);
        // An empty team for the current mode falls back to a copy of team 1, except in trial stages.
        if (!CheckPlayerTeamHasPerson(SelectCurrentTeam))
        {
            if (GameManager.GAMEMODE != GameManager.GameMODE.EXPERIENCE)
            {
                // The copy builds new BattleConfig objects, so the slot fields that
                // DataCorrection_PlayerCurrentTeam clears later belong to the copy rather than to
                // team 1's slots. The HeroConfig objects themselves are shared.
                SelectCurrentTeam = GetStoreTeam(1).Select(x => new BattleConfig { seat = x.seat, hero = x.hero, subHero = x.subHero }).ToList();
            }
        }
        // Clear_AllData zeroes ResCount and LeadShipTotal. It must therefore come before
        // SetRoleLeaderShip, which restores the total, and before
        // DataCorrection_PlayerCurrentTeam, which counts ResCount up.
        Clear_AllData();
        SetRoleLeaderShip();
        // The pools are built here when Start has not run yet.
        if (Try_CreatPool())
        {
            CreatPool();
            CreatPoolBloodBar();
        }
        // The aid flags are reset before AidHero_Get can set them again.
        DataSource.HasAidHero = false;
        DataSource.HasFriendHero = false;
        AidHeroHasLoad = false;
        // Empties invalid slots and counts the kept heroes into ResCount.
        SelectCurrentTeam = DataCorrection_PlayerCurrentTeam(SelectCurrentTeam);
		
		// At guide step 4, only the heroes listed in SureHasOneHero stay, each moved to seat 1,
		// and ResCount is lowered once for each hero dropped.
		var teachStep = UIDataManager.Instance.localGuideStep;
		if (teachStep == 4)
		{
			//如果是学习步骤到4  查找是否有布兰,布兰也没有取消.
			SureHasOneHero (SelectCurrentTeam);
		}

        // With at least one hero, the cards are spawned and setup finishes later in CheckResoure;
        // with none, Op_TeamNull finishes it immediately.
        if (CheckPlayerTeamHasPerson(SelectCurrentTeam))
        {
            CreatCardItem(SelectCurrentTeam);
        }
        else
        {
            Op_TeamNull();
        }
    }

    /// <summary>
    /// Places the loaded aid card in the first row that does not hold three cards, puts its model
    /// on layer 11 like the other cards, and refreshes the seat sprites. The OhterIsNull variant
    /// differs only in also calling SetSeatWithMode.
    /// </summary>
    public void CheckAidHerosRes(CardItem carditem)
    {
        //驱赶到第一行
        SetAidHeroPos(carditem.gameObject);
        SetSingleLayer(carditem.MyModle, 11);
        SetSeatsEffect();
        AidHeroHasLoad=true;
    }

    public void CheckAidHerosResOhterIsNull(CardItem carditem)
    {
        //驱赶到第一行
        SetAidHeroPos(carditem.gameObject);
        SetSingleLayer(carditem.MyModle, 11);
        SetSeatWithMode();
        SetSeatsEffect();
        AidHeroHasLoad = true;
    }

    /// <summary>
    /// 检查资源加载
    /// </summary>
    public void CheckResoure(CardItem carditem)
    {
        // Each load report adds the card to CardsList and gives it the leader mark only if its
        // hero Type is 1. Once the count reaches ResCount, the rest runs. SetDefaultLeader comes
        // before SetPosition, so with no saved leader seat the first card in report order leads.
        // The aid hero is requested after the rows are filled, since SetAidHeroPos reads row
        // counts. IsLoadHeros is set last, so Commit stays blocked until then.
        LordResCount++;
        CardsList.Add(carditem);
        if (Try_SetLeader(carditem))
        {
            SetLeader(carditem);
            SelectCard(carditem,true);
            
        }
        else
        {
            carditem.Leader_Cancel();
        }

        // The test is >=, so any report arriving after the count has been reached runs these steps
        // again.
        if (LordResCount >=ResCount)
        {
            SetDefaultLeader();
            CheckWarning();
            SetPosition();
            SetLayer();

            if (Try_GetAidHero())
            {
                BattleConfig config = AidHero_Get();
                if (config != null)
                {
                    AidHero_Add(config);
                }
            }
            else
            {
                ClearAidLabel();
            }
            CalculateAllFightValue();
            Active();
            SetSeatsEffect();

            SetSeatWithMode();

            // SetLayer runs again 0.2 seconds later, and unused assets are unloaded 0.5 seconds
            // later, both through Invoke.
            Invoke("SetLayer", 0.2f);
            Invoke("CollectRes", 0.5f);

            // DoTeach1 acts only at guide step 4 and DoTeach2 only at step 6.
            DoTeach1();
            DoTeach2();
            IsLoadHeros = true;
        }
    }

    private void CollectRes()
    {
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 打开3d层
    /// </summary>
    public void Heros_Open()
    {
        // Nothing changes when Camera3D is missing; SeatsEffectAll is toggled only together with
        // it.
        if (Camera3D)
        {
            SeatsEffectAll.SetActive(true);
            Camera3D.SetActive(true);
        }
    }

    /// <summary>
    /// 关闭3d层
    /// </summary>
    public void Heros_Close()
    {
        if (Camera3D)
        {
            SeatsEffectAll.SetActive(false);
            Camera3D.SetActive(false);
        }
    }

    /// <summary>
    /// 设置布阵位置
    /// </summary>
    public void SetSeatWithMode()
    {
    }

    /// <summary>
    /// 设置光柱位置
    /// </summary>
    public void SetGuangZhu(int mode = 0, int seat = 0, bool off = false)
    {
        // Both pillars are hidden first, so at most one shows, and off=true just hides them. The
        // chosen pillar is moved onto the seat sprite's world position and then 180 units back
        // along local z. Mode 0 picks GuangZhuHong and any other mode picks GuangZhuLan.
        GuangZhuHong.SetActive(false);
        GuangZhuLan.SetActive(false);
        if (off)
            return;
        if (mode == 0)
        {
            GuangZhuHong.transform.position = AttackModeSeatList[seat].transform.position;
            GuangZhuHong.transform.localPosition += new Vector3(0, 0, -180);
            GuangZhuHong.SetActive(true);
        }
        else
        {
            GuangZhuLan.transform.position = AttackModeSeatList[seat].transform.position;
            GuangZhuLan.transform.localPosition += new Vector3(0, 0, -180);
            GuangZhuLan.SetActive(true);
        }
    }

    /// <summary>
    /// 设置英雄模型阻挡图层
    /// </summary>
    public void SetLayer()
    {
        // Puts each loaded card's model on layer 11.
        foreach (CardItem card in CardsList)
        {
            card.MyModle.layer = 11;
        }
    }

    /// <summary>
    /// 打开剧情对话
    /// </summary>
    public void OpenDia()
    {
    }

    /// <summary>
    /// 把移除的英雄从存储的布阵列表中移除
    /// </summary>
    /// <param name="config"></param>
    public void RemoveHero_InStoreTeam(BattleConfig config)
    {
        // Matches by reference and clears the slot's hero, sub hero and seat instead of removing
        // the slot. SetSeatData and SetSeatsEffect treat seat 0 as unplaced.
        for (int i = 0; i < SelectCurrentTeam.Count; i++)
        {
            if (SelectCurrentTeam[i] == config)
            {
                SelectCurrentTeam[i].hero = null;
                SelectCurrentTeam[i].subHero = null;
                SelectCurrentTeam[i].seat = 0;
            }
        }
    }
    /// <summary>
    /// 把移除的英雄从存储的布阵列表中移除
    /// </summary>
    /// <param name="config"></param>
    public void ReplaceHero_InStoreTeam(BattleConfig source, BattleConfig target)
    {
        // Replaces the slot holding source, compared by reference, with target itself, keeping the
        // list length.
        for (int i = 0; i < SelectCurrentTeam.Count; i++)
        {
            if (SelectCurrentTeam[i] == source)
            {
                SelectCurrentTeam[i] = target;
            }
        }
    }
    /// <summary>
    /// 选中英雄
    /// </summary>
    /// <param name="config"></param>
    public void SelectCard(CardItem card,bool needGridStart=true)
    {
        // During the GUILDSKILL_Step1 guide, selecting a card removes the guide. CardInfo_Load
        // shows the hero and sets the flag tint, then the card becomes CurrentCard and the blank
        // placeholder is hidden.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.GUILDSKILL_Step1)
        {
            NewGuildManager.Instance.removeGuild(gameObject);
        }
        CardInfo_Load(card);
        CheckLeader(card);
        CurrentCard = card.gameObject;
        BlankCard.SetActive(false);
    }

    /// <summary>
    /// 预加载Res
    /// </summary>
    public void PreLoad()
    {

    }


    /// <summary>
    /// Looks for the first card in CardItem.CList with IsWaring. If one is found, it shows the plot
    /// warning, makes sure the shared tip instance exists, sets its text, replays its fade from the
    /// start and returns. If none is found, the warning is hidden.
    /// </summary>
    public void CheckWarningTips()
    {
        foreach (CardItem card in CardItem.CList)
        {
            if (card.IsWaring)
            {
				WarningTips(true);
				//提示条
				if (InsTipsOverMaxPos == null)
				{
					// The instance is made once and parented under the object named "Camera3DUi",
					// which has to exist in the scene.
					InsTipsOverMaxPos = Instantiate(TipsOverMaxPos) as GameObject;
					Transform parent = GameObject.Find("Camera3DUi").transform;
					if (InsTipsOverMaxPos != null)
					{
						InsTipsOverMaxPos.transform.parent = parent;
						InsTipsOverMaxPos.transform.localPosition = Vector3.zero;
						InsTipsOverMaxPos.transform.localScale = Vector3.one;
					}
				}
				if (InsTipsOverMaxPos != null)
				{
                    UILabel label = (InsTipsOverMaxPos.transform.GetChild(0)).GetComponent<UILabel>();
                    label.text = "战士职业放在后排将无法进行普通攻击!";

					TweenAlpha tweenAlpha = InsTipsOverMaxPos.GetComponent<TweenAlpha>();
					tweenAlpha.ResetToBeginning();
					tweenAlpha.PlayForward();
				}
                return;
            }
        }
		WarningTips(false);
    }

    /// <summary>
    /// 移除卡牌
    /// </summary>
    public void RemoveHero(GameObject ob)
    {
        // Undoes an added hero in reverse. The bag selection item is reset, and the hero's
        // leadership and fight value are subtracted. A leader loses its mark (Type 0) and
        // ReSetLeader picks a leader again from the rows. Then the blood bar, row entries and team
        // slot are cleared, and the object goes back to the "CardItem" pool.
        if (heroGrid != null)
        {
            heroGrid.ResetItemVO(null);
        }

        CardItem cardItem = ob.GetComponent<CardItem>();
        BattleConfig cardMs = cardItem.MyHerosMs;
        //领导力
        LeaderShipSet_Sub(cardMs);
        //总战斗力
        TeamFightSet_Sub(cardItem);
        //领导刷新
        if (IsLeader(cardMs))
        {
            cardMs.hero.Type = 0;
            ReSetLeader();

        }

        // The blood bar is looked up by the card's MySystemId; RemoveBloodBar does nothing when
        // that key is absent.
        RemoveBloodBar(cardItem.MySystemId);
        Row1.Remove(ob);
        Row2.Remove(ob);
        RemoveHero_InStoreTeam(cardMs);
        CurrentCard = null;
        BlankCard.SetActive(true);
        Breed.Instance().Get("CardItem").Unspawn(ob);
    }
    /// <summary>
    /// 保存阵型信息
    /// </summary>
    public void StoreLastTeam()
    {
        #region 异次元保存阵型配置1
        // For PVP, FIELD and EXPERIENCE, slot i's hero and seat are copied into slot i of the
        // mode's stored team, skipping empty and aid slots, so those stored slots keep what they
        // held. The stored list must be at least as long as SelectCurrentTeam. FIELD also hands
        // the stored team to FengFieldData through SentToServer. SaveBattleConfig then runs for
        // every mode.
        if (GameManager.GAMEMODE == GameManager.GameMODE.PVP)
        {
            List<BattleConfig> list = UIDataManager.Instance.GetBattleConfig(2);
            for (int i = 0; i < SelectCurrentTeam.Count; i++)
            {
                if (SelectCurrentTeam[i].hero != null)
                {
                    if (SelectCurrentTeam[i].hero.Type != -1)
                    {
                        list[i].hero = SelectCurrentTeam[i].hero;
                        list[i].seat = SelectCurrentTeam[i].seat;
                    }
                }
            } 
        }

        //保存异次元配置
        if (GameManager.GAMEMODE == GameManager.GameMODE.FIELD)
        {
            List<BattleConfig> list = UIDataManager.Instance.GetBattleConfig(4);
            for (int i = 0; i < SelectCurrentTeam.Count; i++)
            {
                if (SelectCurrentTeam[i].hero != null)
                {
                    if (SelectCurrentTeam[i].hero.Type != -1)
                    {
                        list[i].hero = SelectCurrentTeam[i].hero;
                        list[i].seat = SelectCurrentTeam[i].seat;
                    }
                }
            }
            SentToServer();
        }
        
        //保存历练关卡模式
        if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
        {
            List<BattleConfig> list = UIDataManager.Instance.GetBattleConfig(3);
            for (int i = 0; i < SelectCurrentTeam.Count; i++)
            {
                if (SelectCurrentTeam[i].hero != null)
                {
                    if (SelectCurrentTeam[i].hero.Type != -1)
                    {
                        list[i].hero = SelectCurrentTeam[i].hero;
                        list[i].seat = SelectCurrentTeam[i].seat;
                    }
                }
            }
        }
        #endregion
        UIDataManager.Instance.SaveBattleConfig();
        // The leader's seat is saved under the PlayerPrefs key "TeamLeader". Row1 is searched
        // first and the method returns at its first leader; otherwise Row2 is searched. With no
        // leader the key keeps its old value, which SetDefaultLeader reads on the next setup.
        CardItem[] arr = Row1.List.ToList().Select(x => x.GetComponent<CardItem>()).Where(x => x.MyHerosMs.hero.Type == 1).ToArray();
        foreach (CardItem item in arr)
        {
            PlayerPrefs.SetInt("TeamLeader", item.MyHerosMs.seat);
            return;
        }
        arr = Row2.List.ToList().Select(x => x.GetComponent<CardItem>()).Where(x => x.MyHerosMs.hero.Type == 1).ToArray();
        foreach (CardItem item in arr)
        {
            PlayerPrefs.SetInt("TeamLeader", item.MyHerosMs.seat);
        }
    }



	public void Hint_OverLeadership()
	{
		HintManager.Hint("领导力不足", HintManager.JumpType.None);
	}
	public void Hint_OverPerson()
	{
		HintManager.Hint("只能上阵5名武将", HintManager.JumpType.None);
	}
	public void Hint_NoneHeros()
	{
		HintManager.Hint("没有能上场的武将", HintManager.JumpType.None);
	}
    public void Hint_ServerError()
    {
        HintManager.Hint("网络出错，阵型无法保存", HintManager.JumpType.None);
    }
    public void Hint_BagIsLow()
    {
        HintManager.Hint("背包空间不足", HintManager.JumpType.Bag);
    }
    public void Hint_LowFatigue()
    {
        HintManager.Hint("体力不足", HintManager.JumpType.Shop);
    } 

    #region 领导相关

    /// <summary>
    /// 设置领导
    /// </summary>
    /// <param name="item"></param>
    public void SetLeader(CardItem item)
    {
        // With a captain skill, the leader label is the hero's skill text formatted with up to
        // three values from LevelData at the hero's current quality, and missing values become 0.
        // For example, Values {10, 20} gives the arguments 10, 20 and 0, and a null entry gives 0,
        // 0 and 0.
        if (item.MyHerosMs.hero.SkillCaptain != null)
        { 
            int quality = item.MyHerosMs.hero.lvData[item.MyHerosMs.hero.CurrQualityIndex].Quality;
            List<int> temList = item.MyHerosMs.hero.SkillCaptain.LevelData[quality] == null ? new List<int>() : item.MyHerosMs.hero.SkillCaptain.LevelData[quality].Values;
            LabelLeader.text = string.Format(UITool.GetSkillCaptainDesc(item.MyHerosMs.hero.Name),
                                             temList.Count > 0 ? temList[0] : 0,
                                             temList.Count > 1 ? temList[1] : 0,
                                             temList.Count > 2 ? temList[2] : 0);
        }
        // Each card loses its leader mark before this one is set, and the flag then returns to its
        // neutral look.
        foreach (CardItem card in CardItem.CList)
        {
            card.Leader_Cancel();
        }
        item.Leader_Set();
        LeadAni_Close();
        // OnFinish_SetLeader hides the guides and, at guide step 6, shows the leader tip and
        // Guide4.
        OnFinish_SetLeader();

        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.GUILDSKILL_Step2)
        {
            NewGuildManager.Instance.removeGuild(gameObject);
        }
    }

    /// <summary>
    /// Selects the first card in CardItem.CList when the list is not empty.
    /// </summary>
    public void SelectOne()
    {
        if (CardItem.CList.Count != 0)
        {
            SelectCard(CardItem.CList[0]);
        }
    }

    /// <summary>
    /// 设置布阵特效
    /// </summary>
    public void SetSeatsEffect()
    {
        // Starts from seats 1 to 6. Each seat a card occupies is removed from that set and given
        // the aid sprite or the placed sprite. Every seat left gets its effect lit and the empty
        // sprite. Example: cards on seats 1 and 4 leave effects on 2, 3, 5 and 6. Cards on seat 0
        // are skipped.
        foreach (GameObject ob in SeatsEffect)
        {
            ob.SetActive(false);
        }
        List<int> temList=new List<int>(){1,2,3,4,5,6};
        foreach (CardItem item in CardItem.CList)
        {
            if (item.MyHeroSeat != 0)
            {
                temList.Remove(item.MyHeroSeat);               
                if (item.MyHerosMs.hero.Type == -1)
                {
                    AttackModeSeatList[item.MyHeroSeat].spriteName = "buzhenlansedizuo";                 
                }
                else
                {
                    AttackModeSeatList[item.MyHeroSeat].spriteName = "buzhandizuo1";
                }
            }
        }
        foreach (int seat in temList)
        {
            SeatsEffect[seat].SetActive(true);
            AttackModeSeatList[seat].spriteName = "buzhenhuisedizuo";
        }
    }

    public void CloseAnimation(BattleConfig info)
    {
    }




    /// <summary>
    /// 设置领导力，角色加入布阵
    /// </summary>
    /// <param name="config"></param>
    public void LeaderShipSet_Add(BattleConfig config)
    {
        // Leadership comes from the hero's lvData at CurrQualityIndex, turned to text and parsed
        // with Convert.ToInt32, which throws if the text is not an integer. The field,
        // DataSource.LeaderValueCurrent and the label are updated together, since TryAddHero reads
        // the label.
        int number = Convert.ToInt32(config.hero.lvData[config.hero.CurrQualityIndex].Leadership.ToString());
        LeadShipCurrent += number;
        DataSource.LeaderValueCurrent = LeadShipCurrent;
        LabelLeadshipCurrent.text = LeadShipCurrent.ToString();
    }
    /// <summary>
    /// 设置领导力，角色移开
    /// </summary>
    /// <param name="config"></param>
    public void LeaderShipSet_Sub(BattleConfig config)
    {
        // A null config changes nothing.
        if (config != null)
        { 
            int number = Convert.ToInt32(config.hero.lvData[config.hero.CurrQualityIndex].Leadership.ToString());
            LeadShipCurrent -= number;
            DataSource.LeaderValueCurrent = LeadShipCurrent;
            LabelLeadshipCurrent.text = LeadShipCurrent.ToString();
        }
    }


    /// <summary>
    /// 设置领导力，用于领导力替代
    /// </summary>
    /// <param name="source"></param>
    public void LeaderShipSet_Change(BattleConfig source, BattleConfig target)
    {
        // Swaps one hero's leadership for another's: with current 30, source 10 and target 15 the
        // result is 35. Unlike Add and Sub, this leaves DataSource.LeaderValueCurrent unchanged.
        int number1 = Convert.ToInt32(source.hero.lvData[source.hero.CurrQualityIndex].Leadership.ToString());
        int number2 = Convert.ToInt32(target.hero.lvData[target.hero.CurrQualityIndex].Leadership.ToString());
        LeadShipCurrent = LeadShipCurrent - number1 + number2;
        LabelLeadshipCurrent.text = LeadShipCurrent.ToString();
    }

    bool Try_SetLeader(CardItem item)
    {
        if (item.MyHerosMs.hero.Type == 1)
        {
            return true;
        }
        return false;
    }

    #endregion

    /// <summary>
    /// 调整所有英雄模型位置
    /// </summary>
    void SetPosition()
    {
        // Sorts by seat, so each row receives its cards in seat order. Seats up to 3, including
        // seat 0, go to Row1 and the rest go to Row2. Example: seats 5, 2 and 4 become 2, 4 and 5,
        // with 2 in Row1 and 4 and 5 in Row2.
        CardsList.Sort((a, b) => { return a.MyHerosMs.seat - b.MyHerosMs.seat; });
        foreach (CardItem item in CardsList)
        {
            if (item.MyHeroSeat <= 3)
            {
                Row1.ReSort_BasePos(item.gameObject);
                item.gameObject.SetActive(true);
            }
            else
            {
                Row2.ReSort_BasePos(item.gameObject);
                item.gameObject.SetActive(true);
            }
        }
    }

  

    void ChangeDeLabel()
    {
        ChangeLabel.text = "确   定";
    }

    void ChangeNormalLabel()
    {
        ChangeLabel.text = "进入战斗";
    }

    bool NoLeader()
    {
        // True when no card is the leader, and also for an empty list, since All returns true when
        // there are no items.
        return CardsList.All((x) => { return x.MyHerosMs.hero.Type != 1; });
    }

    void SetDefaultLeader()
    {      
        // Skipped at guide step 6 and when no card has loaded. With a saved "TeamLeader" seat, the
        // card on that seat leads, and if no card sits there no leader is chosen here. Without the
        // key, the first card in CardsList leads, which is report order because SetPosition has
        // not sorted yet.
        if (UIDataManager.Instance.localGuideStep == 6)
            return;
        
        if (CardsList.Count == 0)
            return;
        if (PlayerPrefs.HasKey("TeamLeader"))
        {
            var _seat = PlayerPrefs.GetInt("TeamLeader");

            for (var _i=0;_i<CardsList.Count;_i++)
            {
                if (CardsList[_i].MyHerosMs.seat == _seat)
                {
                    var card = CardsList[_i];
                    card.SeleceThis();
                    SetLeader(card);
                    return;
                }
            }
        }
        else
        {
            var card = CardsList[0];
            card.SeleceThis();
            SetLeader(card);
        }

            
    }

  




    void CheckWarning()
    {
    }

    /// <summary>
    /// 当玩家的上阵军队信息为空时的要进行的逻辑
    /// </summary>
    void Op_TeamNull()
    {
        //进入设置布阵

        SetSeatsEffect();

        // Empty-team path: seat sprites are set for an empty board, and an aid hero may still be
        // added with otherisnull passed as true. The fight value is then recomputed, and
        // IsLoadHeros opens Commit at once instead of waiting for CheckResoure.
        if (Try_GetAidHero())
        {
            BattleConfig config = AidHero_Get();
            if (config != null)
            {
                AidHero_Add(config, true);
            }
        }
        CalculateAllFightValue();
        IsLoadHeros = true;
    }

    /// <summary>
    /// 重新计算总战斗力
    /// </summary>
    void CalculateAllFightValue()
    {
        // Rebuilds the total from every card in CardItem.CList, including the aid card when there
        // is one.
        TeamFightValue = 0;
        foreach (CardItem item in CardItem.CList)
        {
            TeamFightValue += item.FightValue;
        }
        TeamFightLabel.text = TeamFightValue.ToString();
    }

    /// <summary>
    /// 在时选卡牌池中生成卡牌
    /// </summary>
    /// <param name="list">生成卡牌信息列表</param>
    void CreatCardItem(IEnumerable<BattleConfig> list)
    {
		// Spawns one pooled card per remaining hero, skipping empty and aid slots. These are the
		// same heroes DataCorrection_PlayerCurrentTeam counted into ResCount, so the spawned cards
		// can bring LordResCount up to it. Cards spawn off-screen at y 10000 until SetPosition
		// places them, and leadership is added before each card loads. Blood bars exist only in
		// EXPERIENCE mode.
		DicStoreBloodBar.Clear ();
		Infoheros.Clear();
		if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
		{
			//取出信息
			if(DataSource.LilianCardInfoConfig.ContainsKey(0))
			{
				List<LiLianCardInfoConfig> _Infoheros = DataSource.LilianCardInfoConfig[0];
				// Replaces the dictionary that was just cleared; the first record wins for a
				// repeated _id.
				Infoheros=new Dictionary<string, LiLianCardInfoConfig>();
				foreach(LiLianCardInfoConfig _cardInfo in _Infoheros)
				{
					if(!Infoheros.ContainsKey(_cardInfo._id))
						Infoheros.Add(_cardInfo._id,_cardInfo);
				}
				foreach (BattleConfig config in list)
				{
					// Empty and aid slots are skipped, as are heroes whose record HP is below
					// zero.
					if (config.hero == null || config.hero.Type == -1)
						continue;
					//判断该英雄是不是已经死了.
					if(Infoheros.ContainsKey(config.hero._id) && Infoheros[config.hero._id].HP < 0)
						continue;

					GameObject ob = Breed.Instance().Get("CardItem").Spawn(new Vector3(0, 10000, 0), Quaternion.Euler(Vector3.zero));

					LeaderShipSet_Add(config);
					GameObject temGameobject=CreatBloodBar(config.hero._id,ob);
					//取出
					if(Infoheros.ContainsKey(config.hero._id))
					{
						// The bar starts at the record HP divided by the hero's full HP from
						// GetHpData; 450 of 900 gives 0.5. Heroes without a record start full.
						int temhp= Infoheros[config.hero._id].HP;
						double hpdata=config.hero.GetHpData();
						var value = (double)temhp/hpdata;
						temGameobject.GetComponent<UISlider>().value = (float)value;
					}
					else
					{
						temGameobject.GetComponent<UISlider>().value = 1;
					}
					CardItem item = ob.GetComponent<CardItem>();
					item.Setup_Load(config, this);    
				}
			}
			else
			{
				// EXPERIENCE mode without records: every hero starts with a full bar.
				foreach (BattleConfig config in list)
				{
					if (config.hero == null)
						continue;
					if (config.hero.Type == -1)
					continue;
					
					GameObject ob = Breed.Instance().Get("CardItem").Spawn(new Vector3(0, 10000, 0), Quaternion.Euler(Vector3.zero));
					
					LeaderShipSet_Add(config);
					GameObject temGameobject=CreatBloodBar(config.hero._id,ob);
					temGameobject.GetComponent<UISlider>().value = 1;
					CardItem item = ob.GetComponent<CardItem>();
					item.Setup_Load(config, this);    
				}
			}
		}
		else
		{
	        // Other modes spawn no blood bars.
	        foreach (BattleConfig config in list)
	        {
	            if (config.hero == null)
	                continue;
	            if (config.hero.Type == -1)
	                continue;
	            GameObject ob = Breed.Instance().Get("CardItem").Spawn(new Vector3(0, 10000, 0), Quaternion.Euler(Vector3.zero));
	
	            LeaderShipSet_Add(config);
	            CardItem item = ob.GetComponent<CardItem>();
	            item.Setup_Load(config, this);    
	        }
		}
    }

    /// <summary>
    /// The aid label is formatted like the leader label, but the quality index comes from
    /// SkillCaptain.Quality instead of the hero's lvData; missing values become 0.
    /// </summary>
    void SetAidLabel(BattleConfig info)
    {
         string name = info.hero.Name + "的统帅计";
         int quality = info.hero.SkillCaptain.Quality;
         List<int> temList = info.hero.SkillCaptain.LevelData[quality] == null ? new List<int>() : info.hero.SkillCaptain.LevelData[quality].Values;
         LabelAid.text = string.Format(UITool.GetSkillCaptainDesc(info.hero.Name),
                                         temList.Count > 0 ? temList[0] : 0,
                                         temList.Count > 1 ? temList[1] : 0,
                                         temList.Count > 2 ? temList[2] : 0);
    }

    void ClearAidLabel()
    {
        LabelAid.text = string.Empty;
    }

    /// <summary>
    /// A leader (Type 1) or an aid card (Type -1) gets the neutral flag; any other card gets the
    /// Color tint.
    /// </summary>
    void CheckLeader(CardItem card)
    {
        int type = card.MyHerosMs.hero.Type;
        if (type == 1 || type == -1)//主将
        {
            LeadAni_Close();
        }
        else
        {
            LeadAni_Open();
        }
    }

    /// <summary>
    /// Replaces "{0}", "{1}" and so on, in order, with the values, logging each value and the text.
    /// Example: "A{0}B{1}" with [3, 7] gives "A3B7". Unlike string.Format, placeholders without a
    /// value stay as they are, and values without a placeholder change nothing.
    /// </summary>
    string MakeText(string text, List<int> values)
    {
        string temtext = text;
        int i = 0;
        values.ForEach((x) => 
        {
            Debug.Log(x);
        });
        Debug.Log(text);
        foreach (int value in values)
        {
            temtext = temtext.Replace("{" + i + "}", values[i].ToString()); i++;
        }
        return temtext;
    }
    /// <summary>
    /// 检查数据中的军队里是不是有一个不为空
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    bool CheckPlayerTeamHasPerson(List<BattleConfig> list)
    {
        // Returns true as soon as a slot holds a hero, aid slots included; an empty list gives
        // false.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].hero != null)
            {                
                return true;
            }
        }
        return false;
    }

    void PreMarkAidData()
    {
    }

    /// <summary>
    /// Spawns a bar off-screen, makes it follow the card, fills it, and registers it under the
    /// given id.
    /// </summary>
    GameObject CreatBloodBar(string index, GameObject target)
    {
        GameObject ob = Breed.Instance().Get("UiBloodBar").Spawn(new Vector3(0, 10000, 0), Quaternion.Euler(Vector3.zero));
        BloodBarExp script = ob.GetComponent<BloodBarExp>();
        script.Follow(target);
        script.UiSlider.value = 1;
        DicStoreBloodBar.Add(index, ob);
        return ob;
    }

    public void RemoveBloodBar(string id)
    {
        if (DicStoreBloodBar.ContainsKey(id))
        {
            Breed.Instance().Get("UiBloodBar").Unspawn(DicStoreBloodBar[id]);
            DicStoreBloodBar.Remove(id);
        }
    }

    void ClearBloodBarExp()
    {
        // Returns every bar in the pool; DicStoreBloodBar itself is emptied by CreatCardItem.
        if (_cardPoolBlood != null)
        {
            _cardPoolBlood.UnspawnAll();
        }
    }

    /// <summary>
    /// Clears bad slots in place and counts the rest into ResCount, which is not reset here
    /// (Clear_AllData does that). Outside EXPERIENCE mode, empty, aid and repeated-_id slots are
    /// cleared; for example, [A, A, empty, aid] adds 1 to ResCount and clears slots 2 to 4. In
    /// EXPERIENCE mode, repeats are judged by CardId, and a hero with a record must have HP above
    /// 0.
    /// </summary>
    List<BattleConfig> DataCorrection_PlayerCurrentTeam(List<BattleConfig> list)
    {
        List<string> exits = new List<string>();

        //数值数据纠正
        if(GameManager.GAMEMODE!=GameManager.GameMODE.EXPERIENCE)
        {
	        foreach (var info in list)
	        {
	            if (info.hero == null || info.hero.Type == -1||exits.Contains(info.hero._id))
	            {
	                info.hero = null;
	                info.seat = 0;
	                info.subHero = null;                
	                continue;
	            }
	            else
	            {
	                exits.Add(info.hero._id);
	                ResCount++;
	            }
	        }
		}
		else
		{
			#region

			//1从DataSource里拿到信息读取死人数据
			List<LiLianCardInfoConfig> _Infoheros =new List<LiLianCardInfoConfig>();
			if(DataSource.LilianCardInfoConfig.ContainsKey(0))
			{
				_Infoheros = DataSource.LilianCardInfoConfig[0];
			}
			// ToDictionary throws on a repeated _id, so the records must have distinct ids.
			var Infoheros=_Infoheros.ToDictionary(info=>info._id);
			//2process中的行为加载时进行 过滤.
			foreach (var info in list)
			{
				if (info.hero == null || info.hero.Type == -1||exits.Contains(info.hero.CardId))
				{

					info.hero = null;
					info.seat = 0;
					info.subHero = null;                
					continue;
				}
				else
				{
					#region 历练关卡只要有怙冬 那么就不加载
					// A hero without a record counts as alive.
					if(Infoheros.ContainsKey(info.hero._id))
					{
						if(Infoheros[info.hero._id].HP>0)
						{
						   exits.Add(info.hero.CardId);
						   ResCount++;
					    }
						else
						{
							info.hero = null;
							info.seat = 0;
							info.subHero = null;  
					    }
					}
					else
					{
						exits.Add(info.hero.CardId);
						ResCount++;
					}


					#endregion
				}
			}
			#endregion
		}

        return list;
    }





    List<BattleConfig> GetStoreTeam(int teamNum)
    {

        return UIDataManager.Instance.GetBattleConfig(teamNum);
    }

    /// <summary>
    /// Activates every card in both rows.
    /// </summary>
    void Active()
    {
        foreach (GameObject ob in Row1.List)
        {
            ob.GetComponent<CardItem>().gameObject.SetActive(true);
        }
        foreach (GameObject ob in Row2.List)
        {
            ob.GetComponent<CardItem>().gameObject.SetActive(true);
        }
    }

    #region 战斗力计算

    /// <summary>
    /// 加一个战斗力
    /// </summary>
    /// <param name="number"></param>
    void TeamFightSet_Add(CardItem config)
    {
        TeamFightValue += config.FightValue;

        TeamFightLabel.text = TeamFightValue.ToString();
    }

    /// <summary>
    /// 减一个战斗力
    /// </summary>
    /// <param name="number"></param>
    void TeamFightSet_Sub(CardItem config)
    {
        TeamFightValue -= config.FightValue;
        TeamFightLabel.text = TeamFightValue.ToString();
    }
    #endregion

    void WarningTips(bool b = false)
    {
        if (b)
        {
            EmbatPlotWarning.Go_Type();
        }
        else
        {
            EmbatPlotWarning.Go_Disappear();
        }
    }

    /// <summary>
    /// The first non-aid card in Row1, or failing that in Row2, becomes leader; with no such card
    /// the leader label is cleared.
    /// </summary>
    void ReSetLeader()
    {
        foreach (GameObject ob in Row1.List)
        {
            CardItem item = ob.GetComponent<CardItem>();
            if (item.MyHerosMs.hero.Type == -1)
                continue;
            SetLeader(item);
            return;
        }
        foreach (GameObject ob in Row2.List)
        {
            CardItem item = ob.GetComponent<CardItem>();
            if (item.MyHerosMs.hero.Type == -1)
                continue;
            SetLeader(item);
            return;
        }
        LabelLeader.text = string.Empty;
    }

   

    #region 初始化施放对象池

    /// <summary>
    /// Registers the card prefab under "CardItem" in Breed and preloads six instances under Bag;
    /// the blood bar pool does the same under Camera3D.
    /// </summary>
    void CreatPool()
    {
        
        Breed.Instance().Create("CardItem", PreCardItem);
        _cardPool = Breed.Instance().Get("CardItem");
        _cardPool.Preload(6, Bag.gameObject, new Vector3(1, 1, 1));
    }

    void CreatPoolBloodBar()
    {
        Breed.Instance().Create("UiBloodBar", PreBloodBar);
        _cardPoolBlood = Breed.Instance().Get("UiBloodBar");
        _cardPoolBlood.Preload(6, Camera3D, new Vector3(1, 1, 1));

    }

    /// <summary>
    /// Only the card pool is checked, since the two pools are created as a pair.
    /// </summary>
    bool Try_CreatPool()
    {
        if (_cardPool != null)
        {
            return false;
        }
        return true;
    }
    #endregion
    #region 援军相关
    /// <summary>
    /// Puts the aid card into the first row that does not hold exactly three cards; when both rows
    /// hold three, it is added to neither.
    /// </summary>
    void SetAidHeroPos(GameObject ob)
    {
        if (Row1.List.Count != 3)
        {
            Row1.ReSort_Add(ob);
            return;
        }
        if (Row2.List.Count != 3)
        {
            Row2.ReSort_Add(ob);
            return;
        }
    }


    #endregion
    #region 布阵页面重置相关

    void SetRoleLeaderShip()
    {
        SetLeadShipTotal();
        SetLeadShipCurrent();
    }

    void SetLeadShipTotal()
    {
        LeadShipTotal = UIDataManager.Instance.role.RoleInfo.Leadership;
        LabelLeadshipTotal.text = LeadShipTotal.ToString();
    }

    void SetLeadShipCurrent()
    {
        LeadShipCurrent = 0;
        DataSource.LeaderValueCurrent = 0;
        LabelLeadshipCurrent.text =  0.ToString();
    }

    /// <summary>
    /// Brings the screen back to an empty board ahead of a new setup, and turns the row trigger
    /// colliders back on after DoTeachSetLeader. Cards in CardItem.CList are reset from the end of
    /// the list, which keeps the loop valid if Rest takes a card out of that list.
    /// </summary>
    void Clear_AllData()
    {
        DataSource.DropFightCards.Clear();
        CardsList.Clear();
        ClearAidLabel();
		LabelLeader.text=string.Empty;
        DragOutTips.SetActive(false);
		Trigger_Row1.GetComponent<BoxCollider>().enabled = true;
		Trigger_Row2.GetComponent<BoxCollider>().enabled = true;
        LeadShipCurrent = 0;
        DataSource.LeaderValueCurrent = 0;
        LeadShipTotal = 0;
        ResCount = 0;
        LordResCount = 0;
        LeaderTip.SetActive(false);
        ClearBloodBarExp();
        Row1.Clear();
        Row2.Clear();
        //进攻模式图片赋值
        Clear_AttackMode();
        //进攻模式特效
        Clear_SeatEffect();
        //清空英雄卡牌信息阵列与Res数据
        for (int i = CardItem.CList.Count - 1; i >=0; i--)
        {
            CardItem.CList[i].Rest();
        }        
                
        // The old aid object is destroyed only when both references are set and its hero _id is a
        // key of LoadHeros.
        if (AidHeroGameObject == null)
            return;
        if (AidBattleConfig == null)
            return;
        if(LoadHeros.ContainsKey(AidBattleConfig.hero._id))
        {
			LoadHeros.Remove(AidBattleConfig.hero._id);
            Destroy(AidHeroGameObject);
        }
    }

    void AidHero_Add(BattleConfig config, bool otherisnull = false)
    {
        // Spawns the aid card first, then fills the aid label from the same config.
        CreatSingleCard(config, otherisnull);
        SetAidLabel(config);
    }

    /// <summary>
    /// 重置进攻模式布阵的状态图
    /// </summary>
    void Clear_AttackMode()
    {
        foreach (UISprite item in AttackModeSeatList)
        {
            item.spriteName = "buzhenhuisedizuo";
        }
    }

    void SetSingleLayer(GameObject target, int i)
    {
        target.layer = i;
    }

    void Clear_SeatEffect()
    {
        foreach (GameObject ob in SeatsEffect)
        {
            ob.SetActive(false);
        }
    }
    #endregion
    #region 援军相关

    void CreatSingleCard(BattleConfig config, bool ohterisnull = false)
    {
        // Aid cards spawn at y 100, are marked as aid, and receive their config through
        // Setup_AidHero; ohterisnull is passed through unchanged.
        GameObject ob = Breed.Instance().Get("CardItem").Spawn(new Vector3(0, 100, 0), Quaternion.Euler(Vector3.zero));
        CardItem item = ob.GetComponent<CardItem>();
        item.SetAid();
        item.IsAidHeros = true;
        item.Setup_AidHero(config, this, ohterisnull);
    }

    /// <summary>
    /// 并检查入口
    /// </summary> 
    /// <returns></returns>
    bool Try_GetAidHero()
    {
        // An aid hero needs an aid role, a mode other than EXPERIENCE, and no aid card already
        // present. LIMIT and INFINITI then allow it. The other modes refuse it in PVP, BOSS and
        // FIELD, and in chapter 1 before stage 8. Example: NORMAL chapter 1 stage 7 gives false,
        // while stage 8 gives true.
        Role aidRole = UIDataManager.Instance.AidRole;
        if (aidRole == null)
        {
            return false;
        }

        if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
        {
            return false;
        }

        //已经有一个援军了
        foreach (CardItem item in CardItem.CList)
        {
            if (item.IsAidHeros)
                return false;
        }
        if (GameManager.GAMEMODE == GameManager.GameMODE.LIMIT || GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
         {
            return true;
        }
        else
        {
            //检查入口
            int temChapter = UIDataManager.Instance.chapterSelected;
            int temStage = UIDataManager.Instance.sectionSelected;
            bool boss = (GameManager.GAMEMODE == GameManager.GameMODE.BOSS);
            bool pvp = (GameManager.GAMEMODE == GameManager.GameMODE.PVP);
            bool field = (GameManager.GAMEMODE == GameManager.GameMODE.FIELD);
            bool normal = (temChapter == 1 && temStage < 8);

            if (pvp || normal || boss || field)
            {
                return false;
            }
            return true;
        }

    }



    /// <summary>
    /// 取出历史配置
    /// </summary>
    /// <returns></returns>
    BattleConfig AidHero_Get()
    {
        // Relation 0 sets friendship 5 and HasAidHero; any other relation sets 10 and
        // HasFriendHero. The aid role's head card is looked up in its bag by _id and turned into a
        // HeroConfig with Type -1. That Type marks an aid hero in this class: it is skipped by
        // hero counts, stored teams, the commit string, OnClick_SetLeader and ReSetLeader. The
        // config keeps seat 0 and gets an empty sub hero.
        Role aidRole = UIDataManager.Instance.AidRole;
        if (aidRole != null)
        {
            if (aidRole.relation == 0)
            {
                DataSource.AddFriendShip = 5;
                DataSource.HasAidHero = true;
            }
            else
            {
                DataSource.AddFriendShip = 10;
                DataSource.HasFriendHero = true;
            }
            DataSource.AidHeroRoleId = aidRole._id;
            string pCardId = aidRole.RoleInfo.HeadCardId;
            HeroSimpleConfig history = aidRole.Bag.FirstOrDefault(o => o._id == pCardId);

            HeroConfig pHeroConfig = history.GetHeroFromSimple();
            pHeroConfig.Type = -1;
            BattleConfig pConfig = new BattleConfig
            {
                hero = pHeroConfig,
                subHero = new HeroConfig()
            };
            return pConfig;
        }
        else
        {
            return null;
        }
    }
    #endregion
    #region 引导相关
    void Go_XinShouMark()
    {
        Guide4.SetActive(false);
    }
    /// <summary>
    /// 获取默认阵型ID列表
    /// </summary>
    /// <returns></returns>
    string GetDefauZhenList()
    {
        // Builds "seat=CardId," for each card in Row1 and then Row2, aid cards included; for
        // example, cards on seats 2 and 4 give "2=<CardId>,4=<CardId>,".
        StringBuilder sb = new StringBuilder();
        foreach (GameObject ob in Row1.List)
        {
            CardItem item = ob.GetComponent<CardItem>();
            string temStr = item.MyHeroSeat.ToString() + "=" + item.MyHerosMs.hero.CardId + ",";
            sb.Append(temStr);
        }
        foreach (GameObject ob in Row2.List)
        {
            CardItem item = ob.GetComponent<CardItem>();
            string temStr = item.MyHeroSeat.ToString() + "=" + item.MyHerosMs.hero.CardId + ",";
            sb.Append(temStr);
        }
        return sb.ToString();
    }

    void Value(float val)
    {
        Tip.alpha = val;
    }
    #endregion
    #region 新手教程相关
    /// <summary>
    /// At guide step 4, this reruns SetOther, which shows Guide.
    /// </summary>
    void DoTeach1()
    {
        int step = UIDataManager.Instance.localGuideStep;
        if (step != 4)
            return;
        SetOther();
    }
    /// <summary>
    /// Shows Guide1 when a card with MyHeroId "10508" is present and Guide3 otherwise.
    /// </summary>
    public void TeachDrag()
    {
        DoTeachBuZhen();
        bool pHasSXQ = false;
        foreach (CardItem item in CardItem.CList)
        {
            if (item.MyHeroId == "10508")
            {
                pHasSXQ = true;
                break;
            }
        }

        if (pHasSXQ)
        {
            DoDrag_HuangYueYin();
        }
        else
        {
            DoDrag_NoHuangYueYin();
        }
    }
    /// <summary>
    /// At guide step 6, dragging is turned off first, then Guide5 or Guide6 is shown depending on
    /// the same "10508" check as TeachDrag.
    /// </summary>
    void DoTeach2()
    {
        int step = UIDataManager.Instance.localGuideStep;
        if (step != 6)
            return;
        DoTeachSetLeader();
        bool pHasSXQ = false;
        foreach (CardItem item in CardItem.CList)
        {
            if (item.MyHeroId == "10508")
            {
                pHasSXQ = true;
                break;
            }
        }
        if (pHasSXQ)
        {
            DoSetLeader_HuangYueYin();
        }
        else
        {
            DoSetLeader_NoHuangYueYin();
        }
    }

    void DoDrag_NoHuangYueYin()
    {
        resetGuidld();
        Guide3.SetActive(true);
    }
    void DoDrag_HuangYueYin()
    {
        resetGuidld();
        Guide1.SetActive(true);
    }

    void DoTeachBuZhen()
    {

    }
    void ResetLimitTeachDrag()
    {
    }
    void ResetLimitTeachSetLeader()
    {
    }

    /// <summary>
    /// Keeps only heroes whose CardId is in the fixed list, puts each kept hero on seat 1, and
    /// lowers ResCount once per dropped hero so the load count still matches the cards spawned.
    /// Example: a team with one listed and one unlisted hero goes from ResCount 2 to 1.
    /// </summary>
    void SureHasOneHero(List<BattleConfig> list)
    {
        List<string> temlist = new List<string>() { "40501", "30508", "20507", "10508" };
        foreach (var info in list)
        {
            if (info.hero == null)
                continue;
            if (!temlist.Contains(info.hero.CardId))
            {
                info.hero = null;
                info.seat = 0;
                info.subHero = null;
				ResCount--;
                continue;
            }
			info.seat = 1;
        }
    }

    /// <summary>
    /// Turns off MyDragDrop on every card and the row trigger colliders; Clear_AllData turns the
    /// colliders back on, but not MyDragDrop.
    /// </summary>
    void DoTeachSetLeader()
    {
        foreach (var item in CardItem.CList)
        {
           item.GetComponent<MyDragDrop>().enabled = false;
        }
		Trigger_Row1.GetComponent<BoxCollider>().enabled = false;
		Trigger_Row2.GetComponent<BoxCollider>().enabled = false;
    }
    void DoSetLeader_HuangYueYin()
    {
        resetGuidld();
        Guide5.SetActive(true);
        Guide6.SetActive(false);
    }
    void DoSetLeader_NoHuangYueYin()
    {
        resetGuidld();
        Guide5.SetActive(false);
        Guide6.SetActive(true);
    }

    /// <summary>
    /// Leaves only Guide4 showing among the guide objects.
    /// </summary>
    public void AutoSortSeat()
    {
        resetGuidld();
        Guide1.SetActive(false);
        Guide3.SetActive(false);
        Guide4.SetActive(true);

    }
    /// <summary>
    /// Leaves only Guide7 showing among the guide objects.
    /// </summary>
    public void TeachSelectCardSetLeader()
    {
        resetGuidld();
        Guide5.SetActive(false);
        Guide6.SetActive(false);
        Guide7.SetActive(true);
    }
    /// <summary>
    /// Runs after every SetLeader. It hides the guides and, only at guide step 6, shows the leader
    /// tip and Guide4.
    /// </summary>
    public void OnFinish_SetLeader()
    {
        resetGuidld();
        int step = UIDataManager.Instance.localGuideStep;
        if (step != 6)
            return;
        LeaderTip.SetActive(true);
        Guide7.SetActive(false);
        Guide4.SetActive(true);
    }
    #endregion
    #region 点击事件
    /// <summary>
    /// Commit: starts the fight of the current mode; the Mode_ starters clear HasCommit again. A
    /// defence team (arena, or the fief from my territory) only closes the screen, which keeps it
    /// (StoreLastTeam); no command sends the arena one to the server.
    /// </summary>
    void OnClick_Commit(GameObject ob)
    {
        // Ignored while a commit is in progress or before the heroes have loaded.
        if (HasCommit || !IsLoadHeros)
            return;
        HasCommit = true;
        // MakeNewDate refills DataSource.CurrentPlyaerTeam with every row card, aid included, so a
        // board holding only an aid card passes the empty check.
        MakeNewDate();
        if (DataSource.CurrentPlyaerTeam.Count == 0)
        {
            HasCommit = false;
            Hint_NoneHeros();
            return;
        }
        if (IsDefence)
        {
            OnDefenceZhenSaved(null);
            return;
        }
        // Mode_Boss, Mode_ShowGame and a successful Mode_Experience leave HasCommit set, as does
        // Mode_Infiniti when DataSource.PaTaZhenConfigs is empty. In those cases, later presses
        // are ignored until OnDisable clears the flag.
        switch (GameManager.GAMEMODE)
        {
            case GameManager.GameMODE.NORMAL:
                Mode_Normal();
                break;
            case GameManager.GameMODE.PVP:
                Mode_Pvp();
                break;
            case GameManager.GameMODE.INFINITI:
                Mode_Infiniti();
                break;
            case GameManager.GameMODE.LIMIT:
                Mode_Limit();
                break;
            case GameManager.GameMODE.BOSS:
                Mode_Boss();
                break;
            case GameManager.GameMODE.EXPERIENCE:
                Mode_Experience();
                break;
            case GameManager.GameMODE.SHOWGAME:
                Mode_ShowGame();
                break;
            case GameManager.GameMODE.FIELD:
                // With isChangeZhen equal to 1, the screen only closes; OnDisable then stores the
                // team and, in FIELD mode, passes it to FengFieldData.
                if (FengFieldData.Instance.isChangeZhen == 1)
                {
                    HasCommit = false;
                    gameObject.SetActive(false);
                }
                else
                {
                    Mode_Field();
                }
                break;
        }
    }

    /// <summary>
    /// Does nothing while DataSource.newguide is set; otherwise it hides Guide and opens the
    /// current card's detail on its Atlas tab.
    /// </summary>
    void OnClick_ShowHeroDes(GameObject ob)
    {
        if (DataSource.newguide)
        {
        }
        else
        {
            Guide.SetActive(false);
            if (CurrentCard != null)
            {
                HeroConfig hero = CurrentCard.GetComponent<CardItem>().MyHerosMs.hero;

                UITool.ShowCardDetail(hero, CardDetailView.Tab.Atlas);
            }
        }
    }

    void OnClick_SetLeader(GameObject ob)
    {
        // Aid cards cannot be made leader.
        if (CurrentCard != null)
        {
            CardItem card = CurrentCard.GetComponent<CardItem>();
            if (card.MyHerosMs.hero.Type == -1)
                return;
            SetLeader(card);
        }
    }
    /// <summary>
    /// 排序后台位置 验证剩余条件 打开背包 
    /// </summary>
    /// <param name="ob"></param>
    void OnClick_ShowBag_Row1(GameObject ob)
    {
        // Blocked during the BATTLE_Step5 guide, and while DataSource.newguide is set only the
        // BATTLE_Step7 guide lets it through. A row already holding three cards, or a board with
        // five non-aid heroes, also stops it. Otherwise Row1 becomes the target row and the bag
        // opens.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step5)
        {
            return;
        }

        if (DataSource.newguide && NewGuildManager.Instance.GuideAction != NewGuildConfig.GuideAction.BATTLE_Step7)
        {
            return;
        }
        
        Guide.SetActive(false);

        if (Row1.List.Count >= 3)
            return;
        if (Heros_IsFull())
        {
            Hint_OverPerson(); return;
        }
        CurrentRow = Row1;
        ShowBag();
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step7)
        {
            NewGuildManager.Instance.removeGuild(gameObject);
        }
    }

    void OnClick_ShowBag_Row2(GameObject ob)
    {
        // Same checks as for Row1, with BATTLE_Step4 as the guide step that lets the press through
        // during the new-player guide.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step5)
        {
            return;
        }

        if (DataSource.newguide && NewGuildManager.Instance.GuideAction != NewGuildConfig.GuideAction.BATTLE_Step4)
        {
            return;
        }

        Guide.SetActive(false);
        if (Row2.List.Count >= 3)
            return;
        if (Heros_IsFull())
        {
            Hint_OverPerson(); return;
        }
        CurrentRow = Row2;
        ShowBag();

        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step4)
        {
            NewGuildManager.Instance.removeGuild(gameObject);
        }
    }
    #endregion
    /// <summary>
    /// 保存阵型信息 如果前排后排都为0 英雄数量 则不存
    /// </summary>
    bool TryStoreTeam()
    {
        // True when either row holds a card, aid cards included.
        int arrLen = Row1.List.Count + Row2.List.Count;
        if (arrLen == 0)
            return false;
        return true;
    }

    /// <summary>
    /// 制作新的数据 制作后拉取战斗封包
    /// </summary>
    /// <returns></returns>
    string MakeNewDate()
    {
        // Adds every row card's config, Row1 first, to DataSource.CurrentPlyaerTeam, and builds
        // "seat=MySystemId," for non-aid cards only; for example, cards on seats 1 and 5 give
        // "1=<id>,5=<id>,".
        DataSource.CurrentPlyaerTeam.Clear();
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < Row1.List.Count; i++)
        {
            CardItem card = Row1.List[i].GetComponent<CardItem>();
            DataSource.CurrentPlyaerTeam.Add(card.MyHerosMs);
            if (card.MyHerosMs.hero.Type == -1)
                continue;
            string temStr = card.MyHeroSeat.ToString() + "=" + card.MySystemId + ",";
            sb.Append(temStr);
        }
        for (int i = 0; i < Row2.List.Count; i++)
        {
            CardItem card = Row2.List[i].GetComponent<CardItem>();
            DataSource.CurrentPlyaerTeam.Add(card.MyHerosMs);
            if (card.MyHerosMs.hero.Type == -1)
                continue;
            string temStr = card.MyHeroSeat.ToString() + "=" + card.MySystemId + ",";
            sb.Append(temStr);
        }
        return sb.ToString();
    }

    int GetLeaderSeat()
    {
        // Returns the seat of the first Type 1 card in CardItem.CList, or 1 when there is none.
        foreach (CardItem item in CardItem.CList)
        {
            if (item.MyHerosMs.hero.Type == 1)
            {
                return item.MyHerosMs.seat;
            }
        }
        return 1;
    }

    void Mode_Normal()
    {
        // Needs an enemy formation; without one, HasCommit is cleared and nothing loads. For the
        // experience challenge type, the chapter is shifted down by 50 before loading, so chapter
        // 53 loads 3.
        if (DataSource.CurrentEnemyZhen == null)
        {
            HasCommit = false;
            return;
        }
        var chapter = UIDataManager.Instance.chapterSelected;
        var stage = UIDataManager.Instance.sectionSelected;
        if (UIDataManager.Instance.Battle_Type == Challenge_type.experience)
        {
            SceneControl.Instance.LoadFightLevel(chapter - 50, stage);
        }
        else
        {
            SceneControl.Instance.LoadFightLevel(chapter, stage);

        }
        HasCommit = false;
        gameObject.SetActive(false);

    }



    void Mode_Pvp()
    {
        // The resource list is built before CurrentEnemyZhen is replaced below, so its enemy ids
        // come from the formation current at commit. The level is random from 1 to 17, since
        // Random.Range with ints excludes the upper bound.
        SceneControl.Instance.heroList = GetResMs_Pvp();
        int num = UnityEngine.Random.Range(1, 18);
        if (DataSource.CurrentPlyaerTeam.Count>0)
        {
            DataSource.CurrentEnemyZhen = Global.ChallengeRoleZhenConfig;
            SceneControl.Instance.LoadFightLevel(num, 1);
            HasCommit = false;
            gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// 异次元战斗
    /// </summary>
    void Mode_Field()
    {
        // Enemy heroes come from the enemy fief when FengFieldData.type is 0 and from the county
        // fief otherwise. The level is random from 1 to 17, and the national view is closed
        // whether or not the fight starts.
        SceneControl.Instance.heroList = GetResMs_Field();
        int num = UnityEngine.Random.Range(1, 18);
        if (DataSource.CurrentPlyaerTeam.Count > 0)
        {
            DataSource.MyFieldEnemys = FengFieldData.Instance.type == 0 ?
                FieldGetHeros(FengFieldData.Instance.enemyFiefConfig.RoleFief.DefaultZhen.Heros, FengFieldData.Instance.enemyFiefConfig.role)
                : FieldGetHeros(FengFieldData.Instance.enemycountyFiefInfo.DefaultZhen.Heros, FengFieldData.Instance.enemycountyFiefInfo.role);
            SceneControl.Instance.LoadFightLevel(num, 1);
            HasCommit = false;
            gameObject.SetActive(false);
        }
        Facade.Instance.SendNotification("CLOSE_NATIONAL_VIEW");
    }

    private Dictionary<int, HeroSimpleConfig> FieldGetHeros(Dictionary<int, string> dictionary, Role enemyRole)
    {
        // Maps each of seats 1 to 6 found in the dictionary to the enemy's bag entry with that
        // _id. List.Find gives null for an id not in the bag, and that null is stored.
        Dictionary<int, HeroSimpleConfig> temdic = new Dictionary<int, HeroSimpleConfig>();
        for (int i = 1; i < 7; i++)
        {
            if (dictionary.ContainsKey(i))
            {
                temdic.Add(i, enemyRole.Bag.Find(x => x._id == dictionary[i]));
            }
        }
        return temdic;
    }

    void Mode_Infiniti()
    {
        // Starts only with a team and at least one entry in DataSource.PaTaZhenConfigs; the level
        // is random from 2 to 4 within fight level 19.
        SceneControl.Instance.heroList = GetResMs_inifi();
        if (DataSource.CurrentPlyaerTeam.Count > 0 && DataSource.PaTaZhenConfigs!=null &&DataSource.PaTaZhenConfigs.Count != 0)
        {
            int level = UnityEngine.Random.Range(2, 5);
            SceneControl.Instance.LoadFightLevel(19, level);
            HasCommit = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 选中我的英雄信息
    /// </summary>
    /// <param name="card"></param>
    void CardInfo_Load(CardItem card,bool needGridStart=true)
    {
        // Shows the hero in CardMsLoad and sets the flag tint through CheckLeader.
        HeroConfig hero = card.MyHerosMs.hero;
        BlankCard.SetActive(false);
            CardMsLoad.Setup(hero, true);
            CheckLeader(card);
    }

    void Mode_Limit()
    {
        // The fight request is sent with a callback that records the reward, and the level loads
        // at once without waiting for that callback. Stage 7 is used when
        // NewLitmitDupView.selectTap is 2 and stage 6 otherwise. DataSource.CurrentEnemyZhen must
        // be set.
        SceneControl.Instance.heroList = GetResMs_Limit();
		int chapter = DataSource.CurrentEnemyZhen.Chapter;
		int stage = DataSource.CurrentEnemyZhen.Stage;
		Cmds1.Fight (chapter, stage, (string info) => {
            RewardForShow reward=  UIDataManager.Instance.GetRewardFromString(info);
            DataSource.GetFightReward(reward, false);
        });

        SceneControl.Instance.LoadFightLevel(19, NewLitmitDupView.selectTap == 2 ? 7 : 6);
        HasCommit = false;
        gameObject.SetActive(false);
    }

    void Mode_Revenge()
    {
        int level = UnityEngine.Random.Range(1, 18);
    }

    void Mode_Boss()
    {
        // Switches the battle type to Boss before loading stage 5 of fight level 19.
        SceneControl.Instance.heroList = GetResMs_Boss();
        SceneControl.Instance.battleType = SceneControl.BattleType.Boss;
        SceneControl.Instance.LoadFightLevel(19, 5);
    }

    /// <summary>
    /// 领导力光圈开启
    /// </summary>
    void LeadAni_Open()
    {
        Flag.color = Color;
        FlagFrame.color = Color;
    }

    /// <summary>
    /// 领导力光圈关闭
    /// </summary>
    void LeadAni_Close()
    {
        // Scales the set-leader trigger to 1.3 and resets the flag and frame colours.
        Trigger_SetLeader.transform.localScale = new Vector3(1.3f, 1.3f, 1);
        Flag.color = new Color(255, 255, 255, 1);
        FlagFrame.color = new Color(255, 255, 255, 1);
    }
    void Mode_ShowGame()
    {
        SceneControl.Instance.LoadFightLevel(18, 1);
    }

    void Mode_Experience()
    {
        // Loads the level first, then sends the stage and NPC id; the reward is stored when the
        // callback arrives.
        if (DataSource.CurrentEnemyZhen == null)
        {
            HasCommit = false;
            return;
        }
        SceneControl.Instance.LoadFightLevel(19, 1);
		int stage = DataSource.CurrentEnemyZhen.Stage;
		string NPCId = DataSource.CurrentEnemyZhen.NPCid;
		Debug.Log ("[dev1:b]历练关：" + stage + " npcid: " + NPCId);
		Cmds1.FightToLiLian (stage.ToString(), NPCId, (string callback) => {
			Debug.Log("[dev1:b]"+callback);
            RewardForShow reward = UIDataManager.Instance.GetRewardFromString(callback);
            DataSource.GetFightReward(reward, false);
        });
    }

    /// <summary>
    /// Lists the enemy card ids of every wave, then the player's, keeping repeats; the Limit, Boss
    /// and inifi builders list only the player's ids.
    /// </summary>
    List<string> GetResMs_Normal()
    {
        List<string> temlist = new List<string>();
        foreach (HeroWaveConfig wave in DataSource.CurrentEnemyZhen.Waves)
        {
            temlist.AddRange(wave.Heros.Select(heroInfo => heroInfo.Value.CardId).ToList());
        }
        foreach (BattleConfig config in DataSource.CurrentPlyaerTeam)
        {
            if (config == null)
                continue;
            if (config.hero != null)
            {
                string id = config.hero.CardId;
                temlist.Add(id);
            }
        }
        return temlist;
    }

    List<string> GetResMs_Limit()
    {
        List<string> temlist = new List<string>();
        foreach (BattleConfig config in DataSource.CurrentPlyaerTeam)
        {
            if (config == null)
                continue;
            if (config.hero != null)
            {
                string id = config.hero.CardId;
                temlist.Add(id);
            }
        }
        return temlist;
    }

    List<string> GetResMs_Boss()
    {
        List<string> temlist = new List<string>();
        foreach (BattleConfig config in DataSource.CurrentPlyaerTeam)
        {
            if (config == null)
                continue;
            if (config.hero != null)
            {
                string id = config.hero.CardId;
                temlist.Add(id);
            }
        }
        return temlist; 
    }

    List<string> GetResMs_inifi()
    {
        List<string> temlist = new List<string>();
        foreach (BattleConfig config in DataSource.CurrentPlyaerTeam)
        {
            if (config == null)
                continue;
            if (config.hero != null)
            {
                string id = config.hero.CardId;
                temlist.Add(id);
            }
        }
        return temlist;
    }

    /// <summary>
    /// Same list as GetResMs_Normal; it reads the enemy formation before Mode_Pvp replaces it.
    /// </summary>
    List<string> GetResMs_Pvp()
    {
        List<string> temlist = new List<string>();
        foreach (HeroWaveConfig wave in DataSource.CurrentEnemyZhen.Waves)
        {
            temlist.AddRange(wave.Heros.Select(heroInfo => heroInfo.Value.CardId).ToList());
        }
        foreach (BattleConfig config in DataSource.CurrentPlyaerTeam)
        {
            if (config == null)
                continue;
            if (config.hero != null)
            {
                string id = config.hero.CardId;
                temlist.Add(id);
            }
        }
        return temlist;
    }

    /// <summary>
    /// 获取异次元战斗列表
    /// </summary>
    /// <returns></returns>
    List<string> GetResMs_Field()
    {
        // Lists my default fief heroes by seat 1 to 6, or the current team's ids when there is no
        // default set, followed by the enemy's heroes by seat. These are hero _id values, unlike
        // the CardId values of the other builders.
        List<string> temlist = new List<string>();
        Dictionary<int, string> tem2ResDi = FengFieldData.Instance.myRoleFiefConfig.DefaultZhen.Heros;
        Dictionary<int, string> temResDi = FengFieldData.Instance.type == 0 ? FengFieldData.Instance.enemyFiefConfig.RoleFief.DefaultZhen.Heros
            : FengFieldData.Instance.enemycountyFiefInfo.DefaultZhen.Heros;

        if (tem2ResDi != null)
        {
            for (int i = 1; i < 7; i++)
            {
                if (tem2ResDi.ContainsKey(i))
                {
                    temlist.Add(tem2ResDi[i]);
                }
            }
        }
        else
        {
            temlist.AddRange(DataSource.CurrentPlyaerTeam.Select(x => x.hero._id).ToList());
        }
        for (int i = 1; i < 7; i++)
        {
            if (temResDi.ContainsKey(i))
            {
                temlist.Add(temResDi[i]);
            }
        }
        return temlist;
    }


    #region 背包选择
    /// <summary>
    /// Bag selection item, created on first use in ShowBag; its onVOChange calls AddHeroFromBag.
    /// </summary>
    CardGridItem heroGrid;

    /// <summary>
    /// At the position cap, this only shows the tip, naming the first role level from 1 to 99 whose
    /// InPosition exceeds MaxPosition. For example, with MaxPosition 3 and level 15 the first to
    /// allow 4, the text names level 15 and 4 heroes; if no level qualifies, it names level 0.
    /// Otherwise the bag opens with the placed non-aid CardIds.
    /// </summary>
    void ShowBag()
    {
		Debug.Log ("[dev2:g]ShowBag");
        //背包上限判断
        if (!CanAddHero())
        {
			if (InsTipsOverMaxPos == null)
			{
				InsTipsOverMaxPos = Instantiate(TipsOverMaxPos) as GameObject;
				Transform parent = GameObject.Find("Camera3DUi").transform;
				if (InsTipsOverMaxPos != null)
				{
					InsTipsOverMaxPos.transform.parent = parent;
					InsTipsOverMaxPos.transform.localPosition = Vector3.zero;
					InsTipsOverMaxPos.transform.localScale = Vector3.one;
				}
			}
			if (InsTipsOverMaxPos != null)
			{
				UILabel label = (InsTipsOverMaxPos.transform.GetChild(0))
					.GetComponent<UILabel>();
				int showMaxPos = UIDataManager.Instance.role.RoleInfo.MaxPosition;
				int levelNeed = 0;
				for (int i = 1; i < 100; i++)
				{
					RoleLevelConfig temConfig = UIDataManager.Instance.GetRoleLevelConfig(i);
					if (temConfig.InPosition > showMaxPos)
					{
						levelNeed = i;
						break;
					}
				}
                label.text = levelNeed + "级才能上阵" + (showMaxPos + 1) + "个武将";

				TweenAlpha tweenAlpha = InsTipsOverMaxPos.GetComponent<TweenAlpha>();
				tweenAlpha.ResetToBeginning();
				tweenAlpha.PlayForward();
                }
            return;
        }

        if (heroGrid == null)
        {
			Debug.Log ("[dev2:g]ShowBag1");
            heroGrid = new CardGridItem(this.gameObject);
            heroGrid.onVOChange = new BaseItem.OnClick(AddHeroFromBag);
        }
        UITool.OpenBagSelect(null, GetExitHero(), heroGrid,BagSelectMediator.Type.SelectMajor);
        Heros_Close();  //避免3D层显示在背包上面
		Debug.Log ("[dev2:g]ShowBag2");
    }

    //上阵英雄到上限不可上阵
    bool CanAddHero()
    {
        // Counts non-aid cards in both rows against MaxPosition; with MaxPosition 4 and four
        // heroes placed, no more can be added.
        int showMaxPos = UIDataManager.Instance.role.RoleInfo.MaxPosition;
        int count = 0;
        foreach (GameObject ob in Row1.List)
        {
            CardItem temCred = ob.GetComponent<CardItem>();
            if (temCred.MyHerosMs.hero.Type == -1)
                continue;
            count++;
        }
        foreach (GameObject ob in Row2.List)
        {
            CardItem temCred = ob.GetComponent<CardItem>();
            if (temCred.MyHerosMs.hero.Type == -1)
                continue;
            count++;
        }
        if (count >= showMaxPos)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 选择你所需要的英雄
    /// </summary>
    /// <param name="source"></param>
    void AddHeroFromBag(BaseItem source)
    {
		// The 3D layer is shown again before any early return, so it comes back even when nothing
		// was chosen.
		Debug.Log ("[dev2:g]AddHeroFromBag");
        Heros_Open();
        if (source == null)
        {
            return;
        }

        if (source.itemVO == null)
        {
            return;
        }

        CardGridItem gridItem = source as CardGridItem;
        if (gridItem == null)
        {
            return;
        }
		Debug.Log ("[dev2:g]AddHeroFromBag1");
        // The new config starts with seat 0 and an empty sub hero.
        BattleConfig config = new BattleConfig() { hero = gridItem.vo, subHero = new HeroConfig() };

        // The leadership check runs before anything is spawned; a failure clears the bag item and
        // shows the shortfall hint.
        if (!TryAddHero(config))
        {
			Debug.Log ("[dev2:r]AddHeroFromBag5555");
            source.ResetItemVO(null);
            Hint_OverLeadership();
            return;
        }
        GameObject ob=AddHero(config);

		// In EXPERIENCE mode a blood bar follows the new card; a hero without a record keeps the
		// full bar that CreatBloodBar sets.
		if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
		{
			Debug.Log ("[dev2:g]AddHeroFromBag2");
			GameObject temGameobject=CreatBloodBar(config.hero._id,ob);
			//取出
			if(Infoheros.ContainsKey(config.hero._id))
			{
				int temhp= Infoheros[config.hero._id].HP;
				double hpdata=config.hero.GetHpData();
				var value = (double)temhp/hpdata;
				temGameobject.GetComponent<BloodBarExp>().SetValue((float)value);
			}
		}
        //作出相关的领导力系数计算
        LeaderShipSet_Add(config);

        // Leadership and fight value are added, the config goes into the first empty team slot,
        // and its seat sprite is set before the card is selected.
        TeamFightSet_Add(ob.GetComponent<CardItem>());

        //更新阵型信息
        StoreHeroInTeam(config);
        //直接卡住位置
        SetSeatData(config);

        //设置领导光环
        SelectCard(ob.GetComponent<CardItem>());

        //设置阻挡层
        SetLayer();
		Debug.Log ("[dev2:g]AddHeroFromBag3");
        // With no Type 1 card present, the new hero becomes leader.
        if (TrySetDefaultLeader())
        {
			Debug.Log ("[dev2:g]AddHeroFromBag4");
            SetLeader(ob.GetComponent<CardItem>());
        }
    }

    /// <summary>
    /// True when no card in CardItem.CList has Type 1, including when the list is empty.
    /// </summary>
    bool TrySetDefaultLeader()
    {
        foreach (CardItem item in CardItem.CList)
        {
            if (item.MyHerosMs.hero.Type == 1)
            {
                return false;
            }
        }
        return true;
    }

    void SetSeatData(BattleConfig config)
    {
        
        // Seat 0 means not yet placed and leaves the sprites alone.
        int seat = config.seat;
        if (seat != 0)
        {
            AttackModeSeatList[seat].spriteName = "buzhandizuo1";
            SeatsEffect[seat].SetActive(false);
        }
    }
    #endregion

    bool IsLeader(BattleConfig config)
    {
        if (config.hero.Type == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 英雄是否为空
    /// </summary>
    /// <returns></returns>
    bool Heros_IsNull()
    {
        // Judged by leadership: the board counts as empty while LeadShipCurrent is 0.
        if (LeadShipCurrent == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 背包是否已经达到较低值
    /// </summary>
    /// <returns></returns>
    bool Bag_IsLow()
    {
        // True with fewer than four free bag slots; MaxBag 100 with 97 items leaves 3, so the
        // result is true.
        int allCount = UIDataManager.Instance.role.RoleInfo.MaxBag;
        int curCount = UIDataManager.Instance.Bag.Count;
        if (allCount - curCount < 4)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否低体力
    /// </summary>
    /// <returns></returns>
    bool HealthIsLow(int needFatigue)
    {
        // True when the cost exceeds current fatigue or when current fatigue is 0 or less.
        int currFatigue =  FatigueTimer.GetCurrFatigue();
        Debug.Log("-------- currFatigue- after e----:" + currFatigue);
        if (needFatigue> currFatigue||currFatigue <=0)
        {
            return true;
        }
        return false;
    }

    bool Heros_IsFull()
    {
        // Counts non-aid cards in both rows; only a count of exactly 5 is full, matching
        // Hint_OverPerson.
        int canUse = 0;
        foreach (GameObject ob in Row1.List)
        {
            BattleConfig config = ob.GetComponent<CardItem>().MyHerosMs;

            if (config.hero.Type == -1)
                continue;
            canUse++;
        }

        foreach (GameObject ob in Row2.List)
        {
            BattleConfig config = ob.GetComponent<CardItem>().MyHerosMs;
            if (config.hero.Type == -1)
                continue;
            canUse++;
        }

        if (canUse == 5)
        {
            return true;

        }
        return false;
    }

    bool BHeroLevelEnough()
    {
        return false;
    }

    /// <summary>
    /// 存到一个队伍里面
    /// </summary>
    /// <param name="config"></param>
    void StoreHeroInTeam(BattleConfig config)
    {
        //当前阵列卡牌
        for (int i = 0; i < SelectCurrentTeam.Count; i++)
        {
            // Puts the config into the first slot with no hero; when every slot is taken it is not
            // stored, so the team list length limits what StoreLastTeam keeps.
            if (SelectCurrentTeam[i].hero == null)
            {
                SelectCurrentTeam[i] = config;
                return;
            }
        }
    }

    /// <summary>
    /// 获取已选择的卡牌
    /// </summary>
    /// <returns></returns>
    List<string> GetExitHero()
    {
        // Collects the CardIds of the placed non-aid heroes, which the bag receives as the already
        // chosen ones.
        List<string> heros = new List<string>();
        List<GameObject> list1 = Row1.List;
        List<GameObject> list2 = Row2.List;
        for (int i = 0; i < list1.Count; i++)
        {
            BattleConfig config = list1[i].GetComponent<CardItem>().MyHerosMs;
            if (config.hero.Type == -1)
                continue;
            heros.Add(config.hero.CardId);
        }

        for (int i = 0; i < list2.Count; i++)
        {
            BattleConfig config = list2[i].GetComponent<CardItem>().MyHerosMs;
            if (config.hero.Type == -1)
                continue;
            heros.Add(config.hero.CardId);
        }
        return heros;
    }

    /// <summary>
    /// 尝试添加一个英雄
    /// </summary>
    /// <returns></returns>
    bool TryAddHero(BattleConfig config)
    {

        // Compares against the label texts, so they must hold plain integers. Example: with
        // current 20 and total 30, adding 12 gives 32 and is refused, while adding 10 gives
        // exactly 30 and is allowed.
        int addNum = Convert.ToInt32(config.hero.lvData[config.hero.CurrQualityIndex].Leadership.ToString());
        int curNum = Convert.ToInt32(LabelLeadshipCurrent.text);
        int allNum = Convert.ToInt32(LabelLeadshipTotal.text);

        if ((addNum + curNum) > allNum)
        {
            return false;
        }
        return true;
    }

    GameObject AddHero(BattleConfig config)
    {
        
        // The card is placed in CurrentRow, then turned off and on again, which in Unity reruns
        // OnDisable and OnEnable on its components.
        GameObject ob = CreatHero(config);
        CurrentRow.ReSort_BasePos(ob);
        ob.SetActive(false);
        ob.SetActive(true);
        return ob;
    }
    /// <summary>
    /// 创建一个新的英雄
    /// </summary>
    GameObject CreatHero(BattleConfig config)
    {
        // Spawns at y 100 and loads through Setup_Selecet rather than Setup_Load.
        GameObject ob = Breed.Instance().Get("CardItem").Spawn(new Vector3(0, 100, 0), Quaternion.Euler(Vector3.zero));
        CardItem item = ob.GetComponent<CardItem>();
        item.Setup_Selecet(config, this);
        return ob;
    }

    // No server command saves the field formation, so the saved team is taken as the fief defence
    // here, as the server's answer would give it.
    private void SentToServer()
    {
        // Only slots with a hero and a seat above 0 are sent, keyed by seat; ToDictionary throws
        // if two of them share a seat.
        OnFiefWaveConfigReceived(new FiefWaveConfig { Heros = UIDataManager.Instance.GetBattleConfig(4).Where(x => x.hero != null && x.seat > 0).ToDictionary(x => x.seat, x => x.hero._id) });
    }
    private static void OnFiefWaveConfigReceived(FiefWaveConfig callback)
    {
        FengFieldData.Instance.setFiefWaveConfig(callback);
    }
    private void OnDefenceZhenSaved(ZhenConfig callback)
    {
        // Hiding the screen runs OnDisable, which stores the team; the flags are then cleared and
        // OPEN_CHALLENGE is sent.
        this.gameObject.SetActive(false);
        this.HasCommit = false;
        IsDefence = false;
        Facade.Instance.SendNotification("OPEN_CHALLENGE");

    }
    private void OnDefenceZhenError(string error)
    {
        // Clears the commit guard so Commit can be pressed again after the error hint.
        this.HasCommit = false;
        Hint_ServerError();
    }
    private void OnFieldWaveSaved(FiefWaveConfig callback)
    {
        // Closes the screen, clears the guard and applies the returned fief config.
        this.gameObject.SetActive(false);
        this.HasCommit = false;
        FengFieldData.Instance.setFiefWaveConfig(callback);
    }
    private void OnFieldWaveError(string error)
    {
        this.HasCommit = false;
        this.Hint_ServerError();
    }
    private static void OnDefaultZhenSaved(ZhenConfig callback)
    {
    }
    private static void OnDefaultZhenError(string error)
    {
        Debug.LogError("没有存好默认阵型");
    }

}
