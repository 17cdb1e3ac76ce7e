/*
 * Tests of the task window: each test plays a fresh game as an account that logs in and clicks its
 * way to the tasks, then checks the printed text, cut into pieces at lines holding only "--", with
 * the pieces taken in order as the results of the test's own show commands.
 */
using System.Linq;
using Xunit;

public class TaskTests
{
    const string T = "Camera/CenterAnchor/Task/";
    /// <summary>
    /// Main names the first main-task item; a suffix such as "#4" picks a later item of the same
    /// name.
    /// </summary>
    const string Main = T + "Tab/MainTask/Panel/ItemRoot/Item(Clone)";

    static string[] Play(params string[] lines)
    {
        // GameRun.Play activates this account before the game starts.
        return PlayAs("tester", lines);
    }

    static string[] PlayAs(string account, params string[] lines)
    {
        // The test asserts below read the task window after these two clicks.
        string[] start = { "click Camera/CenterAnchor/Notice/Btns/Close", "click Camera/BottomRightAnchor/MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item1" };
        // Login lines come first, then the two opening clicks, then the test's lines.
        return GameRun.Play(account, GameRun.LogIn(account).Concat(start).Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void ShowsMainAndDailyTasksAndKeepsAchievementsClosed()
    {
        string[] shows = Play("show", "click " + T + "Tab/Menu/Btns/DayTask", "show", "click " + T + "Tab/Menu/Btns/Achieve", "show");
        Assert.Contains(Main + "/Label_Name = 小有所成:主公达到15级", shows[0]);
        Assert.Contains(Main + "/Label_Progress = 15/15", shows[0]);
        Assert.Contains(Main + "#4/Label_Name = 初出茅庐:通关第一章第三关", shows[0]);
        Assert.Contains(T + "Tab/DayTask/Panel/ItemRoot/Item(Clone)#2/Label_Name = 每日征战:完成3次战斗", shows[1]);
        Assert.DoesNotContain("Tab/MainTask/", shows[1]);
        Assert.Contains("label Camera/CenterAnchor/TipsMsg/Label_tips = 该系统暂未开放", shows[2]);
    }

    [Fact]
    public void ClaimsATaskReward()
    {
        // The coin label goes from 58000 to 60000 and the item's Btn_Get disappears.
        string[] shows = Play("show", "click " + Main + "/Btn_Get", "wait 2", "show");
        Assert.Contains("click " + Main + "/Btn_Get", shows[0]);
        Assert.Contains("MainUI/Data/Coin/Label = 58000", shows[0]);
        Assert.DoesNotContain("Btn_Get", shows[1]);
        Assert.Contains("MainUI/Data/Coin/Label = 60000", shows[1]);
    }

    [Fact]
    public void GoesToATaskTargetUnlessItsStageIsClosed()
    {
        // The third item's stage is closed, so its Goto only shows a tip; the second item's Goto
        // opens the friend list.
        string[] shows = Play("click " + Main + "#3/Goto", "show", "click " + Main + "#2/Goto", "wait 2", "show");
        Assert.Contains(Main + "#3/Label_Name = 再战沙场:通关第三章第一关", shows[0]);
        Assert.Contains("label Camera/CenterAnchor/TipsMsg/Label_tips = 关卡尚未开启", shows[0]);
        Assert.Contains("Friend/Tab/Friend/Panel/ItemRoot/Item(Clone)/Name/Label = 孙权", shows[1]);
    }

    [Fact]
    public void PressingATaskInProgressGoesToItsTarget()
    {
        string output = Play("click " + Main + "#4", "wait 2", "show")[0];
        Assert.Contains("click Camera/CenterAnchor/Battle/Btn_Close", output);
    }

    [Fact]
    public void AnotherRolesStageTaskGoesToTheMap()
    {
        // The veteran's stage task names its stage (Premisest) as the tester's does.
        string output = PlayAs("veteran", "click " + Main + "/Goto", "wait 2", "show")[0];
        Assert.Contains("click Camera/CenterAnchor/Battle/Btn_Close", output);
        Assert.DoesNotContain("Exception", output);
    }
}
