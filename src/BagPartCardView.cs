/*
 * Contains three bag panels and their helpers. CharactarPartCardView lists fragments two per row,
 * sorted by count when data is assigned and by the sort popup's choice after that, and it creates
 * a shared PartCardGetView. PartCardGetView builds a source list from a fixed shop row plus one
 * row per drop stage. It looks the stages up asynchronously and redraws once every callback has
 * returned. Each PartCardGetItem either opens the shop or, if its chapter is within reach, starts
 * a battle for it. ZhuLingCardView shows stones six per row in the order given.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class CharactarPartCardView : BaseView
{

    public StringDelegate onClickBtn;
    public ClipView clipView;
    private List<FragmentConfig> mData = new List<FragmentConfig>();
    /// <summary>
    /// Works as in the card bag: Show either jumps to the top and clears this flag, or refreshes in
    /// place and sets it. Opening a detail clears it.
    /// </summary>
    private bool scrollToTop = true;
    /// <summary>
    /// A copy of mData sorted by the popup's choice; mData itself stays in count order.
    /// </summary>
    private List<FragmentConfig> _data = new List<FragmentConfig>();
    private GameObject filterBtn;
    private UILabel titleLabel;
    private GameObject item;

    public CharactarPartCardView(GameObject go)
        : base(go)
    {
    }

    /// <summary>
    /// Sorts the given list in place by count and shows it directly. A later sort from the popup
    /// works on the copy in _data.
    /// </summary>
    public List<FragmentConfig> dataSource
    {
        set
        {
            mData = value;
            DataSort.SortDebrisCard(mData, DebrisCardSortType.Count);
            clipView.ResetAllItem<FragmentConfig>(mData);
        }
    }

    protected override void InitStatic()
    {
        titleLabel = mTrans.Find("Title").GetComponent<UILabel>();
        filterBtn = mTrans.Find("Btn_Filter").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.onClickItem = OnClickItem;
        clipView.Padding = new Vector2(140, 20);
        clipView.MaxPerLine = 2;
        // The source panel goes into a static field, so each new instance replaces it; it starts
        // hidden.
        partCardGetView = new PartCardGetView(mTrans.Find("PartCardGet").gameObject);
        partCardGetView.Show(false);
    }

    private BaseItem CreateItem(GameObject itemGO, System.Object itemVO)
    {
        DebrisGridItem item = new DebrisGridItem(itemGO, itemVO);
        return item;
    }

    /// <summary>
    /// Looks up the base hero for the fragment's TargetHeroId. If its current Leadership value is
    /// 997, the view shows a message and opens no detail. Otherwise the next Show refreshes in
    /// place instead of scrolling up, and the fragment detail opens.
    /// </summary>
    private void OnClickItem(BaseItem source)
    {
        FragmentConfig tmpFragmentVO = source.itemVO as FragmentConfig;
        //拿武将模板数据
        HeroConfig tCardVO = UIDataManager.Instance.GetHeroBaseConfigByID(tmpFragmentVO.TargetHeroId);
        if (tCardVO.lvData[tCardVO.CurrQualityIndex].Leadership == 997)
        {
            UITool.ShowFloatMsg("万能碎片无法查看详情");
            return;
        }
        scrollToTop = false;
        UITool.ShowCardDetail(source.itemVO, CardDetailView.Tab.BagDebris);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(filterBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Filter":
                PopBoxMediator.Instance.OpenHeroCardSort(DebrisCardSort);
                break;
        }
    }

    /// <summary>
    /// Copies mData into _data and sorts the copy, so the list given to dataSource keeps its count
    /// order.
    /// </summary>
    private void DebrisCardSort(DebrisCardSortType type)
    {
        _data.Clear();
        _data.AddRange(mData);
        DataSort.SortDebrisCard(_data, type);
        clipView.ResetAllItem<FragmentConfig>(_data);
    }

    public void SetTitle(string title)
    {
        titleLabel.text = title;
    }

    /// <summary>
    /// Set on the first Show so the initial count sort into _data runs only once; later shows keep
    /// the last chosen order.
    /// </summary>
    private bool Init;
    public static PartCardGetView partCardGetView;

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.Show(isShow);
            if (scrollToTop)
            {
                scrollToTop = false;
                clipView.ScrollValue = 0.0f;
            }
            else
            {
                scrollToTop = true;
                clipView.Refresh();
            }
            if (!Init)
            {
                Init = true;
                DebrisCardSort(DebrisCardSortType.Count);
            }
        }

    }
}

/// <summary>
/// A popup showing one fragment and where it can be obtained. ShowGet opens it, and both buttons
/// only hide it.
/// </summary>
public class PartCardGetView : BaseView
{
    private FragmentConfig _vo;

    private GameObject CloseBtn;
    private GameObject SureBtn;
    private GameObject Item;
    private GameObject ItemParent;
    private DebrisGridItem partGrid;
    private List<PartCardGetVO> partGetList = new List<PartCardGetVO>();
    private ClipView clipView;

    /// <summary>
    /// Number words for 1 to 18, used for both chapters and stages. Init indexes it from zero, so
    /// mapped chapter and stage numbers must stay within 1 to 18.
    /// </summary>
    private string[] chapetStr = { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八" };

    public PartCardGetView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        CloseBtn = mTrans.Find("Button_Close").gameObject;
        SureBtn = mTrans.Find("Button_Confirm").gameObject;
        partGrid = new DebrisGridItem(mTrans.Find("CardGrid").gameObject, null);
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(1, 1);
        clipView.MaxPerLine = 1;
    }
    private BaseItem CreateItem(GameObject itemGO, System.Object itemVO)
    {
        PartCardGetItem item = new PartCardGetItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(CloseBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(SureBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button_Close":
                Show(false);
                break;
            case "Button_Confirm":
                Show(false);
                break;
        }
    }

    /// <summary>
    /// Stores the fragment, shows it in the header cell and rebuilds the source list, then shows
    /// the popup. The list may still be loading when the popup appears.
    /// </summary>
    public void ShowGet(FragmentConfig vo)
    {
        _vo = vo;
        partGrid.ResetItemVO(vo);
        Init();
        Show(true);
    }

    /// <summary>
    /// Finds the fragment config through its target hero's name, then shows a list holding only the
    /// shop row right away. Each DropFromList entry has the form chapter-stage and starts an
    /// asynchronous stage lookup whose callback appends a row. With no drops, the list keeps only
    /// the shop row and no loading indicator appears.
    /// </summary>
    private void Init()
    {
        HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByID(_vo.TargetHeroId);
        FragmentConfig item = UIDataManager.Instance.GetFragmentConfigByName(heroConfig.Name);
        partGetList.Clear();
        PartCardGetVO whiteData = new PartCardGetVO();
        whiteData.drops = string.Empty;
        whiteData.location = "商店购买";
        whiteData.name = string.Empty;
        partGetList.Add(whiteData);
        clipView.ResetAllItem<PartCardGetVO>(partGetList);
        List<string> drops = item.DropFromList;
        // Counts returned callbacks. Each closure captures the same variable, so the last callback
        // sees the full count, hides the loading indicator and redraws; rows end up in callback
        // order.
        int BackIndex = 0;
        for (int i = 0, imax = drops.Count; i < imax; i++)
        {
            string drop = drops[i];
            string[] strs = drop.Split(new char[] { '-' });
            int chapter = int.Parse(strs[0]);
            int stage = int.Parse(strs[1]);
            UITool.ShowLoading(true, true);
            UIDataManager.Instance.GetStageInfo(chapter, stage, delegate(ZhenConfig param)
            {
                Log.Cly("chapter:" + chapter);
                PartCardGetVO getVO = new PartCardGetVO();
                getVO.drops = drop;
                // Chapters above 50 are numbered from 51. Example: drop 52-3 uses chapter index 1,
                // stage index 2 and the label for chapters above 50; drop 4-2 uses chapter index
                // 3, stage index 1 and the other label.
                int chapterIndex = chapter > 50 ? chapter - 51 : chapter - 1;
                string typeStr = chapter > 50 ? "精英" : "普通";
                getVO.location = "第" + chapetStr[chapterIndex] + "章，第" + chapetStr[stage - 1] + "关( " + typeStr + " )";
                getVO.name = param.Name;
                partGetList.Add(getVO);
                BackIndex++;
                if (BackIndex == drops.Count)
                {
                    UITool.ShowLoading(false, true);
                    clipView.ResetAllItem<PartCardGetVO>(partGetList);
                }
            });
        }
    }
}

/// <summary>
/// One source row: drops holds the raw chapter-stage text, location the display text and name the
/// stage name. The shop row has empty drops and name.
/// </summary>
public class PartCardGetVO
{
    public string drops;
    public string location;
    public string name;
}

public class PartCardGetItem : BaseItem
{
    public PartCardGetVO vo;

    private UILabel nameLabel;
    private UILabel locationLabel;
    private GameObject confirmBtn;

    public PartCardGetItem(GameObject go, System.Object itemVO)
        : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        nameLabel = mTrans.Find("Label_Name").GetComponent<UILabel>();
        locationLabel = mTrans.Find("Label_Location").GetComponent<UILabel>();
        confirmBtn = mTrans.Find("Button_Confirm").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(confirmBtn).onClick = OnConfirmBtnClicked;
    }

    /// <summary>
    /// The shop row is recognized by its location text and opens the shop. Other rows parse drops
    /// back into a chapter; chapters above 50 are checked against the hard progress and set the
    /// battle type to hard. Example: chapter 5 is refused when LastChapter is 3, because 4 &gt; 3,
    /// and allowed when it is 4. A refusal resets the battle type to normal.
    /// </summary>
    private void OnConfirmBtnClicked(GameObject source)
    {
        if (vo.location.Equals("商店购买"))
        {
            Facade.Instance.SendNotification("OPEN_NEWSHOP");
            return;
        }

        string[] strs = vo.drops.Split(new char[] { '-' });
        int chapter = int.Parse(strs[0]);
        int stage = int.Parse(strs[1]);
        int uChapter;
        int uStage;
        if (chapter > 50)
        {
            uChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
            uStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
            UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Hard;
        }
        else
        {
            uChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
            uStage = UIDataManager.Instance.role.RoleInfo.LastStage;
            UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
        }
        if (chapter - 1 > uChapter)
        {
            UITool.ShowFloatMsg("关卡尚未开启");
            UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
            return;
        }
        // The chapter is passed through UIDataManager's task fields before the battle screen
        // opens.
        UIDataManager.Instance.isTask = true;
        UIDataManager.Instance.TaskChapter = chapter;
        Facade.Instance.SendNotification("OPEN_BATTLE");
    }

    /// <summary>
    /// Keeps a typed reference to the VO for the click handler and Update.
    /// </summary>
    protected override void UpdateItemVO(System.Object itemVO)
    {
        vo = itemVO as PartCardGetVO;
        base.UpdateItemVO(itemVO);
    }

    /// <summary>
    /// Writes the labels only when a VO is set; with a null VO the old text stays.
    /// </summary>
    public override void Update()
    {
        if (vo != null)
        {
            locationLabel.text = vo.location;
            nameLabel.text = vo.name;
        }
    }
}

/// <summary>
/// Shows the stone list six per row in the order given, and scrolls to the top on every show.
/// </summary>
public class ZhuLingCardView : BaseView
{

    public StringDelegate onClickBtn;
    public ClipView clipView;
    private List<ZhuLingStoneConfig> mData = new List<ZhuLingStoneConfig>();
    private List<ZhuLingStoneConfig> _data = new List<ZhuLingStoneConfig>();
    private GameObject filterBtn;
    private UILabel titleLabel;
    private GameObject item;

    public ZhuLingCardView(GameObject go)
        : base(go)
    {
    }

    public List<ZhuLingStoneConfig> dataSource
    {
        set
        {
            mData = value;
            clipView.ResetAllItem<ZhuLingStoneConfig>(mData);
        }
    }

    protected override void InitStatic()
    {
        titleLabel = mTrans.Find("Title").GetComponent<UILabel>();
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.onClickItem = OnClickItem;
        clipView.Padding = new Vector2(33, 10);
        clipView.MaxPerLine = 6;
    }

    private BaseItem CreateItem(GameObject itemGO, System.Object itemVO)
    {
        ZhuLingGridItem item = new ZhuLingGridItem(itemGO, itemVO);
        return item;
    }

    private void OnClickItem(BaseItem source)
    {
    }

    protected override void AddEvent()
    {
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Filter":
                break;
        }
    }

    private void DebrisCardSort(DebrisCardSortType type)
    {
    }

    public void SetTitle(string title)
    {
        titleLabel.text = title;
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.Show(isShow);
            clipView.ScrollValue = 0.0f;
        }
    }
}
