/*
 * Covers the main screen after login: notices, buying stamina, the player menu with its assist
 * card and settings, the hub buildings, the bottom and right-side buttons, and Escape. Most tests
 * use Play, which logs in as tester and closes the first notice, and returns the output unsplit.
 * Tests that need another account, or the notice itself, call GameRun.Play directly. Any test that
 * asserts per show splits on the divider itself.
 */
using System.Linq;
using Xunit;

public class MainScreenTests
{
    const string Center = "Camera/CenterAnchor/";
    const string Menu = "Camera/BottomRightAnchor/MainMenu/X_panel/MoveRoot/DiZuo/Menu/";

    static string Play(params string[] lines)
    {
        return GameRun.Play("tester", GameRun.LogIn("tester").Concat(new[] { "click " + Center + "Notice/Btns/Close" }).Concat(lines).ToArray());
    }

    [Fact]
    public void NoticesShowAfterLogin()
    {
        // GetReward on the first notice moves on to the next notice, 维护公告.
        string[] shows = GameRun.Play("tester", GameRun.LogIn("tester").Concat(new[] { "show", "click " + Center + "Notice/Btns/GetReward", "wait 2", "show" }).ToArray()).Split("\n--\n");
        Assert.Contains("label " + Center + "Notice/Title = 开服公告", shows[0]);
        Assert.Contains("label " + Center + "Notice/ClipPanel/Label_Content = 欢迎来到一区，祝您游戏愉快。", shows[0]);
        Assert.Contains("label " + Center + "Notice/Title = 维护公告", shows[1]);
        // The notice has no attachment: reading it gives nothing.
        Assert.Contains("label " + Center + "MainUI/Data/Coin/Label = 58000", shows[1]);
    }

    [Fact]
    public void StaminaIsBoughtUntilFull()
    {
        // tired starts at 60 of 115 stamina. One purchase costs 50 gold for 60 stamina and may
        // pass the cap, reaching 120/115. Once stamina is at or above the cap, the next tap only
        // reports that it is full.
        string output = GameRun.Play("tired", GameRun.LogIn("tired").Concat(new[]
        {
            "click " + Center + "Notice/Btns/Close", "click " + Center + "MainUI/Data/Coin", "click " + Center + "BuyGold/Sprite/Button", "show",
            "click " + Center + "BuyGold/Btn_Close", "click " + Center + "MainUI/Data/Strength", "show",
            "click " + Center + "MsgBox/Btn_Confirm", "show", "click " + Center + "MainUI/Data/Strength", "show",
        }).ToArray());
        string[] shows = output.Split("\n--\n");
        // Coins bought leave the stamina as it was.
        Assert.Contains("label " + Center + "MainUI/Data/Coin/Label = 68000", shows[0]);
        // The bracketed hex codes and [-] are part of the printed label text, so the assert has to
        // carry them.
        Assert.Contains("label " + Center + "MsgBox/Content = 确定花费 [ff0000]50 [-]元宝购买 [00ff00]60[-] 体力", shows[1]);
        Assert.Contains("label " + Center + "MainUI/Data/Strength/Label = 60/115", shows[1]);
        Assert.Contains("label " + Center + "TipsMsg/Label_tips = 购买成功, 体力+60", shows[2]);
        Assert.Contains("label " + Center + "MainUI/Data/Strength/Label = 120/115", shows[2]);
        Assert.Contains("label " + Center + "TipsMsg/Label_tips = 体力已满", shows[3]);
    }

    [Fact]
    public void PlayerMenuShowsTheRole()
    {
        string output = Play("click " + Center + "PlayerInfo/Toggle", "show");
        Assert.Contains("label " + Center + "PopBox/HeroMenu/Label/Name = 卧龙", output);
        // The combat power 857 is printed inside colour markup, so the assert matches the full
        // markup.
        Assert.Contains("label " + Center + "PopBox/HeroMenu/Label/Id = 战斗力: [32CD32]857[-]", output);
    }

