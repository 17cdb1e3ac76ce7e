/*
 * Exercises the trial map behind building 11 and its reset. The stage test plays as veteran
 * through BattleTests.Fresh and checks which stages can be clicked and the hero checks on entry
 * (level 20, alive). It also checks the coins and next stage unlocked by a win. The reset test
 * plays as tester and counts the resets down to none.
 */
using System.Linq;
using Xunit;

public class LilianTests
{
    const string Level = "Camera/CenterAnchor/Experience/Level/";
    const string Stage = Level + "ClipView/Panel/Chapter1/Sections/item";
    const string Reset = "click " + Level + "Reword/Button_Restart";
    const string Confirm = "click Camera/CenterAnchor/MsgBox/Btn_Confirm";

    static string[] Play(params string[] lines)
    {
        return GameRun.Play("tester", GameRun.LogIn("tester").Append("click MainScene/Btn11").Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void TrialMapShowsStagesAndAStageWonWithALevelTwentyHeroOpensTheNextAndItsChest()
    {
        string bag = "click Camera/CenterAnchor/BagSelect/ClipView/Panel/ItemRoot/Item(Clone)";
        // Bag #3 is refused as below level 20 and #4 as dead, and then the first card is fielded.
        // After the win and the exit, the coin value goes from 100 to 130, matching the 历练币X30
        // reward, and stage 3 becomes clickable.
        string[] shows = GameRun.Play("veteran", BattleTests.Fresh("veteran", "click MainScene/Btn11", "show", "click " + Stage + "0/Sprite0", "click " + Stage + "2", "show",
            "click Camera/CenterAnchor/Experience/Detail/GoBtn", "click Camera/CenterAnchor/Embattle/Trigger_Row2", bag + "#3", "show", bag + "#4", "show", bag,
            "click Camera/CenterAnchor/Embattle/Trigger_Commit", "wait 60", "show", "click FightUI/newBattleWin/ExitBotton", "wait 5", "show")).Split("\n--\n");
        Assert.Contains(Level + "Reword/ExperienceCoin/value = 100", shows[0]);
        Assert.DoesNotContain("Experience/Rule/", shows[0]);
        Assert.DoesNotContain("Experience/Reward/", shows[0]);
        Assert.Contains(Level + "Reword/ExperienceNum/value = 3", shows[0]);
        // The trailing \n matches only a click line ending at item2 itself, so longer paths such
        // as item2/... or item20 cannot satisfy it.
        Assert.Contains("click " + Stage + "2\n", shows[0]);
        Assert.DoesNotContain("click " + Stage + "3\n", shows[0]);
        Assert.Contains("Label_tips = 已经领取", shows[1]);
        Assert.Contains("rightInfo/NameLab = 孙仲谋", shows[1]);
        Assert.Contains("rightInfo/NumLab = 3/15", shows[1]);
        Assert.Contains("Detail/Panel/Item1/Icon/Detials/Item1/Name = 赵云", shows[1]);
        Assert.Contains("Label_tips = 武将等级不足20级不能选择", shows[2]);
        Assert.Contains("Item(Clone)#4/Level = 已阵亡", shows[3]);
        Assert.Contains("Label_tips = 已阵亡武将不能选择", shows[3]);
        Assert.Contains("FightUI/newBattleWin/ExpNum = 50", shows[4]);
        Assert.Contains(Level + "Reword/ExperienceCoin/value = 130", shows[5]);
        Assert.Contains("click " + Stage + "3\n", shows[5]);
        Assert.Contains("Experience/Reward/Rewards/Good_0/Label_Count = 历练币X30", shows[5]);
        Assert.DoesNotContain("Exception", shows[5]);
    }

    [Fact]
    public void ResetTakesTheMapBackUntilNoResetsAreLeft()
    {
        // Each confirmed reset uses one of three: the count is 2 after the first and 0 after the
        // third, and the fourth reset is refused with the not-enough tip. A reset also takes the
        // map back, so only stage 0 is clickable.
        string[] shows = Play(Reset, "show", Confirm, "show", Reset, Confirm, Reset, Confirm, Reset, "show");
        Assert.Contains("MsgBox/Content = 是否初始化当前历练进度？", shows[0]);
        Assert.Contains(Level + "Reword/ExperienceNum/value = 2", shows[1]);
        Assert.Contains("click " + Stage + "0\n", shows[1]);
        Assert.DoesNotContain("click " + Stage + "1\n", shows[1]);
        Assert.Contains(Level + "Reword/ExperienceNum/value = 0", shows[2]);
        Assert.Contains("Label_tips = 历练秘境刷新次数不足", shows[2]);
    }
}
