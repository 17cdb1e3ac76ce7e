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
    public void TrialMapShowsStagesOpensTheNextStageAndItsFight()
    {
        string[] shows = Play("show", "click " + Stage + "0/Sprite0", "click " + Stage + "2", "show", "click Camera/CenterAnchor/Experience/Detail/GoBtn", "show");
        Assert.Contains(Level + "Reword/ExperienceCoin/value = 100", shows[0]);
        Assert.Contains(Level + "Reword/ExperienceNum/value = 3", shows[0]);
        Assert.Contains("click " + Stage + "2\n", shows[0]);
        Assert.DoesNotContain("click " + Stage + "3\n", shows[0]);
        Assert.Contains("Label_tips = 已经领取", shows[1]);
        Assert.Contains("rightInfo/NameLab = 孙仲谋", shows[1]);
        Assert.Contains("rightInfo/NumLab = 3/15", shows[1]);
        Assert.Contains("Detail/Panel/Item1/Icon/Detials/Item1/Name = 赵云", shows[1]);
        Assert.Contains("click Camera/CenterAnchor/Experience/Detail/GoBtn", shows[1]);
        Assert.Contains("click Camera/CenterAnchor/Embattle/Btn_Close", shows[2]);
    }

    [Fact]
    public void ResetTakesTheMapBackUntilNoResetsAreLeft()
    {
        string[] shows = Play(Reset, "show", Confirm, "show", Reset, Confirm, Reset, Confirm, Reset, "show");
        Assert.Contains("MsgBox/Content = 是否初始化当前历练进度？", shows[0]);
        Assert.Contains(Level + "Reword/ExperienceNum/value = 2", shows[1]);
        Assert.Contains("click " + Stage + "0\n", shows[1]);
        Assert.DoesNotContain("click " + Stage + "1\n", shows[1]);
        Assert.Contains(Level + "Reword/ExperienceNum/value = 0", shows[2]);
        Assert.Contains("Label_tips = 历练秘境刷新次数不足", shows[2]);
    }
}
