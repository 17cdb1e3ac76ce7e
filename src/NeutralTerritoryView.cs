/*
 * Shows six neutral fief sections, the hourly yield totals and the player's defend formation.
 * Show(true) requests the fief list, stores it as FengFieldData.countyFiefConfig and calls
 * setMyInformation. That method labels each section, sums the hourly production of the fiefs the
 * player holds, and marks held sections whose last harvest is at least GetSpan minutes old.
 * Clicking a section harvests it when the player holds it and the span has passed; otherwise the
 * section's 1-based key goes to itemOnclick. The set-cards button opens the formation screen in
 * edit mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
public class NeutralTerritoryView : BaseView
{
	public delegate void ItemOnClick(int param);

	/// <summary>
	/// Number of sections; items[i] maps to fief key i + 1.
	/// </summary>
	public const int TotalItem = 6;

	/// <summary>
	/// Minutes that must pass since HarvestTime before a held fief can be harvested and its Sprite
	/// is shown.
	/// </summary>
	public const int GetSpan = 3;

	public StringDelegate onClickBtn;

	/// <summary>
	/// Receives the 1-based fief key of a clicked section that is not harvested.
	/// </summary>
	public NeutralTerritoryView.ItemOnClick itemOnclick;

	public UILabel lab1;

	public UILabel lab2;

    public UILabel time;

    public List<GameObject> items = new List<GameObject>();

	public GameObject item6;

	public UIButton setCardsBtn;

	public List<DefendCardItemView> DefendCards = new List<DefendCardItemView>();

	public NeutralTerritoryView(GameObject go) : base(go)
	{
	}

	protected override void InitStatic()
	{
		this.lab1 = base.mTrans.Find("Yield/Label_1").GetComponent<UILabel>();
		this.lab2 = base.mTrans.Find("Yield/Label_2").GetComponent<UILabel>();
		this.item6 = base.mTrans.Find("Sections/itemNeutral").gameObject;

		for (int i = 0; i < TotalItem; i++)
		{
			this.items.Add(base.mTrans.Find("Sections/item" + i).gameObject);
			// Click handlers for the sections are bound here, once per section object, rather than
			// in AddEvent.
			MouseClickEvent.Get(base.mTrans.Find("Sections/item" + i).gameObject).onClick = new MouseClickEvent.MouseClick(this.ItemClick);
		}

		this.setCardsBtn = base.mTrans.Find("Defend/Button_SetCards").GetComponent<UIButton>();

		for (int j = 0; j < 5; j++)
		{
			GameObject gameObject = base.mTrans.Find("Defend/Cards/DefendCardPrefab" + j).gameObject;
			DefendCardItemView defendCardItemView = new DefendCardItemView(gameObject);
			this.DefendCards.Add(defendCardItemView);
		}
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(this.item6).onClick = new MouseClickEvent.MouseClick(this.OnBtnClicked);
		EventDelegate.Add(this.setCardsBtn.onClick, new EventDelegate.Callback(this.ClickSetCardsBtn));
	}

	private void ItemClick(GameObject souce)
	{
		// IndexOf gives the 0-based section position. Adding 1 turns it into the dictionary key,
		// so item0 reads key 1.
		int num = this.items.IndexOf(souce) + 1;
		CountyFiefInfo countyFiefInfo = FengFieldData.Instance.countyFiefConfig.CountyFiefInfoDic[num];

        // The current time is UTC now shifted by serverTicks minus localTicks and then converted
        // to local time. It is compared with HarvestTime in minutes.
        DateTime currTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
        int minuteSpan = TimeTool.TimeDiff(currTime, countyFiefInfo.HarvestTime.ToLocalTime(),"m");

        Log.Cly(minuteSpan + " minuteSpan ",string.Empty);

        if (countyFiefInfo.PlayerId == UIDataManager.Instance.role._id && minuteSpan >= GetSpan)
		{
			UITool.ShowLoading(true, true);
			Cmds1.HandleCounryFiefHarvest(num, delegate (HarvestConfig data)
			{
				Log.Cly("中立封地获取放回..", string.Empty);
				UITool.ShowLoading(false, true);
                // Only HarvestTime is copied back from the reply; the rest of the cached entry is
                // left as it was.
                FengFieldData.Instance.countyFiefConfig.CountyFiefInfoDic[num].HarvestTime = data.CurCountyFiefInfo.HarvestTime;

                // Only the first positive amount, checked in the order coin, diamond, animal
                // material, is added to the role and announced.
                if (data.HarvestCoin > 0)
                {
                    UIDataManager.Instance.role.RoleInfo.Coin += data.HarvestCoin;
                    UITool.ShowFloatMsg("收获了" + data.HarvestCoin + "金币");
                }
                else if (data.HarvestDiamond > 0)
                {
                    UIDataManager.Instance.role.RoleInfo.Diamond += data.HarvestDiamond;
                    UITool.ShowFloatMsg("收获了" + data.HarvestDiamond + "元宝");
                }
                else if (data.HarvestAnimal > 0)
                {
                    UIDataManager.Instance.role.RoleInfo.AnimalMaterial += data.HarvestAnimal;
                    UITool.ShowFloatMsg("收获了" + data.HarvestAnimal + "个神兽材料");
                }
                Facade.Instance.SendNotification("UPDATE_ROLE_INFO");

				// Hiding the Sprite marks the section as just harvested until setMyInformation or
				// GetTimerHander sets its alpha again.
				souce.transform.Find("Sprite").GetComponent<UISprite>().alpha = 0f;
			}, null);
		}
		else
		{
            Log.Cly("index:"+num,string.Empty);
			if (this.itemOnclick != null)
			{
				this.itemOnclick(num);
			}
		}
	}

	private void OnBtnClicked(GameObject source)
	{
		if (this.onClickBtn != null)
		{
			this.onClickBtn(source.name);
		}
	}

	private void ClickSetCardsBtn()
	{
		AudioTool.PlaySound("Ui_button.mp3");
		Debug.Log("调整阵型!");
        GameManager.GAMEMODE = GameManager.GameMODE.FIELD;
        SceneControl.Instance.battleType = SceneControl.BattleType.FIELD;
        //封地阵型
        FengFieldData.Instance.isChangeZhen = 1;
        Facade.Instance.SendNotification("OPEN_EMBATTLE");
    }

	private void SetDefendCards(FiefWaveConfig role)
	{
        if (role == null)
		{
			return;
		}
		List<HeroConfig> list = new List<HeroConfig>();
		// Hero ids are resolved against the player's Bag. Cards fill in the order of Heros.Values,
		// and any remaining slots are cleared.
		if (role.Heros != null)
		{
			foreach (string id in role.Heros.Values)
			{
				// A hero id absent from the bag is skipped.
				HeroConfig item = UIDataManager.Instance.Bag.Find((HeroConfig a) => a._id == id);
				if (item != null)
				{
					list.Add(item);
				}
			}
		}
		int count = list.Count;
		for (int i = 0; i < this.DefendCards.Count; i++)
		{
			if (i < count)
			{
				HeroConfig heroConfig = list[i];
				int num = heroConfig.lvData[heroConfig.CurrQualityIndex].Quality;
				// A first-card name at quality 4 takes the quality 5 image.
				if (Config.GetIsFirstCardName(heroConfig.Name) && num == 4)
				{
					num = 5;
				}
				string imageEpById = "C" + heroConfig.CardId.ToString() + DataSource.GetImageInfo(num);
				this.DefendCards[i].SetDefendCardInfo(imageEpById, heroConfig);
            }
			else
			{
                this.DefendCards[i].SetDefendCardInfo(string.Empty, null);
            }
		}
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if (isShow)
		{
			Log.Cly("中立封地请求..", string.Empty);
			// The loading indicator shown here is hidden in the list callback.
			UITool.ShowLoading(true, true);
			Cmds1.HandleCounryFiefList(delegate (CountyFiefConfig data)
			{
				Log.Cly("中立封地放回..", string.Empty);
				UITool.ShowLoading(false, true);
				FengFieldData.Instance.countyFiefConfig = data;
				this.setMyInformation(data);
			}, null);
		}
	}

    public void setMyInformation(CountyFiefConfig config)
    {
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        // Key i + 1 is read only when i is below the dictionary count, so sections past it show as
        // unoccupied. Each held fief adds Production times elapsed minutes over 60; for example,
        // Production 50 held for 30 minutes adds 25.
        for (int i = 0; i < TotalItem; i++)
        {
            if (i < config.CountyFiefInfoDic.Count && !string.IsNullOrEmpty(config.CountyFiefInfoDic[i + 1].PlayerId))
            {
                CountyFiefInfo countyFiefInfo = config.CountyFiefInfoDic[i + 1];
                this.items[i].transform.Find("Label").GetComponent<UILabel>().text = countyFiefInfo.Name;
                if (countyFiefInfo.PlayerId == UIDataManager.Instance.role._id)
                {
                    NeutralFiefInfo neutralFiefInfo = UIDataManager.Instance.fiefConfig.NeutralFief[i + 1];
                    DateTime currTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
                    int minuteSpan = TimeTool.TimeDiff(currTime, config.CountyFiefInfoDic[i + 1].HarvestTime.ToLocalTime(), "m");

                    // Type 0 feeds lab1 through num, and type 2 feeds lab2 through num2.
                    switch (neutralFiefInfo.Type)
                    {
                        case 0:
                            // Production is multiplied by the elapsed minutes before dividing by 60.
                            num += neutralFiefInfo.Production * minuteSpan / 60;
                            break;
                        case 1:
                            num3 += neutralFiefInfo.Production * minuteSpan / 60;
                            break;
                        case 2:
                            num2 += neutralFiefInfo.Production * minuteSpan / 60;
                            break;
                    }
                    // Alpha 1 marks a held fief that is ready to harvest (at least GetSpan minutes
                    // since HarvestTime), and alpha 0 marks one that is not.
                    this.items[i].transform.Find("Sprite").GetComponent<UISprite>().alpha = ((minuteSpan >= GetSpan) ? 1 : 0);
                }
            }
            else
            {
                this.items[i].transform.Find("Label").GetComponent<UILabel>().text = "无人占领";
                this.items[i].transform.Find("Sprite").GetComponent<UISprite>().alpha = 0f;
            }
            TimerMgr.Instance.RemoveCallBack(new TimerMgr.OnTimeUp(this.GetTimerHander), TimerMgr.RepeatType.OneSecond);
        }

        // Adds the guild science bonus, rounded up. num 101 with Per 0.5 adds Ceiling(50.5) = 51,
        // giving 152; without sociaty data Per is 0 and num is unchanged.
        num += Convert.ToInt32(Math.Ceiling((double)((float)num * this.getPer())));
        this.lab1.text = num.ToString()+"/小时";
        num2 += Convert.ToInt32(Math.Ceiling((double)((float)num2 * this.getPer())));
        this.lab2.text = num2.ToString()+ "/小时";
        // Defend cards come from myRoleFiefConfig.DefaultZhen, not from the fetched list.
        SetDefendCards(FengFieldData.Instance.myRoleFiefConfig.DefaultZhen);
    }

	private double getPer()
	{
		double result = 0.0;
        // The guild's level for the science whose Name matches is used as an index into
        // SociatyParame to get Per. Both sociatyConfig and its SociatyScience map must be
        // non-null; otherwise the result is 0.
        if (UIDataManager.Instance.sociatyConfig != null && UIDataManager.Instance.sociatyConfig.SociatyScience != null)
        {
			SociatyScienceConfig sociatyScienceConfig = UIDataManager.Instance.SociatyScienceConfigs.Find((SociatyScienceConfig a) => a.Name == "精耕细作");
			int num = UIDataManager.Instance.sociatyConfig.SociatyScience[sociatyScienceConfig._id];
			result = sociatyScienceConfig.SociatyParame[num].Per;
		}
		return result;
	}

	private void GetTimerHander()
	{
		// num counts the enumeration position, so the nth value maps to items[num - 1]. The break
		// stops at the first fief the player holds.
		Dictionary<int, CountyFiefInfo> countyFiefInfoDic = FengFieldData.Instance.countyFiefConfig.CountyFiefInfoDic;
		int num = 0;
		foreach (CountyFiefInfo current in countyFiefInfoDic.Values)
		{
			num++;
			if (current.PlayerId == UIDataManager.Instance.role._id)
			{
                    DateTime currTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
                    int minuteSpan = TimeTool.TimeDiff(currTime, current.HarvestTime.ToLocalTime(), "m");

                this.items[num - 1].transform.Find("Sprite").GetComponent<UISprite>().alpha = ((minuteSpan >= GetSpan) ? 1 : 0);
                break;
			}
		}
	}
}
