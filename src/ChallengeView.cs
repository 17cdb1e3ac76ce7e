/*
 * Main arena challenge panel. InitStatic finds the buttons, labels and six rank-digit sprites and
 * wraps five defence card slots. It also builds the ranking, record and detail sub-views and
 * clones the rival slot into five slots 170 units apart. The mediator drives the panel through
 * SetMainViewInfo (rank digits, attempts, defence cards and fight power) and SetChallengeRoles
 * (rivals sorted by rank). Buttons report back either through the onClickBtn delegate or through
 * PureMVC notifications such as REFRESH_CHALLENGE and OPEN_EMBATTLE. The record and detail views
 * are static, so ChallengeRankView and other code reach them without holding this panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChallengeView : BasePanel
{
    /// <summary>
    /// Order matters: indices 0 to 5 are rule, ranking, record, set cards, buy chance and refresh,
    /// matching the handlers wired in AddEvent.
    /// </summary>
    public List<UIButton> ArenaBtns = new List<UIButton>();

    GameObject closeBtn;
    /// <summary>
    /// Assigned by ChallengeMediator.AddEvent; receives the clicked object's name.
    /// </summary>
    public StringDelegate onClickBtn;
    public GameObject MainViewGO;
    public UILabel MyRankingUiLabel;
   
    /// <summary>
    /// Six digit sprites, one per character of the rank string.
    /// </summary>
    List<UISprite> numbers;

    public UILabel MyChallengeTimeUiLabel;
    public UILabel MyFightUiLabel;
    public GameObject RuleGO;

    public UILabel RuleUiLabel;
    public UIButton RuleCloseBtn;

    public List<DefendCardItemView> DefendCards = new List<DefendCardItemView>();
    DefendCardView defendCardView;

    ChallengeRankView rankingView;
    /// <summary>
    /// Static and replaced on each InitStatic; ChallengeRankView reads the detail view from here.
    /// </summary>
    public static RecordView recordView;
    public static ChallengeRoleDetailView challengeRoleDetailView;

    public List<ChallengeRoleItem> ChallengeRoles = new List<ChallengeRoleItem>();
    public ChallengeView(GameObject go)
        : base(go)
    {

    }

	protected override void InitStatic()
	{
		MainViewGO = mTrans.FindChild("Center/MainView").gameObject;
		closeBtn = mTrans.FindChild("Btn_Close").gameObject;

		// Each lookup's result is appended in the order AddEvent indexes it.
		var tmp = (MainViewGO.transform.FindChild("MyRoleInfo/Btns/Button_Rule").gameObject).GetComponent<UIButton>();
		ArenaBtns.Add(tmp);
		tmp = (MainViewGO.transform.FindChild("MyRoleInfo/Btns/Button_Ranking").gameObject).GetComponent<UIButton>();
		ArenaBtns.Add(tmp);
		tmp = (MainViewGO.transform.FindChild("MyRoleInfo/Btns/Button_Record").gameObject).GetComponent<UIButton>();
		ArenaBtns.Add(tmp);
		tmp = (MainViewGO.transform.FindChild("Defend/Button_SetCards").gameObject).GetComponent<UIButton>();
		ArenaBtns.Add(tmp);

		tmp = (MainViewGO.transform.FindChild("MyRoleInfo/Btns/Button_buychance").gameObject).GetComponent<UIButton>();
		ArenaBtns.Add(tmp);
		tmp = (MainViewGO.transform.FindChild("MyRoleInfo/Btns/Button_refresh").gameObject).GetComponent<UIButton>();
		ArenaBtns.Add(tmp);

		MyRankingUiLabel = (MainViewGO.transform.FindChild("MyRoleInfo/Ranking/Label_Ranking").gameObject).GetComponent<UILabel>();

		numbers = new List<UISprite>();
		for (int i = 0; i < 6; i++)
		{
			// Sprite0 to Sprite5 become numbers[0] to numbers[5], left to right by index.
			numbers.Add(MainViewGO.transform.FindChild("MyRoleInfo/Ranking/Numbers/Sprite" + i).GetComponent<UISprite>());
		}

		MyChallengeTimeUiLabel = (MainViewGO.transform.FindChild("MyRoleInfo/Chance/Label_Time").gameObject).GetComponent<UILabel>();
		MyFightUiLabel = (MainViewGO.transform.FindChild("MyRoleInfo/Fight/Label_Ranking").gameObject).GetComponent<UILabel>();

		RuleGO = mTrans.FindChild("Center/Rule").gameObject;
		RuleUiLabel = (mTrans.FindChild("Center/Rule/Panel/Label").gameObject).GetComponent<UILabel>();

		RuleCloseBtn = (mTrans.FindChild("Center/Rule/Button_Close").gameObject).GetComponent<UIButton>();

		rankingView = new ChallengeRankView(mTrans.FindChild("Center/Ranking").gameObject);
		recordView = new RecordView(mTrans.FindChild("Center/Record").gameObject);
        challengeRoleDetailView = new ChallengeRoleDetailView(mTrans.FindChild("Center/RoleDetail").gameObject);
		// Five defence card views, DefendCardPrefab0 to DefendCardPrefab4, indexed by formation
		// position in SetDefendCards.
		for (int i = 0; i < 5; i++)
		{
			GameObject cardGameObject = MainViewGO.transform.FindChild("Defend/Cards/DefendCardPrefab" + i).gameObject;
			DefendCardItemView defendCardItemView = new DefendCardItemView(cardGameObject);
			DefendCards.Add(defendCardItemView);
		}

		GameObject firstRoleGameObject = MainViewGO.transform.FindChild("Challenge/Role").gameObject;
		Vector3 bornPosition = firstRoleGameObject.transform.localPosition;
		ChallengeRoleItem challengeRoleItem = new ChallengeRoleItem(firstRoleGameObject);
		ChallengeRoles.Add(challengeRoleItem);
		// Four clones of the rival slot are placed 170 units apart, so slot 4 sits 680 units right
		// of slot 0.
		for (int i = 1; i < 5; i++)
		{
			GameObject cardGameObject = UnityEngine.Object.Instantiate(firstRoleGameObject) as GameObject;
			UITool.AddChild(cardGameObject, firstRoleGameObject.transform.parent.gameObject);
			cardGameObject.transform.localPosition = bornPosition + new Vector3(i * 170, 0, 0);
			challengeRoleItem = new ChallengeRoleItem(cardGameObject);
			ChallengeRoles.Add(challengeRoleItem);
		}
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
		EventDelegate.Add(ArenaBtns[0].onClick, ClickRuleBtn);
		EventDelegate.Add(ArenaBtns[1].onClick, ClickRankingBtn);
		EventDelegate.Add(ArenaBtns[2].onClick, ClickRecordBtn);
		EventDelegate.Add(ArenaBtns[3].onClick, ClickSetCardsBtn);
		EventDelegate.Add(ArenaBtns[4].onClick, buyChanceBtn);/* 购买 挑战次数  按钮 */
		EventDelegate.Add(ArenaBtns[5].onClick, refreshChangeler);
		EventDelegate.Add(RuleCloseBtn.onClick, ClickRuleClose);
	}

	private void OnBtnClicked(GameObject source)
	{
		// Forwards the object name, for example "Btn_Close", which the mediator turns into Close.
		if (onClickBtn != null)
			onClickBtn(source.name);
	}

	void refreshChangeler()
	{
		// The mediator handles this by refetching rivals without the 30 minute check.
		PureMVC.Patterns.Facade.Instance.SendNotification("REFRESH_CHALLENGE");
	}

	void buyChanceBtn()
	{
		UIDataManager.Instance.BuyShopItem(BuyShopItemType.BuyJJCNum);
    }

	void ClickRuleBtn()
	{
		AudioTool.PlaySound("Ui_button.mp3");
		ShowRuleGO();
	}

	void ClickRankingBtn()
	{
		AudioTool.PlaySound("Ui_button.mp3");
		rankingView.Show(true);
	}

	void ClickRecordBtn()
	{
		AudioTool.PlaySound("Ui_button.mp3");
		ShowRecordGO();
	}

	void ClickSetCardsBtn()
	{
		AudioTool.PlaySound("Ui_button.mp3");
		// The flag is set before the notification so it is already in place when OPEN_EMBATTLE is
		// handled.
		UiEmbattle.IsDefence = true;

		Debug.Log("璋冩暣闃靛瀷!");
		PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_EMBATTLE");
	}

	void SetMyRankingUiLabel(string ranking)
	{
		MyRankingUiLabel.text = ranking;
		// All digits are hidden first, then one sprite is shown per character: "123" shows Sprite0
		// to Sprite2 named "1", "2" and "3", and hides the other three.
		foreach (var num in numbers)
		{
			num.alpha = 0;
		}
		for (int i = 0, count = ranking.Length; i < count; i++)
		{
			string num = ranking.Substring(i, 1);
			numbers[i].alpha = 1;
			numbers[i].spriteName = num;
		}
	}

	void SetMyChallengeTimeUiLabel(string time)
	{
		// NGUI color markup: "0" is shown red, anything else green, and "[-]" ends the color, so
		// "3" becomes "[32CD32]3[-] / 5".
		string color = time == "0" ? "[ff0000]" : "[32CD32]";
		MyChallengeTimeUiLabel.text = color + time + "[-] / 5";
	}

	void SetMyFightUiLabel(string value)
	{
		MyFightUiLabel.text = value;
	}

	public void SetMainViewInfo(string ranking,string challengeTime, Role role)
	{
		SetMyRankingUiLabel(ranking);
		SetMyChallengeTimeUiLabel(challengeTime);

		SetDefendCards(role);
	}
	void SetDefendCards(Role role)
	{
        // Sum of HeroFightNum over the cards shown, written to the fight label.
        double myFightvalue = 0;
        if (role == null)
        {
            Debug.Log(" -------------------- 鑷?繁鐨勯槻瀹堥樀瀹鸽瑙掕壊淇℃伅role is null -------------------- melvifen ");
            return;
        }
        // A null wave list is only logged; the method goes on to the battle config lookups.
        if (role.DefaultZhen.Waves == null)
        {
            Debug.Log(" -------------------- role.DefaultZhen.Waves is null -------------------- melvifen ");
        }
        // Source order: battle config 2; if it holds no hero, battle config 1; if that list is
        // null or empty, the first wave of role.DefaultZhen; otherwise a server request for the
        // formation.
        List<BattleConfig> battleConfigs = UIDataManager.Instance.GetBattleConfig(2);/*2守卫阵型*/
        if (CheckTeamIsNull(battleConfigs))
        {
            battleConfigs = UIDataManager.Instance.GetBattleConfig(1);
        }
        if (battleConfigs != null && battleConfigs.Count > 0)
        {
            // Blanks all five cards first, so positions without a hero stay empty.
            foreach (var card in DefendCards)
            {
                card.SetDefendCardInfo(string.Empty, null);
            }

            string cardImageName = string.Empty;
            for (int i = 0, count = battleConfigs.Count; i < count; i++)
            {
                // Empty positions are skipped but keep their index, so card i always matches
                // formation position i.
                if (battleConfigs[i].hero == null)
                    continue;

                string cardId = battleConfigs[i].hero.CardId;
                int quality = battleConfigs[i].hero.lvData[battleConfigs[i].hero.CurrQualityIndex].Quality;

                //尝试获取战斗力
                myFightvalue += battleConfigs[i].hero.HeroFightNum();

                // A quality of 4 is raised to 5 when Config.GetIsFirstCardName accepts the hero
                // name; the image name is "C", then the card id, then the suffix from
                // DataSource.GetImageInfo for that quality.
                if (Config.GetIsFirstCardName(battleConfigs[i].hero.Name) && quality == 4)
                {
                    quality = 5;
                }
                cardImageName = "C" + cardId + DataSource.GetImageInfo(quality);
                DefendCards[i].SetDefendCardInfo(cardImageName, battleConfigs[i].hero);
            }

            SetMyFightUiLabel(myFightvalue.ToString());
        }
        else if (role.DefaultZhen.Waves != null && role.DefaultZhen.Waves[0] != null)
        {
            // This path reads the formation already held in role.DefaultZhen, with no request.
            Debug.Log(" -------------------- zhenConfig.Waves[0].Heros.Count  -------------------- melvifen " + role.DefaultZhen.Waves[0].Heros.Count);

            string cardImageName = string.Empty;
            List<HeroConfig> list = new List<HeroConfig>();
            foreach (var hero in role.DefaultZhen.Waves[0].Heros.Values)
            {
                list.Add(hero);
            }

            for (int i = 0; i < list.Count; i++)
            {
                int quality = list[i].lvData[list[i].CurrQualityIndex].Quality;
                if (Config.GetIsFirstCardName(list[i].Name) && quality == 4)
                {
                    quality = 5;
                }
                cardImageName = "C" + list[i].CardId + DataSource.GetImageInfo(quality);
                DefendCards[i].SetDefendCardInfo(cardImageName, list[i]);

                //尝试获取战斗力
                myFightvalue += list[i].HeroFightNum();

            }

            SetMyFightUiLabel(myFightvalue.ToString());
            list.Clear();
            list = null;
        }
        else
        {
            // The fight label and cards are updated only when the formation response arrives.
            Cmds1.GetRoleZhen(role._id, (ZhenConfig zhenConfig) =>
            {
                string cardImageName = string.Empty;
                Debug.Log(" -------------------- zhenConfig.Waves[0].Heros.Count  -------------------- melvifen " + zhenConfig.Waves[0].Heros.Count);
                List<HeroConfig> list = new List<HeroConfig>();
                foreach (var hero in zhenConfig.Waves[0].Heros.Values)
                {
                    list.Add(hero);
                }

                for (int i = 0; i < list.Count; i++)
                {
                    int quality = list[i].lvData[list[i].CurrQualityIndex].Quality;
                    if (Config.GetIsFirstCardName(list[i].Name) && quality == 4)
                    {
                        quality = 5;
                    }
                    cardImageName = "C" + list[i].CardId + DataSource.GetImageInfo(quality);
                    DefendCards[i].SetDefendCardInfo(cardImageName, list[i]);
                    //尝试获取战斗力
                    myFightvalue += list[i].HeroFightNum();
                }

                SetMyFightUiLabel(myFightvalue.ToString());
                list.Clear();
                list = null;
            });
        }
    }

    /// <summary>
    /// 检查阵形是否为空
    /// </summary>
    private bool CheckTeamIsNull(List<BattleConfig> battleConfigs)
    {
        // An empty list has no hero either and returns true, which moves the lookup on to battle
        // config 1.
        foreach (var battleconfig in battleConfigs)
        {
            if (battleconfig.hero != null)
            {
                return false;
            }
        }
        return true;
    }

    public void SetChallengeRoles(Dictionary<int, Role> list)
    {
        // Null rivals are dropped, then the rest are sorted ascending by jjcRank so slot 0 gets
        // the best ranked rival; slots past the rival count keep their previous content.
        List<Role> PvPRival = new List<Role>();

		foreach (Role rival in list.Values)
		{
			if(rival==null)
			{
				continue;
			}

			PvPRival.Add(rival);
		}

        PvPRival = PvPRival.OrderBy(role => role.jjcRank).ToList();

        for (int i = 0, count = PvPRival.Count; i < count; i++)
        {
			ChallengeRoles[i].ResetItemVO(PvPRival[i]);

        }
    }

    public void ShowRuleGO()
    {
        if (!NGUITools.GetActive(RuleGO))
            NGUITools.SetActive(RuleGO, true);

        // Called with no argument, so the rule text keeps whatever the label already holds.
        SetRuleUiLabel();
    }

    public void CloseRuleGO()
    {
        if (NGUITools.GetActive(RuleGO))
            NGUITools.SetActive(RuleGO, false);
    }

    void SetRuleUiLabel(string content = null)
    {
        // Null or empty content leaves the label unchanged.
        if (!string.IsNullOrEmpty(content))
        {
            RuleUiLabel.text = content;
        }
    }

    void ClickRuleClose()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        CloseRuleGO();
    }

    public void ShowRecordGO()
	{
		// Returns early when the record view is already active, so an open record view is not
		// shown again.
		if (NGUITools.GetActive(recordView.RecordGO)) return;

		recordView.Show(true);
	}

}
