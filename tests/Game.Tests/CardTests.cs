/*
 * Plays scripted sessions for the "tester" account through the card bag, card detail, forge and
 * atlas screens. Each test checks the labels printed at every show. PlayInBag opens the bag from
 * the bottom menu after login and fails on any exception. The tests that start elsewhere build
 * their own line lists from GameRun.LogIn. Indexes such as Item(Clone)#3 count rows in the order
 * the current screen lists them, so a sort or a sell mode changes which card a given index names.
 */
using System.Linq;
using Xunit;

public class CardTests
{
    const string Bag = "Camera/CenterAnchor/Charactar/Tab/Bag/";
    const string Item = Bag + "ClipView/Panel/ItemRoot/Item(Clone)";
    const string Detail = "Camera/CenterAnchor/CardDetail/Tab/BagCard/";
    const string Hero = Detail + "ClipView/Panel/Hero/";
    const string Forge = "Camera/CenterAnchor/Forge/Tab/";
    /// <summary>
    /// Tips is prefixed to an expected tip text to match the full label line printed for the tips
    /// message.
    /// </summary>
    const string Tips = "label Camera/CenterAnchor/TipsMsg/Label_tips = ";

    /// <summary>Logs in, opens the card bag from the bottom menu, plays the lines; the output of each show.</summary>
    static string[] PlayInBag(params string[] lines)
    {
        string[] start = { "click Camera/BottomRightAnchor/MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item0" };
        // Any scripted lines come after the login lines and the bag-opening click, so every test
        // starts on the bag screen with the account's initial cards.
        string output = GameRun.Play("tester", GameRun.LogIn("tester").Concat(start).Concat(lines).ToArray());
        Assert.DoesNotContain("Exception:", output);
        return output.Split("\n--\n");
    }

    [Fact]
    public void BagShowsCardsAndSortsThemByFight()
    {
        // The first show is the default order. The second comes after picking the Fight sort in
        // the filter pop-up, which moves 张飞 to row 3 and 诸葛亮 to row 4.
        string[] shows = PlayInBag("show", "click " + Bag + "Btn_Filter", "click Camera/CenterAnchor/PopBox/HeroSort/Btn/Fight", "show");
        Assert.Contains("label " + Bag + "Count/Label = 5/60", shows[0]);
        Assert.Contains("label " + Item + "/Label = 代表", shows[0]);
        Assert.Contains("label " + Item + "#2/Detials/Item1/Name = 赵云", shows[0]);
        Assert.Contains("label " + Item + "#3/Detials/Item1/Name = 诸葛亮", shows[0]);
        Assert.Contains("label " + Item + "#3/Detials/Item1/Name = 张飞", shows[1]);
        Assert.Contains("label " + Item + "#4/Detials/Item1/Name = 诸葛亮", shows[1]);
    }

    [Fact]
    public void BuysFiveMoreBagPlaces()
    {
        // Btn_Add only opens a confirmation box. The purchase happens on Btn_Confirm, which is why
        // there are two shows.
        string[] shows = PlayInBag("click " + Bag + "Count/Btn_Add", "show", "click Camera/CenterAnchor/MsgBox/Btn_Confirm", "show");
        Assert.Contains("label Camera/CenterAnchor/MsgBox/Content = 确定花费 [ff0000]50 [-]元宝购买 [00ff00]5[-] 背包", shows[0]);
        Assert.Contains(Tips + "购买成功, 背包+5", shows[1]);
        // Worked numbers: capacity goes from 60 to 65, and gold drops by the quoted 50, from 1280
        // to 1230.
        Assert.Contains("label " + Bag + "Count/Label = 5/65", shows[1]);
        Assert.Contains("label Camera/CenterAnchor/MainUI/Data/Gold/Label = 1230", shows[1]);
    }

