/*
 * Scripts the store, the recruit draws, the gold purchase, the VIP entry and the exchange shops
 * for the tester account. As the assertions show, the account begins with 1280 diamonds and 58000
 * coins. Each test appends clicks, waits and show lines to the login steps, then splits
 * GameRun.Play's output at "\n--\n" and reads the sections in the order of the show lines. Costs
 * are checked as changes in these balances between sections.
 */
using System.Linq;
using Xunit;

public class ShopTests
{
    const string Card = "Camera/CenterAnchor/Store/Tab/GetCard/";

    /// <summary>
    /// Puts the tester's login steps ahead of the given ones and returns the show sections.
    /// </summary>
    static string[] Play(params string[] lines)
    {
        return GameRun.Play("tester", GameRun.LogIn("tester").Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void FriendPointDrawShowsTheCardClosesAndThenLacksPoints()
    {
        // Each draw is followed by a wait of 4 before its show, and Main/Chouka/Btn2 closes the
        // drawn card, as shows[1] confirms.
        string[] shows = Play("click MainScene/Btn1", "click " + Card + "Tab1/Button", "wait 4", "show",
            "click Main/Chouka/Btn2", "show", "click " + Card + "Tab1/Button", "show", "click " + Card + "Tab2/Button", "wait 4", "show",
            "click Main/Chouka/Btn2", "click " + Card + "Tab2/Button", "wait 4", "show");
        Assert.Contains("label Main/Chouka/Camera/CardMsLoad(Clone)/SpecialDes = 虎将(高级)", shows[0]);
        // The friend-point draw spends no diamonds: the balance stays at 1280 while friend points
        // read 100.
        Assert.Contains("label " + Card + "FriPoint/FriAmount = 100", shows[0]);
        Assert.Contains("MainUI/Data/Gold/Label = 1280", shows[0]);
        Assert.DoesNotContain("Main/Chouka", shows[1]);
        Assert.Contains("click " + Card + "Tab1/Button", shows[1]);
        Assert.Contains("Label_tips = 友情点不足", shows[2]);
        // The free diamond draw takes no diamonds and starts its countdown.
        Assert.Contains("MainUI/Data/Gold/Label = 1280", shows[3]);
        // The paid diamond draw costs the 280 shown: 1280 − 280 = 1000.
        Assert.Contains("label " + Card + "Tab2/CardTexture/Cost = 280", shows[3]);
        // The next diamond draw pays.
        Assert.Contains("MainUI/Data/Gold/Label = 1000", shows[4]);
    }

    [Fact]
    public void TenDrawDealsTenCardsAndAgainLacksDiamonds()
    {
        // Tab3 opens a buy panel with a free single option and a 1000-diamond ten-draw; buying the
        // ten-draw deals cards numbered up to #10.
        string[] shows = Play("click MainScene/Btn1", "click " + Card + "Tab3/Button", "show",
            "click " + Card + "Mask/CardBuy/Tab2/Button", "wait 5", "show", "click Main/LianChou/CardGrid/Button1", "show");
        Assert.Contains("label " + Card + "Mask/CardBuy/Tab2/BG2/Amount = 1000", shows[0]);
        Assert.Contains("label " + Card + "Mask/CardBuy/Tab1/BG1/Amount = 免费", shows[0]);
        Assert.Contains("TenCard(Clone)#10/CardMsLoad(Clone)/SpecialDes = 虎将(高级)", shows[1]);
        Assert.Contains("click Main/LianChou/CardGrid/Button2", shows[1]);
        // 1280 − 1000 = 280 diamonds are left, fewer than another ten-draw needs.
        Assert.Contains("MainUI/Data/Gold/Label = 280", shows[1]);
        // After Button1 the ten-card view is gone and the lack-of-diamonds tip shows, matching 280
        // against the 1000 price.
        Assert.DoesNotContain("Main/LianChou", shows[2]);
        Assert.Contains("Label_tips = 元宝不足", shows[2]);
    }

    [Fact]
    public void ShowcaseListsFamousHeroesByTab()
    {
        string[] shows = Play("click MainScene/Btn1", "click " + Card + "SpBtn", "click " + Card + "SpecialCard/TabBtns/Tab3", "show",
            "click " + Card + "SpecialCard/TabBtns/Tab2", "click " + Card + "SpecialCard/TabBtns/Tab3", "show");
        Assert.Contains("SpecialCard/Tab/Tab3/Panel/ItemRoot/Item(Clone)/Detials/Item1/Name = 诸葛亮", shows[0]);
        Assert.Contains("SpecialCard/Tab/Tab3/Panel/ItemRoot/Item(Clone)#2/Detials/Item1/Name = 赵云", shows[0]);
        // One tap takes the showcase back to a tab already visited.
        Assert.Contains("SpecialCard/Tab/Tab3/Panel/ItemRoot/Item(Clone)/Detials/Item1/Name = 诸葛亮", shows[1]);
        Assert.DoesNotContain("SpecialCard/Tab/Tab2", shows[1]);
    }

    [Fact]
    public void StorePropsBuyCoinsAndRefuseStaminaWhenFull()
    {
        const string Items = "click Camera/CenterAnchor/Store/Tab/Prop/ClipView/Panel/ItemRoot/";
        // Prop rows are picked by clone path: plain Item(Clone), then #2, #3 and so on. Rows #3,
        // the plain row and #7 are confirmed; row #6 is cancelled after its prompt is read.
        string[] shows = Play("click MainScene/Btn1", "click Camera/CenterAnchor/Store/TabBtns/Prop", Items + "Item(Clone)#3/Btn_Buy",
            "click Camera/CenterAnchor/MsgBox/Btn_Confirm", "show", Items + "Item(Clone)#2/Btn_Buy", "show",
            Items + "Item(Clone)/Btn_Buy", "show", "click Camera/CenterAnchor/MsgBox/Btn_Confirm", "show", Items + "Item(Clone)#6/Btn_Buy", "show",
            "click Camera/CenterAnchor/MsgBox/Btn_Cancel", Items + "Item(Clone)#7/Btn_Buy", "click Camera/CenterAnchor/MsgBox/Btn_Confirm", "show",
            "click Camera/CenterAnchor/Store/Btn_Close", "click MainScene/Btn6", "click Camera/CenterAnchor/Dup/Tab/NewPataDup/Btns/saodanBtn", "show");
        Assert.Contains("Label_tips = 购买成功, 次数+1", shows[0]);
        Assert.Contains("MainUI/Data/Coin/Label = 58000", shows[0]);
        // Buying attempts costs 50 diamonds, 1280 to 1230, and leaves the coins at 58000.
        Assert.Contains("MainUI/Data/Gold/Label = 1230", shows[0]);
        Assert.Contains("Item(Clone)#2/Label/Name = 购买体力", shows[1]);
        Assert.Contains("Label_tips = 体力已满", shows[1]);
        Assert.Contains("MsgBox/Content = 确定花费 [ff0000]20 [-]元宝购买 [00ff00]10000[-] 金币", shows[2]);
        Assert.Contains("Label_tips = 购买成功, 金币+10000", shows[3]);
        // The plain row trades 20 diamonds for 10000 coins: 58000 + 10000 = 68000.
        Assert.Contains("MainUI/Data/Coin/Label = 68000", shows[3]);
        Assert.Contains("MsgBox/Content = 确定花费 [ff0000]50 [-]元宝购买 [00ff00]5[-] 背包", shows[4]);
        // A row further down the list: the diamond sweep, at its own price.
        Assert.Contains("Label_tips = 购买成功, 扫荡+1", shows[5]);
        Assert.Contains("MainUI/Data/Gold/Label = 1278", shows[5]);
        // The tower opened after the store still has no floor to sweep, so its sweep is refused
        // even with a bought sweep.
        Assert.Contains("Label_tips = 没有可扫荡的关卡", shows[6]);
    }

    [Fact]
    public void RechargeListsOffersAndTheUnpaidChargeIsRefused()
    {
        string[] shows = Play("click MainScene/Btn1", "click Camera/CenterAnchor/Store/TabBtns/Recharge", "show",
            "click Camera/CenterAnchor/Store/Tab/Recharge/ClipView/Panel/ItemRoot/Item(Clone)#2/BuyBtn", "show",
            "click Camera/CenterAnchor/Store/TabBtns/GetCard", "show");
        Assert.Contains("Item(Clone)#2/GoldAmount = 300", shows[0]);
        Assert.Contains("Item(Clone)/Money = 6", shows[0]);
        Assert.Contains("MsgBox/Content = 未收到付款，充值未完成", shows[1]);
        // The refused charge leaves the diamond balance at 1280.
        Assert.Contains("MainUI/Data/Gold/Label = 1280", shows[1]);
        // One tap takes the store back to the recruit tab.
        Assert.Contains("click " + Card + "Tab3/Button", shows[2]);
        Assert.DoesNotContain("Store/Tab/Recharge", shows[2]);
    }

    [Fact]
    public void BuyGoldAddsCoinsAndTheRoleKeepsItsHardChapter()
    {
        // Clicking the coin counter opens the gold purchase, where one buy adds 10000 coins and
        // moves the daily use count from 0 to 1 of 10. The campaign's hard mode then still shows
        // the tester's 1/9 stars.
        string[] shows = Play("click Camera/CenterAnchor/MainUI/Data/Coin", "show", "click Camera/CenterAnchor/BuyGold/Sprite/Button", "show",
            "click Camera/CenterAnchor/BuyGold/Btn_Close", "click MainScene/Btn0", "click Camera/CenterAnchor/Battle/Level/ModeBtn/HardBtn", "show");
        Assert.Contains("BuyGold/Sprite/availableCoins = (今日可用[82e855]0[-][82e855]/10[-])", shows[0]);
        Assert.Contains("BuyGold/Sprite/Label_Fornow = 10000", shows[0]);
        Assert.Contains("BuyGold/Sprite/availableCoins = (今日可用[82e855]1[-][82e855]/10[-])", shows[1]);
        Assert.Contains("Item(Clone)/Label_Gold3 = 10000", shows[1]);
        Assert.Contains("MainUI/Data/Coin/Label = 68000", shows[1]);
        Assert.Contains("Battle/Level/ModeBtn/Reword/StarAmount = 1/9", shows[2]);
    }

    [Fact]
    public void VipScreenSaysRechargeIsNotOpen()
    {
        string[] shows = Play("click Camera/CenterAnchor/MainUI/Data/Gold", "show");
        Assert.Contains("label Camera/CenterAnchor/TipsMsg/Label_tips = 充值功能未开放", shows[0]);
        // Removing every "Label/Vip" path first lets those paths through, while any other Vip path
        // fails the test.
        Assert.DoesNotContain("Vip", shows[0].Replace("Label/Vip", ""));
    }

    /// <summary>
    /// Root of the exchange shop screen opened by MainScene/Btn4; each shop's goods sit under its
    /// Tab node, and its Titles button selects it.
    /// </summary>
    const string Shop = "Camera/CenterAnchor/NewShop/Shopmanager/";

    [Fact]
    public void GoldExchangeShopBuysRefusesAndRefreshes()
    {
        // A good is bought by tapping its sprite to open the buy tips and then the tips button;
        // Flash_Btn asks for a refresh, which the message box confirms.
        string[] shows = Play("click MainScene/Btn4", "show",
            "click " + Shop + "Tab/GoldShop/Main_main/Good0/GoodSprite", "show", "click " + Shop + "Tab/GoldShop/BuyTips/Bnt", "show",
            "click " + Shop + "Tab/GoldShop/Main_main/Good1/GoodSprite", "click " + Shop + "Tab/GoldShop/BuyTips/Bnt", "show",
            "click " + Shop + "Tab/GoldShop/Main_main/Good2/GoodSprite", "click " + Shop + "Tab/GoldShop/BuyTips/Bnt", "show",
            "click " + Shop + "Tab/GoldShop/Flashstuff/Flash_Btn", "click Camera/CenterAnchor/MsgBox/Btn_Confirm", "show");
        Assert.Contains("GoldShop/Main_main/Good1/GoodName = 张飞碎片", shows[0]);
        Assert.Contains("GoldShop/Main_main/Good2/GoodCost = 1000", shows[0]);
        Assert.Contains("GoldShop/BuyTips/Des = 关羽碎片，可合成关羽", shows[1]);
        Assert.Contains("GoldShop/Gold_icon/Shengdian_lab = 1230", shows[2]);
        Assert.Contains("Label_tips = 购买成功", shows[2]);
        Assert.Contains("Label_tips = 元宝不够", shows[3]);
        // Good2 is priced 1000 and paid in coins: 58000 − 1000 = 57000.
        Assert.Contains("MainUI/Data/Coin/Label = 57000", shows[4]);
        // After the refresh, Good0 holds the good that Good1 showed before.
        Assert.Contains("GoldShop/Main_main/Good0/GoodName = 张飞碎片", shows[5]);
    }

    [Fact]
    public void LilianWinAndFriendShopsBuyRefuseAndRefresh()
    {
        // Lilian's purchase is refused and its refresh confirmed before the show, so shows[1]
        // holds both the refusal tip and the refreshed goods.
        string[] shows = Play("click MainScene/Btn4", "click " + Shop + "Titles/LilianShop", "show",
            "click " + Shop + "Tab/LilianShop/Main_main/Good1/GoodSprite", "click " + Shop + "Tab/LilianShop/BuyTips/Bnt",
            "click " + Shop + "Tab/LilianShop/Flashstuff/Flash_Btn", "click Camera/CenterAnchor/MsgBox/Btn_Confirm", "show",
            "click " + Shop + "Titles/WinShop", "click " + Shop + "Tab/WinShop/Main_main/Good0/GoodSprite", "click " + Shop + "Tab/WinShop/BuyTips/Bnt", "show",
            "click " + Shop + "Titles/FriendShop", "click " + Shop + "Tab/FriendShop/Main_main/Good1/GoodSprite", "click " + Shop + "Tab/FriendShop/BuyTips/Bnt", "show",
            "click " + Shop + "Titles/LilianShop", "show");
        Assert.Contains("LilianShop/Main_main/Good5/GoodCost = 90", shows[0]);
        Assert.Contains("LilianShop/Main_main/Good0/GoodName = 张飞碎片", shows[1]);
        Assert.Contains("Label_tips = 历练币不足", shows[1]);
        // The win shop's balance reads 30 after its first good is bought.
        Assert.Contains("WinShop/Gold_icon/Shengdian_lab = 30", shows[2]);
        Assert.Contains("Label_tips = 购买成功", shows[2]);
        Assert.Contains("FriendShop/Main_main/Good1/GoodCost = 1000", shows[3]);
        Assert.Contains("Label_tips = 友情点不足", shows[3]);
        // One tap takes the shop back to a tab already visited.
        Assert.Contains("click " + Shop + "Tab/LilianShop/Main_main/Good0/GoodSprite", shows[4]);
        Assert.DoesNotContain("Tab/FriendShop", shows[4]);
    }
}
