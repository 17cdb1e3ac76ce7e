/*
 * Checks the mailbox, reached from building 2 after the login notice is closed. Mails are listed
 * unread first, and a mail once read moves to the end of the list. Taking an attachment adds its
 * goods, and the button turns from 领取 to 关闭.
 */
using System.Linq;
using Xunit;

public class MailTests
{
    const string Item = "Camera/CenterAnchor/Mail/ClipView/Panel/ItemRoot/Item(Clone)";
    const string Notice = "Camera/CenterAnchor/Notice/";

    static string[] Play(params string[] lines)
    {
        return GameRun.Play("tester", GameRun.LogIn("tester").Concat(new[] { "click " + Notice + "Btns/Close", "click MainScene/Btn2" }).Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void ReadsTheMailboxUnreadFirst()
    {
        // Reading 好友来信 moves it from #3 to the last row, #5.
        string[] shows = Play("show", "click " + Item + "#3", "click " + Notice + "Btns/GetReward", "wait 2", "show");
        Assert.Contains(Item + "/Detail/Label = 开服公告", shows[0]);
        Assert.Contains(Item + "#3/Detail/Label = 好友来信", shows[0]);
        Assert.Contains(Item + "#4/Detail/Label = 开服奖励", shows[0]);
        Assert.Contains(Item + "#4/State/Label = 未读", shows[0]);
        Assert.Contains(Item + "#5/Detail/Label = 更新说明", shows[0]);
        Assert.Contains(Item + "#5/State/Label = 已读", shows[0]);
        // The friend's letter has no attachment.
        Assert.Contains("MainUI/Data/Coin/Label = 58000", shows[1]);
        Assert.Contains(Item + "#5/Detail/Label = 好友来信", shows[1]);
    }

    [Fact]
    public void OpensAMailAndTakesItsAttachment()
    {
        string[] shows = Play("click " + Item + "#4", "show", "click " + Notice + "Btns/GetReward", "wait 2", "show", "click MainScene/Btn2", "show");
        Assert.Contains(Notice + "ClipPanel/Label_Content = 感谢主公参与开服，奉上薄礼。", shows[0]);
        Assert.Contains(Notice + "Rewards/Good_0/Label_Count = 金币x5000", shows[0]);
        Assert.Contains(Notice + "Btns/GetReward/Label = 领取", shows[0]);
        Assert.DoesNotContain("MyMsgBox", shows[0]);
        // Coins rise from 58000 to 63000, the 金币x5000 shown, and gold from 1280 to 1330.
        Assert.Contains("MainUI/Data/Coin/Label = 63000", shows[1]);
        Assert.Contains("MainUI/Data/Gold/Label = 1330", shows[1]);
        Assert.Contains(Notice + "Btns/GetReward/Label = 关闭", shows[1]);
        Assert.Contains(Item + "#5/Detail/Label = 开服奖励", shows[2]);
        Assert.Contains(Item + "#5/State/Label = 已读", shows[2]);
    }
}
