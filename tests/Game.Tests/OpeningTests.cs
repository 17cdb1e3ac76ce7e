/*
 * Plays the account opening from its first login. One test steps through the opening dialog into
 * its fight and then the first hero choice. The other skips the dialog with the pass button and
 * goes through the card carousel to the same choice.
 */
using System.Linq;
using Xunit;

public class OpeningTests
{
    const string Box = "FightUI/GuideMananger/DialogBox(Clone)/";
    const string Select = GameRun.Login + "Select/Detial/";

    [Fact]
    public void NewRoleOpensWithTheShowFightsDialogThenItsFightThenPicksTheFirstHero()
    {
        // The fight section comes after a wait of 1 and the hero choice after 8 more; Enter is
        // followed by a wait of 5 before the player info is read.
        string output = GameRun.Play("opening", GameRun.LogIn("opening").Concat(new[]
        {
            "show", "click " + Box + "Dialog", "show", "click " + Box + "Dialog", "wait 1", "show",
            "wait 8", "show", "click " + Select + "Enter", "wait 5", "show",
        }).ToArray());
        string[] shows = output.Split("\n--\n");
        Assert.Contains("label " + Box + "tab2/detial2 = 异界之门即将打开！出来吧，我的仆从们！", shows[0]);
        Assert.Contains("label " + Box + "tab2/NpCName = 钢铁侠", shows[1]);
        Assert.Contains("click FightUI/UiSkillManager/Seat0", shows[2]);
        Assert.Contains("label FightUI/PlotManagerCom/Clock = 00:00", shows[2]);
        Assert.DoesNotContain(Box + "tab2", shows[2]);
        // The opening's fight has no pause: the game opens it past the opening's steps.
        Assert.DoesNotContain("PauseButton", shows[2]);
        Assert.Contains("label " + Select + "Label1 = 关羽", shows[3]);
        Assert.Contains("label Camera/CenterAnchor/PlayerInfo/Toggle/Detials/Item1/Name = 关羽", shows[4]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void PassingTheOpeningShowsTheCarouselWhoseFrontCardLeadsToTheFirstHeroChoice()
    {
        string card = "click Main/SelectCharcter/GameObject/Card1";
        string output = GameRun.Play("opening", GameRun.LogIn("opening").Concat(new[]
        {
            "click " + Box + "PassBtn", card, "show", card, "show",
        }).ToArray());
        string[] shows = output.Split("\n--\n");
        // One click on the first carousel card neither leaves the pass button up nor opens the
        // choice; only the second click opens it.
        Assert.DoesNotContain("click " + Box + "PassBtn", shows[0]);
        Assert.DoesNotContain(Select, shows[0]);
        Assert.Contains("label " + Select + "Label1 = 关羽", shows[1]);
        Assert.DoesNotContain("Exception", output);
    }
}
