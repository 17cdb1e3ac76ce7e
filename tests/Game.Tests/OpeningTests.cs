using System.Linq;
using Xunit;

public class OpeningTests
{
    const string Box = "FightUI/GuideMananger/DialogBox(Clone)/";

    [Fact]
    public void NewRoleOpensWithTheShowFightsDialogThenItsFightAndCanPassIt()
    {
        string output = GameRun.Play("opening", GameRun.LogIn("opening").Concat(new[]
        {
            "show", "click " + Box + "Dialog", "show", "click " + Box + "Dialog", "wait 5", "show",
            "click " + Box + "PassBtn", "wait 2", "show",
        }).ToArray());
        string[] shows = output.Split("\n--\n");
        Assert.Contains("label " + Box + "detial2 = 异界之门即将打开！出来吧，我的仆从们！", shows[0]);
        Assert.Contains("label " + Box + "NpCName = 钢铁侠", shows[1]);
        Assert.Contains("click FightUI/UiSkillManager/Seat0", shows[2]);
        Assert.Contains("click " + Box + "PassBtn", shows[2]);
        Assert.DoesNotContain("click " + Box + "PassBtn", shows[3]);
        Assert.DoesNotContain("Exception", output);
    }
}