    [Fact]
    public void SellsChosenCardsForCoins()
    {
        // The first Btn_Sell enters sell mode. The second, with no card chosen, only raises the
        // choose-a-card tip. Rows #2 and #3 are then picked, and Btn_Sell opens the SellCard
        // pop-up, whose SellBtn completes the sale.
        string[] shows = PlayInBag("click " + Bag + "Btn_Sell", "click " + Bag + "Btn_Sell", "show",
            "click " + Item + "#2", "click " + Item + "#3", "click " + Bag + "Btn_Sell", "show", "click Camera/CenterAnchor/PopBox/SellCard/SellBtn", "show");
        Assert.Contains(Tips + "请选择要出售的卡牌", shows[0]);
        Assert.Contains("label " + Item + "#2/Level = Lv.8", shows[1]);
        Assert.Contains("label " + Bag + "SellDetails/Count = 2", shows[1]);
        // The pop-up counts 2 cards worth 62400. After the sale, coins read 120400, which is 58000
        // plus 62400. The upgrade-skill test's 56000 is 2000 below that same 58000.
        Assert.Contains("label Camera/CenterAnchor/PopBox/SellCard/Money = 62400", shows[1]);
        Assert.Contains("label Camera/CenterAnchor/MainUI/Data/Coin/Label = 120400", shows[2]);
        Assert.DoesNotContain("PopBox/SellCard", shows[2]);
        // Once the two cards are sold, the row left at #2 shows a Lv.2 card instead of the Lv.8
        // one.
        Assert.Contains("label " + Item + "#2/Level = Lv.2", shows[2]);
    }

    [Fact]
    public void DetailShowsCardLocksItAndStepsThroughBagAndTheLockedCardIsNotForSale()
    {
        // Collect is clicked three times. It locks 赵云, unlocks it, then locks 诸葛亮 after RightBtn
        // steps to the next bag card. The closing Btn_Sell then shows the sell list with 诸葛亮 still
        // locked.
        string[] shows = PlayInBag("click " + Item + "#2", "show", "click " + Detail + "Collect", "show",
            "click " + Detail + "Collect", "click " + Detail + "RightBtn", "show",
            "click " + Detail + "Collect", "click Camera/CenterAnchor/CardDetail/Btn/Btn_Close", "click " + Bag + "Btn_Sell", "show");
        Assert.Contains("label " + Detail + "Hero/NameLab = 赵云", shows[0]);
        Assert.Contains("label " + Detail + "Hero/Attack/Label = 攻击：470", shows[0]);
        Assert.Contains("label " + Detail + "Hero/Level = LV.15/80", shows[0]);
        Assert.Contains("label " + Detail + "ClipView/Panel/Skill/LeaderSkill/Detail/Label = 全军攻速提升[32CD32]8[-]%", shows[0]);
        Assert.Contains("label " + Detail + "Collect/Label = 收藏", shows[0]);
        Assert.Contains("label " + Detail + "Collect/Label = 取消收藏", shows[1]);
        // The lock tip text holds both the locked and unlocked messages in a single string.
        Assert.Contains(Tips + "锁定成功，无法被出售或被吞噬/解锁成功", shows[1]);
        Assert.Contains("label " + Detail + "Collect/Label = 收藏", shows[2]);
        Assert.Contains("label " + Detail + "Hero/NameLab = 诸葛亮", shows[2]);
        Assert.Contains("label " + Item + "/Detials/Item1/Name = 赵云", shows[3]);
        // In the sell list, 张飞 follows 赵云 directly. The locked 诸葛亮 does not appear as a choice.
        Assert.Contains("label " + Item + "#2/Detials/Item1/Name = 张飞", shows[3]);
    }

