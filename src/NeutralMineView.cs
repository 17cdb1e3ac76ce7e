/*
 * Shows one neutral fief in a detail panel and acts on it through its main button. showConfig is
 * the entry point. It opens the panel, records the fief key in Index and fills the production,
 * occupier and fight labels from UIDataManager and FengFieldData. It also sets isMine, which
 * OnBtnClicked later reads to choose between giving the fief up and attacking it. Both the give-up
 * path and the uncontested capture store the returned CountyFiefConfig in FengFieldData, call
 * showConfig again and send "UPDATE_COUNTRYFIELDCONFIG".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
public class NeutralMineView : BaseView
{
	public StringDelegate onClickBtn;
	public GameObject NCloseBtn;
	public GameObject LueDuoBtn;
	public UILabel buttonLab;
	public UILabel LimtLab;
	public UILabel percentLab;
	public UILabel leaderLab;
	public UILabel fightLab;
	public GameObject Tips;
	public GameObject cards;

	/// <summary>
	/// Fief key shared by showConfig and the button handler. The same key indexes NeutralFief and
	/// CountyFiefInfoDic, and it stays 1 until showConfig sets it.
	/// </summary>
	private int Index = 1;

	/// <summary>
	/// True only when the shown fief's PlayerId equals the current role's _id. An unoccupied fief
	/// sets it false.
	/// </summary>
	private bool isMine;
	public List<DefendCardItemView> DefendCards = new List<DefendCardItemView>();

	public NeutralMineView(GameObject go) : base(go)
	{
	}

	protected override void InitStatic()
	{
		this.NCloseBtn = base.mTrans.Find("NButton_Close").gameObject;
		this.LueDuoBtn = base.mTrans.Find("Sprite/Button_Begin").gameObject;
		this.buttonLab = base.mTrans.Find("Sprite/Button_Begin/Label").GetComponent<UILabel>();
		this.LimtLab = base.mTrans.Find("Sprite/Label_1").GetComponent<UILabel>();
		this.percentLab = base.mTrans.Find("Sprite/Label_2").GetComponent<UILabel>();
		this.leaderLab = base.mTrans.Find("Sprite/Label_Name").GetComponent<UILabel>();
		this.fightLab = base.mTrans.Find("Sprite/Label_Combat").GetComponent<UILabel>();
		this.Tips = base.mTrans.Find("Sprite/Tips").gameObject;
		this.cards = base.mTrans.Find("Sprite/Cards").gameObject;

		// Five defend card slots, DefendCardPrefab0 to DefendCardPrefab4, which showConfig fills
		// in hero list order.
		for (int i = 0; i < 5; i++)
		{
			GameObject gameObject = base.mTrans.Find("Sprite/Cards/DefendCardPrefab" + i).gameObject;
			DefendCardItemView defendCardItemView = new DefendCardItemView(gameObject);
			this.DefendCards.Add(defendCardItemView);
		}
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(this.NCloseBtn).onClick = new MouseClickEvent.MouseClick(this.OnBtnClicked);
		MouseClickEvent.Get(this.LueDuoBtn).onClick = new MouseClickEvent.MouseClick(this.OnBtnClicked);
	}

	private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "NButton_Close":
                this.Show(false);
                return;
            case "Button_Begin":
                // isMine comes from the last showConfig call, so the button acts on the fief that
                // call displayed.
                if (this.isMine)
                {
                    Cmds1.HandleCountyGiveUp(this.Index, delegate (CountyFiefConfig data) {
                        Log.Cly("放弃中立封地放回..", string.Empty);
                        UITool.ShowLoading(false, true);
                        // The new config must be stored before showConfig runs, because showConfig
                        // reads CountyFiefInfoDic from FengFieldData.
                        FengFieldData.Instance.countyFiefConfig = data;
                        Facade.Instance.SendNotification("UPDATE_COUNTRYFIELDCONFIG");
                        this.showConfig(this.Index);
                    }, null);
                }
                else
                {
                    Cmds1.HandleCountyFiefRole(this.Index, delegate (CountyFiefInfo data)
                    {
                        // An empty PlayerId means the fief has no occupier, so no formation screen
                        // opens. The result is reported directly with winNum 1 and Num set to
                        // Index, and the panel is redrawn from the returned config.
                        if (string.IsNullOrEmpty(data.PlayerId))
                        {
                            Cmds1.HandleCountyBattleFinish(new FiefBattleInfo
                            {
                                winNum = 1,
                                Num = Index
                            }, delegate (CountyFiefConfig recadata)
                            {
                                FengFieldData.Instance.countyFiefConfig = recadata;
                                this.showConfig(this.Index);
                                Facade.Instance.SendNotification("UPDATE_COUNTRYFIELDCONFIG");
                            }, null);
                        }
                        else
                        {
                            // For an occupied fief this sets field battle mode and marks the
                            // formation as an attack (isChangeZhen 0) of type 1. It then keeps the
                            // opponent's CountyFiefInfo for the formation screen that
                            // "OPEN_EMBATTLE" opens.
                            GameManager.GAMEMODE = GameManager.GameMODE.FIELD;
                            SceneControl.Instance.battleType = SceneControl.BattleType.FIELD;
                            //封地阵型
                            FengFieldData.Instance.isChangeZhen = 0;
                            FengFieldData.Instance.type = 1;
                            FengFieldData.Instance.enemycountyFiefInfo = data;
                            Facade.Instance.SendNotification("OPEN_EMBATTLE");
                        }
                        Log.Cly("对手玩家封地放回..", string.Empty);
                        UITool.ShowLoading(false, true);
                    }, null);
                }
                break;
            default:
                return;
                }
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
	}

	public void showConfig(int value)
	{
        // Index is set before the lookups so that a later button press targets this fief. value
        // must be a valid key or index in both NeutralFief and CountyFiefInfoDic.
        this.Show(true);
        this.Index = value;
        Log.Cly(value + " value" + UIDataManager.Instance.fiefConfig.NeutralFief.Count, string.Empty);
		NeutralFiefInfo neutralFiefInfo = UIDataManager.Instance.fiefConfig.NeutralFief[value];
		this.LimtLab.text = neutralFiefInfo.ProductionLimit.ToString();
		this.percentLab.text = neutralFiefInfo.Production.ToString() + "/小时";
        CountyFiefInfo countyFiefInfo = FengFieldData.Instance.countyFiefConfig.CountyFiefInfoDic[value];
		if (string.IsNullOrEmpty(countyFiefInfo.PlayerId))
		{
			this.isMine = false;
			this.buttonLab.text = "开始掠夺";
			this.leaderLab.text = "占领者:无";
			this.fightLab.text = "战斗力:0";
			this.cards.SetActive(false);
			this.Tips.SetActive(true);
		}
		else
		{
			this.cards.SetActive(true);
			this.Tips.SetActive(false);
			this.leaderLab.text = "占领者:" + countyFiefInfo.Name;
			double num = 0.0;
			if (countyFiefInfo.role != null)
			{
				// Fight power is the sum of HeroFightNum over the heroes of the first wave only.
				// With no role it stays 0.
				foreach (HeroConfig current in countyFiefInfo.role.DefaultZhen.Waves[0].Heros.Values)
				{
					num += current.HeroFightNum();
				}
			}
			this.fightLab.text = "战斗力:" + num.ToString();
			this.isMine = (countyFiefInfo.PlayerId == UIDataManager.Instance.role._id);
			this.buttonLab.text = ((countyFiefInfo.PlayerId == UIDataManager.Instance.role._id) ? "放弃掠夺" : "开始掠夺");
			List<HeroConfig> list = new List<HeroConfig>();
			if (countyFiefInfo.role != null)
			{
				foreach (HeroConfig current2 in countyFiefInfo.role.DefaultZhen.Waves[0].Heros.Values)
				{
					list.Add(current2);
				}
			}
			int count = list.Count;
			for (int i = 0; i < this.DefendCards.Count; i++)
			{
				if (i < count)
				{
					HeroConfig heroConfig = list[i];
					// Quality picks the portrait suffix, and a first-card name at quality 4 is
					// drawn as quality 5. The sprite name is "C" plus CardId plus
					// GetImageInfo(num2), so CardId 12 gives "C12" followed by that suffix.
					int num2 = heroConfig.lvData[heroConfig.CurrQualityIndex].Quality;
					if (Config.GetIsFirstCardName(heroConfig.Name) && num2 == 4)
					{
						num2 = 5;
					}
					string imageEpById = "C" + heroConfig.CardId.ToString() + DataSource.GetImageInfo(num2);
					this.DefendCards[i].SetDefendCardInfo(imageEpById, heroConfig);
				}
				else
				{
					// Slots past the hero count are cleared with an empty sprite name and a null
					// hero.
					this.DefendCards[i].SetDefendCardInfo(string.Empty, null);
                }
			}
		}
	}
}
