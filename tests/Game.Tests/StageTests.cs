/*
 * Scripts the campaign map, stage details, sweeps, the tower and the limited dungeons. Most tests
 * log in as tester and open a building first; others run a level-8 rookie account or accounts
 * whose steps come from BattleTests.Fresh. Every script's output is split at "\n--\n" into
 * sections read in the order of the show lines. The limited dungeon tests read the current UTC
 * weekday and expect the closed-time tip on Saturday and Sunday, so what they assert depends on
 * the day.
 */
using System;
using System.Linq;
using Xunit;

public class StageTests
{
    /// <summary>
    /// Path roots for the screens reached from the campaign map, the tower and the limited
    /// dungeons; Tip ends with " = ", so the message text follows it directly.
    /// </summary>
    const string Map = "Camera/CenterAnchor/Battle/Level/";
    const string Stage = "Camera/CenterAnchor/MapMessage/";
    const string Box = "Camera/CenterAnchor/MsgBox/";
    const string Tower = "Camera/CenterAnchor/Dup/Tab/NewPataDup/";
    const string Limited = "Camera/CenterAnchor/Dup/Tab/NewLimitDup/Panel/";
    const string Choice = "Camera/CenterAnchor/Dup/Tab/LimitDupLvChoice/";
    const string Tip = "TipsMsg/Label_tips = ";

    static string[] Play(params string[] lines)
    {
        // Most stage tests start from the campaign building, MainScene/Btn0.
        return PlayFrom("MainScene/Btn0", lines);
    }

