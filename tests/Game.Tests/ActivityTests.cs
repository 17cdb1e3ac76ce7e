/*
 * Runs scripted game sessions after a login and checks the text the game prints. Each script is a
 * list of click, type, wait and show lines, played by GameRun.Play for one account. The output is
 * split at each "\n--\n", and the parts are read in the order of the script's show lines. Play is
 * fixed to the tester account, so the tests for other accounts build their login inline.
 */
using System.Linq;
using Xunit;

public class ActivityTests
{
    /// <summary>
    /// Tips is the start of the line printed for the tip label, so a test checks a tip by appending
    /// its text.
    /// </summary>
    const string Award = "Camera/CenterAnchor/LoginAward/";
    const string Panel = "Camera/CenterAnchor/NewActivity/";
    const string Open = "click Camera/BottomRightAnchor/MainMenu/X_panel/MoveRoot/DiZuo/Menu/Item2";
    const string Tips = "label Camera/CenterAnchor/TipsMsg/Label_tips = ";

    /// <summary>
    /// Splitting at "\n--\n" makes shows[0] everything up to the first separator, so n separators
    /// give n + 1 parts.
    /// </summary>
    static string[] Play(params string[] lines)
    {
        return GameRun.Play("tester", GameRun.LogIn("tester").Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void SignsInForTheDayAndShowsAClaimedDay()
    {
        string[] shows = Play(
            "click Camera/CenterAnchor/MainUI/Btns_Right/SignIn",
            "click " + Award + "ClipView/Panel/ItemRoot/Item(Clone)#2",
            "show",
            "click " + Award + "SignInShowTips/Button",
            "click " + Award + "ClipView/Panel/ItemRoot/Item(Clone)",
            "show");
        // Cards are told apart by their #n suffix: Item(Clone) is the first day's card and
        // Item(Clone)#3 is the third.
        Assert.Contains(Award + "ClipView/Panel/ItemRoot/Item(Clone)/Card = 100元宝", shows[0]);
        Assert.Contains(Award + "ClipView/Panel/ItemRoot/Item(Clone)#3/Card = 30体力", shows[0]);
        Assert.Contains("click " + Award + "SignInShowTips/Button", shows[0]);
        Assert.Contains(Award + "SignInShowTips/Amount = 5000金币", shows[0]);
        Assert.Contains(Award + "SignInShowTips/Label3 = 签到成功可获得20点Vip经验", shows[0]);
        Assert.Contains(Tips + "签到成功", shows[1]);
        // 63000 is the coin label after the 5000 coins from the tips panel are claimed, and the
        // day's State then reads as claimed.
        Assert.Contains("Data/Coin/Label = 63000", shows[1]);
        Assert.Contains(Award + "SignInShowTips/State = 已经获得奖励", shows[1]);
    }

    [Fact]
    public void AnotherRoleSignsInAsItselfAndItsLaterSevenDayTasksAreStillToCome()
    {
        // The account tired signs in and closes the panel. It then opens the seven-day tab of day
        // 3 (SpriteBtn3) and clicks that tab's second task.
        string[] shows = GameRun.Play("tired", GameRun.LogIn("tired").Concat(new[] { "click Camera/CenterAnchor/MainUI/Btns_Right/SignIn",
            "click " + Award + "ClipView/Panel/ItemRoot/Item(Clone)#2", "click " + Award + "SignInShowTips/Button", "show", "click " + Award + "Btn_Close",
            Open, "click " + Panel + "Panel/item_qiri/Btn_qiri", "click " + Panel + "qiri/Sprite/SpriteBtn3",
            "click " + Panel + "qiri/Sprite_task/Panel/ItemRoot/Item(Clone)#2/Button", "show" }).ToArray()).Split("\n--\n");
        Assert.Contains(Tips + "签到成功", shows[0]);
        Assert.Contains("Data/Strength/Label = 60/115", shows[0]);
        // shows[1] follows the day-3 task click and gets the tip saying the claim time has not
        // come.
        Assert.Contains(Tips + "未到领取时间", shows[1]);
    }

    [Fact]
    public void NewRolesSevenDayTasksAreNotYetDone()
    {
        // A new role is named, registered and entered from the login screen before the activities
        // panel is opened.
        const string Tab = GameRun.Login;
        string output = GameRun.Play("newbie", GameRun.LogIn("newbie").Concat(new[] { "type " + Tab + "RegisterName/Name/Input 司马懿", "click " + Tab + "RegisterName/Btn/Login",
            "click " + Tab + "Select/Detial/Enter", "wait 5", Open, "click " + Panel + "Panel/item_qiri/Btn_qiri", "click " + Panel + "qiri/Sprite_task/Panel/ItemRoot/Item(Clone)/Button", "show" }).ToArray());
        // The output is not split. The new role has not cleared stage 1-3, so its first task gives
        // the task-not-done tip, and no exception is printed anywhere in the run.
        Assert.Contains(Panel + "qiri/Sprite_task/Panel/ItemRoot/Item(Clone)/Label = 通关1-3", output);
        Assert.Contains(Tips + "任务未完成", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void ActivitiesPanelOffersFirstRechargeAndStaminaFeast()
    {
        string[] shows = Play(
            Open,
            "click " + Panel + "firstPunch/Button_firstPunch",
            "show",
            "click " + Panel + "Panel/item_tili/Btn_tili",
            "click " + Panel + "tili/Sprite/Sprite/Sprite1/Button1",
            "show");
        Assert.Contains(Panel + "firstPunch/panel/Sprite1/name = 金币x5万", shows[0]);
        Assert.Contains(Tips + "充值功能未开放", shows[0]);
        Assert.Contains(Panel + "tili/Sprite/Sprite/Sprite2/Label_tili = 40点体力", shows[1]);
        Assert.Contains(Tips + "体力领取成功", shows[1]);
        // 130/115 is above the cap, so the feast's 40 points are expected on top of it. The
        // claimed button is no longer printed.
        Assert.Contains("Data/Strength/Label = 130/115", shows[1]);
        Assert.DoesNotContain("Sprite1/Button1", shows[1]);
    }

    [Fact]
    public void LevelPacksAndSevenDayTasksCheckLevelDayAndTask()
    {
        const string Level = Panel + "levelbg/Sprite/Spritebg/Panel/ItemRoot/Item(Clone)";
        const string Task = Panel + "qiri/Sprite_task/Panel/ItemRoot/Item(Clone)";
        string[] shows = Play(
            Open,
            "click " + Panel + "Panel/item_level/Btn_level",
            "click " + Level + "/Button",
            "show",
            "click " + Level + "#2/Button",
            "show",
            "click " + Panel + "Panel/item_qiri/Btn_qiri",
            "click " + Task + "/Button",
            "show",
            "click " + Task + "#2/Button",
            "show",
            "click " + Panel + "qiri/Sprite/SpriteBtn2",
            "click " + Task + "/Button",
            "show",
            "click " + Panel + "qiri/Sprite/SpriteBtn7",
            "show");
        // The first pack needs level 30 and is refused. The second pack holds 金币x2万 and 元宝x50;
        // after it is claimed, shows[1] expects coin 78000, gold 1330 and no button.
        Assert.Contains(Level + "/Label = 等级30", shows[0]);
        Assert.Contains(Level + "#2/Reward/item1/Label = 金币x2万", shows[0]);
        Assert.Contains(Level + "#2/Reward/item2/Label = 元宝x50", shows[0]);
        Assert.Contains(Tips + "等级不够", shows[0]);
        Assert.Contains(Tips + "奖励领取成功", shows[1]);
        Assert.DoesNotContain(Level + "#2/Button", shows[1]);
        Assert.Contains("Data/Coin/Label = 78000", shows[1]);
        Assert.Contains("Data/Gold/Label = 1330", shows[1]);
        // shows[2] is the day-1 tab, whose first task can be claimed, and shows[3] is that tab's
        // second task, not yet done. shows[4] is the SpriteBtn2 tab, whose task is not yet due,
        // and shows[5] is the SpriteBtn7 tab.
        Assert.Contains("Label_time = 活动时间：角色建立后第1天", shows[2]);
        Assert.Contains(Tips + "奖励领取成功", shows[2]);
        Assert.Contains("Data/Coin/Label = 66000", shows[2]);
        Assert.DoesNotContain(Task + "/Button", shows[2]);
        Assert.Contains(Tips + "任务未完成", shows[3]);
        Assert.Contains("Label_name = 活动名称：招兵买马", shows[4]);
        Assert.Contains(Task + "/Reward/item1/Label = 元宝x100", shows[4]);
        Assert.Contains(Tips + "未到领取时间", shows[4]);
        Assert.Contains("Label_name = 活动名称：一统天下", shows[5]);
    }

    [Fact]
    public void RedeemsGiftCode()
    {
        string[] shows = Play(
            Open,
            "click " + Panel + "Panel/item_jihuoma/Btn_jihuoma",
            "type " + Panel + "Activation/Input GIFT2026",
            "click " + Panel + "Activation/Button_Receive",
            "show");
        Assert.Contains(Tips + "领取成功", shows[0]);
        Assert.Contains("Data/Gold/Label = 1380", shows[0]);
    }
}
