// The panels that the start scene holds under CenterAnchor (UITool.FindUIGameObject looks there first), as the Inspector wires them.
using UnityEngine;

public static class Panels
{
    /// <summary>
    /// The recruit tab: the pick box (Mask) and the showcase (SpecialCard) start hidden, and the
    /// free-draw timers (StoreGetCardTime) write on the diamond and famous cards' time and cost labels.
    /// </summary>
    public static void BuildStore(GameObject store)
    {
        store.SetActive(false);
        Transform tab = store.transform.Find("Tab/GetCard");
        tab.Find("Mask").gameObject.SetActive(false);
        tab.Find("SpecialCard").gameObject.SetActive(false);
        StoreGetCardTime time = tab.gameObject.AddComponent<StoreGetCardTime>();
        time.TimeLabel = tab.Find("Tab2/CardTexture/RefTime1").GetComponent<UILabel>();
        time.MengjiangCostLabel = tab.Find("Tab2/CardTexture/Cost").GetComponent<UILabel>();
        time.FamousTimeLabel = tab.Find("Tab3/CardTexture/Sprite/RefTime2").GetComponent<UILabel>();
        time.FamousCostLabel = tab.Find("Tab3/CardTexture/Sprite/Cost").GetComponent<UILabel>();
        time.SeFamousLabel = tab.Find("Mask/CardBuy/Tab1/BG1/Amount").GetComponent<UILabel>();
    }

    /// <summary>
    /// The exchange shops: each tab holds its goods (GoodItem, Main_main/Good0..) under its
    /// GoodManager, whose buy button Bnt sits in the tab's hidden tip box BuyTips.
    /// </summary>
    public static void BuildNewShop(GameObject shop)
    {
        shop.SetActive(false);
        string[] tabs = { "GoldShop", "LilianShop", "WinShop", "FriendShop" };
        int[] slots = { 15, 6, 18, 18 };
        for (int t = 0; t < tabs.Length; t++)
        {
            Transform tab = shop.transform.Find("Shopmanager/Tab/" + tabs[t]);
            GameObject tips = tab.Find("BuyTips").gameObject;
            tips.SetActive(false);
            GoodManager manager = tab.gameObject.AddComponent<GoodManager>();
            manager.Bnt = tips.transform.Find("Bnt").GetComponent<UIButton>();
            manager.MoneyAmountLabel = tab.Find(tabs[t] == "FriendShop" ? "Gold_icon/Fiend_lab" : "Gold_icon/Shengdian_lab").GetComponent<UILabel>();
            UnityHost.Wire(manager);
            for (int i = 0; i < slots[t]; i++)
            {
                Transform good = tab.Find("Main_main/Good" + i);
                GoodItem item = good.gameObject.AddComponent<GoodItem>();
                item.GoodSprite = good.Find("GoodSprite").gameObject;
                item.BuyTipsShow = tips;
                item.Mask = tips.transform.Find("Mask").gameObject;
                item.BuyGoodName = tips.transform.Find("Name").GetComponent<UILabel>();
                item.BuyGoodDes = tips.transform.Find("Des").GetComponent<UILabel>();
                item.BuyLabel = tips.transform.Find("Price").GetComponent<UILabel>();
                UnityHost.Wire(item);
            }
        }
    }
}
