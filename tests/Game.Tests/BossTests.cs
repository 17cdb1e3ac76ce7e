/*
 * Drives one scripted session through the boss screen and checks what each show prints. It covers
 * the boss list, the second boss's detail, a fight refused on a boss with no attacks left, and a
 * lost fight on the first boss that still pays out. Paths use "Item(Clone)" for the first cloned
 * row and a "#n" suffix for the n-th.
 */
using Xunit;

public class BossTests
{
    const string List = "Camera/CenterAnchor/Boss/BossList/Panel/ItemRoot/";
    const string Info = "Camera/CenterAnchor/Boss/BossDetail/BossInfo/";

    [Fact]
    public void HuntListsBossesKeepsToThreeAttacksAndFightsTheOtherForItsRewards()
    {
        // Splitting on the separator gives one section per show. shows[0] is the list, shows[1]
        // the second boss's detail, shows[2] the refused fight, and shows[3] the battle result
        // after the 60 wait.
        string[] shows = GameRun.Play("boss", BattleTests.Fresh("boss", new[]
        {
            "click Camera/CenterAnchor/MainUI/Btns_Right/Boss",
            "show",
            "click " + List + "Item(Clone)#2/Btns/Detail",
            "show",
            "click " + Info + "Btn_Fight",
            "show",
            "click Camera/CenterAnchor/Boss/Btn_Close",
            "click " + List + "Item(Clone)/Btns/Fight",
            "click Camera/CenterAnchor/Embattle/Trigger_Commit",
            "wait 60",
            "show",
        })).Split("\n--\n");
        Assert.Contains(List + "Item(Clone)/Label/Boss = Lv.30张飞", shows[0]);
        Assert.Contains(List + "Item(Clone)/Label/Finder = 卧龙", shows[0]);
        Assert.Contains(List + "Item(Clone)#2/Label/Boss = Lv.35赵云", shows[0]);
        Assert.Contains(Info + "Label/HP = 剩余血量：20000/120000", shows[1]);
        // With 0 of 3 attacks left on this boss, the Btn_Fight click below only raises the
        // three-attack tip, and no Embattle screen opens in shows[2].
        Assert.Contains(Info + "Label_Physical = 可攻击的次数:0/3", shows[1]);
        Assert.Contains("PlayerList/Panel/ItemRoot/Item(Clone)/Label/Name = 曹孟德", shows[1]);
        Assert.Contains("Label_tips = 一个强敌最大只能攻击3次", shows[2]);
        Assert.DoesNotContain("Embattle", shows[2]);
        // A boss fight lost still pays: the boss's coins and exp plus the reply's reward.
        Assert.Contains("FightUI/newBattleWin/CoinNum = 10000", shows[3]);
        Assert.Contains("FightUI/newBattleWin/ExpNum = 200", shows[3]);
        Assert.DoesNotContain("Exception", shows[3]);
    }
}
