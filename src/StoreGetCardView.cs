/*
 * Runs the store's card-draw screen: it shows friendship-point and diamond draw tabs, checks the
 * player's balance and free bag slots, sends the draw request, and passes the returned cards to
 * the draw animation views. InitStatic looks up all widgets, AddEvent binds the clicks, and Show
 * refreshes the prices, card art and guide state each time the view opens. Show also fetches
 * ShowCardConfig once when it is null. StoreCardBuyShow reads that config and the Cost3/Cost4
 * values that Show fills in, so the Famous popup expects Show to have run first. Two spine
 * previews load hero art asynchronously and play a random action when tapped.
 */
using UnityEngine;

public class StoreGetCardView : BaseView
{
    public enum MyGetCardType
    {
        FriPoint,
        MengMeng,
        Famous
    };
    public enum Tab
    {
        point1,
        point2,
        point3
    }

	public UILabel FriAmount;
    private HeroConfig vo1;
    private HeroConfig vo2;
    /// <summary>
    /// Kept between taps so consecutive taps on BG1 always pick a different animation than the one
    /// before.
    /// </summary>
    private int CurrentAniIndex1;

    public GameObject BG1;
    public GameObject BG2;

    public GameObject model0;
    public SkeletonAnimation modelAnim0;
    public GameObject model1;
    public SkeletonAnimation modelAnim1;


    public GameObject SpeBtn;

    public UILabel CostLabel1, CostLabel2, CostLabel3;
    /// <summary>
    /// Filled by CardTextureShow from cardPricesConfig: Cost1 point draw, Cost2 diamond draw, Cost3
    /// single and Cost4 ten-times draw of the Famous popup.
    /// </summary>
    public int Cost1, Cost2, Cost3, Cost4;

    /// <summary>
    /// Index 0 to 2 matches Tab1 to Tab3, so the Tab enum values can be used directly as indexes.
    /// </summary>
    private System.Collections.Generic.List<UITexture> cardTextures;

    public UILabel RefrashTimeLabel1, RefrashTimeLabel2;

    public VoidDelegate onClickConfirmBtn;

    /// <summary>
    /// Cast to GetNewCardType and used as the key into cardPricesConfig; handlers overwrite it just
    /// before each lookup.
    /// </summary>
    public int cardBuyType = 0;
    public PriceConfig priceInfo;

    public PriceConfig tenPriceInfo;


    private GameObject guide0;
    private GameObject IgnoreBox;
    private SpecialCardView specialCardView;

    /// <summary>
    /// 新手指引状态
    /// </summary>
    public int step;
    //武将抽取框
    public GameObject CardBuyShow;
    public GameObject CardBuyMask;
    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3;

    public GameObject CardBuyBtn1;
    public GameObject CardBuyBtn2;

    public MyGetCardType Type = MyGetCardType.Famous;

    public UISprite OneTimeCostSprite;
    public UISprite TenTimeCostSprite;

    public UILabel OneTimeCostAmount;
    public UILabel TenTimeCostAmount;

    private bool isLoading;

    public StoreGetCardView(GameObject go)
        : base(go)
    { }

