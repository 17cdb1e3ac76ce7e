/*
 * Scripts the infusing screen for the tester account. Each test appends menu and button clicks to
 * the login steps and passes them to GameRun.Play. It splits the output at "\n--\n" and reads the
 * sections in the order of the show lines. The stone bag on the character screen, the infusing
 * panel's costs and stat previews, the card picker and the stone-source links are all checked only
 * through that output.
 */
using System.Linq;
using Xunit;

public class NoteLingTests
{
    const string Menu = "click Camera/BottomRightAnchor/MainMenu/X_panel/MoveRoot/DiZuo/Menu/";
    const string Upgrade = "Camera/CenterAnchor/NoteLing/Tab/Upgrade/";
    const string ComeCopy = "Camera/CenterAnchor/NoteLing/Tab/ComeCopy/Sprite/SpriteBg/Spritebg/";
    const string Tips = "label Camera/CenterAnchor/TipsMsg/Label_tips = ";

    /// <summary>
    /// Puts the tester's login steps ahead of the given ones, so every script starts from the
    /// logged-in main screen.
    /// </summary>
    static string[] Play(params string[] lines)
    {
        return GameRun.Play("tester", GameRun.LogIn("tester").Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void StoneBagShowsStonesAndTheCountLeftAfterInfusing()
    {
        const string Item = "Camera/CenterAnchor/Charactar/Tab/Zhuling/ClipView/Panel/ItemRoot/Item(Clone)";
        const string Tab = "click Camera/CenterAnchor/Charactar/TabBtns/Zhuling";
        string[] shows = Play(Menu + "Item0", Tab, "show", "click Camera/CenterAnchor/Charactar/Btn_Close", Menu + "Item4",
            "click " + Upgrade + "Detail/Button_NoteLing", "click Camera/CenterAnchor/NoteLing/Btn_Close", Menu + "Item0", Tab, "show");
        Assert.Contains("label " + Item + "/Name = 1级", shows[0]);
        Assert.Contains("label " + Item + "/Count = 8", shows[0]);
        Assert.Contains("label " + Item + "#2/Name = 2级", shows[0]);
        // One infusion spends five level-1 stones, so the bag's count falls from 8 to 3.
        Assert.Contains("label " + Item + "/Count = 3", shows[1]);
        // Any section containing "Exception:" fails the test, whichever step produced it.
        Assert.DoesNotContain("Exception:", string.Join("", shows));
    }

    [Fact]
    public void InfusesCardWithStonesUntilTheyRunOutOrTheRankIsTop()
    {
        string[] shows = Play(Menu + "Item4", "show", "click " + Upgrade + "Detail/Button_NoteLing", "show",
            "click " + Upgrade + "Detail/Button_NoteLing", "show", "click " + Upgrade + "ModeSelect/Btn0",
            "click Camera/CenterAnchor/NoteLing/Tab/BackSprite/Sprite/Sprite_BG/ClipView/Panel/ItemRoot/Item(Clone)#4",
            "click " + Upgrade + "Detail/Button_NoteLing", "show");
        Assert.Contains("label " + Upgrade + "Card/Main/Name = 关羽", shows[0]);
        Assert.DoesNotContain("NoteLing/Tab/ComeCopy", shows[0]);
        Assert.DoesNotContain("NoteLing/Tab/BackSprite", shows[0]);
        // The progress label pairs stones held with stones needed: 8 against 5 lets the first
        // infusion through, and the second then faces 3 against 10.
        Assert.Contains("label " + Upgrade + "Detail/ProgressBar/Label_page = 8/5", shows[0]);
        // Each rank adds 72 HP and 1.2 attack growth: the preview goes 1920→1992 before infusing
        // and 1992→2064 after, attack 12→13.2 and then 13.2→14.4.
        Assert.Contains("label " + Upgrade + "Detail/CurrLevel/HP = 生命：[FF6347]1920[-][82e855]→1992[-]", shows[0]);
        Assert.Contains("label " + Upgrade + "Detail/NextLevel/ATK = 攻击成长：[FF6347]12[-][82e855]→13.2[-]", shows[0]);
        Assert.Contains("label " + Upgrade + "Detail/ProgressBar/Label_page = 3/10", shows[1]);
        Assert.Contains("label " + Upgrade + "Detail/CurrLevel/HP = 生命：[FF6347]1992[-][82e855]→2064[-]", shows[1]);
        Assert.Contains("label " + Upgrade + "Detail/NextLevel/ATK = 攻击成长：[FF6347]13.2[-][82e855]→14.4[-]", shows[1]);
        Assert.Contains("label " + Upgrade + "Detail/Gold = 3", shows[1]);
        // With 3 stones against the 10 needed, the second infusion is refused.
        Assert.Contains(Tips + "灵石不足，无法注灵", shows[2]);
        // The fifth picker entry is a card already at the top rank, so the progress name reads Max
        // and infusing it is refused.
        Assert.Contains("label " + Upgrade + "Card/Main/Name = 诸葛亮", shows[3]);
        Assert.Contains("label " + Upgrade + "Detail/ProgressBar/Label_Name = Max", shows[3]);
        Assert.Contains(Tips + "已到最高阶，无法注灵", shows[3]);
        Assert.DoesNotContain("Exception:", string.Join("", shows));
    }

    [Fact]
    public void InfusingAnotherCardLeavesTheUpgradedLeaderAsItIs()
    {
        const string Forge = "click Camera/CenterAnchor/Forge/Tab/Upgrade/";
        const string Picker = "Camera/CenterAnchor/NoteLing/Tab/BackSprite/Sprite/Sprite_BG/ClipView/Panel/ItemRoot/Item(Clone)";
        // Raises 关羽 through the forge, using the fifth bag card as material, and then goes back to
        // infusing to pick the second entry. The trailing show reopens the picker so that its
        // level column can be read.
        string[] shows = Play(Menu + "Item0", "click Camera/CenterAnchor/Charactar/Tab/Bag/ClipView/Panel/ItemRoot/Item(Clone)",
            "click Camera/CenterAnchor/CardDetail/Tab/BagCard/ClipView/Panel/Hero/Btn/Upgrade", Forge + "Card/Material/Item0",
            "click Camera/CenterAnchor/BagSelect/ClipView/Panel/ItemRoot/Item(Clone)#4", "click Camera/CenterAnchor/BagSelect/MultiMode/Btn_Confirm",
            Forge + "Btn_Confirm", "click Camera/CenterAnchor/Forge/Btn_Close", "click Camera/CenterAnchor/CardDetail/Btn/Btn_Close",
            "click Camera/CenterAnchor/Charactar/Btn_Close", Menu + "Item4", "click " + Upgrade + "ModeSelect/Btn0", "click " + Picker + "#2",
            "click " + Upgrade + "Detail/Button_NoteLing", "click " + Upgrade + "ModeSelect/Btn0", "show");
        // 张飞 infused; 关羽, raised to Lv.13 before, keeps its level.
        Assert.Contains("label " + Upgrade + "Detail/ProgressBar/Label_page = 3/10", shows[0]);
        Assert.Contains("label " + Picker + "/Detials/Item1/Level = 13", shows[0]);
    }

    [Fact]
    public void StoneSourcesLeadToShopOrSayTheRankIsTop()
    {
        const string Picker = "click Camera/CenterAnchor/NoteLing/Tab/BackSprite/Sprite/Sprite_BG/ClipView/Panel/ItemRoot/Item(Clone)";
        // The first pass picks the fifth entry, a top-rank card, so the source button only raises
        // a tip. The second pass picks the first entry and opens the source list, whose fourth
        // item leads to the gold shop.
        string[] shows = Play(Menu + "Item4", "click " + Upgrade + "ModeSelect/Btn0", Picker + "#4", "click " + Upgrade + "Detail/Button", "show",
            "click " + Upgrade + "ModeSelect/Btn0", Picker, "click " + Upgrade + "Detail/Button", "show", "click " + ComeCopy + "Item3/itemButton3", "show");
        Assert.Contains(Tips + "已到最高阶，无需获取材料", shows[0]);
        Assert.Contains("label " + Upgrade + "Card/Main/Name = 关羽", shows[1]);
        Assert.Contains("label " + ComeCopy + "Label_Progress = 1级灵石", shows[1]);
        Assert.Contains("click " + ComeCopy + "Item3/itemButton3", shows[1]);
        Assert.Contains("click Camera/CenterAnchor/NewShop/Shopmanager/Titles/GoldShop", shows[2]);
        // Once the shop opens, the source list is no longer shown.
        Assert.DoesNotContain("click " + ComeCopy, shows[2]);
    }
}
