/*
 * Shows countdowns to each shop's next scheduled restock and routes the shop's button presses
 * through a confirmation dialog. While the component is enabled, a once-per-second timer
 * recomputes four countdown labels. Each countdown starts from the time a shop last restocked and
 * finds the next hour in the restock list. Only the buy handler notifies the rest of the game,
 * sending a notification when the player confirms. The price and currency set through SetItemCost
 * are only stored.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using System;

public class Shopmanager : MonoBehaviour
{
    public UILabel Gold_ReflashLabel;
    public UILabel Lilian_ReflashLabel;
    public UILabel Win_ReflashLabel;
    public UILabel Friend_Label;
    GameObject shopMain;
    GameObject cangBao;
    int itemCost;
    int costKind;//货币种类：1，元宝；2.书签；3.结晶；4.积分
    bool doubleclick1;
    bool doubleclick2;
    List<int> flashtimes =new List<int>(){7,12,18,};//刷新，7，12，18
    /// <summary>
    /// Starts the countdown refresh right away and repeats it every second; OnDisable cancels it,
    /// so hidden shops do no work.
    /// </summary>
    void OnEnable()
    {
        InvokeRepeating("AutoFlashTime", 0f, 1f);
    }
    void AutoFlashTime()
    {
        // Current time is the local UTC clock shifted by the stored gap between server and local
        // ticks, then converted to local time, so countdowns follow the server clock.
        var _time1 = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
        if (UIDataManager.Instance.ShopItemListConfig != null)
        {
            var _time2 = new DateTime(UIDataManager.Instance.ShopItemListConfig.LastGetNewItemTime[ShopItemType.DiamondNum]);
            // Picks the restock hour after the last one and wraps around the list. For example,
            // last restock at 12 gives index 1, so the next is 18; at 18 the index plus one equals
            // the count, so it wraps to 7. An hour not in the list gives IndexOf -1, which also
            // leads to 7.
            int temp = flashtimes.IndexOf(_time2.Hour) + 1 == flashtimes.Count ? 0 : flashtimes.IndexOf(_time2.Hour) + 1;
            // Adding 24 before the modulo keeps the step positive across midnight: from 18 to 7
            // adds (7-18+24)%24 = 13 hours, which lands on the next morning. Minutes and seconds
            // of the last restock are carried over.
            _time2 = _time2.AddHours((flashtimes[temp] - _time2.Hour + 24) % 24);
            var _span = _time2 - _time1;
            Gold_ReflashLabel.text = string.Format("{0:00}:{1:00}:{2:00}", _span.Hours, _span.Minutes, _span.Seconds);
            // A restock time already in the past is shown as zero instead of a negative countdown.
            if (_span.Ticks < 0)
            {
                Gold_ReflashLabel.text = "0:00:00";
            }
        }
        if (UIDataManager.Instance.WinShopItemListConfig != null)
        {
            // The same next-restock calculation is repeated for the other three shops, each keyed
            // by its own ShopItemType and shown on its own label.
            var _time3 = new DateTime(UIDataManager.Instance.WinShopItemListConfig.LastGetNewItemTime[ShopItemType.WinNum]);
            int temp = flashtimes.IndexOf(_time3.Hour) + 1 == flashtimes.Count ? 0 : flashtimes.IndexOf(_time3.Hour) + 1;
            _time3 = _time3.AddHours((flashtimes[temp] - _time3.Hour + 24) % 24);
            var _span = _time3 - _time1;
            Win_ReflashLabel.text = string.Format("{0:00}:{1:00}:{2:00}", _span.Hours, _span.Minutes, _span.Seconds);
            if (_span.Ticks < 0)
            {
                Win_ReflashLabel.text = "0:00:00";
            }
        }
        if (UIDataManager.Instance.LilianShopItemListConfig != null)
        {   
            var _time4 = new DateTime(UIDataManager.Instance.LilianShopItemListConfig.LastGetNewItemTime[ShopItemType.LilianNum]);
            int temp = flashtimes.IndexOf(_time4.Hour) + 1 == flashtimes.Count ? 0 : flashtimes.IndexOf(_time4.Hour) + 1;
            _time4 = _time4.AddHours((flashtimes[temp] - _time4.Hour + 24) % 24);
            var _span = _time4 - _time1;
            Lilian_ReflashLabel.text = string.Format("{0:00}:{1:00}:{2:00}", _span.Hours, _span.Minutes, _span.Seconds);
            if (_span.Ticks < 0)
            {
                Lilian_ReflashLabel.text = "0:00:00";
            }
        }
        if (UIDataManager.Instance.FriendShopItemListConfig != null)
        {
            var _time5 = new DateTime(UIDataManager.Instance.FriendShopItemListConfig.LastGetNewItemTime[ShopItemType.PointNum]);
            int temp = flashtimes.IndexOf(_time5.Hour) + 1 == flashtimes.Count ? 0 : flashtimes.IndexOf(_time5.Hour) + 1;
            _time5 = _time5.AddHours((flashtimes[temp] - _time5.Hour + 24) % 24);
            var _span = _time5 - _time1;
            Friend_Label.text = string.Format("{0:00}:{1:00}:{2:00}", _span.Hours, _span.Minutes, _span.Seconds);
            if (_span.Ticks < 0)
            {
                Friend_Label.text = "0:00:00";
            }
        }
    }
    void OnDisable()
    {
        CancelInvoke("AutoFlashTime");
    }
    void Buyitem(bool result)
    {
        // The dialog callback gets the player's choice; only a confirmation broadcasts
        // UPDATE_ROLE_INFO through the PureMVC facade so observers can reload role data.
        if (result)
        {
            Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
        }
    }

    /// <summary>
    /// 计算消耗的货币
    /// </summary>
    void CostMoney(int kind)
    {
  
    }
    void Flashitem(bool result)
    {
        if (result)
        {
            Debug.Log("刷新！");
  
        }
    }
    void Buytobuy_Vip5(bool result)
    {
        if (result)
        {
            Debug.Log("判断是否vip5，vip5可以购买专柜，购买专柜后显示vip5组，保存至服务器上");
        } 
    }
    void Buytobuy_Vip8(bool result)
    {
        if (result)
        {
            Debug.Log("判断是否vip8，vip8可以购买专柜，购买专柜后显示vip8组，保存至服务器上");
        }
    }
    [ContextMenu("ShowVip5")]
    void ShowVip5()
    {
        doubleclick1 = !doubleclick1;
        if (doubleclick1)
        {
        }
    }
    [ContextMenu("ShowVip8")]
    
    void ShowVip8()
    {
        doubleclick2 = !doubleclick2;
        if (doubleclick2)
        {
        }
    }
    //---------------------------UI------------------------------------
    public void FlashBtn()
    {
        // Each button opens a MsgBox whose callback receives the player's choice as a bool; the
        // matching handler above acts only on true.
        MsgBox.Instance.Show(Flashitem, "刷新", "刷新需要100元宝，是否刷新？", "刷新", "关闭", true);
    }
    public void BuyitemBtn()
    {
        MsgBox.Instance.Show(Buyitem, "购买道具", "是否确定购买？", "购买", "关闭", true);
    }
    public void BuytobuyBtn1()
    {
        MsgBox.Instance.Show(Buytobuy_Vip5, "购买VIP5专柜", "是否确定购买？", "购买", "关闭", true);
    }
    public void BuytobuyBtn2()
    {
        MsgBox.Instance.Show(Buytobuy_Vip8, "购买VIP8专柜", "是否确定购买？", "购买", "关闭", true);
    }
    /// <summary>
    /// Stores the selected item's price and currency code, using the codes listed beside costKind.
    /// </summary>
    public void SetItemCost(int cost,int kind)
    {
        itemCost = cost;
        costKind = kind;
    }
}
