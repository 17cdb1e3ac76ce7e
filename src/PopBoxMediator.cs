/*
 * Drives a shared pop-up panel that shows one of several tabs: hero menu, card purchase, hero or
 * fragment sort, guild skill upgrade, and card selling. Notifications set vo and currTab before
 * OpenView, while the two OpenHeroCardSort overloads set a sort callback and the tab directly.
 * Open copies both into PopBoxView, whose Show then displays the matching tab. Each tab's clicks
 * arrive as button names, and most handlers close the pop-up, sometimes after a server command
 * whose callback updates UIDataManager.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using System;

public class PopBoxMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "PopBoxMediator";

    private PopBoxView view;
    private PopBoxView.Tab currTab;
    /// <summary>
    /// Set by the OpenHeroCardSort overloads and kept after closing, so later sort clicks call the
    /// most recently supplied callback.
    /// </summary>
    HeroCardSort sortCallback;
    PartCardSort PartSortCallback;
    public delegate void HeroCardSort(HeroCardSortType type);
    public delegate void PartCardSort(DebrisCardSortType type);

    /// <summary>
    /// Notification body handed to the view. Its expected type depends on the tab, for example a
    /// CardGridItem for the hero menu and a BagCardView.SellView for selling.
    /// </summary>
    private object vo;
    /// <summary>
    /// Reused list of bag indices passed to the bag selector.
    /// </summary>
    private List<int> filterIndex;

    /// <summary>
    /// The last chosen sort types persist between openings.
    /// </summary>
    HeroCardSortType cardSortType;
    DebrisCardSortType partCardSortType;

    public static readonly PopBoxMediator Instance = new PopBoxMediator();
    public PopBoxMediator() : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Fourth;
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            NotifyDef.OPEN_HERO_MENU,
            NotifyDef.OPEN_GUILD_SKILL_UPGRADE,
            NotifyDef.OPEN_SELLCARD
        };
    }

    public override void HandleNotification(INotification notification)
    {


        // vo is replaced for every notification before the tab is chosen.
        vo = notification.Body;
        switch (notification.Name)
        {
            case NotifyDef.OPEN_HERO_MENU:
                currTab = PopBoxView.Tab.HeroMenu;
                break;
            case NotifyDef.OPEN_GUILD_SKILL_UPGRADE:
                currTab = PopBoxView.Tab.GuildSkillUpgrade;
                break;
            case NotifyDef.OPEN_SELLCARD:
                currTab = PopBoxView.Tab.SellCard;
                break;
        }
        OpenView();
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("PopBox", UITool.PanelType.Center);
        baseView = view = new PopBoxView(go);
        recordLast = false;
        base.Init();
    }

    protected override void Open()
    {
        // Both values must be on the view before base.Open, because PopBoxView.Show calls ShowTab,
        // which reads them.
        view.currTab = currTab;
        view.vo = vo;
        base.Open();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
        view.heroMenu.onClickBtn = OnClickMenuBtn;
        view.cardBuy.onClickBtn = OnClickCardBuyBtn;
        view.heroSort.onClickBtn = OnClickHeroSortBtn;
        view.guildSkillUpgrade.onClickBtn = OnClickGuildSkillUpgradeBtn;
        view.sellCard.onClickBtn = OnClickSellCardBtn;

    }



    private void OnClickSellCardBtn(string source)
    {
        switch (source)
        {
            case "Cannel":
                Close();
                break;
            case "SellBtn":
                UITool.ShowLoading(true);
                // The coin balance is captured and CoinType is set to 8 before the request.
                // LogUserCoin runs only after the response's RoleInfo has been applied.
                StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
                StatisticsManager.Instance.CoinType = 8;
                // The server gets the selected ids. The callback removes each sold HeroConfig from
                // the local bag, then refreshes the main role display and the bag.
                Cmds1.SellCards(view.sellCard.sellIDs, delegate(RoleInfo data)
                {
                    UIDataManager.Instance.role.RoleInfo = data;
                    List<HeroConfig> selllist = view.sellCard.sellList;
                    for (int i = 0, imax = selllist.Count; i < imax; i++)
                    {
                        UIDataManager.Instance.Bag.Remove(selllist[i]);
                    }
                    Facade.Instance.SendNotification(NotifyDef.UPDATE_ROLE_INFO);//更新主界面角色属性
                    Facade.Instance.SendNotification(NotifyDef.UPDATE_BAG);
                    Close();
                    UITool.ShowLoading(false);
                    StatisticsManager.Instance.LogUserCoin();
                });
                break;
        }
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Mask":
                Close();
                break;
        }
    }

    private void OnClickMenuBtn(string source)
    {
        // Every menu button closes the pop-up first, including Close and Item1, which do nothing
        // else.
        Close();
        switch (source)
        {
            case "Close":
                break;
            case "Item0":
                // The current head card's bag index goes into the filter list before the bag
                // selector opens in HeadCard mode, targeting that same card item.
                if (filterIndex == null)
                {
                    filterIndex = new List<int>();
                }
                filterIndex.Clear();
                if (view.heroMenu.heroItem.vo != null)
                    filterIndex.Add(UIDataManager.Instance.GetBagIndex(view.heroMenu.heroItem.vo));
                UITool.OpenBagSelect(filterIndex, null, view.heroMenu.heroItem, BagSelectMediator.Type.HeadCard);
                break;
            case "Item1":
                break;
            case "Item2":
                Facade.Instance.SendNotification(NotifyDef.OPEN_SYSTEM);
                break;
            case "Item3":
                SendNotification(NotifyDef.OPEN_ATLAS_VIEW);
                break;
        }
    }

    private void OnClickCardBuyBtn(string source)
    {
        switch (source)
        {
            case "Cannel":
                Close();
                break;
            case "OneTime":
                OneGetNewCard();
                break;
            case "TenTime":
                TenGetNewCard();
                break;
        }
    }

    private void OneGetNewCard()
    {
        // Friend-point prices are checked against Point, and every other unit is checked against
        // Diamond.
        if (view.cardBuy.priceInfo.Unit == PriceUnit.FriendPoint)
        {
            if (UIDataManager.Instance.role.RoleInfo.Point < view.cardBuy.priceInfo.Price)
            {
                UITool.ShowFloatMsg("友情点不足");
                UITool.chouka.Go_Close();
                return;
            }
        }
        else
        {
            if (UIDataManager.Instance.role.RoleInfo.Diamond < view.cardBuy.priceInfo.Price)
            {
                UITool.ShowFloatMsg("元宝不足");
                UITool.chouka.Go_Close();
                return;
            }
        }
        // A single draw needs one free bag slot. Each failed check shows a message, calls
        // UITool.chouka.Go_Close and returns before any request.
        if (UIDataManager.Instance.GetBagRemainNum() < 1)
        {
            UITool.ShowFloatMsg("背包格不足");
            UITool.chouka.Go_Close();
            return;
        }

        UITool.ShowLoading(true);
        Cmds1.GetNewCard((GetNewCardType)view.cardBuy.cardBuyType, delegate(RewardConfig data)
        {
            // 关闭引导
            switch (view.cardBuy.step)
            {
                case 6:
                    view.cardBuy.guide.SetActive(false);
                    view.cardBuy.IgnoreBox.SetActive(false);
                    Cmds1.SetTutorialStep(7, delegate(int param)
                    {
                        // The stored step comes from the server reply, while localGuideStep is set
                        // to the requested value.
                        UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                        UIDataManager.Instance.localGuideStep = 7;
                    });
                    Log.Cyd("抽完卡，新手步骤第七步");
                    DataSource.newguide = false;
                    break;
                case 10:
                    view.cardBuy.guide.SetActive(false);
                    Cmds1.SetTutorialStep(11, delegate(int param)
                    {
                        UIDataManager.Instance.localGuideStep = 11;
                        UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
                    });
                    DataSource.newguide = false;
                    break;

            }
            UITool.ShowLoading(false);
            Close();
            UIDataManager.Instance.AddRewardData(data);
        });
    }

    private void TenGetNewCard()
    {
        if (view.cardBuy.tenPriceInfo.Unit == PriceUnit.FriendPoint)
        {
            if (UIDataManager.Instance.role.RoleInfo.Point < view.cardBuy.tenPriceInfo.Price)
            {
                UITool.ShowFloatMsg("友情点不足");
                UITool.lianchou.Clear();
                return;
            }
        }
        else
        {
            if (UIDataManager.Instance.role.RoleInfo.Diamond < view.cardBuy.tenPriceInfo.Price)
            {
                UITool.ShowFloatMsg("元宝不足");
                UITool.lianchou.Clear();
                return;
            }
        }
        // Ten draws need ten free bag slots.
        if (UIDataManager.Instance.GetBagRemainNum() < 10)
        {
            UITool.ShowFloatMsg("背包格不足");
            UITool.lianchou.Clear();
            return;
        }
        UITool.ShowLoading(true);
        // Ten-draw types sit 6 above the single ones, so cardBuyType 1 requests GetNewCardType
        // value 7.
        Cmds1.GetNewCard((GetNewCardType)(view.cardBuy.cardBuyType + 6), delegate(RewardConfig data)
        {
            UITool.ShowLoading(false);
            Close();
            UIDataManager.Instance.AddRewardData(data);
        });
    }

    private void OnClickHeroSortBtn(string source)
    {
        // The same button names map to different enums depending on which sort tab is open.
        if (currTab == PopBoxView.Tab.HeroSort)
        {
            switch (source)
            {
                case "Country":
                    cardSortType = HeroCardSortType.Country;
                    break;
                case "Quality":
                    cardSortType = HeroCardSortType.Quality;
                    break;
                case "Career":
                    cardSortType = HeroCardSortType.Career;
                    break;
                case "CollectTime":
                    cardSortType = HeroCardSortType.CollectTime;
                    // 时间
                    break;
                case "Fight":
                    cardSortType = HeroCardSortType.Fight;
                    break;
                case "Attack":
                    cardSortType = HeroCardSortType.Attack;
                    // 攻击
                    break;
            }
            // The stored type is sent even when the name matched no case, so an unknown name
            // repeats the previous choice.
            if (sortCallback != null)
            {
                sortCallback(cardSortType);
            }
        }

        else if (currTab == PopBoxView.Tab.PartSort)
        {
            switch (source)
            {
                case "Country":
                    partCardSortType = DebrisCardSortType.Country;
                    break;
                case "Quality":
                    partCardSortType = DebrisCardSortType.Quality;
                    break;
                case "Career":
                    partCardSortType = DebrisCardSortType.Career;
                    break;
                // In the fragment tab, CollectTime and Attack return before the callback and
                // before Close, leaving the pop-up open.
                case "CollectTime":
                    // 时间
                    partCardSortType = DebrisCardSortType.Fight;
                    return;
                case "Fight":
                    partCardSortType = DebrisCardSortType.Fight;
                    break;
                case "Attack":
                    // 攻击
                    return;

            }
            if (PartSortCallback != null)
            {
                PartSortCallback(partCardSortType);
            }
        }
        // Close runs for every other path, including when neither sort tab is current.
        Close();
    }

    private void OnClickGuildSkillUpgradeBtn(string source)
    {
        switch (source)
        {
            case "Button1":
                break;
            case "Button2":
                break;
            case "Button3":
                break;
            case "Button4":
                break;
        }
    }

    /// <summary>
    /// Opens without a notification, so vo keeps whatever the last notification supplied; the
    /// overload is chosen by the delegate's type.
    /// </summary>
    public void OpenHeroCardSort(HeroCardSort callback)
    {
        sortCallback = callback;
        currTab = PopBoxView.Tab.HeroSort;
        OpenView();
    }
    public void OpenHeroCardSort(PartCardSort callback)
    {
        PartSortCallback = callback;
        currTab = PopBoxView.Tab.PartSort;
        OpenView();
    }
}
