using System.Linq;
using Xunit;

public class LoginTests
{
    const string Tab = GameRun.Login;

    [Fact]
    public void ChoosesServerLogsInAndMeetsActivationThatRefusesCodes()
    {
        string output = GameRun.Play(null,
            "click " + Tab + "LoginStart/Btn/Server",
            "click " + Tab + "ServerList/Recommend/Btn",
            "show",
            "click " + Tab + "LoginStart/Btn/GameEnter",
            "type " + Tab + "AccountLogin/Account/Input tester",
            "click " + Tab + "AccountLogin/Btn/Login",
            "click " + Tab + "ActivationCode/Btn/ActivationCodBtn",
            "show",
            "type " + Tab + "ActivationCode/Input_Description ABC123",
            "click " + Tab + "ActivationCode/Btn/ActivationCodBtn",
            "show");
        string[] shows = output.Split("--\n");
        Assert.Contains("label " + Tab + "LoginStart/Btn/Server/Label = 一区", shows[0]);
        Assert.Contains("click " + Tab + "ActivationCode/Btn/ActivationCodBtn", shows[1]);
        Assert.Contains("= 请输入激活码", shows[1]);
        Assert.Contains("label Camera/CenterAnchor/MsgBox/Content = 激活码无效", shows[2]);
        Assert.DoesNotContain("MainUI", output);
    }

    [Fact]
    public void ActivatedAccountReachesMainScreen()
    {
        string output = GameRun.Play("tester", GameRun.LogIn("tester").Append("show").ToArray());
        Assert.Contains("label Camera/CenterAnchor/MainUI/Data/Gold/Label = 1280", output);
        Assert.Contains("label Camera/CenterAnchor/MainUI/Data/Coin/Label = 58000", output);
        Assert.Contains("Toggle/Label/Nick = 卧龙", output);
        Assert.Contains("Toggle/Label/Level = Lv", output);
    }
}
