/*
 * Shows a plunder opponent's fief and lets the player pay to refresh the opponent or start an
 * attack. Show(true) and the replace button both go through refrehChangele. It prices the refresh
 * from the shop's FiefCostCoin config at the player's refresh count, minus a guild science
 * discount, and asks for confirmation. On confirm, chongzhiHander requests an opponent, and
 * showRoleInfo draws it and stores it in FengFieldData.enemyFiefConfig while coin and the refresh
 * count are updated. The revenge button opens the formation screen to attack that stored opponent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
public class PlunderView : BaseView
{
	public StringDelegate onClickBtn;

	public GameObject pCloseBtn;

	public GameObject Button_Replacing;

	public GameObject Button_Revenge;

	/// <summary>
	/// These lists hold one entry per item object, so list index i belongs to item(i + 1).
	/// </summary>
	private List<UISprite> ItemIcons;

	private List<UISprite> ItemSpriteBgs;

	private List<UISprite> ItemSpriteGs;

	/// <summary>
	/// Five star sprites, star1 to star5, for each item slot.
	/// </summary>
	private List<List<UISprite>> ItemStarts;

	private List<GameObject> itemGamObject;

	public UILabel NameLab;

	public UILabel FightLab;

	public UILabel numLab;

	public UILabel costLab;

	public PlunderView(GameObject go) : base(go)
	{
	}

	protected override void InitStatic()
	{
		this.pCloseBtn = base.mTrans.Find("Button_close").gameObject;
		this.Button_Replacing = base.mTrans.Find("Button_Replacing").gameObject;
		this.Button_Revenge = base.mTrans.Find("Button_Revenge").gameObject;
		this.NameLab = base.mTrans.Find("Label_Name").GetComponent<UILabel>();
		this.FightLab = base.mTrans.Find("Label_Combat").GetComponent<UILabel>();
		this.numLab = base.mTrans.Find("Label_Num").GetComponent<UILabel>();
		this.costLab = base.mTrans.Find("LabelNum").GetComponent<UILabel>();
		this.ItemIcons = new List<UISprite>();
		this.ItemSpriteBgs = new List<UISprite>();
		this.ItemSpriteGs = new List<UISprite>();
		this.ItemStarts = new List<List<UISprite>>();
		this.itemGamObject = new List<GameObject>();
		// The loop runs from 1 to 5 because the object names start at item1.
		for (int i = 1; i < 6; i++)
		{
			this.itemGamObject.Add(base.mTrans.Find("item" + i).gameObject);
			this.ItemIcons.Add(base.mTrans.Find("item" + i + "/Icon").GetComponent<UISprite>());
			this.ItemSpriteBgs.Add(base.mTrans.Find("item" + i + "/SpriteBg").GetComponent<UISprite>());
			this.ItemSpriteGs.Add(base.mTrans.Find("item" + i + "/SpriteG").GetComponent<UISprite>());
			List<UISprite> list = new List<UISprite>();
			for (int j = 1; j < 6; j++)
			{
				list.Add(base.mTrans.Find(string.Concat(new object[]
				{
					"item",
					i,
					"/star",
					j
				})).GetComponent<UISprite>());
			}
			this.ItemStarts.Add(list);
		}
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(this.pCloseBtn).onClick = new MouseClickEvent.MouseClick(this.OnBtnClicked);
		MouseClickEvent.Get(this.Button_Replacing).onClick = new MouseClickEvent.MouseClick(this.OnBtnClicked);
		MouseClickEvent.Get(this.Button_Revenge).onClick = new MouseClickEvent.MouseClick(this.OnBtnClicked);
    }

	private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button_close":
                this.Show(false);
                return;
            case "Button_Replacing":
                this.refrehChangele();
                return;
            case "Button_Revenge":
                // isRevenge is set to -1 here, while the revenge list row sets 1. isChangeZhen 0
                // and type 0 mark an attack on the stored opponent.
                FengFieldData.Instance.isRevenge = -1;
                GameManager.GAMEMODE = GameManager.GameMODE.FIELD;
                SceneControl.Instance.battleType = SceneControl.BattleType.FIELD;
                //封地阵型
                FengFieldData.Instance.isChangeZhen = 0;
                FengFieldData.Instance.type = 0;
                Facade.Instance.SendNotification("OPEN_EMBATTLE");
                return;
            default:
                return;
        }
    }

	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if (isShow)
		{
			this.refrehChangele();
		}
	}

	private double getPer()
	{
		double result = 0.0;
        if (UIDataManager.Instance.sociatyConfig != null && UIDataManager.Instance.sociatyConfig.SociatyScience != null)
        {
			// The guild's level for the matching science indexes SociatyParame. Without
			// sociatyConfig or its SociatyScience map, the rate is 0.
			SociatyScienceConfig sociatyScienceConfig = UIDataManager.Instance.SociatyScienceConfigs.Find((SociatyScienceConfig a) => a.Name == "以战养息");
			int num = UIDataManager.Instance.sociatyConfig.SociatyScience[sociatyScienceConfig._id];
			result = sociatyScienceConfig.SociatyParame[num].Per;
		}
		return result;
	}

	private void refrehChangele()
	{
		ShopConfig shopConfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.FiefCostCoin.ToString()];
		// The price depends on the refresh count recorded in myRoleFiefConfig.Num. The discount is
		// rounded up and subtracted, so cost 200 with Per 0.25 becomes 150.
		int num = shopConfig.GetCostByTimes(FengFieldData.Instance.myRoleFiefConfig.Num);
		num -= Convert.ToInt32(Math.Ceiling((double)((float)num * this.getPer())));
		MsgBox.Instance.Show(new BoolDelegate(this.chongzhiHander), string.Empty, "确定花费" + num + "刷新对手", "确定", "取消", true);
	}

	private void chongzhiHander(bool value)
	{
		if (value)
		{
                Cmds1.HandleGetOpponent(delegate (GetRoleFief data)
                {
                    this.showRoleInfo(data);
                    // The coin deducted is the amount the reply reports. Num from the reply
                    // becomes the basis for the next price.
                    UIDataManager.Instance.role.RoleInfo.Coin -= data.Coin;
                    Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                    FengFieldData.Instance.myRoleFiefConfig.Num = data.Num;
                    Facade.Instance.SendNotification("UPDATE_ROLEFIELDCONFIG");
                }, null);
        }
	}

    //进入显示对手阵型
	private void showRoleInfo(GetRoleFief config)
	{
		// Stored so that the revenge button's formation screen attacks this opponent.
		FengFieldData.Instance.enemyFiefConfig = config;
		this.NameLab.text = config.role.Nick + "的封地";

		double num = 0.0;
		List<HeroConfig> list = new List<HeroConfig>();
		// This loop only logs Bag entries that have a null _id; nothing is filtered.
		foreach (HeroSimpleConfig current in config.role.Bag)
		{
			if (current._id == null)
			{
                Log.Cly("simplecofing id is null", string.Empty);
            }
		}

		if (config.RoleFief.DefaultZhen.Heros != null)
		{
			foreach (string id in config.RoleFief.DefaultZhen.Heros.Values)
			{
				// Each defence hero id is looked up in the opponent's Bag and expanded with
				// GetHeroFromSimple. Ids not found are logged and skipped, so they add neither a
				// slot nor fight power.
				HeroSimpleConfig heroSimpleConfig = config.role.Bag.Find((HeroSimpleConfig a) => a._id == id);
				if (heroSimpleConfig != null)
				{
					HeroConfig heroFromSimple = heroSimpleConfig.GetHeroFromSimple();
					num += heroFromSimple.HeroFightNum();
					list.Add(heroFromSimple);
				}
				else
				{
			        Log.Cly("heroSimpleConfig;" + id + "    " + config.role._id + "  " + config.role.Nick, string.Empty);
                
                }
            }
		}

		for (int i = 0; i < this.ItemIcons.Count; i++)
		{
			if (i < list.Count)
			{
				this.itemGamObject[i].SetActive(true);
				HeroConfig heroConfig = list[i];
                
                int num2 = heroConfig.lvData[heroConfig.CurrQualityIndex].Quality;
				if (Config.GetIsFirstCardName(heroConfig.Name) && num2 == 4)
				{
					num2 = 5;
				}
				string text = "C" + heroConfig.CardId.ToString() + DataSource.GetImageInfo(num2);
				this.ItemIcons[i].spriteName = text;
                int num3 = heroConfig.lvData[heroConfig.CurrQualityIndex].Quality;
                // Stars come from quality as num4 = (quality + 1) / 2. Quality 5 gives num4 3, so
                // stars 0 to 2 are star1 and stars 3 and 4 are empty. Quality 4 gives num4 2, so
                // stars 0 and 1 are star1, star 2 is star0 and stars 3 and 4 are empty.
                int num4 = (num3 + 1) / 2;
				List<UISprite> list2 = this.ItemStarts[i];
				if (list2 != null)
				{
					list2[0].spriteName = "star1";
					list2[0].alpha = 1f;
					for (int j = 1; j < 5; j++)
					{
						list2[j].alpha = 1f;
						if (j < num4)
						{
							list2[j].spriteName = "star1";
						}
						else if (j == num4 && num3 % 2 == 0)
						{
							list2[j].spriteName = "star0";
						}
						else
						{
							list2[j].spriteName = string.Empty;
						}
					}
				}
			}
			else
			{
				// Slots past the hero count are hidden, not cleared.
				this.itemGamObject[i].SetActive(false);
			}
		}
		int num5 = 0;
		int num6 = 0;
		int num7 = 0;
		if (config.RoleFief.RoleFiefInfoDic != null)
		{
			for (int k = 0; k < config.RoleFief.RoleFiefInfoDic.Count; k++)
			{
				int num8 = 0;
				// RoleFiefInfoDic is read by keys 1 to Count. The PrivateFief lookup for that key
				// and level runs before the level check, so an entry for level 0 must exist too.
				num8 = config.RoleFief.RoleFiefInfoDic[k + 1].Leve;
				PrivateFiefInfo privateFiefInfo = UIDataManager.Instance.fiefConfig.PrivateFief[k + 1][num8];
                DateTime dt = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
                DateTime localNow = dt.ToLocalTime();
                int num9 = TimeTool.TimeDiff(localNow, config.RoleFief.RoleFiefInfoDic[k + 1].HarvestTime.ToLocalTime(),"m");
				if (num8 > 0)
				{
					switch (privateFiefInfo.Type)
					{
					case 0:
						{
							// Casting to long does the multiplication in 64 bits before the
							// division by 60.
							int num10 = (int)((long)privateFiefInfo.Production * num9 / 60);
							// Type 0 is capped at ProductionLimit and then scaled by Proportion
							// percent. For example, Production 60 over 90 minutes gives 90, which
							// is capped at 80, and 25 percent of that is 20.
							if (num10 > privateFiefInfo.ProductionLimit)
							{
								num10 = privateFiefInfo.ProductionLimit;
							}
							num5 += num10 * privateFiefInfo.Proportion / 100;
							break;
						}
					case 1:
						{
							int num11 = (int)((long)privateFiefInfo.Production * num9 / 60);
							if (num11 > privateFiefInfo.ProductionLimit)
							{
								// For types 1 and 2, Proportion percent is applied only when the
								// amount exceeds ProductionLimit.
								num11 = privateFiefInfo.ProductionLimit * privateFiefInfo.Proportion / 100;
							}
							num7 += num11;
							break;
						}
					case 2:
						{
							int num12 = (int)((long)privateFiefInfo.Production * num9 / 60);
							if (num12 > privateFiefInfo.ProductionLimit)
							{
								num12 = privateFiefInfo.ProductionLimit * privateFiefInfo.Proportion / 100;
							}
							num6 += num12;
							break;
						}
					}
				}
			}
		}
		// numLab shows only the type 0 total.
		this.numLab.text = num5.ToString();
		this.FightLab.text = "战斗力:" + num.ToString();
		ShopConfig shopConfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.FiefCostCoin.ToString()];
        // costLab shows GetCostByTimes at the current Num, with no discount subtracted.
        this.costLab.text = shopConfig.GetCostByTimes(FengFieldData.Instance.myRoleFiefConfig.Num).ToString();
	}
}
