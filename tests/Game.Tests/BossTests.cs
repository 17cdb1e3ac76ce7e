using System.Linq;
using Xunit;

public class BossTests
{
    const string List = "Camera/CenterAnchor/Boss/BossList/Panel/ItemRoot/";
    const string Info = "Camera/CenterAnchor/Boss/BossDetail/BossInfo/";

    [Fact]
    public void HuntListsBossesKeepsToThreeAttacksAndFightsTheOther()
    {
        string[] shows = GameRun.Play("tester", GameRun.LogIn("tester").Concat(new[]
        {
            "click Camera/CenterAnchor/MainUI/Btns_Right/Boss",
            "show",
            "click " + List + "Item(Clone)#2/Btns/Detail",
            "show",
            "click " + Info + "Btn_Fight",
            "show",
            "click Camera/CenterAnchor/Boss/Btn_Close",
            "click " + List + "Item(Clone)/Btns/Fight",
            "show",
        }).ToArray()).Split("\n--\n");
        Assert.Contains(List + "Item(Clone)/Label/Boss = Lv.30张飞", shows[0]);
        Assert.Contains(List + "Item(Clone)/Label/Finder = 卧龙", shows[0]);
        Assert.Contains(List + "Item(Clone)#2/Label/Boss = Lv.35赵云", shows[0]);
        Assert.Contains(Info + "Label/HP = 剩余血量：20000/120000", shows[1]);
        Assert.Contains(Info + "Label_Physical = 可攻击的次数:0/3", shows[1]);
        Assert.Contains("PlayerList/Panel/ItemRoot/Item(Clone)/Label/Name = 曹孟德", shows[1]);
        Assert.Contains("Label_tips = 一个强敌最大只能攻击3次", shows[2]);
        Assert.DoesNotContain("Embattle", shows[2]);
        Assert.Contains("click Camera/CenterAnchor/Embattle/Btn_Close", shows[3]);
    }
}
