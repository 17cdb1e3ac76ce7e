/*
 * Checks the friend request that follows a won fight with a helper. Each run passes its lines
 * through BattleTests.Fresh for its account, enters the limited dungeon, picks a helper from the
 * aid list, fields one bag card and fights. A helper listed as a stranger (陌生) gets a friend
 * request in the win output; one listed as a friend (好友) does not.
 */
using Xunit;

public class HelperFriendTests
{
    const string P = "Camera/CenterAnchor/";

    /// <summary>Chapter-1 stages below 8 take no helper (UiEmbattle.Try_GetAidHero), so the limited dungeon is used.</summary>
    static string[] FightWithHelper(string account, string item)
    {
        // The account is activated on the server and also handed to BattleTests.Fresh. The aid
        // list appears only after Enter, so the first show captures it before a helper is picked.
        string output = GameRun.Play(account, BattleTests.Fresh(account, new[]
        {
            "click MainScene/Btn10",
            "click " + P + "Dup/Tab/NewLimitDup/Panel/item1/Btn",
            "click " + P + "Dup/Tab/LimitDupLvChoice/Panel/item1/Button",
            "click " + P + "MapMessage/Detial/Tips4/Enter",
            "show",
            "click " + P + "AidSelect/ClipView/Panel/ItemRoot/" + item,
            "click " + P + "AidSelect/Btn_Confirm",
            "click " + P + "Embattle/Trigger_Row2",
            "click " + P + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)",
            "click " + P + "Embattle/Trigger_Commit",
            "wait 90",
            "show",
        }));
        Assert.DoesNotContain("Exception:", output);
        return output.Split("\n--\n");
    }

    [Fact]
    public void StrangerHelperAskedToBeFriendAfterWonFight()
    {
        string[] shows = FightWithHelper("stranger", "Item(Clone)#2");
        Assert.Contains("Item(Clone)#2/Label_Name = 周瑜", shows[0]);
        Assert.Contains("Item(Clone)#2/Label_Guild = 陌生", shows[0]);
        Assert.Contains("label FightUI/newBattleWin/CoinNum = 600", shows[1]);
        Assert.Contains("label " + P + "TipsMsg/Label_tips = 你已请求加 周瑜 为好友", shows[1]);
    }

    [Fact]
    public void FriendHelperIsNotAskedAgain()
    {
        string[] shows = FightWithHelper("friend", "Item(Clone)");
        Assert.Contains("Item(Clone)/Label_Guild = 好友", shows[0]);
        Assert.Contains("label FightUI/newBattleWin/CoinNum = 600", shows[1]);
        Assert.DoesNotContain("你已请求加", shows[1]);
    }
}
