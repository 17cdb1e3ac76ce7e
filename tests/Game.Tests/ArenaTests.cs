/*
 * Plays the arena screen and checks what the game prints. Play logs in as tester and opens the
 * arena with MainScene/Btn3 before running the given lines. The fight tests instead log in through
 * BattleTests.Fresh, so their account's saved team file is deleted first. Outputs are split at
 * "\n--\n" and read in the order of the script's show lines.
 */
using System.Linq;
using Xunit;

public class ArenaTests
{
    /// <summary>
    /// Buy opens the offer of more attempts, and Confirm is the message box's confirm button.
    /// </summary>
    const string P = "Camera/CenterAnchor/";
    const string Arena = P + "Challenge/Center/";
    const string Win = "FightUI/newBattleWin/";
    const string Main = Arena + "MainView/";
    const string Rival = Main + "Challenge/Role/";
    const string Buy = "click " + Main + "MyRoleInfo/Btns/Button_buychance";
    const string Confirm = "click Camera/CenterAnchor/MsgBox/Btn_Confirm";

    static string[] Play(params string[] lines)
    {
        return GameRun.Play("tester", GameRun.LogIn("tester").Append("click MainScene/Btn3").Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void ScreenShowsRankAttemptsRivalsTopTenAndRecords()
    {
        // shows[0] is the arena as it opens. shows[1] comes after the ranking list, the second
        // rival's details and the record list are opened. shows[2] comes after a top-ten row is
        // clicked.
        string[] shows = Play(
            "show",
            "click " + Main + "MyRoleInfo/Btns/Button_Ranking",
            "click " + Main + "Challenge/Role(Clone)#2/Icon",
            "click " + Main + "MyRoleInfo/Btns/Button_Record",
            "show",
            "click " + Arena + "Ranking/ClipView/Panel/ItemRoot/Item(Clone)#2",
            "show");
        // The Rule, Ranking, Record and RoleDetail overlays start hidden.
        Assert.DoesNotContain(Arena + "R", shows[0]);
        Assert.Contains("MyRoleInfo/Ranking/Label_Ranking = 128", shows[0]);
        // The attempts count is wrapped in colour tags: red at 0 here, and green ([32CD32]) once
        // attempts are bought.
        Assert.Contains("MyRoleInfo/Chance/Label_Time = [ff0000]0[-] / 5", shows[0]);
        Assert.Contains(Rival + "Label_Name = 曹孟德", shows[0]);
        Assert.Contains("Role(Clone)#4/Label_Ranking = 排名: 125", shows[0]);
        Assert.Contains(Rival + "Label_fight = 战斗力:", shows[0]);
        Assert.Contains("Item(Clone)/Label_Name = lv.40  董仲颖", shows[1]);
        Assert.Contains("RoleDetail/Name/Label_Name = 孙仲谋", shows[1]);
        Assert.Contains("RoleDetail/Label_Ranking = 排名:110", shows[1]);
        Assert.Contains("RoleDetail/Roles/Item(Clone)/Detials/Item1/Name = 张飞", shows[1]);
        // Only record r2004 offers Button_Again, so only that record can be fought again.
        Assert.Contains("Record/Panel/Grid/r2003/Label_Tip0 = 孙仲谋 在 ", shows[1]);
        Assert.Contains("r2004/Label_Tip0 = 袁本初 在 ", shows[1]);
        Assert.Contains("click " + Arena + "Record/Panel/Grid/r2004/Button_Again", shows[1]);
        Assert.DoesNotContain("r2003/Button_Again", shows[1]);
        // A top-ten row opens that role's details.
        Assert.Contains("RoleDetail/Name/Label_Name = 司马仲达", shows[2]);
    }

    [Fact]
    public void RevengeOnALostRecordFightsThatRival()
    {
        // With no attempts, Again only opens the 0-attempts box. Once five attempts are bought,
        // Again leads to the formation (857). The fight is won and exited, and the rank still
        // reads 128.
        const string Again = "click " + Arena + "Record/Panel/Grid/r2004/Button_Again";
        string[] shows = GameRun.Play("revenge", BattleTests.Fresh("revenge", "click MainScene/Btn3",
            "click " + Main + "MyRoleInfo/Btns/Button_Record", Again, "show", Buy, Confirm, "click " + Main + "MyRoleInfo/Btns/Button_Record", Again,
            "wait 2", "show", "click " + P + "Embattle/Trigger_Commit", "wait 60", "show", "click " + Win + "ExitButton2", "wait 5", "show")).Split("\n--\n");
        Assert.Contains("MsgBox/Content = 剩余挑战次数为0", shows[0]);
        Assert.Contains("Embattle/TeamFightLabel = 857", shows[1]);
        Assert.Contains(Win + "ExitButton", shows[2]);
        Assert.Contains("MyRoleInfo/Ranking/Label_Ranking = 128", shows[3]);
    }

    [Fact]
    public void BuyingAttemptsAddsFiveThenTheDearerSecondBuyLacksDiamonds()
    {
        // The first offer is 50 diamonds for 5 attempts and, once confirmed, gives 5/5. The second
        // offer fails for lack of diamonds and leaves the count at 5/5.
        string[] shows = Play(Buy, "show", Confirm, "show", Buy, Confirm, "show");
        Assert.Contains("MsgBox/Content = 确定花费 [ff0000]50 [-]元宝购买 [00ff00]5[-] 次数", shows[0]);
        Assert.Contains("Chance/Label_Time = [32CD32]5[-] / 5", shows[1]);
        Assert.Contains("Label_tips = 购买成功, 次数+5", shows[1]);
        Assert.Contains("Label_tips = 元宝不足", shows[2]);
        Assert.Contains("Chance/Label_Time = [32CD32]5[-] / 5", shows[2]);
    }

    [Fact]
    public void ChallengeNeedsAttemptsThenAWonFightRaisesTheRank()
    {
        // Challenging the second row with no attempts only opens the box. After attempts are
        // bought, the third row is fought with one card added to row 2.
        string[] shows = GameRun.Play("challenge", BattleTests.Fresh("challenge", "click MainScene/Btn3", "click " + Main + "Challenge/Role(Clone)#2/Button_Challenge", "show", Confirm, Buy, Confirm,
            "click " + Main + "Challenge/Role(Clone)#3/Button_Challenge", "click " + P + "Embattle/Trigger_Row2", "click " + P + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)",
            "click " + P + "Embattle/Trigger_Commit", "wait 60", "show", "click " + Win + "ExitButton4", "wait 5", "show")).Split("\n--\n");
        Assert.Contains("MsgBox/Content = 剩余挑战次数为0", shows[0]);
        // A copied row's button acts for its own rival only.
        Assert.Contains("melvifen r2003", shows[0]);
        Assert.DoesNotContain("r2001", shows[0]);
        Assert.DoesNotContain("Embattle", shows[0]);
        Assert.Contains(Win + "CrankLabel = 128", shows[1]);
        // The rank won is that of the rival beaten, 袁本初.
        Assert.Contains(Win + "TrankLabel = 118", shows[1]);
        Assert.Contains(Win + "GoldLabel = 50", shows[1]);
        Assert.Contains("MyRoleInfo/Ranking/Label_Ranking = 118", shows[2]);
        // Back on the arena, the rank is 118 and one of the five bought attempts is spent, giving
        // 4/5.
        Assert.Contains("MyRoleInfo/Chance/Label_Time = [32CD32]4[-] / 5", shows[2]);
    }

    [Fact]
    public void AfterAWonFightTheRoleKeepsItsFragmentsAndItsCreationDay()
    {
        // Item0 opens the character screen for its fragment tab, and Item2 opens the activities
        // panel.
        const string Menu = "click Camera/BottomRightAnchor/MainMenu/X_panel/MoveRoot/DiZuo/Menu/";
        string[] shows = GameRun.Play("arenawin", BattleTests.Fresh("arenawin", "click MainScene/Btn3", Buy, Confirm, "click " + Main + "Challenge/Role(Clone)#3/Button_Challenge",
            "click " + P + "Embattle/Trigger_Row2", "click " + P + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)", "click " + P + "Embattle/Trigger_Commit",
            "wait 60", "click " + Win + "ExitButton4", "wait 5", "click " + P + "Challenge/Btn_Close", Menu + "Item0", "click " + P + "Charactar/TabBtns/PartCard",
            "show", "click " + P + "Charactar/Btn_Close", Menu + "Item2", "click " + P + "NewActivity/Panel/item_qiri/Btn_qiri", "show",
            "click MainScene/Btn5", "show")).Split("\n--\n");
        Assert.Contains("PartCard/ClipView/Panel/ItemRoot/Item(Clone)/Count = 3", shows[0]);
        Assert.Contains("PartCard/ClipView/Panel/ItemRoot/Item(Clone)#2/Count = 30/30", shows[0]);
        // The role after the fight keeps its creation date: its first seven-day tab is today, not past.
        Assert.Contains("Label_time = 活动时间：角色建立后第1天\n", shows[1] + "\n");
        // and its talents, which the fight's reply does not carry.
        Assert.Contains("Valent/Tab/PointLeft/Label = 5", shows[2]);
        Assert.DoesNotContain("Exception", shows[2]);
    }
}