    [Fact]
    public void UpgradesCardWithMaterialCard()
    {
        // Confirming before a material is chosen only gives the tip and leaves the level at LV.8.
        // 张飞 is then picked in the BagSelect screen and confirmed, and the upgrade is applied.
        string[] shows = PlayInBag("click " + Item + "#3", "click " + Hero + "Btn/Upgrade", "click " + Forge + "Upgrade/Btn_Confirm", "show",
            "click " + Forge + "Upgrade/Card/Material/Item0", "click Camera/CenterAnchor/BagSelect/ClipView/Panel/ItemRoot/Item(Clone)",
            "click Camera/CenterAnchor/BagSelect/MultiMode/Btn_Confirm", "show", "click " + Forge + "Upgrade/Btn_Confirm", "show");
        Assert.Contains(Tips + "请选择强化的材料卡", shows[0]);
        Assert.Contains("label " + Forge + "Upgrade/Detail/CurrLevel/Level = LV.8", shows[0]);
        Assert.Contains("label " + Forge + "Upgrade/Card/Material/Item0/Detials/Item1/Name = 张飞", shows[1]);
        Assert.Contains("label " + Forge + "Upgrade/Detail/ExpAdd/Label = + 340Exp", shows[1]);
        // 张飞 Lv.2's 340 exp leaves 诸葛亮 at Lv.8, 1260 short of Lv.9, as the preview said.
        Assert.Contains("label " + Forge + "Upgrade/Detail/Exp/Label = 1260  Exp", shows[1]);
        Assert.Contains("label " + Forge + "Upgrade/Detail/CurrLevel/Level = LV.8", shows[2]);
        Assert.Contains("label " + Forge + "Upgrade/Detail/Exp/Label = 1260  Exp", shows[2]);
        // After the upgrade, the material slot is empty, so the eaten 张飞 no longer shows there.
        Assert.DoesNotContain("Upgrade/Card/Material/Item0/Detials", shows[2]);
    }

    [Fact]
    public void UpgradesADrawnCard()
    {
        // A card is drawn in the store first, so the bag holds a sixth card at row #5. Row #4 of
        // BagSelect is the material chosen for it.
        string output = GameRun.Play("tester", GameRun.LogIn("tester").Concat(new[]
        {
            "click MainScene/Btn1", "click Camera/CenterAnchor/Store/Tab/GetCard/Tab1/Button", "wait 4", "click Main/Chouka/Btn2",
            "click Camera/CenterAnchor/Store/Btn_Close", "click Camera/BottomRightAnchor/MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item0",
            "click " + Item + "#5", "click " + Hero + "Btn/Upgrade", "click " + Forge + "Upgrade/Card/Material/Item0",
            "click Camera/CenterAnchor/BagSelect/ClipView/Panel/ItemRoot/Item(Clone)#4", "click Camera/CenterAnchor/BagSelect/MultiMode/Btn_Confirm",
            "click " + Forge + "Upgrade/Btn_Confirm", "show",
        }).ToArray());
        // The drawn 赵云 Lv.1 is raised to Lv.5, fed the bag's 赵云 Lv.15 (2550 exp).
        Assert.DoesNotContain("Exception:", output);
        // 2550 exp from the Lv.15 material lifts a Lv.1 card four levels, to LV.5.
        Assert.Contains("label " + Forge + "Upgrade/Detail/CurrLevel/Level = LV.5", output);
    }

    [Fact]
    public void EvolvesCardWithItsDouble()
    {
        // 赵云 at row #2 has no double, so Evolve refuses with the missing-material tip. 张飞 at row
        // #5 finds its double as material, and the preview shows HP 1920 and a 5000 coin cost
        // before confirming.
        string[] shows = PlayInBag("click " + Item + "#2", "click " + Hero + "Btn/Evolve", "click " + Forge + "Evolve/Btn_Confirm", "show",
            "click Camera/CenterAnchor/Forge/Btn_Close", "click Camera/CenterAnchor/CardDetail/Btn/Btn_Close", "click " + Item + "#5",
            "click " + Hero + "Btn/Evolve", "show", "click " + Forge + "Evolve/Btn_Confirm", "show");
        Assert.Contains(Tips + "缺少进化的材料卡", shows[0]);
        Assert.Contains("label " + Forge + "Evolve/Card/Material/Detials/Item1/Name = 张飞", shows[1]);
        Assert.Contains("label " + Forge + "Evolve/Detail/NextLevel/HP/Label = 生命：1920", shows[1]);
        Assert.Contains("label " + Forge + "Evolve/Detail/Coin/Label = 5000", shows[1]);
        // The evolution screen in shows[2] shows leadership going from 6 on the old card to 8 on
        // the new one, and the Forge evolve tab is closed.
        Assert.Contains("label Main/JinHua/LefttCard/Leadship = 6", shows[2]);
        Assert.Contains("label Main/JinHua/NewCardMan/Leadship = 8", shows[2]);
        Assert.DoesNotContain("Forge/Tab/Evolve", shows[2]);
    }

