/*
 * A shop panel whose prices are paid in the role's WinCount. It binds a fixed set of GoodItem
 * slots and fills them from the cached WinNum item list. Show fetches the list from the server
 * when nothing is cached or a restock hour has arrived, and otherwise redraws from the cache. The
 * refresh button asks for confirmation and then requests a new list. GoodShow skips redrawing when
 * the player's level has not changed unless it is told to refresh. curlv and dataServerTime are
 * shared between Show, GoodShow and the server callbacks.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class WinShopView : BaseView
{
    /// <summary>
    /// The number of children from Good0 upward that are bound. The prefab must contain that many.
    /// </summary>
    public int goodAmount = 18;
    public GameObject RefrashBtn;
    public List<GoodItem> GoodsList;
    public UILabel MoneyAmountLabel;
    /// <summary>
    /// Hours of the day, from 0 to 23, at which Show reloads the list from the server.
    /// </summary>
    List<int> flashtimes = new List<int>() { 7, 12, 18 };
    /// <summary>
    /// The server's last restock time, set by each fetch. It holds DateTime.MinValue until the
    /// first fetch returns.
    /// </summary>
    DateTime dataServerTime;
    /// <summary>
    /// Holds the level at the last draw. It starts at -1 before any draw.
    /// </summary>
    int curlv = -1;
    public WinShopView(GameObject go)
        : base(go)
    {
    }
    protected override void InitStatic()
    {
        MoneyAmountLabel = mTrans.Find("Gold_icon/Shengdian_lab").GetComponent<UILabel>();
        RefrashBtn = mTrans.Find("Flashstuff/Flash_Btn").gameObject;
        GoodsList = new List<GoodItem>();
        for (int i = 0; i < goodAmount; i++)
        {
            GoodsList.Add(mTrans.Find("Main_main/Good" + i).GetComponent<GoodItem>());
            // Slots stay hidden until GoodShow fills them.
            GoodsList[i].gameObject.SetActive(false);
        }
    }
    void OnClickRefrashBtn(GameObject ob)
    {
        //免费次数
        int freetimes = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.FreeShopRefleshCostByWin].MaxTime;
        //本次花费
        int ShopRefleshCostByZhenfa = UIDataManager.Instance.shopConfigDic[BuyShopItemType.ShopRefleshCostByWin.ToString()].currPrice;
        // The used count for the paid refresh record is compared with the MaxTime of the free
        // record. For example, with MaxTime 2, a count of 1 gives the free prompt and a count of 2
        // gives the priced prompt.
        int currTime = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.ShopRefleshCostByWin].CurrentTime;
        if (currTime < freetimes)
        {
            // MsgBox passes the user's choice to EnterRefrashBtn, and only a confirm sends the
            // request.
            MsgBox.Instance.Show(EnterRefrashBtn, string.Empty, "确定免费刷新吗？");
        }
        else
        {
            MsgBox.Instance.Show(EnterRefrashBtn, string.Empty, "确定花费" + ShopRefleshCostByZhenfa + "元宝刷新吗？");
        }
    }

    void EnterRefrashBtn(bool isClick)
    {
        if (isClick)
        {
            UITool.ShowLoading(true);
            Cmds1.UpdateShopItemList(ShopItemType.WinNum, (ShopItemListConfig param) =>
            {
                // The new list replaces the cache, and the response's Reward goes to
                // AddRewardData. GoodShow(true) then forces a redraw even though the level may not
                // have changed.
                UIDataManager.Instance.WinShopItemConfigDictionary = param.ShopItemList[ShopItemType.WinNum];
                UIDataManager.Instance.AddRewardData(param.Reward);
                GoodShow(true);
                UITool.ShowLoading(false);
            });
        }

    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(RefrashBtn).onClick = OnClickRefrashBtn;

        base.AddEvent();
    }

    void GoodShow(bool refresh = false)
    {
        // Nothing is drawn until a list has been cached.
        if (UIDataManager.Instance.WinShopItemConfigDictionary == null)
        {
            return;
        }

        MoneyAmountLabel.text = UIDataManager.Instance.role.RoleInfo.WinCount.ToString();
        // The cached list is copied, so the level filter below never changes it.
        List<ShopItemConfig> itemListTemp = new List<ShopItemConfig>(UIDataManager.Instance.WinShopItemConfigDictionary[ShopItemType.WinNum].ToArray());
        int lv = UIDataManager.Instance.role.RoleInfo.Level;


        // The money label is still updated when the level is unchanged and no refresh was asked
        // for.
        if (lv == curlv && !refresh)
        {
            return;
        }
        curlv = lv;

        

        // Items keep their cached order, and only those whose MinLevel is at or below the level
        // are kept.
        itemListTemp = itemListTemp.FindAll(a => a.MinLevel <= lv);
        IEnumerable<ShopItemConfig> list = from pet in itemListTemp
                                           orderby pet.MinLevel descending
                                           select pet;
        int count = itemListTemp.Count;
        // Slots beyond the item count are hidden. The fill loop below indexes slots by item, so
        // there can be no more items than slots.
        for (int i = 0; i < GoodsList.Count; i++)
        {
            GoodsList[i].ShopItemType = ShopItemType.WinNum;
            GoodsList[i].gameObject.SetActive(i < count);
        }
        for (int i = 0; i < count; i++)
        {
            GoodsList[i].gameObject.SetActive(true);
            GoodsList[i].MoneySprite.spriteName = "shengdian";
            GoodsList[i].GoodCost.text = itemListTemp[i].Price.ToString();
            GoodsList[i].good_cost = itemListTemp[i].Price;
            GoodsList[i].good_type = ShopItemType.WinNum;
            GoodsList[i].good_name = itemListTemp[i].ItemName;
            GoodsList[i].GoodDes = itemListTemp[i].ShowTips;
            GoodsList[i].i = i;
            GoodsList[i].Is_buy = itemListTemp[i].IsBuy;
            GoodsList[i].type = 2;
            GoodsList[i].Good_id = itemListTemp[i]._id;
            GoodsList[i].ItemDes = itemListTemp[i].ItemDesc;
            GoodsList[i].bgIcon = GoodsList[i].gameObject.transform.Find("Good_icon_bg").GetComponent<UISprite>();
            // The hot marker shows only when TNumber is 1.
            GoodsList[i].hot.alpha = itemListTemp[i].TNumber == 1 ? 1 : 0;
            // The reward parsed from ItemDesc decides which icon branch runs below.
            RewardForShow rfs = UIDataManager.Instance.GetRewardFromString(itemListTemp[i].ItemDesc);
            string goodName = itemListTemp[i].ItemName;

            // Bought items are drawn gray, and the sold marker is shown.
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

            GoodsList[i].rewardType = rfs.RewardType;
            switch (rfs.RewardType)
            {
                case RewardType.FragDic:
                    GoodsList[i].GoodFrame.spriteName = "suipian_icon";
                    GoodsList[i].GoodFrame.alpha = 1;
                    GoodsList[i].GoodFrame.width = 65;
                    GoodsList[i].GoodFrame.height = 65;
                    // Only the first fragment entry of the reward is displayed.
                    string fragCardName = rfs.FragDic.Keys.ToList()[0];
                    int fragCardCount = rfs.FragDic.Values.ToList()[0];
                    GoodsList[i].GoodName.text = goodName;
                    HeroConfig hfs = UIDataManager.Instance.GetHeroBaseConfigByName(fragCardName);
                    int quality = hfs.lvData[0].Quality;
                    // A first-card name at quality 4 uses the quality-5 image.
                    if (Config.GetIsFirstCardName(fragCardName) && quality == 4)
                    {
                        quality = 5;
                    }
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "C" + hfs.CardId + DataSource.GetImageInfo(quality);
                    // The frame follows the card's ShowValue. For example, ShowValue 2 gives
                    // "kuang3".
                    GoodsList[i].bgIcon.spriteName = "kuang" + (hfs.ShowValue + 1);
                    break;
                case RewardType.CardDic:
                    // The key is split on either an ASCII or a full-width comma, as in "name,3":
                    // the first part is the card name and the second is its quality. A missing
                    // second part throws IndexOutOfRangeException, and a non-numeric one throws
                    // FormatException.
                    string[] splitTemp = rfs.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                    string cardName2 = splitTemp[0];
                    int quality2 = Convert.ToInt32(splitTemp[1]);
                    HeroConfig hfs2 = UIDataManager.Instance.GetHeroBaseConfigByName(cardName2);
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "C" + hfs2.CardId + DataSource.GetImageInfo(quality2);
                    GoodsList[i].GoodName.text = goodName;
                    GoodsList[i].GoodFrame.alpha = 0;
                    GoodsList[i].bgIcon.spriteName = "kuang" + (hfs2.ShowValue + 1);
                    break;
                case RewardType.KillBook:
                    GoodsList[i].GoodFrame.alpha = 0;
                    string killBookId = rfs.Killbook.Keys.ToList()[0];
                    int killBookNum = rfs.Killbook.Values.ToList()[0];
                    KillBookConfig kbf = UIDataManager.Instance.GetKillBookConfig(killBookId);
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "T" + kbf._id;
                    GoodsList[i].GoodName.text = goodName;
                    break;
                case RewardType.ZhuLingStone:
                    // The frame is named and sized here but kept at alpha 0.
                    GoodsList[i].GoodFrame.spriteName = "wujianglingshi";
                    GoodsList[i].GoodFrame.alpha = 0;
                    GoodsList[i].GoodFrame.width = 50;
                    GoodsList[i].GoodFrame.height = 50;
                    string zuLingStoneKey = rfs.ZhuLingStoneList.Keys.ToList()[0];
                    int zuLingStoneValue = rfs.ZhuLingStoneList.Values.ToList()[0];
                    ZhuLingStoneConfig zuLingStoneFs = UIDataManager.Instance.GetZhuLingConfig(zuLingStoneKey);
                    GoodsList[i].GoodName.text = goodName;
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "NoteLingSprite" + zuLingStoneFs._id;
                    break;
                case RewardType.SPBag:
                    GoodsList[i].GoodFrame.alpha = 0;
                    // This branch reads the Killbook dictionary, just like the KillBook case.
                    string killBookId2 = rfs.Killbook.Keys.ToList()[0];
                    int killBookNum2 = rfs.Killbook.Values.ToList()[0];
                    KillBookConfig kbf2 = UIDataManager.Instance.GetKillBookConfig(killBookId2);
                    GoodsList[i].GoodSprite.GetComponent<UISprite>().spriteName = "T" + kbf2._id;
                    GoodsList[i].GoodName.text = goodName;
                    break;
                // Other reward types leave the icon, frame and name as an earlier draw of this
                // slot set them.
                default:
                    break;
            }
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // On the first show with nothing cached, the fetch callback does the drawing.
            if (UIDataManager.Instance.WinShopItemConfigDictionary == null)
            {
                GetWinShopDic();
                return;
            }
            // An estimate of server time: the current UTC ticks shifted by the stored difference
            // between server and local ticks.
            DateTime time = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
            TimeSpan distance = time - dataServerTime;
            // Reloads only when the current hour is a restock hour and the last restock came before
            // this hour began, on this or an earlier day. Example: last restock 07:30, now 12:05,
            // so it reloads. Last restock 12:01, now 12:40, so it does not.
            if (flashtimes.IndexOf(time.Hour) != -1 && dataServerTime < time.Date.AddHours(time.Hour))
            {
                GetWinShopDic();
            }
            else
            {
                // Outside a due restock, the panel redraws from the cache only if the level has
                // changed.
                GoodShow(false);
            }

        }
    }

    void GetWinShopDic()
    {
        UITool.ShowLoading(true);
        Cmds1.GetShopItemList(ShopItemType.WinNum, (ShopItemListConfig param) =>
        {
            // The server reports the restock time as ticks for WinNum. The next Show compares
            // against it to decide whether to reload.
            dataServerTime = new DateTime(param.LastGetNewItemTime[ShopItemType.WinNum]);
            UIDataManager.Instance.WinShopItemListConfig = param;
            UIDataManager.Instance.WinShopItemConfigDictionary = param.ShopItemList[ShopItemType.WinNum];
            UITool.ShowLoading(false);
            // The redraw is forced so the fresh list shows even at the same level.
            GoodShow(true);
        }, (string error) =>
        {
        });
    }
    /// <summary>
    /// 后台自动刷新
    /// </summary>
    public void Updata()
    {
        // Passes false, so it redraws only when the player's level has changed since the last
        // draw.
        GoodShow(false);
    }

}
