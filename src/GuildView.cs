/*
 * Runs the root guild panel, which has three areas (Myguild, GuildList, GuildIconSetting) and
 * sub-views built from fixed child paths. ShowTab routes a Tab in three ways. Store, skill and
 * activity are refused with a message. Overlay tabs show their sub-view without touching currTab
 * or hiding anything. MyGuild, GuildList and Member become currTab after most sub-views are
 * hidden. MainToggleTab swaps the active area, and for MyGuild it shows the sub-view matching the
 * inner toggle that is on. Show(true) runs ShowTab on currTab, which the mediator sets beforehand,
 * and then syncs the toggle.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildView : BasePanel
{
	public enum Tab
	{
		MyGuild = 0,
		GuildSkill = 1,
		GuildStore = 2,
		GuildActivity = 3,
		GuildDesSetting = 4,
		GuildList = 5,
		Member = 6,
		EnrollCheck = 7,
		CreatGuild = 8,
		SearchGuild = 9,
		GuildIconSetting = 10,
		Contribution = 11,
		GuildActivityContent = 12
	}

	public enum MainTab
	{
		MyGuild = 0,
		GuildList = 1,
		GuildIconSetting = 2
	}

	public VoidDelegate onClickCloseBtn;

	public MyGuildView myGuildView;

	public GuildStoreView storeView;

	public GuildSkillView skillView;

	public GuildActivityView activityView;

	public GuildDesSettingView guilDdesView;

	public GuildMemberView memberView;

	public GuildEnrollCheckView enrollCheckView;

	public GuildContributionView contributionView;

	public GuildActivityViewContent activityViewContent;

	public GuildListView guildListView;

	public CreatGuildView creatGuildView;

	public SearchGuildView searchGuildView;

	public GuildIconSettingView guildIconSettingView;

	private GameObject Myguild;

	private GameObject GuildList;

	private GameObject GuildIconSetting;

	/// <summary>
	/// Holds only MyGuild, GuildStore, GuildSkill, GuildActivity and Member; indexing any other Tab
	/// throws KeyNotFoundException.
	/// </summary>
	public Dictionary<Tab, UIToggle> tabToggle;

	/// <summary>
	/// Has entries for MyGuild and GuildList only; GuildIconSetting is never indexed here.
	/// </summary>
	public Dictionary<MainTab, UIToggle> LeftTabToggle;

	private GameObject closeBtn;

	public Tab currTab { get; set; }

	public MainTab currMainTab { get; set; }

	public GuildView(GameObject go)
		: base(go)
	{
	}

	protected override void InitStatic()
	{
		Myguild = mTrans.Find("Tab/Myguild").gameObject;
		GuildList = mTrans.Find("Tab/GuildList").gameObject;
		GuildIconSetting = mTrans.Find("Tab/GuildIconSetting").gameObject;
		closeBtn = mTrans.Find("Btn_Close").gameObject;
		tabToggle = new Dictionary<Tab, UIToggle>();
		tabToggle.Add(Tab.MyGuild, mTrans.Find("Tab/Myguild/TabBtns/MyGuild").GetComponent<UIToggle>());
		tabToggle.Add(Tab.GuildStore, mTrans.Find("Tab/Myguild/TabBtns/GuildStore").GetComponent<UIToggle>());
		tabToggle.Add(Tab.GuildSkill, mTrans.Find("Tab/Myguild/TabBtns/GuildSkill").GetComponent<UIToggle>());
		tabToggle.Add(Tab.GuildActivity, mTrans.Find("Tab/Myguild/TabBtns/GuildActivity").GetComponent<UIToggle>());
		tabToggle.Add(Tab.Member, mTrans.Find("Tab/Myguild/TabBtns/GuildMeber").GetComponent<UIToggle>());
		myGuildView = new MyGuildView(mTrans.Find("Tab/Myguild/MyGuild").gameObject);
		storeView = new GuildStoreView(mTrans.Find("Tab/Myguild/GuildStore").gameObject);
		skillView = new GuildSkillView(mTrans.Find("Tab/Myguild/GuildSkill").gameObject);
		activityView = new GuildActivityView(mTrans.Find("Tab/Myguild/GuildActivity").gameObject);
		guilDdesView = new GuildDesSettingView(mTrans.Find("Tab/Myguild/GuildDesSetting").gameObject);
		memberView = new GuildMemberView(mTrans.Find("Tab/Myguild/Member").gameObject);
		enrollCheckView = new GuildEnrollCheckView(mTrans.Find("Tab/Myguild/EnrollCheck").gameObject);
		contributionView = new GuildContributionView(mTrans.Find("Tab/Myguild/GuildContribution").gameObject);
		activityViewContent = new GuildActivityViewContent(mTrans.Find("Tab/Myguild/ActivityContent").gameObject);
		guildListView = new GuildListView(mTrans.Find("Tab/GuildList/GuildList").gameObject);
		creatGuildView = new CreatGuildView(mTrans.Find("Tab/GuildList/CreateGuild").gameObject);
		searchGuildView = new SearchGuildView(mTrans.Find("Tab/GuildList/SearchGuild").gameObject);
		guildIconSettingView = new GuildIconSettingView(mTrans.Find("Tab/GuildIconSetting").gameObject);
		LeftTabToggle = new Dictionary<MainTab, UIToggle>();
		LeftTabToggle.Add(MainTab.MyGuild, mTrans.Find("TabBtns/TabBtn1").GetComponent<UIToggle>());
		LeftTabToggle.Add(MainTab.GuildList, mTrans.Find("TabBtns/TabBtn2").GetComponent<UIToggle>());
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(closeBtn).onClick = OnCloseBtnClicked;
		// The GuildStore toggle gets no change handler, so selecting it does not call ToggleTab.
		UIChangeEvent.Add(tabToggle[Tab.MyGuild], ToggleTab, Tab.MyGuild);
		UIChangeEvent.Add(tabToggle[Tab.GuildActivity], ToggleTab, Tab.GuildActivity);
		UIChangeEvent.Add(tabToggle[Tab.GuildSkill], ToggleTab, Tab.GuildSkill);
		UIChangeEvent.Add(tabToggle[Tab.Member], ToggleTab, Tab.Member);
		MouseClickEvent.Get(mTrans.Find("TabBtns/TabBtn1").gameObject).onClick = MainTabClcik;
		MouseClickEvent.Get(mTrans.Find("TabBtns/TabBtn2").gameObject).onClick = MainTabClcik;
	}

	private void OnCloseBtnClicked(GameObject source)
	{
		if (onClickCloseBtn != null)
		{
			onClickCloseBtn();
		}
	}

	private void MainTabClcik(GameObject source)
	{
		switch (source.name)
		{
		case "TabBtn1":
			MainToggleTab(MainTab.MyGuild);
			break;
		case "TabBtn2":
			MainToggleTab(MainTab.GuildList);
			break;
		}
	}

	/// <summary>
	/// Takes object because it is also reached with boxed values; only MainTab values are valid.
	/// </summary>
	private void MainToggleTab(object tab)
	{
		MainTab mainTab = (MainTab)tab;
		// Refused before any area is hidden, so the current area stays visible when the player has
		// no guild.
		if (mainTab == MainTab.MyGuild && UIDataManager.Instance.sociatyConfig == null)
		{
			UITool.ShowFloatMsg("你没有公会");
			return;
		}
		// Icon setting is activated on top, without deactivating the other areas or changing the
		// left toggles.
		if (mainTab == MainTab.GuildIconSetting)
		{
			GuildIconSetting.SetActive(true);
			guildIconSettingView.Show(true);
			return;
		}
		Myguild.SetActive(false);
		GuildList.SetActive(false);
		GuildIconSetting.SetActive(false);
		switch (mainTab)
		{
		case MainTab.MyGuild:
			LeftTabToggle[MainTab.MyGuild].value = true;
			Myguild.SetActive(true);
			// The first checked toggle wins. If the checked toggle matches no branch, as with
			// GuildActivity, the area shows no sub-view.
			if (tabToggle[Tab.MyGuild].value)
			{
				myGuildView.Show(true);
			}
			else if (tabToggle[Tab.Member].value)
			{
				memberView.Show(true);
			}
			else if (tabToggle[Tab.GuildStore].value)
			{
				myGuildView.Show(true);
			}
			else if (tabToggle[Tab.GuildSkill].value)
			{
				skillView.Show(true);
			}
			break;
		case MainTab.GuildList:
			LeftTabToggle[MainTab.GuildList].value = true;
			GuildList.SetActive(true);
			guildListView.Show(true);
			break;
		}
	}

	private void ToggleTab(object tab)
	{
		Tab tab2 = (Tab)tab;
		// Acts only when a toggle turns on and names a different tab. This stops the second
		// ShowTab that would follow when Show sets tabToggle[currTab] after currTab is already
		// updated.
		if (tabToggle[tab2].value && currTab != tab2)
		{
			ShowTab(tab2);
		}
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if (isShow)
		{
			ShowTab(currTab);
			// GuildList and the overlay tabs have no inner toggle, hence the key check.
			if (tabToggle.ContainsKey(currTab))
			{
				tabToggle[currTab].value = true;
			}
		}
	}

	public void ShowTab(Tab tab)
	{
		Log.Cly("curtab" + tab);
		// Returns before currTab changes, so the previous tab stays current.
		if (tab == Tab.GuildStore || tab == Tab.GuildSkill || tab == Tab.GuildActivity)
		{
			UITool.ShowFloatMsg("该系统暂未开放");
			return;
		}
		if (tab == Tab.GuildDesSetting || tab == Tab.CreatGuild || tab == Tab.SearchGuild || tab == Tab.GuildIconSetting || tab == Tab.EnrollCheck || tab == Tab.Contribution || tab == Tab.GuildActivityContent)
		{
			switch (tab)
			{
			case Tab.GuildDesSetting:
				guilDdesView.Show(true);
				break;
			case Tab.CreatGuild:
				creatGuildView.Show(true);
				break;
			case Tab.SearchGuild:
				searchGuildView.Show(true);
				break;
			case Tab.GuildIconSetting:
				MainToggleTab(MainTab.GuildIconSetting);
				break;
			case Tab.EnrollCheck:
				enrollCheckView.Show(true);
				break;
			case Tab.Contribution:
				contributionView.Show(true);
				break;
			case Tab.GuildActivityContent:
				activityViewContent.Show(true);
				break;
			}
			return;
		}
		// Only MyGuild, GuildList and Member reach this point.
		currTab = tab;
		// The hide list leaves contributionView, activityViewContent and guildIconSettingView as
		// they are, so an overlay opened earlier is not closed by a tab change.
		myGuildView.Show(false);
		storeView.Show(false);
		skillView.Show(false);
		activityView.Show(false);
		guilDdesView.Show(false);
		memberView.Show(false);
		enrollCheckView.Show(false);
		guildListView.Show(false);
		creatGuildView.Show(false);
		searchGuildView.Show(false);
		switch (tab)
		{
		case Tab.MyGuild:
			MainToggleTab(MainTab.MyGuild);
			break;
		case Tab.GuildSkill:
			skillView.Show(true);
			break;
		case Tab.GuildStore:
			storeView.Show(true);
			break;
		case Tab.GuildActivity:
			activityView.Show(true);
			break;
		case Tab.Member:
			memberView.Show(true);
			break;
		case Tab.GuildList:
			MainToggleTab(MainTab.GuildList);
			break;
		}
	}
}