    protected override void InitStatic()
    {
        // Every path is resolved once here; a missing child makes Find return null and the
        // following gameObject or GetComponent access throws.
        specialCardView = new SpecialCardView(mTrans.Find("SpecialCard").gameObject);

        FriAmount = mTrans.Find("FriPoint/FriAmount").GetComponent<UILabel>();

        BG1 = mTrans.Find("Mask/CardBuy/Tab1/BG1").gameObject;
        BG2 = mTrans.Find("Mask/CardBuy/Tab2/BG2").gameObject;

        SpeBtn = mTrans.Find("SpBtn").gameObject;

        model0 = mTrans.Find("Mask/CardBuy/Model0").gameObject;
        modelAnim0 = model0.GetComponent<SkeletonAnimation>();

        model1 = mTrans.Find("Mask/CardBuy/Model1").gameObject;
        modelAnim1 = model1.GetComponent<SkeletonAnimation>();

        CostLabel1 = mTrans.Find("Tab1/CardTexture/Cost").GetComponent<UILabel>();
        CostLabel2 = mTrans.Find("Tab2/CardTexture/Cost").GetComponent<UILabel>();
        CostLabel3 = mTrans.Find("Tab3/CardTexture/Sprite/Cost").GetComponent<UILabel>();

        cardTextures = new System.Collections.Generic.List<UITexture>();
        // i runs 1, 2, 3, giving "Tab1/CardTexture" to "Tab3/CardTexture".
        for (int i = 1; i < 4; ++i)
        {
            cardTextures.Add(mTrans.Find("Tab" + i + "/CardTexture").GetComponent<UITexture>());
        }

        RefrashTimeLabel1 = mTrans.Find("Tab2/CardTexture/RefTime1").GetComponent<UILabel>();
        RefrashTimeLabel2 = mTrans.Find("Tab3/CardTexture/Sprite/RefTime2").GetComponent<UILabel>();

        CardBuyBtn1 = mTrans.Find("Mask/CardBuy/Tab1/Button").gameObject;
        CardBuyBtn2 = mTrans.Find("Mask/CardBuy/Tab2/Button").gameObject;

        OneTimeCostSprite = mTrans.Find("Mask/CardBuy/Tab1/BG1/Sprite").GetComponent<UISprite>();
        TenTimeCostSprite = mTrans.Find("Mask/CardBuy/Tab2/BG2/Sprite").GetComponent<UISprite>();

        OneTimeCostAmount = mTrans.Find("Mask/CardBuy/Tab1/BG1/Amount").GetComponent<UILabel>();
        TenTimeCostAmount = mTrans.Find("Mask/CardBuy/Tab2/BG2/Amount").GetComponent<UILabel>();

        CardBuyShow = mTrans.Find("Mask").gameObject;
        Btn1 = mTrans.Find("Tab1/Button").gameObject;
        Btn2 = mTrans.Find("Tab2/Button").gameObject;
        Btn3 = mTrans.Find("Tab3/Button").gameObject;

        IgnoreBox = mTrans.Find("IgnoreBox").gameObject;
        guide0 = mTrans.Find("Guide0").gameObject;

        TipsManger.Instance.RegisterTips(mTrans.Find("FriPoint").gameObject, "与好友一同战斗获得，可用于抽卡中", Vector3.zero, TipsManger.Layer.NORMAL);
    }

	protected override void AddEvent()
    {
        // Both background panels share one handler, which tells them apart by GameObject name, so
        // BG1 and BG2 must keep those names.
        MouseClickEvent.Get(BG1).onClick = OnClickModel;
        MouseClickEvent.Get(BG2).onClick = OnClickModel;

        MouseClickEvent.Get(Btn1).onClick = OnClickBtn1;
        MouseClickEvent.Get(Btn2).onClick = OnClickBtn2;
        MouseClickEvent.Get(Btn3).onClick = OnClickBtn3;

        MouseClickEvent.Get(CardBuyShow).onClick = OnClickCardBuyShow;
        MouseClickEvent.Get(CardBuyBtn1).onClick = OnClickCardBuyBtn1;
        MouseClickEvent.Get(CardBuyBtn2).onClick = OnClickCardBuyBtn2;
        MouseClickEvent.Get(SpeBtn).onClick = OnClickSpeBtn;
        
    }    

