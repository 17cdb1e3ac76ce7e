/*
 * Checks the debug console drawn under GUI paths, along with logout, the tutorial guide and map
 * hints. It sends GM text typed into GUI/TextField and reads gold, level and screen names from
 * each show. The local Play helper logs "tester" in and splits the output one section per show.
 * The other tests script different accounts, or no account, to reach states "tester" lacks.
 */
using System.Linq;
using Xunit;

public class DebugTests
{
    const string Menu = "Camera/BottomRightAnchor/MainMenu/";
    /// <summary>
    /// The guide label that appears once a GM reward raises the level. It is expected in the main
    /// menu's NewGuide clone until the task screen is opened or the tutorial is skipped.
    /// </summary>
    const string Guide = "label " + Menu + "NewGuide(Clone)/Sprite/Label = 升级奖励已送达，点击任务领取";

    static string[] Play(params string[] lines)
    {
        // Unlike the card and fragment helpers, this one asserts nothing about exceptions, so each
        // test checks them itself where it needs to.
        return GameRun.Play("tester", GameRun.LogIn("tester").Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void DebugConsoleHidesItsButtonsSendsGmSkipsTheOpeningAndLogsOut()
    {
        // Debug OFF leaves only the Debug ON button. Send GM with an empty field changes nothing,
        // so gold stays at 1280. The later steps skip the opening battle, enter from the select
        // screen and log out, each followed by a show.
        string[] shows = Play(
            "click GUI/Debug OFF",
            "show",
            "click GUI/Debug ON",
            "click GUI/Send GM",
            "show",
            "type GUI/TextField 元宝(1000)",
            "click GUI/Send GM",
            "show",
            "click GUI/跳过开场战斗",
            "show",
            "click " + GameRun.Login + "Select/Detial/Enter",
            "wait 5",
            "show",
            "click GUI/LoginOut",
            "show");
        Assert.Contains("click GUI/Debug ON", shows[0]);
        Assert.DoesNotContain("click GUI/Send GM", shows[0]);
        Assert.Contains("click GUI/Send GM", shows[1]);
        Assert.Contains("click GUI/跳过新手", shows[1]);
        Assert.Contains("Data/Gold/Label = 1280", shows[1]);
        // 元宝(1000) adds 1000 gold, from 1280 to 2280, and the same send brings the level display
        // to Lv16.
        Assert.Contains("Data/Gold/Label = 2280", shows[2]);
        Assert.Contains("Toggle/Label/Level = Lv16", shows[2]);
        Assert.Contains("Tab/Select/Detial/Label1 = 赵云", shows[3]);
        Assert.Contains("PlayerInfo/Toggle/Label/Nick = 卧龙", shows[4]);
        Assert.DoesNotContain("Select/Detial", shows[4]);
        // After LoginOut, the login start button is back and no MainUI path is printed.
        Assert.Contains("LoginStart/Btn/GameEnter", shows[5]);
        Assert.DoesNotContain("MainUI", shows[5]);
    }

    [Fact]
    public void GmTextRewardsTheNewRoleItselfAndAnUnknownTextNothing()
    {
        // A new "newbie" role is registered as 司马懿 and entered before any GM text is sent. This
        // shows that the reward reaches the role just created.
        string[] shows = GameRun.Play("newbie", GameRun.LogIn("newbie").Concat(new[]
        {
            "type " + GameRun.Login + "RegisterName/Name/Input 司马懿", "click " + GameRun.Login + "RegisterName/Btn/Login", "click " + GameRun.Login + "Select/Detial/Enter", "wait 5",
            "type GUI/TextField 元宝(100)", "click GUI/Send GM", "show", "type GUI/TextField 金币(5)", "click GUI/Send GM", "show",
        }).ToArray()).Split("\n--\n");
        Assert.Contains("Data/Gold/Label = 150", shows[0]);
        Assert.Contains("Toggle/Label/Level = Lv1", shows[0]);
        // 金币(5) is the unknown text here. Gold stays at 150 and coins read 1000 after it.
        Assert.Contains("Data/Gold/Label = 150", shows[1]);
        Assert.Contains("Data/Coin/Label = 1000", shows[1]);
        Assert.DoesNotContain("Exception", string.Join("", shows));
    }

    [Fact]
    public void LogOutAfterTheMapAndTheArenaShowsTheLogin()
    {
        // The map's Btn0 opens Battle, which is closed, and Btn3 opens the arena before LoginOut.
        // The login lines are then replayed and a second show is taken on the main screen.
        string[] shows = Play(new[] { "click MainScene/Btn0", "click Camera/CenterAnchor/Battle/Btn_Close", "click MainScene/Btn3", "click GUI/LoginOut", "show" }
            .Concat(GameRun.LogIn("tester")).Append("show").ToArray());
        Assert.Contains("LoginStart/Btn/GameEnter", shows[0]);
        Assert.DoesNotContain("Exception", shows[0]);
        // Logging in again reaches the main screen, with the arena's defence team rebuilt from the new role.
        Assert.Contains("label Camera/CenterAnchor/PlayerInfo/Toggle/Label/Nick = 卧龙", shows[1]);
        Assert.DoesNotContain("Exception", shows[1]);
    }

    [Fact]
    public void LevelUpGuidePointsAtTasksUntilTheyOpen()
    {
        string[] shows = Play(
            "type GUI/TextField 元宝(1000)",
            "click GUI/Send GM",
            "click " + Menu + "X_panel/MoveRoot/DiZuo/Menu/Item3",
            "show",
            "click " + Menu + "X_panel/MoveRoot/DiZuo/Menu/Item1",
            "show");
        // With the guide up, Item3 does not open Friend, while Item1 opens Task and removes the
        // guide in the next test step.
        Assert.Contains(Guide, shows[0]);
        Assert.DoesNotContain("Friend", shows[0]);
        Assert.DoesNotContain("NewGuide(Clone)", shows[1]);
        Assert.Contains("Camera/CenterAnchor/Task", shows[1]);
    }

    [Fact]
    public void SkipTutorialRemovesTheGuide()
    {
        string[] shows = Play(
            "type GUI/TextField 元宝(1000)",
            "click GUI/Send GM",
            "show",
            "click GUI/跳过新手",
            "click " + Menu + "X_panel/MoveRoot/DiZuo/Menu/Item3",
            "show");
        Assert.Contains(Guide, shows[0]);
        Assert.DoesNotContain("NewGuide(Clone)", shows[1]);
        // After 跳过新手 the same Item3 click opens Friend, because the guide no longer blocks it.
        Assert.Contains("Camera/CenterAnchor/Friend", shows[1]);
    }

    [Fact]
    public void UnlockedArenaIsHintedOnTheMapUntilEntered()
    {
        // Account unlocked: its arena (LimitDic Jjc) has just opened; the arena opens on SetLimitOpen's reply.
        string[] shows = GameRun.Play("unlocked", GameRun.LogIn("unlocked").Concat(new[]
        {
            "show", "click MainScene/Btn3", "show", "click Camera/CenterAnchor/Challenge/Btn_Close", "show",
        }).ToArray()).Split("\n--\n");
        // Only the first map hint, NewGuide0, is shown for the newly opened arena. It stays gone
        // both inside the arena and after closing it.
        Assert.Contains("object MainScene/NewGuide0", shows[0]);
        Assert.DoesNotContain("object MainScene/NewGuide1", shows[0]);
        Assert.Contains("MyRoleInfo/Ranking/Label_Ranking = 128", shows[1]);
        Assert.DoesNotContain("NewGuide0", shows[1]);
        Assert.DoesNotContain("NewGuide0", shows[2]);
        Assert.Contains("MainUI/Data/Gold/Label = 1280", shows[2]);
    }

    [Fact]
    public void DebugConsoleDoesNotPassTheActivationCheck()
    {
        // A null account is passed, and skipping the opening fight lands on a not-logged-in
        // message box and the activation code button instead of the character select screen.
        string output = GameRun.Play(null, GameRun.LogIn("tester").Concat(new[] { "click GUI/跳过开场战斗", "show" }).ToArray());
        Assert.Contains("label Camera/CenterAnchor/MsgBox/Content = 账号未登录", output);
        Assert.Contains("ActivationCode/Btn/ActivationCodBtn", output);
        Assert.DoesNotContain("Tab/Select/Detial/Enter", output);
    }
}
