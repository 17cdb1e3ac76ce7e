/*
 * Plays sessions on the friends screen for "tester", covering its four tabs, removing a friend,
 * answering requests and sending invitations. Play closes the login notice, opens friends from the
 * bottom menu and waits before the test's own lines. Tabs are reached through TabBtns, and rows in
 * each tab are named by Item plus a "#n" suffix. The friend count label shows the effect of each
 * action.
 */
using System.Linq;
using Xunit;

public class FriendTests
{
    const string Open = "click Camera/BottomRightAnchor/MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item3";
    const string F = "Camera/CenterAnchor/Friend/";
    const string Item = "/Panel/ItemRoot/Item(Clone)";

    static string[] Play(params string[] lines)
    {
        // The notice is closed before the menu click. Each later friend action is followed by a
        // wait before its show.
        string[] start = { "click Camera/CenterAnchor/Notice/Btns/Close", Open, "wait 2" };
        return GameRun.Play("tester", GameRun.LogIn("tester").Concat(start).Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void OpensFriendsWithEachTab()
    {
        string[] shows = Play("show", "click " + F + "TabBtns/FriendReq", "show", "click " + F + "TabBtns/Stranger", "wait 2", "show",
            "click " + F + "TabBtns/FriendFind", "show", "click " + F + "TabBtns/Friend", "show");
        // The initial state is 2 friends out of a cap of 35, with 孙权 first and 刘备 second. On the
        // request tab, 吕布 is the second request.
        Assert.Contains("label " + F + "Label_Count = 2/35", shows[0]);
        Assert.Contains(F + "Tab/Friend" + Item + "/Name/Label = 孙权", shows[0]);
        Assert.Contains(F + "Tab/Friend" + Item + "#2/Name/Label = 刘备", shows[0]);
        Assert.Contains(F + "Tab/FriendReq" + Item + "#2/Name/Label = 吕布", shows[1]);
        Assert.DoesNotContain("Tab/Friend/", shows[1]);
        Assert.Contains(F + "Tab/Stranger" + Item + "/Name/Label = 曹操", shows[2]);
        // The find tab shows only an input and its confirm button, so the check is on the
        // clickable Btn_Comfirm line.
        Assert.Contains("click " + F + "Tab/FriendFind/Btn_Comfirm", shows[3]);
        Assert.Contains(F + "Tab/Friend" + Item + "/Name/Label = 孙权", shows[4]);
    }

    [Fact]
    public void RemovesAFriendAndViewsAFriendsCard()
    {
        // The first friend is chosen, and Delete first asks for confirmation naming 孙权. Confirming
        // leaves 1/35 with 刘备 as the only row. Detail then opens that friend's card, 关羽.
        string[] shows = Play("click " + F + "Tab/Friend" + Item, "click " + F + "Tab/Friend/Btn/Delete", "show",
            "click Camera/CenterAnchor/MsgBox/Btn_Confirm", "wait 2", "show", "click " + F + "Tab/Friend/Btn/Detail", "show");
        Assert.Contains("MsgBox/Content = 确定要将玩家【孙权】从好友列表中删除？", shows[0]);
        Assert.Contains("label " + F + "Label_Count = 1/35", shows[1]);
        Assert.Contains(F + "Tab/Friend" + Item + "/Name/Label = 刘备", shows[1]);
        Assert.DoesNotContain("孙权", shows[1]);
        Assert.Contains("label Camera/CenterAnchor/CardDetail/Card/Name = 关羽", shows[2]);
    }

    [Fact]
    public void RemovesTheFriendChosen()
    {
        // Choosing row #2 removes 刘备 instead, leaving 孙权 as the sole friend.
        string[] shows = Play("click " + F + "Tab/Friend" + Item + "#2", "click " + F + "Tab/Friend/Btn/Delete",
            "click Camera/CenterAnchor/MsgBox/Btn_Confirm", "wait 2", "show");
        Assert.Contains(F + "Tab/Friend" + Item + "/Name/Label = 孙权", shows[0]);
        Assert.DoesNotContain("刘备", shows[0]);
    }

    [Theory]
    [InlineData("Btn_Confirm", "3/35")]
    [InlineData("Btn_Refuse", "2/35")]
    public void AnswersTheRequestChosen(string button, string count)
    {
        string[] shows = Play("click " + F + "TabBtns/FriendReq", "click " + F + "Tab/FriendReq" + Item + "#2",
            "click " + F + "Tab/FriendReq/" + button, "wait 1", "show");
        Assert.Contains("label " + F + "Label_Count = " + count, shows[0]);
        Assert.Contains(F + "Tab/FriendReq" + Item + "/Name/Label = 貂蝉", shows[0]);
        Assert.DoesNotContain("吕布", shows[0]);
    }

    [Fact]
    public void AcceptsAndRefusesRequestsAndAsksForSomeone()
    {
        // Answer buttons used without choosing a row act on the first request. Confirm accepts 貂蝉,
        // making 3/35, and Refuse then drops 吕布. A final Confirm on the empty list only gives the
        // choose-a-target tip.
        string[] shows = Play("click " + F + "TabBtns/FriendReq", "click " + F + "Tab/FriendReq/Btn_Confirm", "wait 1", "show",
            "click " + F + "Tab/FriendReq/Btn_Refuse", "wait 1", "click " + F + "Tab/FriendReq/Btn_Confirm", "show",
            "click " + F + "TabBtns/Friend", "show");
        Assert.Contains("label " + F + "Label_Count = 3/35", shows[0]);
        Assert.Contains(F + "Tab/FriendReq" + Item + "/Name/Label = 吕布", shows[0]);
        Assert.DoesNotContain("Tab/FriendReq" + Item, shows[1]);
        Assert.Contains("label Camera/CenterAnchor/TipsMsg/Label_tips = 请选择操作对象", shows[1]);
        // 貂蝉, accepted in the first step, appears as the third friend after 孙权 and 刘备.
        Assert.Contains(F + "Tab/Friend" + Item + "#3/Name/Label = 貂蝉", shows[2]);
    }

    [Fact]
    public void InvitesASuggestedPlayer()
    {
        // The stranger tab needs its own wait to fill before row #2, 袁绍, can be chosen and sent an
        // invitation.
        string[] shows = Play("click " + F + "TabBtns/Stranger", "wait 2", "click " + F + "Tab/Stranger" + Item + "#2",
            "click " + F + "Tab/Stranger/Btn/Add", "show");
        Assert.Contains(F + "Tab/Stranger" + Item + "#2/Name/Label = 袁绍", shows[0]);
        Assert.Contains("label Camera/CenterAnchor/TipsMsg/Label_tips = 请求已发送", shows[0]);
    }

    [Fact]
    public void InvitesByNickname()
    {
        // The invitation by nickname goes through the find tab's input, typed before its confirm
        // button.
        string[] shows = Play("click " + F + "TabBtns/FriendFind", "type " + F + "Tab/FriendFind/InputName 张角",
            "click " + F + "Tab/FriendFind/Btn_Comfirm", "show");
        Assert.Contains("label Camera/CenterAnchor/TipsMsg/Label_tips = 请求已发送", shows[0]);
    }
}