    [Fact]
    public void AssistCardIsSetFromTheBag()
    {
        // Item0 of the player menu opens the bag as a helper picker, and choosing the first card
        // sets 赵云. The shown level then reads 15 both on the bar and in the menu. After a coin
        // purchase the picker still lists that card first, marked 使用中.
        string output = Play("click " + Center + "PlayerInfo/Toggle", "click " + Center + "PopBox/HeroMenu/Btn/Item0", "show",
            "click " + Center + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)", "show", "click " + Center + "PlayerInfo/Toggle", "show",
            "click " + Center + "PlayerInfo/Toggle", "click " + Center + "MainUI/Data/Coin", "click " + Center + "BuyGold/Sprite/Button", "click " + Center + "BuyGold/Btn_Close",
            "click " + Center + "PlayerInfo/Toggle", "click " + Center + "PopBox/HeroMenu/Btn/Item0", "show");
        string[] shows = output.Split("\n--\n");
        Assert.Contains("label " + Center + "BagSelect/Title = 援助武将", shows[0]);
        Assert.Contains("label " + Center + "TipsMsg/Label_tips = 赵云已设置为援助武将", shows[1]);
        Assert.Contains("label " + Center + "PlayerInfo/Toggle/Level = Lv.15", shows[1]);
        Assert.Contains("label " + Center + "PopBox/HeroMenu/Label/Level = [32CD32]LV.15[-]", shows[2]);
        // A later purchase keeps the helper chosen.
        Assert.Contains("label " + Center + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)/Label = 使用中", shows[3]);
        Assert.Contains("label " + Center + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)/Detials/Item1/Name = 赵云", shows[3]);
    }

    [Fact]
    public void ALevelEightRoleSetsItsAssistCardAndKeepsItsLevel()
    {
        // rookie is level 8, and setting the same card leaves the menu at LV.8.
        string output = GameRun.Play("rookie", GameRun.LogIn("rookie").Concat(new[] { "click " + Center + "Notice/Btns/Close", "click " + Center + "PlayerInfo/Toggle",
            "click " + Center + "PopBox/HeroMenu/Btn/Item0", "click " + Center + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)", "click " + Center + "PlayerInfo/Toggle", "show" }).ToArray());
        Assert.Contains("label " + Center + "TipsMsg/Label_tips = 赵云已设置为援助武将", output);
        Assert.Contains("label " + Center + "PopBox/HeroMenu/Label/Level = [32CD32]LV.8[-]", output);
    }

    [Fact]
    public void SettingsOpenResetAndClose()
    {
        // Item2 opens settings. After a reset, a toggle and Btn_Close, the second show has no
        // System/ path, so the screen closed.
        string output = Play("click " + Center + "PlayerInfo/Toggle", "click " + Center + "PopBox/HeroMenu/Btn/Item2", "show",
            "click " + Center + "System/Setting/Music/Btn_Reset", "click " + Center + "System/Setting/Notice/Toggle_OFF",
            "click " + Center + "System/Btn_Close", "show");
        string[] shows = output.Split("\n--\n");
        Assert.Contains("click " + Center + "System/Setting/Sound/Btn_Reset", shows[0]);
        Assert.DoesNotContain("System/", shows[1]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void HubBuildingsOpenTheirScreensOrSayNotOpen()
    {
        // Building 2 opens the mail screen, and building 8 answers with the not-open box.
        string output = Play("click MainScene/Btn2", "show", "click " + Center + "Mail/Btn_Close", "click MainScene/Btn8", "show");
        string[] shows = output.Split("\n--\n");
        Assert.Contains("click " + Center + "Mail/Btn_Close", shows[0]);
        Assert.Contains("label " + Center + "MsgBox/Content = 该系统暂未开放", shows[1]);
    }

    [Fact]
    public void BottomMenuOpensItsScreens()
    {
        // Each screen's close button appears in its show, which tells which screen opened: Item0
        // character, Item1 task, Item3 friend. Each is closed before the next tap.
        string output = Play("click " + Menu + "Item0", "show", "click " + Center + "Charactar/Btn_Close",
            "click " + Menu + "Item1", "show", "click " + Center + "Task/Btn_Close", "click " + Menu + "Item3", "show");
        string[] shows = output.Split("\n--\n");
        Assert.Contains("click " + Center + "Charactar/Btn_Close", shows[0]);
        Assert.Contains("click " + Center + "Task/Btn_Close", shows[1]);
        Assert.Contains("click " + Center + "Friend/Btn_Close", shows[2]);
    }

    [Fact]
    public void RightSideButtonsOpenTheirScreens()
    {
        // SignIn opens the login-award screen and the coin counter opens the gold purchase.
        // Recharge opens nothing and gives a not-open tip.
        string output = Play("click " + Center + "MainUI/Btns_Right/SignIn", "show", "click " + Center + "LoginAward/Btn_Close",
            "click " + Center + "MainUI/Data/Coin", "show", "click " + Center + "BuyGold/Btn_Close",
            "click " + Center + "MainUI/Btns_Right/Recharge", "show");
        string[] shows = output.Split("\n--\n");
        Assert.Contains("click " + Center + "LoginAward/Btn_Close", shows[0]);
        Assert.Contains("click " + Center + "BuyGold/Btn_Close", shows[1]);
        Assert.Contains("label " + Center + "TipsMsg/Label_tips = 充值功能未开放", shows[2]);
    }

    [Fact]
    public void EscapeAsksToQuitAndQuits()
    {
        // Escape opens a quit box, and confirming it makes the game print its quit line.
        string output = Play("key Escape", "show", "click " + Center + "MsgBox/Btn_Confirm");
        Assert.Contains("label " + Center + "MsgBox/Content = 确定退出游戏？", output);
        Assert.Contains("the game has quit", output);
    }
}
