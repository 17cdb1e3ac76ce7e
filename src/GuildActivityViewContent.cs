/*
 * Runs the guild lucky-draw panel. Show(true) fills the contribution and prize-pool labels and the
 * twelve prize icons from UIDataManager, then requests the recent-winners list. Clicking ClickBall
 * checks contribution against the draw price and calls the draw command. On success it deducts the
 * price locally, adds the reward, broadcasts UPDATA_GUILD_INFO, redraws the labels and spins the
 * pointer to the won slot. The spin is a chain of LeanTween rotations in 180-degree steps, driven
 * by the shared fields curAngel, aimAngle and isEndMove.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using PureMVC.Patterns;

public class GuildActivityViewContent : BaseView
{
	public StringDelegate onClickBtn;

	public GameObject closeBtn;

	public UILabel mycotributionLab;

	public UILabel totalCoin;

	public UILabel LastWinnerLab;

	public UILabel winersLab;

	/// <summary>
	/// Upper bound on the winner lines addTxt keeps visible.
	/// </summary>
	private int maxCount = 10;

	private List<UISprite> prizes;

	private List<UISprite> biaoZhis;

	private GameObject zhizhen;

	public GameObject ClickBall;

	private int price;

	private float curAngel;

	private float aimAngle;

	private bool isEndMove;

	private List<string> winsStrArr = new List<string>();

	public GuildActivityViewContent(GameObject go)
		: base(go)
	{
	}

	protected override void InitStatic()
	{
		mycotributionLab = mTrans.Find("Mycontribution/Value").GetComponent<UILabel>();
		totalCoin = mTrans.Find("Rewadtotal/Value").GetComponent<UILabel>();
		LastWinnerLab = mTrans.Find("RewardWinner/Winner").GetComponent<UILabel>();
		winersLab = mTrans.Find("ClipView/Panel/ItemRoot/Label").GetComponent<UILabel>();
		closeBtn = mTrans.Find("Button_Close").gameObject;
		zhizhen = mTrans.Find("Choujiang/ZhiZhen").gameObject;
		ClickBall = mTrans.Find("Choujiang/ClickBall").gameObject;
		prizes = new List<UISprite>();
		biaoZhis = new List<UISprite>();
		// Twelve slots, each pairing a prize sprite with a marker sprite at the same index.
		// initView indexes both lists by position in SociatyDrawConfigs, so that list must not
		// exceed twelve entries.
		for (int i = 0; i < 12; i++)
		{
			prizes.Add(mTrans.Find("Items/Item" + i).GetComponent<UISprite>());
			biaoZhis.Add(mTrans.Find("Items/Sprite" + i).GetComponent<UISprite>());
		}
		// The price is read once at init, so a later change in shopConfigDic is not seen until the
		// view is rebuilt; a missing SociatyDraw key throws KeyNotFoundException here.
		ShopConfig shopConfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.SociatyDraw.ToString()];
		price = shopConfig.currPrice;
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(ClickBall).onClick = OnBtnClicked;
	}

	private void OnBtnClicked(GameObject source)
	{
		switch (source.name)
		{
		case "Button_Close":
			Show(false);
			break;
		case "ClickBall":
			Log.Cly("抽奖");
			// Compares against the cached member contribution, so no request is sent when the
			// player is short.
			if (UIDataManager.Instance.mSociatyMemberConfig.Contribution < price)
			{
				UITool.ShowFloatMsg("贡献值不足");
			}
			else
			{
				Cmds1.GetSociatySociatyDraw(delegate(RewardConfig data)
				{
					SociatyConfig sociatyConfig = UIDataManager.Instance.sociatyConfig;
					// Updates the cached contribution instead of refetching; this needs the
					// current role's _id to be present in Members, otherwise Find returns null.
					sociatyConfig.Members.Find((SociatyMemberConfig member) => member._id == UIDataManager.Instance.role._id).Contribution -= price;
					UIDataManager.Instance.sociatyConfig = sociatyConfig;
					UIDataManager.Instance.AddRewardData(data, false, true);
					Facade.Instance.SendNotification("UPDATA_GUILD_INFO");
					initView();
					// Maps the won item name back to its slot index, with 30 degrees per slot (12
					// × 30 = 360). For example, index 4 gives 720 + 4 × 30 = 840: two full turns
					// plus 120.
					int num = UIDataManager.Instance.SociatyDrawConfigs.IndexOf(UIDataManager.Instance.SociatyDrawConfigs.Find((SociatyDrawConfig drawConfig) => drawConfig.Name == data.Win5Str));
					float angle = 720 + num * 30;
					playRotaion(angle);
				}, null);
			}
			break;
		}
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if (isShow)
		{
			initView();
			showGainRewadMenbers();
		}
	}

	private void addTxt(string value)
	{
		// Rolling window: adding an 11th line drops the oldest, so at most the last 10 remain.
		winsStrArr.Add(value);
		if (winsStrArr.Count > maxCount)
		{
			winsStrArr.RemoveAt(0);
		}
		// Rebuilds the whole label text on each call, ending every line with a newline.
		string empty = string.Empty;
		foreach (string wins in winsStrArr)
		{
			empty = empty + wins + "\n";
		}
		winersLab.text = empty;
	}

	private void initView()
	{
		// The guard checks sociatyConfig, but the contribution shown comes from
		// mSociatyMemberConfig.
		if (UIDataManager.Instance.sociatyConfig != null)
		{
			mycotributionLab.text = UIDataManager.Instance.mSociatyMemberConfig.Contribution.ToString();
			totalCoin.text = UIDataManager.Instance.sociatyConfig.DrawCoin.ToString();
		}
		if (UIDataManager.Instance.SociatyDrawConfigs == null)
		{
			return;
		}
		for (int i = 0; i < UIDataManager.Instance.SociatyDrawConfigs.Count; i++)
		{
			SociatyDrawConfig sociatyDrawConfig = UIDataManager.Instance.SociatyDrawConfigs[i];
			string text = string.Empty;
			// IcoType picks the icon source. Types 0 and 1 use the hero card sprite ("C" + CardId
			// + quality suffix), and 1 also shows a marker overlay. Type 2 uses a spirit stone and
			// shows a marker. Type 4 uses a kill-book id. Types 3, 5 and 6 use fixed names. An
			// unknown hero name hits continue and leaves that slot's sprite as it was. A type
			// outside 0–6 sets an empty sprite name.
			switch (sociatyDrawConfig.IcoType)
			{
			case 0:
			{
				biaoZhis[i].alpha = 0f;
				HeroConfig heroBaseConfigByName = UIDataManager.Instance.GetHeroBaseConfigByName(sociatyDrawConfig.Name);
				if (heroBaseConfigByName == null)
				{
					continue;
				}
				int quality = heroBaseConfigByName.lvData[heroBaseConfigByName.currqualityIndex].Quality;
				text = "C" + heroBaseConfigByName.CardId + DataSource.GetImageInfo(quality);
				break;
			}
			case 1:
			{
				biaoZhis[i].alpha = 1f;
				biaoZhis[i].spriteName = "C401444";
				HeroConfig heroBaseConfigByName = UIDataManager.Instance.GetHeroBaseConfigByName(sociatyDrawConfig.Name);
				if (heroBaseConfigByName == null)
				{
					continue;
				}
				int quality = heroBaseConfigByName.lvData[heroBaseConfigByName.currqualityIndex].Quality;
				text = "C" + heroBaseConfigByName.CardId + DataSource.GetImageInfo(quality);
				break;
			}
			case 2:
			{
				biaoZhis[i].alpha = 1f;
				biaoZhis[i].spriteName = "wujianglingshi";
				string name = sociatyDrawConfig.Name;
				ZhuLingStoneConfig zhuLingConfig = UIDataManager.Instance.GetZhuLingConfig(name);
				text = "NoteLingSprite" + zhuLingConfig._id;
				break;
			}
			case 3:
				biaoZhis[i].alpha = 0f;
				text = "tianfudian";
				break;
			case 4:
			{
				biaoZhis[i].alpha = 0f;
				KillBookConfig killBookConfig = UIDataManager.Instance.GetKillBookConfig(sociatyDrawConfig.Name);
				text = "T" + killBookConfig._id;
				break;
			}
			case 5:
				biaoZhis[i].alpha = 0f;
				text = "coin1";
				break;
			case 6:
				biaoZhis[i].alpha = 0f;
				text = "gold";
				break;
			}
			prizes[i].spriteName = text;
		}
	}

	private void playRotaion(float angle)
	{
		// Resets the pointer to zero so the target angle is measured from the same starting
		// orientation on every draw.
		zhizhen.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		isEndMove = false;
		curAngel = 0f;
		aimAngle = angle;
		moveOnComplete();
	}

	/// <summary>
	/// Each call starts one tween and re-enters through onComplete. While 180 or more remains, it
	/// adds 180 to curAngel. Once less remains, it subtracts the remainder and sets isEndMove, so
	/// the next callback stops. Trace for 840: 180, 360 (reset to 0), 180, 360 (reset to 0), and
	/// then the remaining 120 gives a final -120.
	/// </summary>
	private void moveOnComplete()
	{
		if (isEndMove)
		{
			return;
		}
		if (aimAngle < 180f)
		{
			isEndMove = true;
			curAngel -= aimAngle;
		}
		else
		{
			curAngel += 180f;
			aimAngle -= 180f;
		}
		Log.Cly("curAngel:" + curAngel);
		LeanTween.rotateZ(zhizhen, curAngel, 0.5f).onComplete = moveOnComplete;
		// The tween toward 360 has already started, so this reset only changes the base for the
		// next step, keeping curAngel between 0 and 360.
		if (curAngel == 360f)
		{
			curAngel = 0f;
		}
	}

	private void showGainRewadMenbers()
	{
		Cmds1.GetSociatyDrawList(delegate(SociatyDrawShowListConfig data)
		{
			// A null MaxItemRole is shown as an empty label.
			LastWinnerLab.text = ((data.MaxItemRole != null) ? data.MaxItemRole : string.Empty);
			if (data.DrawShowStr == null)
			{
				winersLab.text = string.Empty;
			}
			else
			{
				// Clears first so the window holds only the server's list; a list longer than 10
				// keeps only its last 10 entries.
				winsStrArr.Clear();
				foreach (string item in data.DrawShowStr)
				{
					addTxt(item);
				}
			}
		}, null);
	}
}