    [Fact]
    public void UpgradesCardSkillWithCoins()
    {
        // Three cards try UpgradeSkill in turn from the detail screen, closing it between tries.
        // Rows #2 and #3 succeed, and row #5 is refused because its skill would pass the card's
        // level.
        string[] shows = PlayInBag("click " + Item + "#2", "click " + Hero + "Btn/UpgradeSkill", "show",
            "click Camera/CenterAnchor/CardDetail/Btn/Btn_Close", "click " + Item + "#5", "click " + Hero + "Btn/UpgradeSkill", "show",
            "click Camera/CenterAnchor/CardDetail/Btn/Btn_Close", "click " + Item + "#3", "click " + Hero + "Btn/UpgradeSkill", "show");
        Assert.Contains(Tips + "七进七出伤害提升20%", shows[0]);
        // The skill level now reads 4 of a 15 cap. The coin balance of 56000 is 2000 below the
        // 58000 implied by the sell test.
        Assert.Contains("label " + Hero + "Skill/Level = 4/15", shows[0]);
        Assert.Contains("label Camera/CenterAnchor/MainUI/Data/Coin/Label = 56000", shows[0]);
        Assert.Contains(Tips + "技能等级不可超过武将等级", shows[1]);
        Assert.Contains(Tips + "八阵图伤害提升18%", shows[2]);
    }

    [Fact]
    public void AtlasShowsCardsOfCountryAndOpensDetail()
    {
        const string Atlas = "Camera/CenterAnchor/Atlas/";
        const string AtlasItem = Atlas + "Bag/ClipView/Panel/ItemRoot/Item(Clone)";
        // The atlas opens from the player info toggle and its HeroMenu pop-up, not from the bottom
        // menu.
        string output = GameRun.Play("tester", GameRun.LogIn("tester").Concat(new[] { "click Camera/CenterAnchor/PlayerInfo/Toggle",
            "click Camera/CenterAnchor/PopBox/HeroMenu/Btn/Item3", "show",
            "click " + AtlasItem + "#4", "show", "click " + AtlasItem + "#3", "show",
            "click Camera/CenterAnchor/CardDetail/Btn/Btn_Close", "click " + Atlas + "TabBtns/btn2", "click " + Atlas + "TabBtns/btn1", "show" }).ToArray());
        string[] shows = output.Split("\n--\n");
        Assert.Contains("label " + Atlas + "Bag/count/Label = 3/4", shows[0]);
        Assert.Contains("label " + AtlasItem + "/Detials/Item1/Name = 关羽", shows[0]);
        // Row #4 is a card not yet released. Its label says so, and clicking it gives a tip
        // instead of a detail, while row #3 opens 赵云's detail.
        Assert.Contains("label " + AtlasItem + "#4/Label2 = 敬请期待", shows[0]);
        Assert.Contains(Tips + "尚未投放，敬请期待", shows[1]);
        Assert.Contains("label Camera/CenterAnchor/CardDetail/Tab/BagCard/Hero/NameLab = 赵云", shows[2]);
        // Back on the first country's tab after another: its cards again.
        Assert.Contains("label " + Atlas + "Bag/count/Label = 3/4", shows[3]);
    }
}
