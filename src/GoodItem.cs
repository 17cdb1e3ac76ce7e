/*
 * Drives one shop slot and its purchase popup. Awake finds the parent GoodManager and wires clicks
 * on the item sprite and the popup mask. A click on an unsold item first passes the item to
 * GoodManager.GetGoodMs, then opens the shared BuyTipsShow popup and fills it from the item's
 * reward string, price, currency type and description. The reward string is parsed by
 * UIDataManager into one RewardType, which picks the icon, frame and star row. setSellout greys
 * the slot using the reward string saved by the last click. SetGoodBuy marks the item as bought in
 * the cached shop dictionary chosen by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GoodItem : MonoBehaviour
{

    /// <summary>
    /// Overwritten in Awake with the nearest GoodManager up the hierarchy, so an Inspector value is
    /// replaced.
    /// </summary>
    public GoodManager GoodManager;

    public UILabel GoodName;
    public GameObject GoodSprite;
    public UISprite GoodFrame;
    public UILabel GoodCost;
    public UISprite MoneySprite;
    /// <summary>
    /// Acts as the sold-out overlay: setSellout sets its alpha to 1 and GoodBuyShow sets it to 0.
    /// </summary>
    public UISprite GoodSpriteS;
    #region 点击物品显示属性
    /// <summary>
    /// Popup shared by the purchase details below; OnClickBuyGood shows it and a click on Mask
    /// hides it.
    /// </summary>
    public GameObject BuyTipsShow;
    public HeroConfig vo;//卡牌Config列表
    public UILabel BuyGoodName;
    public UILabel BuyGoodDes;
    public GameObject Mask;
    public UILabel BuyLabel;
    public UISprite BuyMoneySprite;
    public UISprite BuyGoodSprite;
    public UISprite BuyGoodFrame;
    public UISprite BuyGoodEnter;
    public UISprite bgIcon;
    #endregion
    #region 点击后的属性赋值
    public int good_cost;
    /// <summary>
    /// Currency index. GoodBuyShow maps 0 to 4 to the coin, gold, shengdian, lilianbi and frdpoint
    /// sprites. SetGoodBuy uses it to pick the shop dictionary to update.
    /// </summary>
    public int type;
    public ShopItemType good_type;
    public string GoodDes;
    public string Good_id;
    public string ItemDes;
    /// <summary>
    /// When true, clicks on the item are ignored and GoodBuyShow only greys the slot.
    /// </summary>
    public Boolean Is_buy = false;
    public Boolean IsNot_Enough = false;
    public int i = 0;
    public string good_name;
    /// <summary>
    /// Reward string saved by OnClickBuyGood. setSellout parses it, so setSellout reflects the item
    /// as it was when it was last clicked.
    /// </summary>
    public string taty;
    public ShopItemType BuyType;
    public ShopItemType ShopItemType;
    public RewardType rewardType;
    public UISprite hot;
    #endregion
    #region Awake() 初始化按钮
    /// <summary>
    /// Awake expects children named "Hot" and "Good_icon_bg". Transform.Find returns null when they
    /// are missing, and the following member access then throws.
    /// </summary>
    void Awake()
    {
        this.GoodManager = GoodManager = NGUITools.FindInParents<GoodManager>(this.gameObject);
        MouseClickEvent.Get(GoodSprite).onClick = OnClickBuyGood;
        MouseClickEvent.Get(Mask).onClick = OnClickMask;
        // Places the hot badge at a fixed offset and hides it through alpha rather than
        // deactivating it, so other code can fade it in.
        gameObject.transform.Find("Hot").localPosition = new Vector3(175, 24, 0);
        hot = gameObject.transform.Find("Hot").GetComponent<UISprite>();
        hot.alpha = 0f;
        bgIcon = transform.Find("Good_icon_bg").GetComponent<UISprite>();
    }
    #endregion
    #region 点击事件
    private void OnClickMask(GameObject ob)
    {
        BuyTipsShow.SetActive(false);
    }
    private void OnClickBuyGood(GameObject ob)
    {
        if (Is_buy) return;  //已售完;
        // The manager receives this item before the popup is filled, so it sees the same item the
        // popup shows.
        GoodManager.GetGoodMs(this);
        BuyTipsShow.SetActive(true);
        GoodBuyShow(ItemDes, GoodDes, good_cost, type, Is_buy, good_name);
        // Saved after the popup is drawn so that a later setSellout can parse the same reward
        // string.
        taty = ItemDes;
    }
    private void onClickBuyButton1()
    {
    }
    #endregion
    public void SetMoneyShow(int type) { }
    #region 设置显示
    /// <summary>
    /// Greys both the item sprite and its frame and shows the sold-out overlay. It then hides the
    /// frame only for cards, skill books and SPBag rewards, so fragments and spirit stones keep a
    /// grey frame.
    /// </summary>
    public void setSellout()
    {
        GoodSprite.GetComponent<UISprite>().color = UnityEngine.Color.gray;
        GoodFrame.color = UnityEngine.Color.gray;
        GoodSpriteS.alpha = 1;
        RewardForShow rewardForShow = UIDataManager.Instance.GetRewardFromString(taty);
        switch (rewardForShow.RewardType)
        {
            case RewardType.FragDic://碎片
                break;
            case RewardType.CardDic://卡牌
                GoodFrame.alpha = 0f;
                break;
            case RewardType.KillBook://技能书
                GoodFrame.alpha = 0f;
                break;
            case RewardType.ZhuLingStone://主灵石
                break;
            case RewardType.SPBag:
                GoodFrame.alpha = 0f;
                break;
        }
    }

    /// <summary>
    /// 购买信息显示
    /// </summary>
    /// <param name="ItemDes">奖励格式串</param>
    /// <param name="GoodDes">描述信息</param>
    /// <param name="Good_Cost">价格</param>
    /// <param name="type">物品类型</param>
    /// <param name="is_buy">是否购买</param>
    /// <param name="goodname">名字</param>
    private void GoodBuyShow(string ItemDes, string GoodDes, int Good_Cost, int type, bool is_buy, string goodname)
    {
        // Tests the Is_buy field, not the is_buy argument. The argument only chooses the
        // confirm-button sprite at the end.
        if (Is_buy) { setSellout(); return; }
        Transform Stars = BuyTipsShow.gameObject.transform.Find("Stars");
        List<UISprite> list = new List<UISprite>();
        if (Stars != null)
        {
            // Collects exactly five children, Star0 to Star4, and clears their sprite names.
            // Reward types without a star row therefore show blanks rather than stars left from an
            // earlier popup.
            for (int i = 0; i < 5; i++)
            {
                list.Add(Stars.Find("Star" + i).GetComponent<UISprite>());
                list[i].spriteName = string.Empty;
            }
        }
        GoodSpriteS.alpha = 0f;
        GoodSprite.GetComponent<UISprite>().color = UnityEngine.Color.white;
        var rewardForShow = UIDataManager.Instance.GetRewardFromString(ItemDes);  //ItemDes----"fragDic:{崔九郎:75,}cardDic:{张义潮:3,}|叶开,"
        switch (rewardForShow.RewardType)
        {
            case RewardType.FragDic://碎片
                // Only the first key and value of FragDic are used, so a string listing several
                // fragments shows only the first one.
                var f = rewardForShow.FragDic.Keys.ToList()[0];
                var fragCount = rewardForShow.FragDic.Values.ToList()[0];
                var c = UIDataManager.Instance.GetHeroBaseConfigByName(f);   //CardConfig
                BuyGoodName.text = goodname;         //碎片名称  
                var index = c.lvData[0].Quality;
                if (Config.GetIsFirstCardName(c.Name))
                {
                    // For names accepted by Config.GetIsFirstCardName, quality 4 is treated as 5.
                    // In this case that changes only the portrait suffix, not the stars.
                    if (index == 4) index = 5;
                }
                BuyGoodSprite.spriteName = "C" + c.CardId + DataSource.GetImageInfo(index);
                BuyGoodFrame.alpha = 1;
                BuyGoodFrame.spriteName = "suipian_icon";
                BuyGoodFrame.width = 50;
                BuyGoodFrame.height = 50;
                if (Stars != null && list != null)
                {
                    FragmentConfig fragmentConfig = UIDataManager.Instance.GetFragmentConfigByName(f);
                    HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByID(fragmentConfig.TargetHeroId);
                    // k and m are read from the same lvData entry. They differ only when m is
                    // overridden for the fragment named by the literal below.
                    var cardData = heroConfig.lvData[fragmentConfig.TargetQualityIndex];
                    var k = cardData.Quality;
                    var fragmentdata = heroConfig.lvData[fragmentConfig.TargetQualityIndex];
                    var m = fragmentdata.Quality;
                    if (fragmentConfig.Name == "万能碎片")
                    {
                        // With m set to 9, n becomes 5, so all five stars are full and the
                        // trimming loop below stops at once.
                        m = 9;
                    }
                    // Example: a quality of 5 gives n = 3; a quality of 6 also gives n = 3.
                    var n = (m + 1) / 2;
                    list[0].spriteName = "star1";
                    list[0].alpha = 1;
                    // Star 0 is always "star1". Each later slot j below n is also "star1". Slot n
                    // becomes "star0" when k is even and "stardesat" otherwise. Slots past n are
                    // "stardesat". For k = 6: three "star1", then "star0", then "stardesat".
                    for (int j = 1; j < 5; j++)
                    {
                        list[j].alpha = 1f;
                        if (j < n)
                        {
                            list[j].spriteName = "star1";
                        }
                        else if (j == n && k % 2 == 0)
                        {
                            list[j].spriteName = "star0";
                        }
                        else
                        {
                            list[j].spriteName = "stardesat";
                        }
                    }
                    // Hides slots the card can never reach. A top quality of 7 gives (7 + 1) / 2 =
                    // 4, so slot 4 is blanked and four slots stay visible.
                    var cardMaxQuality = heroConfig.lvData[heroConfig.lvData.Count - 1].Quality;
                    cardMaxQuality = (cardMaxQuality + 1) / 2;
                    for (int l = cardMaxQuality; l < 5; l++)
                    {
                        if (fragmentConfig.Name == "万能碎片")
                        {
                            break;
                        }
                        list[l].spriteName = string.Empty;
                    }
                }
                break;
            case RewardType.CardDic://卡牌
                // The first CardDic key holds "name,quality". It is split on both the ASCII comma
                // and the full-width comma, and empty parts are dropped.
                var list1 = rewardForShow.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);  //遍历Key
                var name = list1[0];        //CardName
                var num = Convert.ToInt32(list1[1]);    //CardQuality
                if (Config.GetIsFirstCardName(name))
                {
                    // Unlike the fragment case, the remapped num also drives the star row below.
                    if (num == 4) num = 5;
                }
                var c1 = UIDataManager.Instance.GetHeroBaseConfigByName(name);  //CardConfig
                BuyGoodSprite.spriteName = "C" + c1.CardId + DataSource.GetImageInfo(num);    //卡牌头像
                BuyGoodName.text = goodname;         //名字   
                BuyGoodFrame.alpha = 0;
                if (list != null)
                {
                    var quality = num;      //第几星
                    var star = (quality + 1) / 2;
                    // Example: for quality 3 and a top quality of 7, star = 2 and star1 = 4. The
                    // slots read star1, star1, stardesat, stardesat, and blank.
                    var star1 = (c1.lvData[c1.lvData.Count - 1].Quality + 1) / 2;
                    list[0].spriteName = "star1";
                    for (int i = 1; i < 5; i++)
                    {
                        if (i < star)
                        {
                            list[i].spriteName = "star1";
                        }
                        else if (i == star && quality % 2 == 0)
                        {
                            list[i].spriteName = "star0";
                        }
                        else if (i < star1)
                        {
                            list[i].spriteName = "stardesat";
                        }
                        else
                        {
                            list[i].spriteName = string.Empty;
                        }
                    }
                }
                break;
            case RewardType.KillBook://技能书
                BuyGoodFrame.alpha = 0f;
                GoodFrame.alpha = 0f;
                // The count from Killbook is read but not shown; the icon is "T" plus the config's
                // _id.
                var name1 = rewardForShow.Killbook.Keys.ToList()[0];
                var num1 = rewardForShow.Killbook.Values.ToList()[0];
                var c2 = UIDataManager.Instance.GetKillBookConfig(name1);
                BuyGoodSprite.spriteName = "T" + c2._id;
                BuyGoodName.text = goodname;
                break;
            case RewardType.ZhuLingStone://主灵石
                // The spirit-stone frame sprite and its 40x40 size are set while the frame stays
                // hidden at alpha 0.
                BuyGoodFrame.spriteName = "wujianglingshi";
                BuyGoodFrame.alpha = 0f;
                var name2 = rewardForShow.ZhuLingStoneList.Keys.ToList()[0];
                var num2 = rewardForShow.ZhuLingStoneList.Values.ToList()[0];
                var c3 = UIDataManager.Instance.GetZhuLingConfig(name2);
                BuyGoodSprite.spriteName = "NoteLingSprite" + c3._id;
                BuyGoodName.text = goodname;
                BuyGoodFrame.width = 40;
                BuyGoodFrame.height = 40;
                break;
            case RewardType.SPBag:
                BuyGoodFrame.alpha = 0f;
                GoodFrame.alpha = 0f;
                // SPBag reads the Killbook dictionary and builds the icon the same way as the
                // KillBook case.
                var name3 = rewardForShow.Killbook.Keys.ToList()[0];
                var num3 = rewardForShow.Killbook.Values.ToList()[0];
                var c4 = UIDataManager.Instance.GetKillBookConfig(name3);
                BuyGoodSprite.spriteName = "T" + c4._id;
                BuyGoodName.text = goodname;
                break;
        }
        BuyLabel.text = Good_Cost.ToString();  //价格
        BuyGoodDes.text = GoodDes;      //描述信息
        // A type outside 0 to 4 leaves the currency sprite from the previously shown item.
        switch (type)
        {
            case 0:
                BuyMoneySprite.spriteName = "coin"; break;
            case 1:
                BuyMoneySprite.spriteName = "gold"; break;
            case 2:
                BuyMoneySprite.spriteName = "shengdian"; break;
            case 3:
                BuyMoneySprite.spriteName = "lilianbi"; break;
            case 4:
                BuyMoneySprite.spriteName = "frdpoint"; break;
        }

        // The confirm button uses one of two sprite names chosen by the is_buy argument.
        if (is_buy)
        {
            BuyGoodEnter.spriteName = "已售完";
        }
        else
        {
            BuyGoodEnter.spriteName = "确定购买";
        }
    }

    #endregion
    #region 设置已经购买
    /// <summary>
    /// Finds the entry whose _id equals Good_id in the dictionary for the current type and sets
    /// IsBuy. Type 0 changes nothing.
    /// </summary>
    public void SetGoodBuy()
    {
        switch (type)
        {
            case 0:
                break;
            case 1:
                // The diamond shop is always indexed with ShopItemType.DiamondNum. The other shops
                // use this item's ShopItemType field.
                UIDataManager.Instance.NewShopItemConfigDictionary[ShopItemType.DiamondNum].Find(c => Good_id == c._id).IsBuy = true;
                break;
            case 2:
                UIDataManager.Instance.WinShopItemConfigDictionary[ShopItemType].Find(c => Good_id == c._id).IsBuy = true;
                break;
            case 3:
                UIDataManager.Instance.LilianShopItemConfigDictionary[ShopItemType].Find(c => Good_id == c._id).IsBuy = true;
                break;
            case 4:
                UIDataManager.Instance.FriendnShopItemConfigDictionary[ShopItemType].Find(c => Good_id == c._id).IsBuy = true;
                break;
        }
    }
    #endregion

}
