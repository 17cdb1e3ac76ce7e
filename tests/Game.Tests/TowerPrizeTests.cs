using System.Linq;
using Xunit;

public class TowerPrizeTests
{
    const string P = "Camera/CenterAnchor/";
    const string Prize = P + "Dup/Tab/PataReward/";

    [Fact]
    public void TowerFightWonShowsPrizeUntilTaken()
    {
        string output = GameRun.Play("st11", GameRun.LogIn("st11").Concat(new[]
        {
            "click MainScene/Btn6",
            "click " + P + "Dup/Tab/NewPataDup/Btns/ChongzhiBtn",
            "click " + P + "MsgBox/Btn_Confirm",
            "click " + P + "Dup/Tab/NewPataDup/Panel/item1/Btn",
            "click " + P + "AidSelect/Btn_Cancel",
            "click " + P + "Embattle/Trigger_Row2",
            "click " + P + "BagSelect/ClipView/Panel/ItemRoot/Item(Clone)",
            "click " + P + "Embattle/Trigger_Commit",
            "wait 90",
            "click FightUI/newBattleWin/ExitBotton",
            "wait 5",
            "show",
            "click " + Prize + "Button",
            "show",
        }).ToArray());
        string[] shows = output.Split("\n--\n");
        Assert.Contains("label " + Prize + "Gos/Label_Title2 = 恭喜你通过本关，获得额外奖励", shows[0]);
        Assert.Contains("label " + Prize + "Rewards/Good_0/Label_Count = 关羽", shows[0]);
        Assert.DoesNotContain("PataReward", shows[1]);
        Assert.Contains("click " + P + "Dup/Tab/NewPataDup/Panel/item1/Btn", shows[1]);
    }
}