    private void OnClickModel(GameObject source)
    {
        switch (source.name)
        {
            case "BG1":
                // The remembered index is passed in so the new pick differs from the last; for
                // example, after 2 the result is 0, 1 or 3.
                CurrentAniIndex1 = GetRandomValue(CurrentAniIndex1);

                SkeletonAnimation sk = model0.GetComponent<SkeletonAnimation>();
                // Resets slot attachments first so nothing left over from the previous action
                // shows in the new one.
                sk.skeleton.SetSlotsToSetupPose();

                switch (CurrentAniIndex1)
                {
                    case 0:
                        // One-shot actions queue a looping Idle with delay 0, so the model goes
                        // back to Idle when the action ends; Walk in case 2 loops and queues
                        // nothing.
                        sk.state.SetAnimation(0, "Attack", false);
                        sk.state.AddAnimation(0, "Idle", true, 0);
                        break;

                    case 1:
                        sk.state.SetAnimation(0, "Skill", false);
                        sk.state.AddAnimation(0, "Idle", true, 0);
                        break;

                    case 2:
                        sk.state.SetAnimation(0, "Walk", true);
                        break;

                    case 3:
                        sk.state.SetAnimation(0, "Win", false);
                        sk.state.AddAnimation(0, "Idle", true, 0);
                        break;
                }
                break;

            case "BG2":
                // Unlike BG1, this index starts at 0 on every tap, so GetRandomValue returns only
                // 1, 2 or 3 and the second model never plays Attack from a tap.
                int CurrentAniIndex2 = 0;
                CurrentAniIndex2 = GetRandomValue(CurrentAniIndex2);

                SkeletonAnimation sk1 = model1.GetComponent<SkeletonAnimation>();
                sk1.skeleton.SetSlotsToSetupPose();

                switch (CurrentAniIndex2)
                {
                    case 0:
                        sk1.state.SetAnimation(0, "Attack", false);
                        sk1.state.AddAnimation(0, "Idle", true, 0);
                        break;

                    case 1:
                        sk1.state.SetAnimation(0, "Skill", false);
                        sk1.state.AddAnimation(0, "Idle", true, 0);
                        break;

                    case 2:
                        sk1.state.SetAnimation(0, "Walk", true);
                        break;

                    case 3:
                        sk1.state.SetAnimation(0, "Win", false);
                        sk1.state.AddAnimation(0, "Idle", true, 0);
                        break;
                }
                break;
        }
    }

    private int GetRandomValue(int currenIndex)
    {
        // The int overload excludes the upper bound, so values are 0 to 3; on a repeat the method
        // calls itself until it gets a different value, which takes a few tries on average.
        int value = Random.Range(0, 4);
        if (currenIndex == value)
            return GetRandomValue(currenIndex);
        else
            return value;
    }

    private void OnClickSpeBtn(GameObject ob)
    {
        specialCardView.Show(true);
    }

