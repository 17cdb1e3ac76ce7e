/*
 * Runs a card-picking popup over the bag. SetFilter copies the bag into data, drops cards the
 * current sourceType excludes, and marks cards that match the filter. Open sorts that list into
 * the view and, in multi mode, preloads the cards already in targetItemList. A click either writes
 * one card back to targetItem or builds a multi selection that Confirm writes into targetItemList
 * in order. Close clears the tip, used and selected flags and fires selectCallback. HeroConfig is
 * a reference type, so these flags sit on the bag's own card objects until cleared, and sourceType
 * must be set before SetFilter runs.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;


public class BagSelectMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "BagSelectMediator";
	/// <summary>
	/// Guide step copied from localGuideStep by NewGuide; only values 4 and 5 change anything here.
	/// </summary>
	public int step = 0;

	/// <summary>
	/// Selects which cards SetFilter removes, which sort order Open uses and which title is shown;
	/// BagEvolve has no case in SetFilter.
	/// </summary>
	public enum Type{
		HeadCard,
		BagEvolve,
		BagUpgradeMain,
		BagUpgradeMaterial,
		SelectMajor,
	}

	public Type sourceType;
	/// <summary>
	/// Destination slots for multi mode; its Count is also the selection limit, and Confirm fills
	/// them in order.
	/// </summary>
	public List<BaseItem> targetItemList;
	/// <summary>
	/// Single-mode destination, given the clicked card, or null through onVOChange when the popup
	/// is dismissed.
	/// </summary>
	public BaseItem targetItem;

	/// <summary>
	/// Invoked from every Close, before base.Close.
	/// </summary>
	public VoidDelegate selectCallback;

	/// <summary>
	/// Scratch list for testing whether adding one more material card still passes checkReachMaxLv.
	/// </summary>
	List<HeroConfig> lastSelectList = new List<HeroConfig>();

    private GameObject IgnoreBox;

    private GameObject IgnoreBox1;

    private GameObject IgnoreBox2;

	private BagSelectView view;
	/// <summary>
	/// Bag copy minus excluded cards; the view receives a sorted copy held in _data.
	/// </summary>
	private List<HeroConfig> data;
	private List<HeroConfig> _data;
	private List<HeroConfig> selectList;
	/// <summary>
	/// Cards flagged by FilterFun, whose flags Close resets.
	/// </summary>
	private List<HeroConfig> filterList;
	private List<int> filterIndex;
	private List<string> filterCardId;
	private bool isMulti;

	public BagSelectMediator() : base(MEDIATOR_NAME)
	{
		mNotify = "OPEN_BAG_SELECT";
		_uiLayer = UIManager.Layer.Fourth;

		data = new List<HeroConfig>();
		_data = new List<HeroConfig>();
		selectList = new List<HeroConfig>();
		filterList = new List<HeroConfig>();
	}

	/// <summary>
	/// Shared single instance used by other code to configure the popup before opening it.
	/// </summary>
	public static readonly BagSelectMediator Instance = new BagSelectMediator();

    //firsttime
    public void NewGuide()
    {
        IgnoreBox.SetActive(false);
        IgnoreBox1.SetActive(false);
        IgnoreBox2.SetActive(false);
        step = UIDataManager.Instance.localGuideStep;
        if (step == 4)
        {
            IgnoreBox.SetActive(true);
        }
        else if (step == 5)
        {
            IgnoreBox1.SetActive(true);
        }
        else
        {
            IgnoreBox.SetActive(false);
            IgnoreBox1.SetActive(false);
            IgnoreBox2.SetActive(false);
        }
    }

	/// <summary>
	/// Rebuilds data from a fresh bag copy on each call, so removals from an earlier call do not
	/// carry over. BagUpgradeMain and BagUpgradeMaterial read filterIndex[0], so for those types it
	/// needs at least one entry.
	/// </summary>
	public void SetFilter(List<int> filterIndex, List<string> filterCardId, bool isMulti = false)
	{
		this.filterIndex = filterIndex;
		this.filterCardId = filterCardId;
		this.isMulti = isMulti;

		filterList.Clear();
		data.Clear();
		data.AddRange(UIDataManager.Instance.Bag);
		switch (sourceType)
		{
		case Type.HeadCard:
			for (int i = 0; i < data.Count; i++)
			{
				HeroConfig hc = data[i];
				// Cards whose leadership at the current quality exceeds 900 are left out of the
				// list.
				if (hc.lvData[hc.CurrQualityIndex].Leadership > 900)
				{
					// Decrementing i after RemoveAt makes the next pass read the element that
					// moved into slot i. For example, removing index 2 of 5 shifts the old index 3
					// down to 2.
					data.RemoveAt(i);
					i--;
					continue;
				}
				if (FilterFun(hc))
				{
					hc.tips = "使用中";
					hc.isUsed = true;
					filterList.Add(hc);
				}
				else
				{
					hc.tips = string.Empty;
					hc.isUsed = false;
				}
			}
			break;
		case Type.BagUpgradeMaterial:
            List<HeroConfig> teamList = UIDataManager.Instance.GetTeamCard();

			for (int i = 0; i < data.Count; i++)
			{
				HeroConfig hc = data[i];
				// Excludes locked cards, team cards, the main card at bag index filterIndex[0],
				// and the head card, which is matched by reference.
				if (hc.Locked || teamList.Contains(hc) || UIDataManager.Instance.GetBagIndex(hc) == filterIndex[0] || (object)UIDataManager.Instance.HeadCard == (object)hc)
				{
					data.RemoveAt(i);
					i--;
					continue;
				}
				if (FilterFun(hc))
				{
					hc.tips = "已选";
					hc.isUsed = true;
					filterList.Add(hc);
				}
				else
				{
					hc.tips = string.Empty;
					hc.isUsed = false;
				}
			}
			break;
		case Type.BagUpgradeMain:
			for (int i = 0; i < data.Count; i++)
			{
				HeroConfig hc = data[i];
				// The main card being upgraded cannot be picked for itself.
				if (UIDataManager.Instance.GetBagIndex(hc) == filterIndex[0])
				{
					data.RemoveAt(i);
					i--;
					continue;
				}
				if (FilterFun(hc))
				{
					hc.tips = "已选";
					hc.isUsed = true;
					filterList.Add(hc);
				}
				else
				{
					hc.tips = string.Empty;
					hc.isUsed = false;
				}
			}
			break;
		case Type.SelectMajor:
			for (int i = 0; i < data.Count; i++)
			{
				HeroConfig hc = data[i];
				if (hc.lvData[hc.CurrQualityIndex].Leadership > 900)
				{
					data.RemoveAt(i);
					i--;
					continue;
				}
				// Close resets this to 0 for every card in data.
				hc.defaultTextType = 1;
				if (FilterFun(hc))
				{
					hc.tips = "使用中";
					hc.isUsed = true;
					filterList.Add(hc);
				}
				else
				{
					hc.tips = string.Empty;
					hc.isUsed = false;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Returns true if the card's bag index is in filterIndex or its CardId is in filterCardId,
	/// checking indexes first. When both lists are null it returns false.
	/// </summary>
	private bool FilterFun(HeroConfig o)
	{
		if (filterIndex != null)
		{
			for (int i = 0; i < filterIndex.Count; i++)
			{
				if (filterIndex[i] == UIDataManager.Instance.GetBagIndex(o))
				{
					return true;
				}
			}
		}
		if (filterCardId != null)
		{
			for (int i = 0; i < filterCardId.Count; i++)
			{
				if (o.CardId == filterCardId[i])
				{
					return true;
				}
			}
		}
		return false;
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string>()
		{
			"OPEN_BAG_SELECT",
			"CLOSE_BAG_SELECT",
            "ADD_BATTILE_GUILD"
		};
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case "OPEN_BAG_SELECT":
			OpenView();
			break;
		case "CLOSE_BAG_SELECT":
			CloseView();
			break;
            // Guide markers are placed only after Init has created the view.
            case "ADD_BATTILE_GUILD":
                if (view != null)
                {
                    addNewGuild();
                }
                break;
		}
	}

	protected override void Init()
	{
        // Caches the three guide boxes and creates the view. recordLast is set before base.Init.
        go = UITool.FindUIGameObject("BagSelect", UITool.PanelType.Center);

		IgnoreBox = go.transform.Find("IgnoreBox").gameObject;
        IgnoreBox1 = go.transform.Find("IgnoreBox1").gameObject;
        IgnoreBox2 = go.transform.Find("IgnoreBox2").gameObject;
		baseView = view = new BagSelectView(go);
		recordLast = false;

		base.Init();
	}

	protected override void Open()
	{
        //firstime
        NewGuide();
		if (sourceType == Type.SelectMajor)
		{
            // SelectMajor sorts by leadership, material picking by Attack2, and every other type
            // by Attack. Sorting also refreshes view.dataSource.
            HeroCardSort(HeroCardSortType.Leader);
		}
        else if (sourceType == Type.BagUpgradeMaterial)
        {
            HeroCardSort(HeroCardSortType.Attack2);
        }
        else
        {
            HeroCardSort(HeroCardSortType.Attack);
        }
		
		view.titleLabel.text = sourceType == Type.HeadCard ? "援助武将" : "选择武将";
		view.isMulti = isMulti;
		if (isMulti)
		{
			// For example, 5 slots cap the selection at 5, and the counter reads 0/5 with none
			// chosen.
			view.multiModeView.countMax = targetItemList.Count;
			GetSelectList();
			view.multiModeView.ResetMulti(selectList);
		}

		base.Open();
	}

	protected override void Close()
	{
		// Undoes the defaultTextType that SetFilter set for SelectMajor.
		if (sourceType == Type.SelectMajor)
		{
			for (int i = 0, imax = data.Count; i < imax; i++)
			{
				data[i].defaultTextType = 0;
			}
		}
		if (isMulti)
		{
			view.multiModeView.ClearSelect();
		}
		// Resets cards marked by SetFilter. The multi selection was reset just above by
		// ClearSelect.
		for (int i = 0, imax = filterList.Count; i < imax; i++)
		{
			HeroConfig hc = filterList[i];
			hc.tips = string.Empty;
			hc.isUsed = false;
			hc.isSelected = false;
		}

		if (selectCallback != null)
		{
			selectCallback();
		}

		base.Close();
	}


	private void GetSelectList()
	{
		// Slots whose itemVO is not a HeroConfig are skipped. Each found card is flagged as
		// selected and becomes the starting multi selection.
		selectList.Clear();
		for (int i = 0, imax = targetItemList.Count; i < imax; i++)
		{
			HeroConfig hc = targetItemList[i].itemVO as HeroConfig;
			if (hc != null)
			{
				hc.tips = "已选";
				hc.isUsed = true;
				hc.isSelected = true;
				selectList.Add(hc);
			}
		}
	}

	protected override void AddEvent()
	{
		view.onClickBtn = OnBtnClicked;
		view.clipView.onClickItem = OnClickItem;
	}

	private void OnBtnClicked(string btnName)
	{
		switch (btnName)
		{
		case "Btn_Close":
		case "Mask":
			// In single mode, closing or tapping the mask sends null to targetItem's onVOChange
			// before the view closes.
			if (!isMulti)
			{
				if (targetItem.onVOChange != null)
				{
					targetItem.onVOChange(null);
				}
			}
			Close();
			break;
		case "Btn_Filter":
			// The sort popup calls HeroCardSort with the chosen order, which re-sorts and
			// refreshes the list.
			PopBoxMediator.Instance.OpenHeroCardSort(HeroCardSort);
			break;
		case "Btn_Confirm":
			
			// Slot i gets the i-th selected card with its flags cleared; slots beyond the
			// selection get null. For example, 3 slots with 2 picks fill slots 0 and 1 and empty
			// slot 2.
			int selectCount = view.multiModeView.selectList.Count;
			for (int i = 0, imax = targetItemList.Count; i < imax; i++)
			{
				HeroConfig hc = null;
				if (i < selectCount)
				{
					hc = view.multiModeView.selectList[i];
					hc.tips = string.Empty;
					hc.isSelected = false;
					hc.isUsed = false;
				}
				targetItemList[i].ResetItemVO(hc);
			}
			Close();
                // At guide step 5, the forge upgrade view's guide2 is shown after this popup
                // closes.
                int guideStep= UIDataManager.Instance.localGuideStep;
                
                if (guideStep == 5)
                {
                    ForgeMediator.Instance.view.upgradeView.guide2.SetActive(true);
                }

			break;
		}
	}

	private void OnClickItem(BaseItem source)
	{
        // Guide effects run before the selection logic. The guide removal at the end runs only if
        // no branch returns early.
        if (UIDataManager.Instance.localGuideStep == 4)
        {
            UiEmbattle xuanren = GameObject.Find("Embattle").GetComponent<UiEmbattle>();
            xuanren.TeachDrag();
        }
        

        if (UIDataManager.Instance.localGuideStep == 5)
        {
            IgnoreBox1.SetActive(false);
            IgnoreBox2.SetActive(true);
        }
		HeroConfig tVO = source.itemVO as HeroConfig;
        AudioTool.PlaySound("SelectCard.mp3");
        if (isMulti)
		{
			// Clicking a card that is already selected deselects it and refreshes that item.
			if (view.multiModeView.selectList.Contains(tVO))
			{
				tVO.isSelected = false;
				tVO.tips = string.Empty;
				tVO.isUsed = false;
				source.ResetItemVO(tVO);
				view.multiModeView.selectList.Remove(tVO);
			}
			else
			{
				if (view.multiModeView.selectList.Count < view.multiModeView.countMax)
				{
					// Before adding a material card that is not already selected, the current
					// selection plus this card is checked with checkReachMaxLv. On false a message
					// is shown and the card is not added.
					if (sourceType == Type.BagUpgradeMaterial && !tVO.isSelected)
                    {
                        lastSelectList.Clear();
                        lastSelectList.AddRange(view.multiModeView.selectList);
                        lastSelectList.Add(tVO);
						if (!ForgeMediator.Instance.view.upgradeView.checkReachMaxLv(lastSelectList))
						{
							UITool.ShowFloatMsg("强化等级达到上限");
							return;
						}
						lastSelectList.Remove(tVO);
					}
					tVO.isSelected = true;
					tVO.tips = "已选";
					tVO.isUsed = true;
					source.ResetItemVO(tVO);
					view.multiModeView.selectList.Add(tVO);
					// A card with quality 7 or above is still added, but a warning message is
					// shown.
					int quality = tVO.lvData[tVO.CurrQualityIndex].Quality;
					if (quality >= 7)
					{
						UITool.ShowFloatMsg("您选择了一张品级为四星以上的卡");
					}
				}
				else
				{
                    // When the limit is reached the item's toggle is switched back off and nothing
                    // is added.
                    source.toggleValue = false;
                    UITool.ShowFloatMsg("已达多选上限");
					return;
				}
			}
			view.multiModeView.UpdateCount();
		}
		else
		{
			// A used card clears its slot in targetItemList only for BagUpgradeMaterial; other
			// types return without closing.
			if (tVO != null && tVO.isUsed)
			{
				// 点击已选列表
				if (sourceType != Type.BagUpgradeMaterial)
				{
					return;
				}
				for (int i = 0, imax = targetItemList.Count; i < imax; i++)
				{
					if (tVO == targetItemList[i].itemVO as HeroConfig)
					{
						targetItemList[i].ResetItemVO(null);
						break;
					}
				}
			}
            else if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)       //对于历练，卡的等级不为20，禁止选择
            {
                // In experience mode, a card whose entry in the first LilianCardInfoConfig list
                // has HP of 0 or less is refused, and so is any card below level 20.
                if (DataSource.LilianCardInfoConfig.Count > 0)
                {
                    List<LiLianCardInfoConfig> liLianCardInto = DataSource.LilianCardInfoConfig[0];
                    LiLianCardInfoConfig liLian = liLianCardInto.Find((LiLianCardInfoConfig a) => { return a._id == tVO._id; });
                    if (liLian != null && liLian.HP <= 0)
                    {
                        UITool.ShowFloatMsg("已阵亡武将不能选择");
                        return;
                    }
                } 
                if (tVO.Level < 20)
                {
                    UITool.ShowFloatMsg("武将等级不足20级不能选择");
                    return;
                }
                else
                {
                    targetItem.ResetItemVO(tVO);
                }
            }
			else
			{
				// For example, a card costing 30 added to a current 80 against a role leadership
				// of 100 gives 110, so it is refused.
				if (sourceType == Type.SelectMajor && tVO.lvData[tVO.CurrQualityIndex].Leadership + DataSource.LeaderValueCurrent > UIDataManager.Instance.role.RoleInfo.Leadership)
				{
					UITool.ShowFloatMsg("领导力不足");
					return;
				}
				targetItem.ResetItemVO(tVO);
			}
			// Closes after an assignment or after clearing a material slot.
			Close();
		}
        NewGuildManager.Instance.removeGuild(view.cachedGO, true);
	}

	/// <summary>
	/// Copies data into _data before sorting, so data keeps bag order. The dataSource setter then
	/// rebuilds every item.
	/// </summary>
	private void HeroCardSort(HeroCardSortType type)
	{
		_data.Clear();
		_data.AddRange(data);
		DataSort.SortHeroCard(_data, type);
		view.dataSource = _data;
	}

    /**add new battile*/
    private void addNewGuild()
    {
        // Places a guide marker at a step-specific position for BATTLE_Step5 and BATTLE_Step8;
        // other actions add nothing.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step5)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(648, -94f), 3, 1.5f);
        }
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step8)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(322f, -94f), 3, 1.5f);
        }
    }
}
