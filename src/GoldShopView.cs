/*
 * Draws the diamond shop panel from
 * UIDataManager.Instance.NewShopItemConfigDictionary[ShopItemType.DiamondNum] into GoodItem slots
 * bound by InitStatic. Show redraws from that cached list every time the panel opens and never
 * fetches it, so the list must already be stored before the first Show. In this file, only the
 * refresh reply writes to it. The refresh button asks for confirmation, free while the free count
 * lasts and priced otherwise, and an accept stores the server's new list and redraws. Each item's
 * price label and currency sprite follow its own ShopType, so one list can mix diamond and coin
 * goods.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public class GoldShopView : BaseView
{
    /// <summary>
    /// Starts as the slot count for InitStatic. GoodShow then overwrites it with the list's item
    /// count, which sets how many slots are shown.
    /// </summary>
    public int goodAmount = 15;
    public GameObject RefrashBtn;
    public List<GoodItem> GoodsList;
    public UILabel MoneyAmountLabel;

    public GoldShopView(GameObject go) : base(go) { }

    /// <summary>
    /// Binds each slot Main_main/GoodN and hides it until GoodShow draws it.
    /// </summary>
    protected override void InitStatic()
    {
        MoneyAmountLabel = mTrans.Find("Gold_icon/Shengdian_lab").GetComponent<UILabel>();
        RefrashBtn = mTrans.Find("Flashstuff/Flash_Btn").gameObject;
        GoodsList = new List<GoodItem>();
        for (int i = 0; i < goodAmount; i++)
        {
            GoodsList.Add(mTrans.Find("Main_main/Good" + i.ToString()).GetComponent<GoodItem>());
            GoodsList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the free confirmation while the current count is below the max, and otherwise shows
    /// the price from shopConfigDic. Both paths answer through EnterRefrashBtn.
    /// </summary>
    private void OnClickRefrashBtn(GameObject ob)
    {
        int maxCount = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.FreeShopRefleshCostByDiamond].MaxTime;
        int currentCount = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.ShopRefleshCostByDiamond].CurrentTime;
        int price = UIDataManager.Instance.shopConfigDic[BuyShopItemType.ShopRefleshCostByDiamond.ToString()].currPrice;
        if (currentCount < maxCount)
            MsgBox.Instance.Show(EnterRefrashBtn, string.Empty, "确定免费刷新吗？", "确定", "取消", true);
        else
            MsgBox.Instance.Show(EnterRefrashBtn, string.Empty, "确定花费" + price + "元宝刷新吗？", "确定", "取消", true);
    }

    /// <summary>
    /// Only an accept sends the request. The loading indicator closes in the reply, after the
    /// redraw.
    /// </summary>
    private void EnterRefrashBtn(bool isClick)
    {
        if (isClick)
        {
            //发送，更新界面
            UITool.ShowLoading();
            Cmds1.UpdateShopItemList(ShopItemType.DiamondNum, (param) =>
            {
                // Stores the new list and records the reply's reward before GoodShow reads them.
                UIDataManager.Instance.NewShopItemConfigDictionary = param.ShopItemList[ShopItemType.DiamondNum];
                UIDataManager.Instance.AddRewardData(param.Reward);
                GoodShow();
                UITool.ShowLoading(false);
            }
            );
        }
    }

    protected override void AddEvent()
    {
        // RefrashBtn exists only after InitStatic, so the click is bound here.
        MouseClickEvent.Get(RefrashBtn).onClick = OnClickRefrashBtn;
        base.AddEvent();
    }


    /// <summary>
    /// Redraws from the cached list with no level filter and no cache check. With 10 items,
    /// goodAmount becomes 10, slots 10 to 14 are hidden and slots 0 to 9 are filled.
    /// </summary>
    private void GoodShow()
    {
        MoneyAmountLabel.text = UIDataManager.Instance.role.RoleInfo.Diamond.ToString();
        var tempList = new List<ShopItemConfig>(UIDataManager.Instance.NewShopItemConfigDictionary[ShopItemType.DiamondNum].ToArray());
        var tempN = tempList.Count;
        goodAmount = tempList.Count;
        for (int j = 0; j < tempN; j++)
        {
            // Currency comes from each item's ShopType: DiamondNum uses the gold sprite and
            // CoinNum the coin sprite. Any other type leaves the slot's earlier currency fields in
            // place.
            switch (UIDataManager.Instance.NewShopItemConfigDictionary[ShopItemType.DiamondNum][j].ShopType)
            {
                case ShopItemType.DiamondNum:
                    GoodsList[j].BuyType = ShopItemType.DiamondNum; //按元宝
                    GoodsList[j].MoneySprite.spriteName = "gold";
                    GoodsList[j].GoodCost.text = UIDataManager.Instance.NewShopItemConfigDictionary[ShopItemType.DiamondNum][j].Price.ToString();
                    GoodsList[j].good_type = ShopItemType.DiamondNum;
                    GoodsList[j].good_cost = UIDataManager.Instance.NewShopItemConfigDictionary[ShopItemType.DiamondNum][j].Price;
                    GoodsList[j].ShopItemType = ShopItemType.DiamondNum;
                    break;

                case ShopItemType.CoinNum:
                    GoodsList[j].MoneySprite.spriteName = "coin";
                    GoodsList[j].GoodCost.text = UIDataManager.Instance.NewShopItemConfigDictionary[ShopItemType.DiamondNum][j].Price.ToString();
                    GoodsList[j].good_type = ShopItemType.CoinNum;
                    GoodsList[j].good_cost = UIDataManager.Instance.NewShopItemConfigDictionary[ShopItemType.DiamondNum][j].Price;
                    GoodsList[j].ShopItemType = ShopItemType.CoinNum;
                    GoodsList[j].BuyType = ShopItemType.CoinNum;//按金重
                    break;
            }
        }


        // Hides slots past the item count first, so leftovers from a longer earlier list
        // disappear.
        for (int i = goodAmount; i < GoodsList.Count; i++)
        {
            GoodsList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < goodAmount; i++)
        {
            GoodsList[i].gameObject.SetActive(true);
            GoodsList[i].GoodDes = tempList[i].ShowTips;
            GoodsList[i].i = i;
            GoodsList[i].Is_buy = tempList[i].IsBuy;
            // Tag value this view writes into every slot.
            GoodsList[i].type = 1;
            GoodsList[i].Good_id = tempList[i]._id;
            GoodsList[i].ItemDes = tempList[i].ItemDesc;
            GoodsList[i].good_name = tempList[i].ItemName;
            // A Quality of 0 gives kuang1. Fragment and card goods replace it below with the
            // hero's ShowValue.
            GoodsList[i].bgIcon.spriteName = "kuang" + (tempList[i].Quality + 1).ToString();
            GoodsList[i].hot.alpha = (tempList[i].TNumber == 1 ? 1 : 0);

            RewardForShow reward = UIDataManager.Instance.GetRewardFromString(tempList[i].ItemDesc);
            var goodname = tempList[i].ItemName;
            // Greying and the GoodSpriteS overlay are set both ways because slots are reused
            // between draws.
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
            // The reward parsed from ItemDesc decides which config supplies the icon. Types
            // outside these cases keep the icon from earlier draws.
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
                    // Quality 4 becomes 5 when GetIsFirstCardName accepts the fragment name.
                    if (Config.GetIsFirstCardName(FragName) && quality == 4) quality = 5;
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "C" + heroConfig.CardId + DataSource.GetImageInfo(quality);
                    GoodsList[i].bgIcon.spriteName = "kuang" + (heroConfig.ShowValue + 1).ToString();
                    break;

                case RewardType.CardDic:
                    // The key is split on ASCII or full-width commas; X，2 gives name X and quality
                    // 2.
                    var card = reward.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                    var cardName = card[0];
                    var quality2 = Convert.ToInt32(card[1]);
                    var heroConfig2 = UIDataManager.Instance.GetHeroBaseConfigByName(cardName);
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "C" + heroConfig2.CardId + DataSource.GetImageInfo(quality2);
                    GoodsList[i].GoodName.text = goodname;
                    GoodsList[i].GoodFrame.alpha = 0;
                    GoodsList[i].bgIcon.spriteName = "kuang" + (heroConfig2.ShowValue + 1).ToString();
                    break;

                case RewardType.KillBook:
                    GoodsList[i].GoodFrame.alpha = 0;
                    var KillbookName = reward.Killbook.Keys.ToList()[0];
                    var killBookConfig = UIDataManager.Instance.GetKillBookConfig(KillbookName);
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "T" + killBookConfig._id;
                    GoodsList[i].GoodName.text = goodname;
                    break;

                case RewardType.ZhuLingStone:
                    GoodsList[i].GoodFrame.alpha = 0;
                    GoodsList[i].GoodFrame.spriteName = "wujianglingshi";
                    GoodsList[i].GoodFrame.width = 50;
                    GoodsList[i].GoodFrame.height = 50;
                    var ZhuLingStoneName = reward.ZhuLingStoneList.Keys.ToList()[0];
                    var ZhuLingStoneConfig = UIDataManager.Instance.GetZhuLingConfig(ZhuLingStoneName);
                    GoodsList[i].GoodName.text = goodname;
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "NoteLingSprite" + ZhuLingStoneConfig._id;
                    break;

                    // SPBag reads the Killbook entries and is drawn like KillBook.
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

    /// <summary>
    /// Every open redraws from the cached list, with no server time check.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            GoodShow();
        }
    }
}
