/*
 * Drives scripted game sessions through the talent screen and checks the text dumps they print.
 * Each test logs in, clicks MainScene/Btn5, then sends its own clicks and show commands. Play
 * splits the printed output wherever a line holds only two dashes, and the tests read the pieces
 * in the order of their show commands. The checks follow one pool of talent points: raising a
 * talent spends points, buying a bead in the Bible tab spends them, and selling beads from the Bag
 * tab returns them.
 */
using System.Linq;
using Xunit;

public class TalentTests
{
    const string Valent = "Camera/CenterAnchor/Valent/";
    const string Talent = Valent + "Tab/Talent/";
    /// <summary>
    /// Prefix of the dumped line for the tip label, so appending the tip text to it matches that
    /// exact message.
    /// </summary>
    const string Tips = "label Camera/CenterAnchor/TipsMsg/Label_tips = ";

    static string[] Play(params string[] lines)
    {
        // The login commands come first and the Btn5 click second, so every caller's lines run
        // after both.
        return GameRun.Play("tester", GameRun.LogIn("tester").Concat(new[] { "click MainScene/Btn5" }).Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void RaisesATalentAndRefusesOneBeyondTheTalentPoints()
    {
        // The first show comes after opening the detail and before confirming, when the talent is
        // Lv.1 and 5 points remain. Confirming leaves 2 points, which the later Skill1 confirm
        // cannot cover.
        string[] shows = Play(
            "click " + Talent + "TalentIcon/Panel/Skill0/Icon0",
            "show",
            "click " + Talent + "TalentDetail/ConfirmBtn",
            "show",
            "click " + Talent + "TalentIcon/Panel/Skill1/Skill",
            "click " + Talent + "TalentDetail/ConfirmBtn",
            "show");
        Assert.Contains(Talent + "TalentDetail/Effect/Label = 锋锐二级", shows[0]);
        Assert.Contains(Talent + "TalentDetail/TalentBook/talentBook = 锋锐天赋珠：2/1", shows[0]);
        Assert.Contains(Talent + "TalentIcon/Panel/Skill0/Icon0/Level = Lv.1", shows[0]);
        Assert.Contains(Valent + "Tab/PointLeft/Label = 5", shows[0]);
        Assert.Contains(Talent + "TalentIcon/Panel/Skill0/Icon0/Level = Max", shows[1]);
        Assert.Contains(Talent + "TalentIcon/Panel/Skill0/Icon1/Level = Lv.0", shows[1]);
        // The pool falls from 5 to 2, so this raise cost 3 points.
        Assert.Contains(Valent + "Tab/PointLeft/Label = 2", shows[1]);
        Assert.Contains(Talent + "TalentDetail/Effect/Label = 提升全军血量", shows[2]);
        Assert.Contains(Tips + "天赋点不足", shows[2]);
    }

    [Fact]
    public void ExchangesTalentPointsForBeadsAndBeadsBack()
    {
        const string Bible = Valent + "Tab/Bible/ClipView/Panel/ItemRoot/Item(Clone)";
        const string Sale = Valent + "Tab/Bag/SaleMode/Sprite/";
        // Bible #4 costs 6 and fails against 5 points, then #3 succeeds and leaves 3. The two
        // starting 锋锐 beads plus the bought one make 3, and selling them at Max yields 6, so the
        // pool ends at 3 + 6 = 9.
        string[] shows = Play(
            "click " + Valent + "TabBtns/Bible",
            "click " + Bible + "#4/Detials/Item3/Button",
            "show",
            "click " + Bible + "#3/Detials/Item3/Button",
            "click " + Valent + "TabBtns/Bag",
            "click " + Valent + "Tab/Bag/ClipView/Panel/ItemRoot/Item(Clone)",
            "click " + Sale + "Button_Max",
            "show",
            "click " + Sale + "Button_buy",
            "show",
            "click " + Valent + "TabBtns/Bible",
            "show");
        Assert.Contains(Bible + "/Detials/Item1/Name = 武力天赋珠", shows[0]);
        Assert.Contains(Bible + "#3/Detials/Item1/Name = 锋锐天赋珠", shows[0]);
        Assert.Contains(Bible + "#4/Detials/Item2/Label = 天赋点：6", shows[0]);
        Assert.Contains(Tips + "兑换失败，天赋点不足", shows[0]);
        Assert.Contains(Tips + "兑换成功", shows[1]);
        Assert.Contains(Valent + "Tab/PointLeft/Label = 3", shows[1]);
        Assert.Contains("ItemRoot/Item(Clone)/Count = 3", shows[1]);
        Assert.Contains(Sale + "Label_Num = 可获得天赋点：6", shows[1]);
        Assert.Contains(Valent + "Tab/PointLeft/Label = 9", shows[2]);
        // After every bead is sold, the bag entry and the sale panel both drop out of the dump.
        Assert.DoesNotContain("Tab/Bag/ClipView/Panel/ItemRoot/Item(Clone)", shows[2]);
        Assert.DoesNotContain(Sale, shows[2]);
        // One tap takes the screen back to a tab already visited.
        Assert.Contains(Bible + "#3/Detials/Item1/Name = 锋锐天赋珠", shows[3]);
    }

    [Fact]
    public void ExchangesAnotherBeadAndGivesItBack()
    {
        // Item(Clone)#2 picks the second bag entry, the 孙子兵法 bead just bought, so the first entry
        // keeps its count of 2.
        string[] shows = Play("click " + Valent + "TabBtns/Bible", "click " + Valent + "Tab/Bible/ClipView/Panel/ItemRoot/Item(Clone)/Detials/Item3/Button", "show",
            "click " + Valent + "TabBtns/Bag", "click " + Valent + "Tab/Bag/ClipView/Panel/ItemRoot/Item(Clone)#2", "show",
            "click " + Valent + "Tab/Bag/SaleMode/Sprite/Button_buy", "show");
        // 武力 costs one point and gives it back; the two 锋锐 beads stay.
        Assert.Contains(Valent + "Tab/PointLeft/Label = 4", shows[0]);
        Assert.Contains(Valent + "Tab/Bag/SaleMode/Sprite/Label_Name = 孙子兵法", shows[1]);
        Assert.Contains(Valent + "Tab/PointLeft/Label = 5", shows[2]);
        Assert.Contains("Tab/Bag/ClipView/Panel/ItemRoot/Item(Clone)/Count = 2", shows[2]);
    }
}
