/*
 * Opens two buildings on a logged-in account and checks that each only raises the not-open message
 * box, which the confirm button closes, and that no show section contains the word National.
 */
using System.Linq;
using Xunit;

public class NationalWarTests
{
    [Fact]
    public void TerritoryBuildingsSayTheSystemIsNotOpen()
    {
        string[] shows = GameRun.Play("tester", GameRun.LogIn("tester").Concat(new[]
        {
            "click MainScene/Btn8", "show", "click Camera/CenterAnchor/MsgBox/Btn_Confirm", "show", "click MainScene/Btn9", "show",
        }).ToArray()).Split("\n--\n");
        Assert.Contains("label Camera/CenterAnchor/MsgBox/Content = 该系统暂未开放", shows[0]);
        Assert.DoesNotContain("MsgBox/Content", shows[1]);
        Assert.Contains("label Camera/CenterAnchor/MsgBox/Content = 该系统暂未开放", shows[2]);
        Assert.DoesNotContain("National", string.Join("", shows));
    }
}
