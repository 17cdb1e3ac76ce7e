/*
 * Plays sessions on the fragments tab of the card bag for "tester". It checks fragment counts, the
 * detail screen, composing a card and the drop sources. PlayInFragments logs in, opens the bag and
 * switches to the PartCard tab. It then plays each test's lines and returns the output one section
 * per show.
 */
using System.Linq;
using Xunit;

public class FragmentTests
{
    const string Part = "Camera/CenterAnchor/Charactar/Tab/PartCard/";
    const string Item = Part + "ClipView/Panel/ItemRoot/Item(Clone)";
    const string Detail = "Camera/CenterAnchor/CardDetail/Tab/PartCard/";
    const string Get = Part + "PartCardGet/ClipView/Panel/ItemRoot/Item(Clone)";
    const string Tips = "label Camera/CenterAnchor/TipsMsg/Label_tips = ";

    /// <summary>Logs in, opens the fragments tab of the card bag, plays the lines; the output of each show (the first two without faults).</summary>
    static string[] PlayInFragments(params string[] lines)
    {
        string[] start = { "click Camera/BottomRightAnchor/MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item0", "click Camera/CenterAnchor/Charactar/TabBtns/PartCard" };
        string[] shows = GameRun.Play("tester", GameRun.LogIn("tester").Concat(start).Concat(lines).ToArray()).Split("\n--\n");
        // Only the first two sections are checked for exceptions. Later sections, such as the one
        // after a drop source opens the stage screen, are left to each test's own asserts.
        Assert.DoesNotContain("Exception:", string.Join("", shows.Take(2)));
        return shows;
    }

    [Fact]
    public void FragmentsShowCountsAndDetail()
    {
        string[] shows = PlayInFragments("show", "click " + Item, "show", "click " + Item + "#2", "show");
        Assert.Contains("label " + Item + "/Name = 万能", shows[0]);
        // Row #2 holds a full 30 of 30 fragments and row #3, 关羽, only 5 of 30. The compose test
        // relies on this, since only row #2 can be composed.
        Assert.Contains("label " + Item + "#2/Count = 30/30", shows[0]);
        Assert.Contains("label " + Item + "#3/Name = 关羽", shows[0]);
        Assert.Contains("label " + Item + "#3/Count = 5/30", shows[0]);
        // Row 1 is the all-purpose fragment, and clicking it gives a tip instead of a detail. Row
        // #2 opens 张飞 with 3 all-purpose fragments available.
        Assert.Contains(Tips + "万能碎片无法查看详情", shows[1]);
        Assert.Contains("label " + Detail + "ClipView/Panel/Hero/Name/Name = 张飞", shows[2]);
        Assert.Contains("label " + Detail + "ClipView/Panel/Hero/All-purposeDebris/Label = 万能碎片:3", shows[2]);
    }

    [Fact]
    public void ComposesCardFromFragments()
    {
        // 关羽 at 5/30 refuses with the not-enough tip. 张飞 at 30/30 composes, dropping to 0/30.
        string[] shows = PlayInFragments("click " + Item + "#3", "click " + Detail + "Compound", "show",
            "click Camera/CenterAnchor/CardDetail/Btn/Btn_Close", "click " + Item + "#2", "show", "click " + Detail + "Compound", "show",
            "click Camera/CenterAnchor/CardDetail/Btn/Btn_Close", "click Camera/CenterAnchor/Charactar/TabBtns/Bag", "show");
        Assert.Contains(Tips + "碎片不足", shows[0]);
        Assert.Contains("label " + Detail + "ClipView/Panel/Hero/Debris/Label = 碎片：[32CD32]30/30[-]", shows[1]);
        Assert.Contains("label " + Detail + "ClipView/Panel/Hero/Debris/Label = 碎片：[32CD32]0/30[-]", shows[2]);
        // The composed card raises the bag count from the initial 5/60 to 6/60.
        Assert.Contains("label Camera/CenterAnchor/Charactar/Tab/Bag/Count/Label = 6/60", shows[3]);
    }

    [Fact]
    public void FragmentDropsLeadToStageOrSayItIsLocked()
    {
        // CheckBtn on row #3 lists three drop sources. The fifth-chapter stage at #3 is not open
        // yet and only tips. The first-chapter stage at #2 opens the Battle screen, seen through
        // its close button in shows[2].
        string[] shows = PlayInFragments("click " + Item + "#3/CheckBtn", "show", "click " + Get + "#3/Button_Confirm", "show",
            "click " + Get + "#2/Button_Confirm", "show");
        Assert.Contains("label " + Get + "/Label_Location = 商店购买", shows[0]);
        Assert.Contains("label " + Get + "#2/Label_Location = 第一章，第三关( 普通 )", shows[0]);
        Assert.Contains("label " + Get + "#3/Label_Location = 第五章，第一关( 普通 )", shows[0]);
        Assert.Contains(Tips + "关卡尚未开启", shows[1]);
        Assert.Contains("click Camera/CenterAnchor/Battle/Btn_Close", shows[2]);
    }
}
