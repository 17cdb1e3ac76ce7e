/*
 * Builds and refreshes the point-currency shop panel. InitStatic binds eighteen GoodItem slots
 * under Main_main. GoodShow fills them from
 * UIDataManager.Instance.FriendnShopItemConfigDictionary, keeping only items whose MinLevel the
 * player's level meets. Show either fetches the list through GetWinShopDic or redraws from the
 * cached list, and it refetches when the estimated server hour is 7, 12 or 18 and the last fetch
 * came before that hour began. The refresh button opens a confirmation box; accepting it asks the
 * server for a new list, stores it and forces a redraw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public class FriendShopView : BaseView
{
    /// <summary>
    /// Last refresh time reported by the server. It stays at ticks 0 until GetWinShopDic succeeds,
    /// so any real hour compares later than it.
    /// </summary>
    private DateTime dataServerTime = new DateTime();
    /// <summary>
    /// Number of GoodN children bound in InitStatic, which is also the most slots GoodShow can
    /// fill.
    /// </summary>
    public int goodAmount = 18;
    public GameObject RefrashBtn;
    public List<GoodItem> GoodsList;
    public UILabel MoneyAmountLabel;

    // 刷新时间
    private List<int> flashtimes = new List<int>() { 7, 12, 18 };

    public FriendShopView(GameObject go) : base(go) { }

    /// <summary>
    /// Level used for the last full redraw. The value -1 means none has happened yet, so the first
    /// GoodShow always draws.
    /// </summary>
    int curlv = -1;

    /// <summary>
    /// Looks up each slot by its child path Main_main/GoodN and hides it. GoodShow later activates
    /// only the slots that have an item.
    /// </summary>
    protected override void InitStatic()
    {
        MoneyAmountLabel = mTrans.Find("Gold_icon/Fiend_lab").GetComponent<UILabel>();
        RefrashBtn = mTrans.Find("Flashstuff/Flash_Btn").gameObject;
        GoodsList = new List<GoodItem>();
        for (int i = 0; i < goodAmount; i++)
        {
            GoodsList.Add(mTrans.Find("Main_main/Good" + i.ToString()).GetComponent<GoodItem>());
            GoodsList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// While the current count stays below the max, the box offers a free refresh; otherwise it
    /// shows the price from shopConfigDic. Either answer goes to EnterRefrashBtn.
    /// </summary>
    private void OnClickRefrashBtn(GameObject ob)
    {
        int maxCount = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.FreeShopRefleshCostByPoint].MaxTime;
        int currentCount = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.ShopRefleshCostByPoint].CurrentTime;
        int price = UIDataManager.Instance.shopConfigDic[BuyShopItemType.ShopRefleshCostByPoint.ToString()].currPrice;
        if (currentCount < maxCount)
            MsgBox.Instance.Show(EnterRefrashBtn, string.Empty, "确定免费刷新吗？", "确定", "取消", true);
        else
            MsgBox.Instance.Show(EnterRefrashBtn, string.Empty, "确定花费" + price + "元宝刷新吗？", "确定", "取消", true);
    }

    /// <summary>
    /// Runs with the box's answer. Only an accept sends the refresh request, and the loading
    /// indicator is closed in the reply callback after the redraw.
    /// </summary>
    private void EnterRefrashBtn(bool isClick)
    {
        if (isClick)
        {
            //发送，更新界面
            UITool.ShowLoading();
            Cmds1.UpdateShopItemList(ShopItemType.PointNum, (param) =>
            {
                // Replaces the cached list with the server's new one and records the reply's
                // reward before drawing.
                UIDataManager.Instance.FriendnShopItemConfigDictionary = param.ShopItemList[ShopItemType.PointNum];
                UIDataManager.Instance.AddRewardData(param.Reward);
                // refresh is true so the level cache in GoodShow cannot skip drawing the new list.
                GoodShow(true);
                UITool.ShowLoading(false);
            }
            );
        }
    }

    protected override void AddEvent()
    {
        // Binds the click here because RefrashBtn is only found in InitStatic.
        MouseClickEvent.Get(RefrashBtn).onClick = OnClickRefrashBtn;
        base.AddEvent();
    }


    /// <summary>
    /// Redraws the slots from the cached list. Without refresh it returns early while the level
    /// matches curlv, so an unforced call only redraws after a level change. At level 20 with
    /// twelve items whose MinLevel is 20 or less, slots 0 to 11 are filled and 12 to 17 are hidden.
    /// </summary>
    private void GoodShow(bool refresh = false)
    {
        // There is nothing to draw until GetWinShopDic or the refresh reply has stored a list.
        if (UIDataManager.Instance.FriendnShopItemConfigDictionary == null) return;
        int lv = UIDataManager.Instance.role.RoleInfo.Level;
        if (lv == curlv && !refresh)
        {
            return;
        }
        curlv = lv;
        MoneyAmountLabel.text = UIDataManager.Instance.role.RoleInfo.Point.ToString();
        // Works on a copy so the level filter leaves the cached list unchanged.
        var tempList = new List<ShopItemConfig>(UIDataManager.Instance.FriendnShopItemConfigDictionary[ShopItemType.PointNum].ToArray());
        tempList = tempList.FindAll((a) => { return a.MinLevel <= lv; });
        var tmpdata = tempList.Count;
        for (int j = 0; j < GoodsList.Count; j++)
        {
            GoodsList[j].ShopItemType = ShopItemType.PointNum;
            // A slot is shown only when a filtered item exists for its index. Every slot gets the
            // shop type, including hidden ones.
            GoodsList[j].gameObject.SetActive(j < tmpdata);
        }
        for (int i = 0; i < tmpdata; i++)
        {
            GoodsList[i].gameObject.SetActive(true);
            GoodsList[i].MoneySprite.spriteName = "frdpoint";
            GoodsList[i].GoodCost.text = tempList[i].Price.ToString();
            GoodsList[i].good_cost = tempList[i].Price;
            GoodsList[i].good_type = ShopItemType.PointNum;
            GoodsList[i].good_name = tempList[i].ItemName;
            GoodsList[i].GoodDes = tempList[i].ShowTips;
            GoodsList[i].i = i;
            GoodsList[i].Is_buy = tempList[i].IsBuy;
            // Tag value this view writes into its slots; the other shop views write 1 and 3.
            GoodsList[i].type = 4;
            GoodsList[i].Good_id = tempList[i]._id;
            GoodsList[i].ItemDes = tempList[i].ItemDesc;
            // Looks up the background sprite on each draw before naming it; a Quality of 2 gives
            // kuang3.
            GoodsList[i].bgIcon = GoodsList[i].gameObject.transform.Find("Good_icon_bg").GetComponent<UISprite>();
            GoodsList[i].bgIcon.spriteName = "kuang" + (tempList[i].Quality + 1).ToString();

            // The hot marker is visible only when TNumber is 1.
            GoodsList[i].hot.alpha = (tempList[i].TNumber == 1 ? 1 : 0);

            RewardForShow reward = UIDataManager.Instance.GetRewardFromString(tempList[i].ItemDesc);
            GoodsList[i].rewardType = reward.RewardType;
            var goodname = tempList[i].ItemName;
            // Bought goods are greyed and show GoodSpriteS, while unbought ones are set back to
            // white. Both branches are needed because slots are reused across redraws.
            if (GoodsList[i].Is_buy)
            {
                GoodsList[i].GoodSprite.GetComponent<UISprite>().color = Color.gray;
                GoodsList[i].GoodFrame.color = Color.gray;
                GoodsList[i].GoodSpriteS.alpha = 1;
            }
            else
            {
                GoodsList[i].GoodSprite.GetComponent<UISprite>().color = Color.white;
                GoodsList[i].GoodFrame.color = Color.white;
                GoodsList[i].GoodSpriteS.alpha = 0;
            }
            // Each reward type takes its icon from its own config. Any other type leaves the icon
            // and frame from earlier draws.
            switch (reward.RewardType)
            {
                case RewardType.FragDic:
                    GoodsList[i].GoodFrame.spriteName = "suipian_icon";
                    GoodsList[i].GoodFrame.alpha = 1;
                    GoodsList[i].GoodFrame.width = 65;
                    GoodsList[i].GoodFrame.height = 65;
                    // Only the first fragment entry is drawn.
                    var FragName = reward.FragDic.Keys.ToList()[0];
                    GoodsList[i].GoodName.text = goodname;
                    var heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(FragName);
                    int quality = heroConfig.lvData[0].Quality;
                    // A quality of 4 is raised to 5 for names that GetIsFirstCardName accepts,
                    // before the icon suffix is chosen.
                    if (Config.GetIsFirstCardName(FragName) && quality == 4) quality = 5;
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "C" + heroConfig.CardId + DataSource.GetImageInfo(quality);
                    // Replaces the Quality frame set above with one based on the hero's ShowValue.
                    GoodsList[i].bgIcon.spriteName = "kuang" + (heroConfig.ShowValue + 1).ToString();
                    break;

                case RewardType.CardDic:
                    // The key holds a name and a quality separated by an ASCII or full-width
                    // comma; a key of X,3 gives name X and quality 3.
                    var card = reward.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                    var cardName = card[0];
                    var quality2 = Convert.ToInt32(card[1]);
                    var heroConfig2 = UIDataManager.Instance.GetHeroBaseConfigByName(cardName);
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "C" + heroConfig2.CardId + DataSource.GetImageInfo(quality2);
                    GoodsList[i].GoodName.text = goodname;
                    GoodsList[i].bgIcon.spriteName = "kuang" + (heroConfig2.ShowValue + 1).ToString();
                    GoodsList[i].GoodFrame.alpha = 0;
                    break;

                case RewardType.KillBook:
                    GoodsList[i].GoodFrame.alpha = 0;
                    var KillbookName = reward.Killbook.Keys.ToList()[0];
                    var killBookConfig = UIDataManager.Instance.GetKillBookConfig(KillbookName);
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "T" + killBookConfig._id;
                    GoodsList[i].GoodName.text = goodname;
                    break;

                case RewardType.ZhuLingStone:
                    GoodsList[i].GoodFrame.spriteName = "wujianglingshi";
                    GoodsList[i].GoodFrame.alpha = 0;
                    GoodsList[i].GoodFrame.width = 50;
                    GoodsList[i].GoodFrame.height = 50;
                    var ZhuLingStoneName = reward.ZhuLingStoneList.Keys.ToList()[0];
                    var ZhuLingStoneConfig = UIDataManager.Instance.GetZhuLingConfig(ZhuLingStoneName);
                    GoodsList[i].GoodName.text = goodname;
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "NoteLingSprite" + ZhuLingStoneConfig._id;
                    break;

                    // SPBag goods are drawn from the Killbook entries, the same way as KillBook.
                    case RewardType.SPBag:
                    GoodsList[i].GoodFrame.alpha = 0;
                    var KillbookName2 = reward.Killbook.Keys.ToList()[0];
                    var killBookConfig2 = UIDataManager.Instance.GetKillBookConfig(KillbookName2);
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "T" + killBookConfig2._id;
                    GoodsList[i].GoodName.text = goodname;
                    break;
            }
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            if (UIDataManager.Instance.FriendnShopItemConfigDictionary == null)
            {
                GetWinShopDic();
            }
            else
            {
                // Estimated server time: the current UTC ticks shifted by serverTicks minus
                // localTicks.
                DateTime date = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);

                // Refetches only during a listed hour, and only if the last server refresh came
                // before that hour began. A last fetch at 11:55 with the time now 12:40 refetches;
                // a last fetch at 12:05 does not. At 13:10 it never refetches, because hour 13 is
                // not in flashtimes.
                if (flashtimes.IndexOf(date.Hour) != -1 && dataServerTime < date.Date.AddHours(date.Hour))
                {
                    GetWinShopDic();
                }
                else
                {
                    GoodShow();
                }
            }
        }
    }


    private void GetWinShopDic()
    {
        UITool.ShowLoading();
        Cmds1.GetShopItemList(ShopItemType.PointNum, (param) =>
        {
            // The server value is read as DateTime ticks.
            dataServerTime = new DateTime(param.LastGetNewItemTime[ShopItemType.PointNum]);//最后一次刷新商品的时间

            UIDataManager.Instance.FriendShopItemListConfig = param;
            UIDataManager.Instance.FriendnShopItemConfigDictionary = param.ShopItemList[ShopItemType.PointNum];
            UITool.ShowLoading(false);
            // Forced so the new list is drawn even if the level is unchanged.
            GoodShow(true);
        }, (string error) => {
        });
    }

    /// <summary>
    /// Does not force the redraw, so it only changes the slots after a level change.
    /// </summary>
    public void Updata()
    {
        GoodShow();
    }
}
