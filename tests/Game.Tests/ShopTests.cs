using System.Linq;
using Xunit;

public class ShopTests
{
    const string Card = "Camera/CenterAnchor/Store/Tab/GetCard/";

    static string[] Play(params string[] lines)
    {
        return GameRun.Play("tester", GameRun.LogIn("tester").Concat(lines).ToArray()).Split("\n--\n");
    }

    [Fact]
    public void FriendPointDrawShowsTheCardClosesAndThenLacksPoints()
    {
        string[] shows = Play("click MainScene/Btn1", "click " + Card + "Tab1/Button", "wait 4", "show",
            "click Main/Chouka/Btn2", "show", "click " + Card + "Tab1/Button", "show");
        Assert.Contains("label Main/Chouka/Camera/CardMsLoad(Clone)/SpecialDes = 虎将(高级)", shows[0]);
        Assert.Contains("label " + Card + "FriPoint/FriAmount = 100", shows[0]);
        Assert.DoesNotContain("Main/Chouka", shows[1]);
        Assert.Contains("click " + Card + "Tab1/Button", shows[1]);
        Assert.Contains("Label_tips = 友情点不足", shows[2]);
    }

    [Fact]
    public void TenDrawDealsTenCardsAndAgainLacksDiamonds()
    {
        string[] shows = Play("click MainScene/Btn1", "click " + Card + "Tab3/Button", "show",
            "click " + Card + "Mask/CardBuy/Tab2/Button", "wait 5", "show", "click Main/LianChou/CardGrid/Button1", "show");
        Assert.Contains("label " + Card + "Mask/CardBuy/Tab2/BG2/Amount = 1000", shows[0]);
        Assert.Contains("TenCard(Clone)#10/CardMsLoad(Clone)/SpecialDes = 虎将(高级)", shows[1]);
        Assert.Contains("click Main/LianChou/CardGrid/Button2", shows[1]);
        Assert.Contains("MainUI/Data/Gold/Label = 980", shows[1]);
        Assert.DoesNotContain("Main/LianChou", shows[2]);
        Assert.Contains("Label_tips = 元宝不足", shows[2]);
    }

    [Fact]
    public void ShowcaseListsFamousHeroesByTab()
    {
        string[] shows = Play("click MainScene/Btn1", "click " + Card + "SpBtn", "click " + Card + "SpecialCard/TabBtns/Tab3", "show");
        Assert.Contains("SpecialCard/Tab/Tab3/Panel/ItemRoot/Item(Clone)/Detials/Item1/Name = 诸葛亮", shows[0]);
        Assert.Contains("SpecialCard/Tab/Tab3/Panel/ItemRoot/Item(Clone)#2/Detials/Item1/Name = 赵云", shows[0]);
    }
}
