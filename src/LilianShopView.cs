/*
 * Draws the Lilian-currency shop. InitStatic binds six GoodItem slots, and GoodShow fills all six
 * from UIDataManager.Instance.LilianShopItemConfigDictionary. Show chooses between fetching
 * through GetLilianShopDic and redrawing the cached list. A fetch happens when no list is cached,
 * or when the estimated server hour is 7, 12 or 18 and the last server refresh fell on an earlier
 * day or in an earlier hour. The refresh button confirms, free while the free count lasts, and an
 * accept stores the server's new list and redraws. GoodShow has no filter and hides nothing, so it
 * expects at least six items in the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public class LilianShopView : BaseView
{
    /// <summary>
    /// Last refresh time from the server. It is ticks 0 until the first fetch, so its Date is
    /// earlier than any real date.
    /// </summary>
    private DateTime dataServerTime = new DateTime();
    /// <summary>
    /// Fixed slot count; GoodShow fills exactly this many slots from list indexes 0 to 5.
    /// </summary>
    public int goodAmount = 6;
    public GameObject RefrashBtn;
    public List<GoodItem> GoodsList;
    public UILabel MoneyAmountLabel;

    // 刷新时间
    private List<int> flashtimes = new List<int>() { 7, 12, 18 };

    public LilianShopView(GameObject go) : base(go) { }

    /// <summary>
    /// Binds the six slots and leaves them active, since GoodShow fills every slot on each draw.
    /// </summary>
    protected override void InitStatic()
    {
        MoneyAmountLabel = mTrans.Find("Gold_icon/Shengdian_lab").GetComponent<UILabel>();
        RefrashBtn = mTrans.Find("Flashstuff/Flash_Btn").gameObject;
        GoodsList = new List<GoodItem>();
        for (int i = 0; i < goodAmount; i++)
        {
            GoodsList.Add(mTrans.Find("Main_main/Good" + i.ToString()).GetComponent<GoodItem>());
        }
    }

    /// <summary>
    /// Free text while the current count is below the max, priced text otherwise. Both return to
    /// EnterRefrashBtn.
    /// </summary>
    private void OnClickRefrashBtn(GameObject ob)
    {
        int maxCount = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.FreeShopRefleshCostByLiLian].MaxTime;
        int currentCount = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.ShopRefleshCostByLiLian].CurrentTime;
        int price = UIDataManager.Instance.shopConfigDic[BuyShopItemType.ShopRefleshCostByLiLian.ToString()].currPrice;
        if (currentCount < maxCount)
            MsgBox.Instance.Show(EnterRefrashBtn, string.Empty, "确定免费刷新吗？", "确定", "取消", true);
        else
            MsgBox.Instance.Show(EnterRefrashBtn, string.Empty, "确定花费" + price + "元宝刷新吗？", "确定", "取消", true);
    }

    /// <summary>
    /// Sends the request only on accept. The loading indicator closes in the reply, after drawing.
    /// </summary>
    private void EnterRefrashBtn(bool isClick)
    {
        if (isClick)
        {
            //发送，更新界面
            UITool.ShowLoading();
            Cmds1.UpdateShopItemList(ShopItemType.LilianNum, (param) =>
            {
                // Stores the new list and records the reward before redrawing.
                UIDataManager.Instance.LilianShopItemConfigDictionary = param.ShopItemList[ShopItemType.LilianNum];
                UIDataManager.Instance.AddRewardData(param.Reward);
                GoodShow();
                UITool.ShowLoading(false);
            }
            );
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(RefrashBtn).onClick = OnClickRefrashBtn;
        base.AddEvent();
    }


    /// <summary>
    /// Redraws all slots with the lilianbi currency sprite. There is no level cache, so each call
    /// redraws everything.
    /// </summary>
    private void GoodShow()
    {
        MoneyAmountLabel.text = UIDataManager.Instance.role.RoleInfo.Lilian.ToString();
        var tempList = new List<ShopItemConfig>(UIDataManager.Instance.LilianShopItemConfigDictionary[ShopItemType.LilianNum].ToArray());

        // Tags the six slots with the Lilian shop type before filling them.
        for (int j = 0; j < 6; j++)
        {
            GoodsList[j].ShopItemType = ShopItemType.LilianNum;
        }
        for (int i = 0; i < goodAmount; i++)
        {
            GoodsList[i].MoneySprite.spriteName = "lilianbi";
            GoodsList[i].GoodCost.text = tempList[i].Price.ToString();
            GoodsList[i].good_cost = tempList[i].Price;
            GoodsList[i].good_type = ShopItemType.LilianNum;
            GoodsList[i].good_name = tempList[i].ItemName;
            GoodsList[i].GoodDes = tempList[i].ShowTips;
            GoodsList[i].i = i;
            GoodsList[i].Is_buy = tempList[i].IsBuy;
            GoodsList[i].type = 3;
            GoodsList[i].Good_id = tempList[i]._id;
            GoodsList[i].ItemDes = tempList[i].ItemDesc;
            // A Quality of 1 gives kuang2. Fragment and card goods replace it with the frame for
            // the hero's ShowValue.
            GoodsList[i].bgIcon.spriteName = "kuang" + (tempList[i].Quality + 1).ToString();

            GoodsList[i].hot.alpha = (tempList[i].TNumber == 1 ? 1 : 0);

            RewardForShow reward = UIDataManager.Instance.GetRewardFromString(tempList[i].ItemDesc);
            var goodname = tempList[i].ItemName;
            // Both branches reset colour and overlay because the same slots show different goods
            // after each refresh.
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
            GoodsList[i].rewardType = reward.RewardType;
            // The icon comes from the config matching the parsed reward type. Unlisted types keep
            // the previous icon.
            switch (reward.RewardType)
            {
                case RewardType.FragDic:
                    GoodsList[i].GoodFrame.alpha = 1;
                    GoodsList[i].GoodFrame.spriteName = "suipian_icon";
                    GoodsList[i].GoodFrame.width = 65;
                    GoodsList[i].GoodFrame.height = 65;
                    var FragName = reward.FragDic.Keys.ToList()[0];
                    GoodsList[i].GoodName.text = goodname;
                    var heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(FragName);
                    int quality = heroConfig.lvData[0].Quality;
                    // Quality 4 is raised to 5 for names that GetIsFirstCardName accepts.
                    if (Config.GetIsFirstCardName(FragName) && quality == 4) quality = 5;
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "C" + heroConfig.CardId + DataSource.GetImageInfo(quality);
                    GoodsList[i].bgIcon.spriteName = "kuang" + (heroConfig.ShowValue + 1).ToString();
                    break;

                case RewardType.CardDic:
                    // Name and quality are split on an ASCII or full-width comma; X,5 gives name X
                    // and quality 5.
                    var card = reward.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                    var cardName = card[0];
                    var quality2 = Convert.ToInt32(card[1]);
                    var heroConfig2 = UIDataManager.Instance.GetHeroBaseConfigByName(cardName);
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "C" + heroConfig2.CardId + DataSource.GetImageInfo(quality2);
                    GoodsList[i].bgIcon.spriteName = "kuang" + (heroConfig2.ShowValue + 1).ToString();
                    GoodsList[i].GoodName.text = goodname;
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

                    // SPBag goods use the Killbook entries and the KillBook icon scheme.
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
            if (UIDataManager.Instance.LilianShopItemConfigDictionary == null)
            {
                GetLilianShopDic();
            }
            else
            {
                // Estimated server time: the current UTC ticks shifted by serverTicks minus
                // localTicks.
                DateTime date = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);

                // With a last refresh at 07:30 today and the time now 12:10, hour 12 is listed and
                // 7 is less than 12, so it refetches. With a last refresh yesterday at 19:00 and
                // the time now 07:05, the earlier date triggers a refetch. Outside hours 7, 12 and
                // 18 it only redraws.
                if (flashtimes.IndexOf(date.Hour) != -1 && (dataServerTime.Date < date.Date || dataServerTime.Hour < date.Hour))
                {
                    GetLilianShopDic();
                }
                else
                {
                    GoodShow();
                }
            }
        }
    }

    private void GetLilianShopDic()
    {
        UITool.ShowLoading();
        Cmds1.GetShopItemList(ShopItemType.LilianNum, (param) =>
        {
            // The server value is read as DateTime ticks.
            dataServerTime = new DateTime(param.LastGetNewItemTime[ShopItemType.LilianNum]);//最后一次刷新商品的时间

            UIDataManager.Instance.LilianShopItemListConfig = param;
            UIDataManager.Instance.LilianShopItemConfigDictionary = param.ShopItemList[ShopItemType.LilianNum];

            UITool.ShowLoading(false);
            // Draws as soon as the list is stored. No forcing flag is needed, because GoodShow
            // always redraws.
            GoodShow();
        }, (string error) => {
        });
    }
}
