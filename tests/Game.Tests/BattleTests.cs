/*
 * Plays fights that start from the main screen and checks the printed output. The fights cover
 * stages, the pause menu, skills, speed, helpers, arena defence, team slots, the tower and the
 * limited dungeon. Fresh deletes the account's saved team file and puts the login first.
 * ToFormation and ToFormationOf add the clicks from the stage map to the formation screen. Unless
 * the script picks a helper, they also add the helper list's cancel. ArenaTests reuses Fresh for
 * its fights.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class BattleTests
{
    const string P = "Camera/CenterAnchor/";
    const string Win = "FightUI/newBattleWin/";

    /// <summary>Logs in with the account's saved team cleared, then the lines.</summary>
    internal static string[] Fresh(string account, params string[] then)
    {
        // The folder holding Game.sln is found by walking up from the test's base directory one
        // parent at a time.
        string folder = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(folder, "Game.sln")))
        {
            folder = Path.GetDirectoryName(folder);
        }
        // Deleting BattleConfig_<account>.txt keeps a team saved by an earlier run out of this
        // one; if no file exists, nothing is deleted.
        string team = Path.Combine(folder, "ResControl/Data/127.0.0.118080/BattleConfig_" + account + ".txt");
        if (File.Exists(team))
        {
            File.Delete(team);
        }
        return GameRun.LogIn(account).Concat(then).ToArray();
    }

    /// <summary>From the main screen to the formation screen of stage 1-1 (no helper, unless the lines pick one).</summary>
    static string[] ToFormation(string account, params string[] then)
    {
        return ToFormationOf("item0", account, then);
    }

    /// <summary>The same to the formation screen of the map's stage item (item2: stage 1-3).</summary>
    static string[] ToFormationOf(string stage, string account, params string[] then)
    {
        // If the first line clicks into AidSelect, it is taken as the helper choice and the lines
        // go in unchanged. Otherwise AidSelect/Btn_Cancel goes first, so the fight has no helper.
        // An empty then gets only the cancel.
        return Fresh(account, new[]
        {
            "click MainScene/Btn0",
            "click " + P + "Battle/Level/ClipView/Panel/Chapter0/Sections/" + stage,
            "click " + P + "MapMessage/Detial/Tips4/Enter",
        }.Concat(then.Length > 0 && then[0].StartsWith("click " + P + "AidSelect") ? then : then.Prepend("click " + P + "AidSelect/Btn_Cancel")).ToArray());
    }

    [Fact]
    public void StageFightWonByArrangedTeamShowsRewardsThenMap()
    {
        // One card is added to row 2, the team is committed and the win screen is shown.
        // ExitBotton then returns to the map, and the same stage is entered again.
        string output = GameRun.Play("stagewin", ToFormation("stagewin",
            "click " + P + "Embattle/Trigger_Row2",
            "click " + P + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)",
            "show",
            "click " + P + "Embattle/Trigger_Commit",
            "wait 60",
            "show",
            "click " + Win + "ExitBotton",
            "wait 5",
            "show",
            "click " + P + "Battle/Level/ClipView/Panel/Chapter0/Sections/item0",
            "click " + P + "MapMessage/Detial/Tips4/Enter",
            "click " + P + "AidSelect/Btn_Cancel",
            "show",
            "click " + P + "Embattle/Trigger_Commit"));
        string[] shows = output.Split("\n--\n");
        Assert.Contains("label " + P + "Embattle/LabelLeadshipCurrent = 14", shows[0]);
        // Winning stage 1-1 gives 1000 coins, 120 exp and 2 of its first reward item.
        Assert.Contains("label " + Win + "CoinNum = 1000", shows[1]);
        Assert.Contains("label " + Win + "ExpNum = 120", shows[1]);
        Assert.Contains("label " + Win + "Win/Item1/Count = 2", shows[1]);
        Assert.Contains("click " + P + "Battle/Level/ClipView/Panel/Chapter0/Sections/item0", shows[2]);
        // The same stage's formation again: the saved team, and its commit starts the fight.
        Assert.Contains("label " + P + "Embattle/TeamFightLabel = 2065", shows[3]);
        Assert.DoesNotContain("object UiEmbattal", shows[3]);
        // No show follows the last commit, so shows[4] is the output after the fourth show, where
        // the fight scene loads.
        Assert.Contains("LoadLevel: Fight", shows[4]);
    }

    [Fact]
    public void StageFightLostAloneShowsFailPanel()
    {
        // Stage 1-3, whose last wave is a level-10 赵云.
        string output = GameRun.Play("stageloss", ToFormationOf("item2", "stageloss",
            "click " + P + "Embattle/Trigger_Commit",
            "wait 60",
            "show"));
        // 857 is the fight value of the team with no card added. The fail panel appears and no Win
        // request is sent.
        Assert.Contains("label " + Win + "FightValue = 857", output);
        Assert.Contains("click " + Win + "Fail/Item0", output);
        Assert.DoesNotContain("request method: Win ", output);
    }

    [Fact]
    public void PauseMenuResumesAndLeavesTheFight()
    {
        string output = GameRun.Play("pause", ToFormation("pause",
            "click " + P + "Embattle/Trigger_Commit",
            "type FightUI/PlotManagerCom/SpeedControl 0.5",
            "wait 8",
            "click FightUI/PlotManagerCom/AutoBtn",
            "click FightUI/PlotManagerCom/PauseButton",
            "show",
            "click FightUI/SystemTap/Window/Close",
            "show",
            "click FightUI/PlotManagerCom/PauseButton",
            "click FightUI/SystemTap/Window/Exit",
            "wait 5",
            "show"));
        string[] shows = output.Split("\n--\n");
        // shows[0] is the paused fight with its window open. shows[1] comes after Close resumes
        // the fight. shows[2] comes after Exit leaves the fight for the stage map.
        Assert.Contains("click FightUI/SystemTap/Window/Exit", shows[0]);
        // The role's second speed is open: 10 s of play at 1.75 times run the clock down by 17 s (01:5x at the first speed).
        Assert.Contains("label FightUI/PlotManagerCom/Clock = 01:4", shows[0]);
        Assert.DoesNotContain("Window/Exit", shows[1]);
        Assert.Contains("click FightUI/PlotManagerCom/PauseButton", shows[1]);
        Assert.DoesNotContain("FightUI", shows[2]);
        Assert.Contains("click " + P + "Battle/Level/ClipView/Panel/Chapter0/Sections/item0", shows[2]);
    }

    [Fact]
    public void TappedSkillRunsTheUltimateBesideTheLeaderSkillAndTrait()
    {
        // 关羽 alone in the third stage, his skill tapped every 2 s of play.
        string[] taps = Enumerable.Repeat(new[] { "click FightUI/UiSkillManager/Seat0", "wait 1" }, 10).SelectMany(tap => tap).ToArray();
        string output = GameRun.Play("skill", ToFormationOf("item2", "skill", taps.Prepend("click " + P + "Embattle/Trigger_Commit").ToArray()));
        Assert.Contains("Error: UseSkill", output);
        // His leader skill and trait have their handlers; only the stage's five enemies, which carry no trait, have none.
        Assert.DoesNotContain("统帅空空空", output);
        // Splitting on the marker gives one part more than the marker's occurrences, so Length - 1
        // counts the occurrences before the first Fight request. If no Fight request appears,
        // IndexOf gives -1 and Substring throws, so the test fails with an exception.
        Assert.Equal(5, output.Substring(0, output.IndexOf("request method: Fight ")).Split("特性空空空").Length - 1);
    }

    [Fact]
    public void LockedFightSpeedSaysWhenItOpens()
    {
        // Account rookie: a level-8 role; the third speed opens at level 10, so the slider stays at the second (1.75 times).
        string output = GameRun.Play("rookie", ToFormation("rookie",
            "click " + P + "Embattle/Trigger_Commit",
            "type FightUI/PlotManagerCom/SpeedControl 1",
            "wait 8",
            "show"));
        Assert.Contains("label " + P + "TipsMsg/Label_tips = 10级开放三倍速", output);
        Assert.Contains("label FightUI/PlotManagerCom/Clock = 01:4", output);
    }

    [Fact]
    public void HelperChosenFromListThenFormation()
    {
        // The first line clicks into AidSelect, so ToFormationOf keeps it and adds no cancel.
        // shows[1] is the formation after the helper is confirmed.
        string output = GameRun.Play("helper", ToFormation("helper",
            "click " + P + "AidSelect/ClipView/Panel/ItemRoot/Item(Clone)",
            "show",
            "click " + P + "AidSelect/Btn_Confirm",
            "show"));
        string[] shows = output.Split("\n--\n");
        Assert.Contains("Item(Clone)/Label_Name = 孔明", shows[0]);
        Assert.Contains("Item(Clone)/Label_Guild = 好友", shows[0]);
        Assert.Contains("Item(Clone)/Icon/Detials/Item1/Name = 诸葛亮", shows[0]);
        Assert.DoesNotContain("AidSelect", shows[1]);
        Assert.Contains("click " + P + "Embattle/Trigger_Commit", shows[1]);
    }

    /// <summary>Sets the arena defence team (关羽 and 赵云), shows the arena, then the limited dungeon's formation (team 1).</summary>
    static readonly string[] DefenceThenLimitFormation =
    {
        "click MainScene/Btn3",
        "click " + P + "Challenge/Center/MainView/Defend/Button_SetCards",
        "click " + P + "Embattle/Trigger_Row2",
        "click " + P + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)",
        "click " + P + "Embattle/Trigger_Commit",
        "show",
        "click " + P + "Challenge/Btn_Close",
        "click MainScene/Btn10",
        "click " + P + "Dup/Tab/NewLimitDup/Panel/item1/Btn",
        "click " + P + "Dup/Tab/LimitDupLvChoice/Panel/item1/Button",
        "click " + P + "MapMessage/Detial/Tips4/Enter",
        "click " + P + "AidSelect/Btn_Cancel",
        "show",
    };

    [Fact]
    public void ArenaDefenceTeamSetOnFormationShowsOnArena()
    {
        // shows[0] is the arena after the defence team is committed: two cards, fight 2065, and no
        // fight loaded. shows[1] is the limited dungeon's formation, where team 1 is still the
        // lone card at 857.
        string[] shows = GameRun.Play("defence", Fresh("defence", DefenceThenLimitFormation)).Split("\n--\n");
        string defend = "label " + P + "Challenge/Center/MainView/Defend/Cards/DefendCardPrefab";
        Assert.Contains(defend + "0/Label = 关羽", shows[0]);
        Assert.Contains(defend + "1/Label = 赵云", shows[0]);
        Assert.Contains("MyRoleInfo/Fight/Label_Ranking = 2065", shows[0]);
        Assert.DoesNotContain("LoadLevel: Fight", shows[0]);
        Assert.Contains("label " + P + "Embattle/TeamFightLabel = 857", shows[1]);
    }

    [Fact]
    public void FiefDefenceTeamIsUnreachableAsTheMapSaysSystemNotOpen()
    {
        // This test uses plain LogIn, since no formation is reached: the fief button only opens
        // the not-open box.
        string output = GameRun.Play("tester", GameRun.LogIn("tester").Concat(new[] { "click MainScene/Btn9", "show" }).ToArray());
        Assert.Contains("label " + P + "MsgBox/Content = 该系统暂未开放", output);
        Assert.DoesNotContain("Embattle", output);
    }

    [Fact]
    public void TeamSlotSwitchedOnFormationShowsAndFightsItsCards()
    {
        // The shared script's two shows give shows[0] and shows[1]. shows[2] is the opened team
        // chooser, which lists Team5. shows[3] is the formation after Team2 is picked.
        string output = GameRun.Play("teamslot", Fresh("teamslot", DefenceThenLimitFormation.Concat(new[]
        {
            "click " + P + "Embattle/TeamSelect",
            "show",
            "click " + P + "Embattle/ChooseTeam/Team2",
            "show",
            "click " + P + "Embattle/Trigger_Commit",
            "wait 90",
            "show",
        }).ToArray()));
        string[] shows = output.Split("\n--\n");
        Assert.Contains("click " + P + "Embattle/ChooseTeam/Team5", shows[2]);
        Assert.DoesNotContain("click " + P + "Embattle/TeamSelect", shows[2]);
        Assert.Contains("label " + P + "Embattle/TeamLabel = 第2军团", shows[3]);
        // Team 2 shows 2065, the same fight value as the arena defence team of 关羽 and 赵云, and the
        // chooser is closed.
        Assert.Contains("label " + P + "Embattle/TeamFightLabel = 2065", shows[3]);
        Assert.DoesNotContain("ChooseTeam/Team", shows[3]);
        // shows[4] is the won fight, with the same 600 coins the limited dungeon's win gives in
        // LimitedDungeonFightWonShowsItsRewards.
        Assert.Contains("label " + Win + "CoinNum = 600", shows[4]);
    }

    [Fact]
    public void TowerFightClimbsFiveFloorsToRewards()
    {
        // The tower is reset through its button and confirm box. Floor 1 is then entered with no
        // helper and one card added to row 2.
        string output = GameRun.Play("tower", Fresh("tower",
            "click MainScene/Btn6",
            "click " + P + "Dup/Tab/NewPataDup/Btns/ChongzhiBtn",
            "click " + P + "MsgBox/Btn_Confirm",
            "click " + P + "Dup/Tab/NewPataDup/Panel/item1/Btn",
            "click " + P + "AidSelect/Btn_Cancel",
            "click " + P + "Embattle/Trigger_Row2",
            "click " + P + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)",
            "click " + P + "Embattle/Trigger_Commit",
            "wait 90",
            "show",
            "click " + Win + "ExitBotton",
            "wait 5",
            "show",
            "click " + P + "Dup/Tab/PataReward/Button",
            "show"));
        string[] shows = output.Split("\n--\n");
        // Win requests are counted as the split's length minus one; the five floors fought in one
        // run give five.
        Assert.Equal(5, shows[0].Split("request method: Win ").Length - 1);
        Assert.Contains("label FightUI/PlotManagerCom/TreasureNum = 10", shows[0]);
        Assert.Contains("label " + Win + "CoinNum = 500", shows[0]);
        Assert.Contains("label " + Win + "ExpNum = 100", shows[0]);
        // shows[1], after the win screen is left, is the tower's reward panel. shows[2], after its
        // button, is the floor list with item2 offered.
        Assert.Contains("label " + P + "Dup/Tab/PataReward/Gos/Label_Title2 = 恭喜你通过本关，获得额外奖励", shows[1]);
        Assert.Contains("label " + P + "Dup/Tab/PataReward/Rewards/Good_0/Label_Count = 关羽", shows[1]);
        Assert.DoesNotContain("FightUI", shows[1]);
        Assert.DoesNotContain("PataReward", shows[2]);
        Assert.Contains("click " + P + "Dup/Tab/NewPataDup/Panel/item2/Btn", shows[2]);
    }

    [Fact]
    public void LimitedDungeonFightWonShowsItsRewards()
    {
        string output = GameRun.Play("limited", Fresh("limited",
            "click MainScene/Btn10",
            "click " + P + "Dup/Tab/NewLimitDup/Panel/item1/Btn",
            "click " + P + "Dup/Tab/LimitDupLvChoice/Panel/item1/Button",
            "click " + P + "MapMessage/Detial/Tips4/Enter",
            "click " + P + "AidSelect/Btn_Cancel",
            "click " + P + "Embattle/Trigger_Row2",
            "click " + P + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)",
            "click " + P + "Embattle/Trigger_Commit",
            "wait 90",
            "show"));
        // The script has one show, so the whole output is checked.
        Assert.Contains("request method: Win ", output);
        Assert.Contains("label " + Win + "CoinNum = 600", output);
        Assert.Contains("label " + Win + "ExpNum = 50", output);
    }

    [Fact]
    public void NewRolesFirstWinKeepsItsNickAndLevelsByItsOwnExp()
    {
        // The new role's lone 关羽 wins stage 1-1.
        string output = GameRun.Play("newbie", Fresh("newbie",
            "type " + GameRun.Login + "RegisterName/Name/Input 司马懿", "click " + GameRun.Login + "RegisterName/Btn/Login",
            "click " + GameRun.Login + "Select/Detial/Enter", "wait 5", "click MainScene/Btn0",
            "click " + P + "Battle/Level/ClipView/Panel/Chapter0/Sections/item0", "click " + P + "MapMessage/Detial/Tips4/Enter",
            "click " + P + "AidSelect/Btn_Cancel", "click " + P + "Embattle/Trigger_Commit",
            "wait 60", "click " + Win + "ExitBotton", "wait 3", "show", "click " + Win + "ExitButton3", "wait 5", "show",
            "click MainScene/Btn0", "click " + P + "Battle/Level/ClipView/Panel/Chapter0/Sections/item0", "click " + P + "MapMessage/Detial/Tips3/SaoDangTenTimes", "wait 3", "show"));
        string[] shows = output.Split("\n--\n");
        // Its 120 exp passes level 1's 100 (GetRoleLevelList): level 2, not the tester's 15.
        Assert.Contains("label " + Win + "ClevelLabel = Lv.1", shows[0]);
        Assert.Contains("label " + Win + "TleveLabel = Lv.2", shows[0]);
        // Its leadership is its level's (GetRoleLevelList): 12 at level 1, 14 at level 2.
        Assert.Contains("label " + Win + "CleaderLabel = 12", shows[0]);
        Assert.Contains("label " + Win + "TleaderLabel = 14", shows[0]);
        Assert.Contains("label " + P + "PlayerInfo/Toggle/Label/Nick = 司马懿", shows[1]);
        Assert.Contains("label " + P + "PlayerInfo/Toggle/Label/Level = Lv2", shows[1]);
        Assert.Contains("label " + P + "MainUI/Data/Strength/Label = 54/60", shows[1]);
        // Its four sweeps left of the stage take it on by their exp: the level-up popup, from its level 2.
        Assert.Contains("label " + P + "LevelUp/ShengJi/LabelClv = 2", shows[2]);
        Assert.Contains("label " + P + "LevelUp/ShengJi/LabelTlv = 3", shows[2]);
        Assert.DoesNotContain("Exception", output);
    }
}