    static string[] PlayFrom(string building, params string[] lines)
    {
        // The building click goes after login and before the steps, so the first show already sees
        // that building's screen.
        return GameRun.Play("tester", GameRun.LogIn("tester").Append("click " + building).Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void CampaignMapHasNormalAndHardChaptersAndChestNeedsStars()
    {
        // The campaign opens on normal chapters with 5/5 stars. Hard mode shows 1/9 and its chest
        // needs 9, so only the normal chest is claimed.
        string[] shows = Play("show",
            "click " + Map + "ModeBtn/HardBtn",
            "click " + Map + "ModeBtn/Reword/RewardSprite",
            "click " + Map + "PassReward/GetButton",
            "show",
            "click " + Map + "ModeBtn/NormalBtn",
            "click " + Map + "ModeBtn/Reword/RewardSprite",
            "show",
            "click " + Map + "PassReward/GetButton",
            "show");
        Assert.Contains(Map + "ModeBtn/Reword/StarAmount = 5/5", shows[0]);
        Assert.Contains("click " + Map + "ClipView/Panel/Chapter0/Sections/item2", shows[0]);
        Assert.Contains(Map + "ModeBtn/Reword/StarAmount = 1/9", shows[1]);
        Assert.DoesNotContain("Chapter0/Sections/item2", shows[1]);
        Assert.Contains("TipsMsg/Label_tips = 通关星数达到9可领取", shows[1]);
        Assert.Contains(Map + "PassReward/Item1/Label = 元宝:   50", shows[2]);
        Assert.Contains("TipsMsg/Label_tips = 领取成功", shows[3]);
        // Claiming adds the chest's 50 diamonds: 1280 + 50 = 1330.
        Assert.Contains("MainUI/Data/Gold/Label = 1330", shows[3]);
    }

    [Fact]
    public void StageShowsEnemiesAndDropsAndSweepsOnceOnlyWithThreeStars()
    {
        // Stage item1 lacks three stars, so its sweep only raises the message box; stage item0
        // then sweeps once.
        string[] shows = Play(
            "click " + Map + "ClipView/Panel/Chapter0/Sections/item1",
            "click " + Stage + "Detial/Tips3/SaoDang",
            "show",
            "click " + Box + "Btn_Confirm",
            "click " + Stage + "Btn_Close",
            "click " + Map + "ClipView/Panel/Chapter0/Sections/item0",
            "click " + Stage + "Detial/Tips3/SaoDang",
            "show");
        Assert.Contains(Stage + "Detial/Title = 大破黄巾", shows[0]);
        Assert.Contains(Stage + "Detial/Tips0/FightAmount = 1915", shows[0]);
        // The last wave's one enemy shows a tip; the empty slots show none.
        Assert.Contains("click " + Stage + "Detial/Tips1/Enemy/Sprite0", shows[0]);
        Assert.DoesNotContain("Enemy/Sprite1", shows[0]);
        Assert.Contains("Detial/Tips3/Detials/Label = 今日剩余副本次数:5", shows[0]);
        Assert.Contains(Box + "Content = 三星通关后才可以扫荡", shows[0]);
        Assert.Contains(Stage + "SaoDangOneTime/Item1/Coin = 600", shows[1]);
        Assert.Contains("Detial/Tips3/Detials/Label = 今日剩余副本次数:2", shows[1]);
        Assert.Contains("Detial/Tips3/Detials/LeftTime = 9/10", shows[1]);
    }

    [Fact]
    public void SweepAndStarChestKeepTheRolesOwnLevelTrialsAndArena()
    {
        // Both accounts run these steps: one sweep of stage item0, then claiming the normal star
        // chest, then MainScene/Btn11, the trials screen.
        string[] sweep = { "click " + Map + "ClipView/Panel/Chapter0/Sections/item0", "click " + Stage + "Detial/Tips3/SaoDang", "click " + Stage + "SaoDangOneTime/CloseBtn", "click " + Stage + "Btn_Close",
            "click " + Map + "ModeBtn/Reword/RewardSprite", "click " + Map + "PassReward/GetButton", "show", "click Camera/CenterAnchor/Battle/Btn_Close", "click MainScene/Btn11", "show" };
        // Account rookie: a level-8 role; the sweep's and the star chest's replies are its own role, not the tester's level-15 one.
        string rookie = GameRun.Play("rookie", GameRun.LogIn("rookie").Append("click MainScene/Btn0").Concat(sweep).ToArray());
        Assert.Contains("PlayerInfo/Toggle/Label/Level = Lv8", rookie.Split("\n--\n")[0]);
        Assert.DoesNotContain("Exception", rookie);
        // The sweep and the chest leave the lilian trials and the arena where they were: three stages open, not all ten; no arena attempts, not ten.
        string[] shows = Play(sweep.Concat(new[] { "click Camera/CenterAnchor/Experience/Btn_Close", "click MainScene/Btn3", "show" }).ToArray());
        // The trailing newline matches only a line ending in that path, so a longer name such as
        // item20 cannot satisfy the check for item2.
        Assert.Contains("Experience/Level/ClipView/Panel/Chapter1/Sections/item2\n", shows[1]);
        Assert.DoesNotContain("Experience/Level/ClipView/Panel/Chapter1/Sections/item3\n", shows[1]);
        Assert.Contains("MyRoleInfo/Chance/Label_Time = [ff0000]0[-] / 5", shows[2]);
    }

    [Fact]
    public void NewRoleHasNoStarsToSweepAndReachesItsFirstFormation()
    {
        const string Tab = GameRun.Login;
        // A new account registers a role name, enters with the first hero and waits 5 before
        // opening the campaign. Its stage item0 has no stars, so the sweep is refused, and Enter
        // without an aid reaches the formation's commit button.
        string[] shows = GameRun.Play("newbie", BattleTests.Fresh("newbie", "type " + Tab + "RegisterName/Name/Input 司马懿", "click " + Tab + "RegisterName/Btn/Login",
            "click " + Tab + "Select/Detial/Enter", "wait 5", "click MainScene/Btn0", "show", "click " + Map + "ClipView/Panel/Chapter0/Sections/item0", "click " + Stage + "Detial/Tips3/SaoDang", "show",
            "click " + Box + "Btn_Confirm", "click " + Stage + "Detial/Tips4/Enter", "click Camera/CenterAnchor/AidSelect/Btn_Cancel", "show")).Split("\n--\n");
        Assert.Contains(Map + "ModeBtn/Reword/StarAmount = 0/5", shows[0]);
        Assert.Contains(Box + "Content = 三星通关后才可以扫荡", shows[1]);
        Assert.Contains("click Camera/CenterAnchor/Embattle/Trigger_Commit", shows[2]);
        Assert.DoesNotContain("Exception", string.Join("", shows));
    }

    [Fact]
    public void TenSweepRunsTheAttemptsLeftThenRefuses()
    {
        // The first ten-sweep leaves the stage's daily count at 0. The second is refused, and
        // Enter then finds no attempts left.
        string[] shows = Play(
            "click " + Map + "ClipView/Panel/Chapter0/Sections/item0",
            "click " + Stage + "Detial/Tips3/SaoDangTenTimes",
            "wait 1",
            "show",
            "click " + Stage + "SaoDangTenTime/CloseBtn",
            "click " + Stage + "Detial/Tips3/SaoDangTenTimes",
            "show",
            "click " + Box + "Btn_Confirm",
            "click " + Stage + "Detial/Tips4/Enter",
            "show");
        Assert.Contains(Stage + "SaoDangTenTime/Grid/0/coin = 600", shows[0]);
        Assert.Contains(Stage + "SaoDangTenTime/Grid/1/Exp = 60", shows[0]);
        Assert.Contains(Stage + "SaoDangTenTime/Grid/2/coin = 600", shows[0]);
        Assert.Contains("Detial/Tips3/Detials/Label = 今日剩余副本次数:0", shows[0]);
        Assert.Contains(Box + "Content = 该副本挑战次数不足", shows[1]);
        Assert.Contains(Box + "Content = 此关卡剩余数次为0", shows[2]);
    }

    [Fact]
    public void EnterStageReachesFormationAndHardStageBuysAttempts()
    {
        // Normal stage item2 reaches the formation through aid selection. Hard stage item0 has 0
        // attempts, so Enter offers 3 more for 50 diamonds.
        string[] shows = Play(
            "click " + Map + "ClipView/Panel/Chapter0/Sections/item2",
            "click " + Stage + "Detial/Tips4/Enter",
            "show",
            "click Camera/CenterAnchor/AidSelect/Btn_Cancel",
            "show",
            "click Camera/CenterAnchor/Embattle/Btn_Close",
            "click " + Map + "ModeBtn/HardBtn",
            "click " + Map + "ClipView/Panel/Chapter0/Sections/item0",
            "click " + Stage + "Detial/Tips4/Enter",
            "show",
            "click " + Box + "Btn_Confirm",
            "show",
            "click " + Stage + "Btn_Close",
            "click " + Map + "ClipView/Panel/Chapter0/Sections/item1",
            "show");
        Assert.Contains("click Camera/CenterAnchor/AidSelect/Btn_Cancel", shows[0]);
        Assert.Contains("click Camera/CenterAnchor/Embattle/Btn_Close", shows[1]);
        Assert.Contains("Detial/Tips3/Detials/Label = 今日剩余副本次数:0", shows[2]);
        Assert.Contains(Box + "Content = 确定花费 [ff0000]50 [-]元宝购买 [00ff00]3[-] 次数", shows[2]);
        Assert.Contains("TipsMsg/Label_tips = 购买成功, 次数+3", shows[3]);
        Assert.Contains("Detial/Tips3/Detials/Label = 今日剩余副本次数:3", shows[3]);
        // Buying 3 attempts costs 50 diamonds, 1280 − 50 = 1230, and leaves the 58000 coins alone.
        Assert.Contains("MainUI/Data/Gold/Label = 1230", shows[3]);
        Assert.Contains("MainUI/Data/Coin/Label = 58000", shows[3]);
        // Hard stage 1-2 (chapter 51) has its own details, not stage 1-1's.
        Assert.Contains(Stage + "Detial/Title = 大破黄巾", shows[4]);
    }

    [Fact]
    public void TowerShowsFloorGroupsAndRefusesSpentOrLockedGroups()
    {
        // Tower groups sit under Panel/itemN: Bg selects a group and shows its drops, and Btn
        // challenges it.
        string[] shows = PlayFrom("MainScene/Btn6", "show",
            "click " + Tower + "Panel/item2/Btn",
            "show",
            "click " + Tower + "Panel/item3/Bg",
            "show",
            "click " + Tower + "Panel/item10/Bg",
            "show");
        Assert.Contains(Tower + "DropItems/Sprite1/Label = 4000", shows[0]);
        Assert.Contains("click " + Tower + "Panel/item2/Btn", shows[0]);
        Assert.Contains(Tip + "挑战次数不足", shows[1]);
        Assert.Contains(Tower + "DropItems/Sprite1/Label = 6500", shows[2]);
        Assert.Contains(Tip + "请先通关前置关卡", shows[2]);
        // Drops rise by group: 4000 on the group shown first, 6500 on item3 and 24000 on item10.
        Assert.Contains(Tower + "DropItems/Sprite1/Label = 24000", shows[3]);
    }

    [Fact]
    public void TowerResetsAndSweepsOnlyWhenThereIsSomethingToDo()
    {
        // The first sweep is refused. The first reset is confirmed for 50 diamonds (1280 to 1230),
        // and a second reset is refused. The sweep after that is confirmed, lists its rewards and
        // costs 10 more, leaving 1220.
        string[] shows = PlayFrom("MainScene/Btn6",
            "click " + Tower + "Btns/saodanBtn",
            "show",
            "click " + Tower + "Btns/ChongzhiBtn",
            "show",
            "click " + Box + "Btn_Confirm",
            "click " + Tower + "Btns/ChongzhiBtn",
            "show",
            "click " + Tower + "Btns/saodanBtn",
            "click " + Box + "Btn_Confirm",
            "show",
            "click " + Tower + "Panel/item1/Bg",
            "click " + Tower + "Panel/item1/Btn",
            "show");
        Assert.Contains(Tip + "没有可扫荡的关卡", shows[0]);
        Assert.Contains(Box + "Content = 确定花费50元宝重置所有已通关关卡", shows[1]);
        Assert.Contains(Tip + "您还未挑战任意关卡", shows[2]);
        Assert.Contains("MainUI/Data/Gold/Label = 1230", shows[2]);
        Assert.Contains("PataDaodanView/Panel/Item(Clone)/Item1/Coin = 1500", shows[3]);
        Assert.Contains("MainUI/Data/Gold/Label = 1220", shows[3]);
        // Selecting group item1 and challenging it opens aid selection.
        Assert.Contains("click Camera/CenterAnchor/AidSelect/Btn_Cancel", shows[4]);
    }

    [Fact]
    public void LimitedDungeonsOpenByWeekdayAndDifficultyByLevel()
    {
        // item1's Question opens the coin dungeon's info and item3's challenge is refused; item2
        // opens on weekdays only. In the coin dungeon's choice the second difficulty needs level
        // 20, while the first reaches aid selection.
        string[] shows = PlayFrom("MainScene/Btn10",
            "click " + Limited + "item1/Question",
            "click " + Limited + "item3/Btn",
            "show",
            "click " + Limited + "item2/Btn",
            "show",
            "click " + Limited + "item1/Btn",
            "click " + Choice + "Panel/item2/Button",
            "show",
            "click " + Choice + "Panel/item1/Button",
            "click " + Stage + "Detial/Tips4/Enter",
            "show");
        // Saturday and Sunday count as closed, judged by the UTC clock, not the local one.
        bool weekday = DateTime.UtcNow.DayOfWeek != DayOfWeek.Saturday && DateTime.UtcNow.DayOfWeek != DayOfWeek.Sunday;
        Assert.Contains("NewLimitDup/LitmitDupInfo/Label_Title = 金币来了", shows[0]);
        Assert.Contains(Tip + "挑战次数已经用完", shows[0]);
        Assert.Contains(weekday ? Choice + "LeftNum/valueLab = 2次" : Tip + "开放时间未到", shows[1]);
        // The coin dungeon's choice is asserted without the weekday, so it opens on any day.
        Assert.Contains(Choice + "Panel/item3/LeftPoint/valueLab = 10", shows[2]);
        Assert.Contains(Choice + "LeftNum/valueLab = 3次", shows[2]);
        Assert.Contains(Tip + "该难度达到20级开放", shows[2]);
        Assert.Contains("click Camera/CenterAnchor/AidSelect/Btn_Cancel", shows[3]);
    }

    [Fact]
    public void BerserkDungeonOpensItsStageOnWeekdays()
    {
        // After the coin dungeon's three difficulties, the berserk dungeon's choice holds its own.
        string[] shows = PlayFrom("MainScene/Btn10", "click " + Limited + "item1/Btn", "click " + Choice + "Button_Close",
            "click " + Limited + "item2/Btn", "click " + Choice + "Panel/item3/Button", "show", "click " + Choice + "Panel/item1/Button", "show");
        bool weekday = DateTime.UtcNow.DayOfWeek != DayOfWeek.Saturday && DateTime.UtcNow.DayOfWeek != DayOfWeek.Sunday;
        Assert.Contains(weekday ? Tip + "该难度达到35级开放" : Tip + "开放时间未到", shows[0]);
        Assert.Contains(weekday ? "click " + Stage + "Detial/Tips4/Enter" : Tip + "开放时间未到", shows[1]);
        Assert.DoesNotContain(Stage + "Detial/Tips2/Awards/Sprite1", shows[1]);
        Assert.DoesNotContain("Exception", shows[1]);
    }

    [Fact]
    public void BerserkDungeonFightTakesItsOwnAttempt()
    {
        // The weekday, taken before the run, decides which reply each section must show.
        bool weekday = DateTime.UtcNow.DayOfWeek != DayOfWeek.Saturday && DateTime.UtcNow.DayOfWeek != DayOfWeek.Sunday;
        // A fresh account enters the berserk dungeon's first difficulty, puts one bag card in row
        // 2, commits, waits 90 and leaves the result screen. It then reads the coin dungeon's
        // choice and then the berserk one.
        string[] shows = GameRun.Play("berserk", BattleTests.Fresh("berserk", "click MainScene/Btn10", "click " + Limited + "item2/Btn", "click " + Choice + "Panel/item1/Button",
            "click " + Stage + "Detial/Tips4/Enter", "click Camera/CenterAnchor/AidSelect/Btn_Cancel", "click Camera/CenterAnchor/Embattle/Trigger_Row2",
            "click Camera/CenterAnchor/BagSelect/ClipView/Panel/ItemRoot/Item(Clone)", "click Camera/CenterAnchor/Embattle/Trigger_Commit", "wait 90",
            "click FightUI/newBattleWin/ExitBotton", "wait 5", "click " + Limited + "item1/Btn", "show", "click " + Choice + "Button_Close", "click " + Limited + "item2/Btn", "show")).Split("\n--\n");
        Assert.Contains(Choice + "LeftNum/valueLab = 3次", shows[0]);
        // The coin dungeon stays at 3 attempts while the berserk dungeon shows 1, so the fight
        // took only the berserk dungeon's attempt.
        Assert.Contains(weekday ? Choice + "LeftNum/valueLab = 1次" : Tip + "开放时间未到", shows[1]);
    }
}