    /// <summary>
    /// 点击【抽卡】Tab页上的【友情点】按钮
    /// </summary>
    /// <param name="ob"></param>
    private void OnClickBtn1(GameObject ob)
    {
        // Tab.point1 is 0, so the price comes from the cardPricesConfig entry whose GetNewCardType
        // value is 0.
        cardBuyType = (int)Tab.point1;
        priceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)cardBuyType];
        if (UIDataManager.Instance.role.RoleInfo.Point < priceInfo.Price)
        {
            UITool.ShowFloatMsg("友情点不足");
            UITool.chouka.Go_Close();
            return;
        }

        // A draw needs at least one free bag slot; the message box routes its answer to isfull,
        // and the animation view is closed either way.
        if (UIDataManager.Instance.GetBagRemainNum() < 1)
        {
            MsgBox.Instance.Show(isfull, string.Empty, "您的武将存放位置不足？", "强化武将", "购买背包");
            UITool.chouka.Go_Close();
            return;
        }

        UITool.ShowLoading(true);
        // The loading overlay stays up until the callback; the third argument passes no error
        // handler.
        Cmds1.GetNewCard(GetNewCardType.Point, (param) =>
        {
            UITool.ShowLoading(false);
            UIDataManager.Instance.AddRewardData(param);
            // Refreshes the label from the role's Point after AddRewardData has applied the server
            // result.
            ReSetFriPoint(priceInfo.Price);

            if (param.RewardCards != null && param.RewardCards.Count > 0)
            {
                UITool.chouka.ChouKaAnimationGo(param.RewardCards[0].GetHeroFromSimple(), OnClickBtn1);
            }
        }, null);
    }

    private void ReSetFriPoint(int cost_point)
    {
        FriAmount.text = UIDataManager.Instance.role.RoleInfo.Point.ToString();
    }

    /// <summary>
    /// Callback of the bag-full message box: when isClick is true it opens the character view on
    /// its Bag tab; otherwise it buys the bag expansion shop item and reports success.
    /// </summary>
    private void isfull(bool isClick)
    {
        Log.Cly(isClick + " isClick");
        if (isClick)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
        }
        else
        {
            UITool.ShowLoading(true);
            // The shop entry is looked up by the enum name BuyMaxBag, and its _id is what the
            // purchase request sends.
            ShopConfig config = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyMaxBag.ToString()];
            BuyData param = new BuyData()
            {
                BuyShopItemType = config._id,
            };

            Cmds1.BuyShopItem(param, (RewardConfig resultParam) =>
            {
                UIDataManager.Instance.AddRewardData(resultParam);
                UITool.ShowLoading(false);

                UITool.ShowFloatMsg("购买成功");
            }, null);
        }
    }

    /// <summary>
    /// //点击【抽卡】Tab页上的【钻石】按钮
    /// </summary>
    /// <param name="ob"></param>
    private void OnClickBtn2(GameObject ob)
	{
        // This local step is read at click time and shadows the field step set in Show; the
        // callback below captures this value.
        int step = UIDataManager.Instance.localGuideStep;
        if (step == 3)
        {
            // At guide step 3, hides the guide pointer and shows IgnoreBox while the draw is in
            // progress.
            guide0.SetActive(false);
            IgnoreBox.SetActive(true);
        }

        // Tab.point3 is 2, so the diamond button reads the price entry whose GetNewCardType value
        // is 2.
        cardBuyType = (int)Tab.point3;
        priceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)cardBuyType];

        int value;
        // When tspan3 is zero or negative the required diamonds drop to 0 and the draw goes ahead
        // whatever the balance; example: Price 280 and Diamond 100 block the draw while tspan3 is
        // positive and let it through once it is zero.
        if (mTrans.GetComponent<StoreGetCardTime>().tspan3.Ticks <= 0)
        {
            value = 0;
        }
        else
        {
            value = priceInfo.Price;
        }

        if (UIDataManager.Instance.role.RoleInfo.Diamond < value)
        {
           UITool.ShowFloatMsg("元宝不足");
            UITool.chouka.Go_Close();
            return;
        }

        if (UIDataManager.Instance.GetBagRemainNum() < 1)
		{
			MsgBox.Instance.Show (isfull, string.Empty, "您的武将存放位置不足？", "强化武将", "购买背包");
            UITool.chouka.Go_Close();
            return;
		}

		UITool.ShowLoading (true);
        // The diamond balance is recorded before the request so LogUserGold in the callback can
        // log it against the new balance.
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        StatisticsManager.Instance.GoldType = 51;
        
        Cmds1.GetNewCard (GetNewCardType.Diamond, (param) => {
			UITool.ShowLoading (false);

			UIDataManager.Instance.AddRewardData (param);

            if (param.RewardCards != null && param.RewardCards.Count > 0)
			{
                // The step advances only when cards came back; localGuideStep is set to 4 at once,
                // then overwritten with the step the server echoes.
                if (step == 3)
                {
                    UIDataManager.Instance.localGuideStep = 4;
                    Cmds1.SetTutorialStep(4, (pstep) =>
                    {
                        UIDataManager.Instance.localGuideStep = pstep;
                        UIManager.Instance.UnRegisterAllDisplay();
                        Chouka.BGuideDisableAgianBtn(4);
                    }, null);
                    
                }

                // The hero of the first reward card goes to the draw animation along with this
                // handler.
                UITool.chouka.ChouKaAnimationGo(param.RewardCards[0].GetHeroFromSimple(), OnClickBtn2);
			}

            StatisticsManager.Instance.LogUserGold();
        },null);
        // Runs right after the request is sent, not in its callback; the early returns above skip
        // it.
        NewGuildManager.Instance.removeGuild(cachedGO);
    }

	/// <summary>
	/// 点击【抽卡】Tab页上的【猛将】按钮
	/// </summary>
	/// <param name="ob">Ob.</param>
	private void OnClickBtn3(GameObject ob)
    {
		// The Famous tab only checks bag space here; the balance is checked when a draw is chosen
		// in the popup.
		if (UIDataManager.Instance.GetBagRemainNum() < 1)
		{
            MsgBox.Instance.Show (isfull, string.Empty, "您的武将存放位置不足？", "强化武将", "购买背包");
            UITool.chouka.Go_Close();

            return;
		}

        Type = MyGetCardType.Famous;
        StoreCardBuyShow();
        NewGuildManager.Instance.removeGuild(cachedGO);
    }

	/// <summary>
    /// 设置英雄模型
    /// </summary>
    void HeroResLoaded1(LoadHelper data)
    {
        if (!data.loadError)
        {
            GameObject result;
            // A WWW load yields the bundle's mainAsset, and any other load type gives the
            // GameObject directly.
            if (data.resType == LoadHelper.RESTYPE.WWW)
            {
                result = (GameObject)data.www.assetBundle.mainAsset;
            }
            else
            {
                result = data.gameObj;
            }

            // Fills in the skeleton reference from the "Model" child when the prefab lacks it; the
            // second preview does the same.
            if (result.GetComponent<HeroManager>().MySkeletonAnimation == null)
            { 
                result.GetComponent<HeroManager>().MySkeletonAnimation = result.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
            }
            // The preview borrows the loaded hero's skeleton data; Clear drops the asset's cached
            // data and Reset rebuilds the skeleton and state, so the mixes below are set on the
            // new state.
            SkeletonDataAsset skda = result.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
            modelAnim0.skeletonDataAsset = skda;
            modelAnim0.skeletonDataAsset.Clear();

            modelAnim0.Reset();
            // Crossfade times in seconds between the actions that OnClickModel plays.
            modelAnim0.state.Data.SetMix("Attack", "Idle", 0.5f);
            modelAnim0.state.Data.SetMix("Walk", "Idle", 0.5f);
            modelAnim0.state.Data.SetMix("Skill", "Idle", 0.35f);
            modelAnim0.state.Data.SetMix("Attack", "Walk", 0.2f);

            modelAnim0.state.SetAnimation(0, "Idle", true);

            // vo1 must already be set when this callback fires; StoreCardBuyShow assigns it before
            // starting the load.
            model0.name = "Hero_" + vo1.CardId;
            model0.SetActive(true);
        }
    }

    /// <summary>
    /// 设置英雄模型
    /// </summary>
    void HeroResLoaded2(LoadHelper data)
    {
        if (!data.loadError)
        {
            GameObject result;
            if (data.resType == LoadHelper.RESTYPE.WWW)
            {
                result = (GameObject)data.www.assetBundle.mainAsset;
            }
            else
            {
                result = data.gameObj;
            }
          

            // Same setup as HeroResLoaded1, but for model1 and vo2 from the Point5Hero list.
            if (result.GetComponent<HeroManager>().MySkeletonAnimation == null)
            {
                result.GetComponent<HeroManager>().MySkeletonAnimation = result.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
            }
            SkeletonDataAsset skda = result.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
            modelAnim1.skeletonDataAsset = skda;
            modelAnim1.skeletonDataAsset.Clear();

            modelAnim1.Reset();
            modelAnim1.state.Data.SetMix("Attack", "Idle", 0.5f);
            modelAnim1.state.Data.SetMix("Walk", "Idle", 0.5f);
            modelAnim1.state.Data.SetMix("Skill", "Idle", 0.35f);
            modelAnim1.state.Data.SetMix("Attack", "Walk", 0.2f);

            modelAnim1.state.SetAnimation(0, "Idle", true);
            model1.name = "Hero_" + vo2.CardId;
            model1.SetActive(true);
        }
    }
    /// <summary>
    /// 武将抽取框
    /// </summary>
    public void StoreCardBuyShow()
    {
        switch (Type)
        {

            case MyGetCardType.Famous:
                // Both ASCII and full-width commas separate names, and empty entries are dropped;
                // for example, "A,B，,C" gives A, B and C.
                string[] heroNameList4 = UIDataManager.Instance.ShowCardConfig.Point4Hero.Split(new string[2] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
                string[] heroNameList5 = UIDataManager.Instance.ShowCardConfig.Point5Hero.Split(new string[2] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);

                System.Random n5 = new System.Random();
                System.Random n6 = new System.Random();

                //每次进入界面生成一次随机数据
                int a = n6.Next(0, heroNameList5.Length);
                // Each list needs at least one name: Next(0, 0) returns 0, and indexing an empty
                // array then throws.
                int b = n5.Next(0, heroNameList4.Length);

                // vo1 comes from the Point4Hero list and vo2 from the Point5Hero list; the two
                // loads below finish asynchronously in any order.
                vo1 = UIDataManager.Instance.GetHeroBaseConfigByName(heroNameList4[b]);
                vo2 = UIDataManager.Instance.GetHeroBaseConfigByName(heroNameList5[a]);

                ResManager.Instance.getHeorRes(vo1.CardId, HeroResLoaded1);
                ResManager.Instance.getHeorRes(vo2.CardId, HeroResLoaded2);
                
                // Shows the Famous prices that CardTextureShow stored in Cost3 and Cost4.
                OneTimeCostAmount.text = Cost3.ToString();
                TenTimeCostAmount.text = Cost4.ToString();

                OneTimeCostSprite.spriteName = "gold";
                TenTimeCostSprite.spriteName = "gold";

                break;

            // The other two types show fixed amounts rather than config prices.
            case MyGetCardType.FriPoint:
                //普通抽卡（友情点）
                OneTimeCostAmount.text = "100";
                TenTimeCostAmount.text = "1000";

                OneTimeCostSprite.spriteName = "frdpoint";
                TenTimeCostSprite.spriteName = "frdpoint";
                break;

            case MyGetCardType.MengMeng:
                //猛将抽卡（元宝）
                 OneTimeCostAmount.text = "200";
                 TenTimeCostAmount.text = "2000";

                OneTimeCostSprite.spriteName = "gold";
                TenTimeCostSprite.spriteName = "gold";
                break;
        }

        // The popup opens whichever type is set; tapping the mask closes it outside the guide.
        CardBuyShow.SetActive(true);
    }
    private void OnClickCardBuyShow(GameObject ob)
    {
        // During the new-player guide, taps on the mask are ignored so the popup stays open.
        if (DataSource.newguide)
        {
            return;
        }
        CardBuyShow.SetActive(false);
    }
    private void OnClickCardBuyBtn1(GameObject ob)
    {
        switch (Type)
        {
            case MyGetCardType.Famous:
                // Uses price key 4 for the single Famous draw; like the diamond tab, it is free
                // when famouTimeSpan1 is zero or negative.
                cardBuyType = 4;
                priceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)cardBuyType];
                int value1;
                if (mTrans.GetComponent<StoreGetCardTime>().famouTimeSpan1.Ticks <= 0)
                {
                    value1 = 0;
                }
                else
                {
                    value1 = priceInfo.Price;
                }

                if (UIDataManager.Instance.role.RoleInfo.Diamond < value1)
                {
                    UITool.ShowFloatMsg("元宝不足");
                    UITool.chouka.Go_Close();
                    return;
                }

                // When the draw is refused, the method returns before removeGuild at the end.
                if (UIDataManager.Instance.GetBagRemainNum() < 1)
                {
                    MsgBox.Instance.Show(isfull, string.Empty, "您的武将存放位置不足？", "强化武将", "购买背包");
                    UITool.chouka.Go_Close();
                    return;
                }

                UITool.ShowLoading(true);
                StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
                StatisticsManager.Instance.GoldType = 51;

                Cmds1.GetNewCard(GetNewCardType.ProbDiamond, (param) =>
                {
                    UITool.ShowLoading(false);

                    UIDataManager.Instance.AddRewardData(param);

                    if (param.RewardCards != null && param.RewardCards.Count > 0)
                    {
                        UITool.chouka.ChouKaAnimationGo(param.RewardCards[0].GetHeroFromSimple(), OnClickCardBuyBtn1);
                    }

                    StatisticsManager.Instance.LogUserGold();
                }, null);
                break;

            case MyGetCardType.FriPoint:
                break;

            case MyGetCardType.MengMeng:
                break;
        }
        // Reached after a Famous request is sent, or directly for FriPoint and MengMeng, which do
        // nothing here.
        NewGuildManager.Instance.removeGuild(cachedGO);
    }
    //点击猛将十抽
    private void OnClickCardBuyBtn2(GameObject ob)
    {
        // Uses price key 5, and the price is read before the type switch, so it is always looked
        // up even when Type is not Famous.
        cardBuyType = 5;
        priceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)cardBuyType];
        switch (Type)
        {
            case MyGetCardType.Famous:
                if (UIDataManager.Instance.role.RoleInfo.Diamond < priceInfo.Price)
                {
                    UITool.ShowFloatMsg("元宝不足");
                    UITool.lianchou.Clear();
                    return;
                }

                // Ten cards need ten free bag slots, and failures clear the multi-draw view
                // instead of closing the single-draw one.
                if (UIDataManager.Instance.GetBagRemainNum() < 10)
                {
                    MsgBox.Instance.Show(isfull, string.Empty, "您的武将存放位置不足？", "强化武将", "购买背包");
                    UITool.lianchou.Clear();
                    return;
                }

                UITool.ShowLoading(true);
                StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
                StatisticsManager.Instance.GoldType = 51;

                Cmds1.GetNewCard(GetNewCardType.ProbDiamond10, (param) =>
                {
                    UITool.ShowLoading(false);

                    UIDataManager.Instance.AddRewardData(param);

                    if (param.RewardCards != null && param.RewardCards.Count > 0)
                    {
                        // All reward cards are converted to hero configs and shown together in the
                        // multi-draw view.
                        UITool.lianchou.Setup(UIDataManager.Instance.GetHeroConfigFromSimple(param.RewardCards), OnClickCardBuyBtn2);
                    }

                    StatisticsManager.Instance.LogUserGold();
                }, null);
                break;

            case MyGetCardType.FriPoint:

                break;

            case MyGetCardType.MengMeng:

                break;
        }
    }
    private void CardTextureShow()
    {
        foreach (var item in UIDataManager.Instance.cardPricesConfig)
        {

        }
        // Each price entry names a hero, which is resolved to its HeroConfig to build the card art
        // path.
        string pointInfo = UIDataManager.Instance.cardPricesConfig[GetNewCardType.Point].HeroName;
        string diamondInfo = UIDataManager.Instance.cardPricesConfig[GetNewCardType.Diamond].HeroName;
        string probDiamondInfo = UIDataManager.Instance.cardPricesConfig[GetNewCardType.ProbDiamond].HeroName;

        HeroConfig pointCard = UIDataManager.Instance.GetHeroBaseConfigByName(pointInfo);
        HeroConfig diamondCard = UIDataManager.Instance.GetHeroBaseConfigByName(diamondInfo);
        HeroConfig probDiamondCard = UIDataManager.Instance.GetHeroBaseConfigByName(probDiamondInfo);

        // The path is "Card/C" plus CardId plus the image suffix for the quality of the hero's
        // last lvData entry; for CardId 1001 it begins "Card/C1001".
        string textureName0 = "Card/C" + pointCard.CardId + DataSource.GetImageInfo(pointCard.lvData[pointCard.lvData.Count - 1].Quality);
        string textureName1 = "Card/C" + diamondCard.CardId + DataSource.GetImageInfo(diamondCard.lvData[diamondCard.lvData.Count - 1].Quality);
        string textureName2 = "Card/C" + probDiamondCard.CardId + DataSource.GetImageInfo(probDiamondCard.lvData[probDiamondCard.lvData.Count - 1].Quality);

        // Resources.Load with the as cast leaves the texture null when no texture exists at the
        // path.
        cardTextures[(int)Tab.point1].mainTexture = Resources.Load(textureName0, typeof(Texture)) as Texture;
        cardTextures[(int)Tab.point2].mainTexture = Resources.Load(textureName1, typeof(Texture)) as Texture;
        cardTextures[(int)Tab.point3].mainTexture = Resources.Load(textureName2, typeof(Texture)) as Texture;

        //点券价格
        int priceNum1 = UIDataManager.Instance.cardPricesConfig[GetNewCardType.Point].Price;
        //钻石价格
        int priceNum2 = UIDataManager.Instance.cardPricesConfig[GetNewCardType.Diamond].Price;
        //钻石价格 特卖
        int priceNum3 = UIDataManager.Instance.cardPricesConfig[GetNewCardType.ProbDiamond].Price;
        //钻石价格 十连--特定的===========
        int priceNum4 = UIDataManager.Instance.cardPricesConfig[GetNewCardType.ProbDiamond10].Price;

        // Caches the prices so StoreCardBuyShow can show them without another lookup.
        Cost1 = priceNum1;
        Cost2 = priceNum2;
        Cost3 = priceNum3;
        Cost4 = priceNum4;

        // A price of 0 is labelled "免费" instead of a number; Cost4 has no label here.
        CostLabel1.text = priceNum1 == 0 ? "免费" : priceNum1.ToString();
        CostLabel2.text = priceNum2 == 0 ? "免费" : priceNum2.ToString();
        CostLabel3.text = priceNum3 == 0 ? "免费" : priceNum3.ToString();
    }
    /// <summary>
    /// 新手引导
    /// </summary>
    public void ResetGuide()
    {
        // Hides both guide objects; Show then turns guide0 on again only at step 3.
        guide0.SetActive(false);
        IgnoreBox.SetActive(false);
    }

    public override void Show(bool isShow)
    {
        // The refresh below runs only when the view is being shown; hiding just calls the base.
        base.Show(isShow);

        if (isShow)
        {
            FriAmount.text = UIDataManager.Instance.role.RoleInfo.Point.ToString();
            CardTextureShow();
            ResetGuide();
            // Stores the step in the field; the click handlers read localGuideStep again for
            // themselves.
            step = UIDataManager.Instance.localGuideStep;
            Debug.Log("新手步骤是" + step);
            if (step == 3)
            {
                IgnoreBox.SetActive(false);
                guide0.SetActive(true);
            }
            else
            {
                IgnoreBox.SetActive(false);
                guide0.SetActive(false);
            }

            // Only the first Show with no ShowCardConfig fetches it, and the special card view
            // reads its config once the data arrives.
            if (UIDataManager.Instance.ShowCardConfig == null)
            {
                UITool.ShowLoading(true);
                Cmds1.GetShowCard((param) =>
                {
                    UIDataManager.Instance.ShowCardConfig = param;
                    specialCardView.GetSpCardConfig();
                    ProgressBar.Instance.Update(0.83f);
                    UITool.ShowLoading(false);
                }, null);
            }
        }
    }
}
