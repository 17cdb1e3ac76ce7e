/*
 * Runs one shop entry's purchase panel: a caller passes the selected GoodItem to GetGoodMs, which
 * stores it, sets the button state and picks the currency icon, and a later click on Bnt runs
 * Go_Click against that same stored item. Go_Click picks the balance to compare by the item's type
 * (1 coin or diamond, 2 WinCount, 3 Lilian, 4 Point) and its ShopItemType. VIP-gated entries also
 * check the role's VIP level. On success it sends a request through Cmds1.BuyAShopItem and applies
 * the reply to the shared UIDataManager role data. A card reward with too few free bag slots
 * routes instead to a dialog whose answer reaches buyBag.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class GoodManager : MonoBehaviour {

    /// <summary>
    /// Purchase button; Awake binds its click to Go_Click, and GetGoodMs turns it on or off by the
    /// item's bought flag.
    /// </summary>
    public UIButton Bnt;
    private static Action<RewardConfig> aby;
    /// <summary>
    /// Item currently shown in the panel; set only by GetGoodMs, so GetGoodMs must run before the
    /// first click or Go_Click dereferences null.
    /// </summary>
    public GoodItem GetGoodItem;
    /// <summary>
    /// Shortage message shown when a check fails; it is only ever overwritten on a shortage, so a
    /// branch that sets no message reuses the last one.
    /// </summary>
    public string buyTips;
    /// <summary>
    /// Currency icon; GetGoodMs swaps its spriteName to match what the current item costs.
    /// </summary>
    public UISprite MoneySprite;
    /// <summary>
    /// Balance label refreshed from RoleInfo after a successful purchase.
    /// </summary>
    public UILabel MoneyAmountLabel;
    void Awake()
    {
        // Wiring happens once per component instance, so a panel reused for many items keeps a
        // single handler that always reads the latest GetGoodItem.
        EventDelegate.Add(Bnt.onClick, Go_Click);
    }
    /// <summary>
    /// Entry point for showing an item: stores it and disables the button once Is_buy is set, so a
    /// bought item cannot be clicked again.
    /// </summary>
    public void GetGoodMs(GoodItem target) {
        GetGoodItem = target;
        if (GetGoodItem.Is_buy)
        {
            Bnt.enabled = false;
        }
        else {
            Bnt.enabled = true;
        }
            // Only the icon depends on type. Type 0 or an unlisted value leaves the previous
            // sprite name in place.
            switch (GetGoodItem.type)
            {
                case 1:
                    switch (GetGoodItem.ShopItemType)
                    {
                        case ShopItemType.CoinNum:
                            MoneySprite.spriteName = "coin";
                            break;
                        case ShopItemType.DiamondNum:
                            MoneySprite.spriteName = "gold";
                            break;
                        // VIP-gated entries carry their real currency in good_type, so the icon
                        // comes from that instead of ShopItemType; any other good_type leaves the
                        // icon unchanged.
                        case ShopItemType.Vip5Num:
                            switch (GetGoodItem.good_type)
                            {
                                case ShopItemType.CoinNum:
                                    MoneySprite.spriteName = "coin";
                                    break;
                                case ShopItemType.DiamondNum:
                                    MoneySprite.spriteName = "gold";
                                    break;
                            }
                            break;
                        case ShopItemType.Vip8Num:
                            switch (GetGoodItem.good_type)
                            {
                                case ShopItemType.CoinNum:
                                    MoneySprite.spriteName = "coin";
                                    break;
                                case ShopItemType.DiamondNum:
                                    MoneySprite.spriteName = "gold";
                                    break;
                            }
                            break;
                    }
                    break;
                case 2: MoneySprite.spriteName = "shengdian";
                    break;
                case 3: MoneySprite.spriteName = "lilianbi";
                    break;
                case 4: MoneySprite.spriteName = "frdpoint";
                    break;
            }      
    }

    /// <summary>
    /// Validates the stored item against the role's balance and VIP level, then either sends the
    /// purchase or shows a message; IsNot_Enough on the item carries the verdict from the checks to
    /// the send step.
    /// </summary>
    private void Go_Click()
    {
        Log.Cly("购买商。。。。。。。");
        switch (GetGoodItem.type)
        {
            // Type 0 performs no check, so the send step below uses whatever IsNot_Enough the item
            // already holds.
            case 0:
                break;
            case 1:
                switch (GetGoodItem.ShopItemType)
                {
                    case ShopItemType.CoinNum:
                        // The comparison is strict: cost must be below the balance. With cost 100
                        // and Coin 100 the item is marked short and the coin message is set.
                        if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.Coin)
                        {
                            GetGoodItem.IsNot_Enough = false;
                        }
                        else
                        {
                            GetGoodItem.IsNot_Enough = true;
                            buyTips = "金钱不够";
                        }
                        break;
                    case ShopItemType.DiamondNum:
                        if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.Diamond)
                        {
                            GetGoodItem.IsNot_Enough = false;
                        }
                        else
                        {
                            GetGoodItem.IsNot_Enough = true;
                            buyTips = "元宝不够";
                        }
                        break;
                    // VIP 5 gate: at level 5 or above the check falls through to the good_type
                    // currency; below it, the item is flagged short and the method returns early.
                    case ShopItemType.Vip5Num:
                        int tempVip1 = UIDataManager.Instance.role.RoleInfo.VIP;
                        if (tempVip1 >= 5)
                        {
                            // A good_type other than CoinNum or DiamondNum sets no flag here,
                            // leaving IsNot_Enough at its earlier value.
                            switch (GetGoodItem.good_type)
                            {
                                case ShopItemType.CoinNum:
                                    if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.Coin)
                                    {
                                        GetGoodItem.IsNot_Enough = false;
                                    }
                                    else
                                    {
                                        GetGoodItem.IsNot_Enough = true;
                                        buyTips = "金钱不够";
                                    }
                                    break;
                                case ShopItemType.DiamondNum:
                                    if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.Diamond)
                                    {
                                        GetGoodItem.IsNot_Enough = false;
                                    }
                                    else
                                    {
                                        GetGoodItem.IsNot_Enough = true;
                                        buyTips = "元宝不够";
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            GetGoodItem.IsNot_Enough = true;
                            UITool.ShowFloatMsg("要到vip5才能购买");
                            GetGoodItem.BuyTipsShow.SetActive(false);
                            // This early return skips the shared message at the end, since the VIP
                            // notice has already been shown and the tips popup has already been
                            // closed.
                            return;
                        }   
                        break;
                    // Same layout as the VIP 5 branch with a threshold of 8; VIP 7 fails here even
                    // with ample funds.
                    case ShopItemType.Vip8Num:
                        int tempVip2 = UIDataManager.Instance.role.RoleInfo.VIP;
                        if (tempVip2 >= 8)
                        {
                            switch (GetGoodItem.good_type)
                            {
                                case ShopItemType.CoinNum:
                                    if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.Coin)
                                    {
                                        GetGoodItem.IsNot_Enough = false;
                                    }
                                    else
                                    {
                                        GetGoodItem.IsNot_Enough = true;
                                        buyTips = "金钱不够";
                                    }
                                    break;
                                case ShopItemType.DiamondNum:
                                    if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.Diamond)
                                    {
                                        GetGoodItem.IsNot_Enough = false;
                                    }
                                    else
                                    {
                                        GetGoodItem.IsNot_Enough = true;
                                        buyTips = "元宝不够";
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            GetGoodItem.IsNot_Enough = true;
                            UITool.ShowFloatMsg("要到vip8才能购买");
                            GetGoodItem.BuyTipsShow.SetActive(false);
                            return;
                        }
                        break;
                }
                break;
            // Type 2 items are priced in WinCount; the VIP-gated variants here compare directly
            // against WinCount instead of consulting good_type.
            case 2:
                switch (GetGoodItem.ShopItemType)
                {
                    case ShopItemType.WinNum:
                        if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.WinCount)
                        {
                            GetGoodItem.IsNot_Enough = false;
                        }
                        else
                        {
                            GetGoodItem.IsNot_Enough = true;
                            buyTips = "胜点不够";
                        }
                        break;
                    case ShopItemType.Vip5Num:
                        int tempVip1 = UIDataManager.Instance.role.RoleInfo.VIP;
                        if (tempVip1 >=5)
                        {
                            if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.WinCount)
                            {
                                GetGoodItem.IsNot_Enough = false;
                            }
                            else
                            {
                                GetGoodItem.IsNot_Enough = true;
                                buyTips = "胜点不够";
                            }
                        }
                        else
                        {
                            GetGoodItem.IsNot_Enough = true;
                            UITool.ShowFloatMsg("要到vip5才能购买");
                            GetGoodItem.BuyTipsShow.SetActive(false);
                            return;
                        } 
                        break;
                    case ShopItemType.Vip8Num:
                        int tempVip2 = UIDataManager.Instance.role.RoleInfo.VIP;
                        if (tempVip2 >= 8)
                        {
                            if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.WinCount)
                            {
                                GetGoodItem.IsNot_Enough = false;
                            }
                            else
                            {
                                GetGoodItem.IsNot_Enough = true;
                                buyTips = "胜点不够";
                            }
                        }
                        else
                        {
                            GetGoodItem.IsNot_Enough = true;
                            UITool.ShowFloatMsg("要到vip8才能购买");
                            GetGoodItem.BuyTipsShow.SetActive(false);
                            return;
                        }
                        break;
                }
                break;
            // Type 3 mirrors type 2 but checks the Lilian balance and sets the matching shortage
            // message.
            case 3:
                switch (GetGoodItem.ShopItemType)
                {
                    case ShopItemType.LilianNum:
                        if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.Lilian)
                        {
                            GetGoodItem.IsNot_Enough = false;
                        }
                        else
                        {
                            GetGoodItem.IsNot_Enough = true;
                            buyTips = "历练币不足";
                        }
                        break;
                    case ShopItemType.Vip5Num:
                        int tempVip1 = UIDataManager.Instance.role.RoleInfo.VIP;
                        if (tempVip1 >= 5)
                        {
                            if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.Lilian)
                            {
                                GetGoodItem.IsNot_Enough = false;
                            }
                            else
                            {
                                GetGoodItem.IsNot_Enough = true;
                                buyTips = "历练币不足";
                            }
                        }
                        else
                        {
                            GetGoodItem.IsNot_Enough = true;
                            UITool.ShowFloatMsg("要到vip5才能购买");
                            GetGoodItem.BuyTipsShow.SetActive(false);
                            return;
                        }
                        break;
                    case ShopItemType.Vip8Num:
                        int tempVip2 = UIDataManager.Instance.role.RoleInfo.VIP;
                        if (tempVip2 >= 8)
                        {
                            if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.Lilian)
                            {
                                GetGoodItem.IsNot_Enough = false;
                            }
                            else
                            {
                                GetGoodItem.IsNot_Enough = true;
                                buyTips = "历练币不足";
                            }
                        }
                        else
                        {
                            GetGoodItem.IsNot_Enough = true;
                            UITool.ShowFloatMsg("要到vip8才能购买");
                            GetGoodItem.BuyTipsShow.SetActive(false);
                            return;
                        }
                        break;
                }
                break;
            // Type 4 checks only the PointNum kind; any other ShopItemType under type 4 leaves
            // IsNot_Enough unchanged.
            case 4:
                switch (GetGoodItem.ShopItemType)
                {
                    case ShopItemType.PointNum:
                        if (GetGoodItem.good_cost < UIDataManager.Instance.role.RoleInfo.Point)
                        {
                            GetGoodItem.IsNot_Enough = false;
                        }
                        else
                        {
                            GetGoodItem.IsNot_Enough = true;
                            buyTips = "友情点不足";
                        }
                        break;
                }
                break;
        }

        if (!GetGoodItem.IsNot_Enough)
        {
            Log.Cly("reardType" + GetGoodItem.rewardType);
            // Card rewards need at least two free bag slots: with one slot left, the dialog offers
            // a bag purchase via buyBag and nothing is bought.
            if (GetGoodItem.rewardType == RewardType.CardDic && UIDataManager.Instance.GetBagRemainNum() < 2)
            {
                MsgBox.Instance.Show(buyBag, "提示", "你的武将存放位置不足或者强化武将", "购买背包", "取消", true);
                // Returning here also skips hiding BuyTipsShow at the end, so the tips popup stays
                // as it was.
                return;
            }
            UITool.ShowLoading(true, true);
            // The diamond balance and the spending category are recorded before the request so
            // StatisticsManager can log the change once the reply arrives.
            StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
            StatisticsManager.Instance.GoldType = GoldType.buygood;
            // The request is asynchronous: the lambda runs only when a reply comes back. The
            // trailing null is passed as the last argument of the call.
            Cmds1.BuyAShopItem(GetGoodItem.type, GetGoodItem.Good_id, GetGoodItem.ShopItemType,
                (param) =>
                {
                    // Rewards are merged into the shared role data first, so the balances read
                    // below already reflect this purchase.
                    UIDataManager.Instance.AddRewardData(param,false,true);
                    UITool.ShowLoading(false, true);
                    // Each owned kill book whose ForTalent matches a rewarded entry's
                    // BookForTalent has its count set to BookCount, which replaces the old count
                    // instead of adding to it; entries without a match are not added to the list.
                    for (int i = 0; i < UIDataManager.Instance.role.KillBooks.Count; i++)
                    {
                        KillBookConfig killbook = UIDataManager.Instance.role.KillBooks[i];
                        if (param.RewardKillBooks != null)
                        {
                            foreach (KillBookSimpleConfig temp in param.RewardKillBooks)
                            {
                                if (killbook.ForTalent == temp.BookForTalent)
                                {
                                    UIDataManager.Instance.role.KillBooks[i].Count = temp.BookCount;
                                }
                            }
                        }
                    }
                    // Broadcast through the PureMVC facade so other views listening for this
                    // notification can refresh role info.
                    Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                    // Setting Is_buy means the next GetGoodMs call for this item disables the
                    // button.
                    GetGoodItem.Is_buy = true;
                    GetGoodItem.SetGoodBuy();
                    StatisticsManager.Instance.LogUserGold();
                    switch (GetGoodItem.type)
                    {
                        // For type 1 the label always shows Diamond, even when the item was paid
                        // for in coins.
                        case 1: MoneyAmountLabel.text = UIDataManager.Instance.role.RoleInfo.Diamond.ToString(); 
                            break;
                        case 2: MoneyAmountLabel.text = UIDataManager.Instance.role.RoleInfo.WinCount.ToString(); 
                            break;
                        case 3: MoneyAmountLabel.text = UIDataManager.Instance.role.RoleInfo.Lilian.ToString(); 
                            break;
                        case 4: MoneyAmountLabel.text = UIDataManager.Instance.role.RoleInfo.Point.ToString(); 
                            break;
                    }
                    GetGoodItem.setSellout();
                    UITool.ShowFloatMsg("购买成功");
                }, null);
        }
        else
        {
            UITool.ShowFloatMsg(buyTips); 
        }
        // This runs right after the request is sent, not after the reply, so the tips popup closes
        // whether or not the server answers.
        GetGoodItem.BuyTipsShow.SetActive(false);
    }
    /// <summary>
    /// Callback for the bag-space dialog; value is true only when the player picks the buy option,
    /// and false does nothing.
    /// </summary>
    void buyBag(bool value)
    {
        if (value)
        {
            UITool.ShowLoading(true, true);
            // The config is looked up by the enum member's name as a string; a missing key makes
            // the Dictionary indexer throw before any request is sent.
            ShopConfig config = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyMaxBag.ToString()];
            BuyData data = new BuyData()
            {
                BuyShopItemType = config._id
            };
            // The request carries only the config's _id; the reply is merged like other rewards,
            // and the loading overlay opened just above is closed here.
            Cmds1.BuyShopItem(data, (param) =>
            {
                UIDataManager.Instance.AddRewardData(param, false, true);
                UITool.ShowLoading(false, true);
                UITool.ShowFloatMsg("购买成功");
            }, null);
        }

    }
}
