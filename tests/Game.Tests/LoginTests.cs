/*
 * Checks the login screens up to the main screen. Whether GameRun.Play is given an account to
 * activate decides the path. With null, tester stops at the activation-code screen, which rejects
 * both an empty code and ABC123. An activated account reaches the main screen, and a new role
 * (newbie) first names itself and picks its first hero.
 */
using System.Linq;
using Xunit;

public class LoginTests
{
    const string Tab = GameRun.Login;

    [Fact]
    public void ChoosesServerLogsInAndMeetsActivationThatRefusesCodes()
    {
        // Null skips activation on the server, so the login leads to the code screen. Choosing the
        // recommended server first sets the server label to 一区.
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
        string[] shows = output.Split("\n--\n");
        Assert.Contains("label " + Tab + "LoginStart/Btn/Server/Label = 一区", shows[0]);
        // The code button is still listed after the empty submit, next to a prompt, so the screen
        // stays open.
        Assert.Contains("click " + Tab + "ActivationCode/Btn/ActivationCodBtn", shows[1]);
        Assert.Contains("= 请输入激活码", shows[1]);
        Assert.Contains("label Camera/CenterAnchor/MsgBox/Content = 激活码无效", shows[2]);
        Assert.DoesNotContain("MainUI", output);
    }

    [Fact]
    public void ActivatedAccountReachesMainScreen()
    {
        // Gold 1280 and coins 58000 are tester's baseline; other tests measure from them, for
        // example 1180 gold after creating a guild.
        string output = GameRun.Play("tester", GameRun.LogIn("tester").Append("show").ToArray());
        Assert.Contains("label Camera/CenterAnchor/MainUI/Data/Gold/Label = 1280", output);
        Assert.Contains("label Camera/CenterAnchor/MainUI/Data/Coin/Label = 58000", output);
        Assert.Contains("Toggle/Label/Nick = 卧龙", output);
        Assert.Contains("Toggle/Label/Level = Lv", output);
    }

    [Fact]
    public void NewRoleIsNamedThenOfferedItsFirstHero()
    {
        // 诸葛孔明先生 has six characters and is refused over the limit of four. 张 角 has three, counting
        // the space, and leads to the first-hero card 关羽, whose close button is printed only in
        // the show after wait 4.
        string output = GameRun.Play("newbie", GameRun.LogIn("newbie").Concat(new[]
        {
            "type " + Tab + "RegisterName/Name/Input 诸葛孔明先生", "click " + Tab + "RegisterName/Btn/Login", "show",
            "type " + Tab + "RegisterName/Name/Input 张 角", "click " + Tab + "RegisterName/Btn/Login", "show", "wait 4", "show",
        }).ToArray());
        string[] shows = output.Split("\n--\n");
        Assert.Contains("label Camera/CenterAnchor/TipsMsg/Label_tips = 名字长度不能超过4", shows[0]);
        Assert.Contains("label " + Tab + "Select/Detial/Label1 = 关羽", shows[1]);
        Assert.Contains("click " + Tab + "Select/Detial/Enter", shows[1]);
        // Once the hero has come forward, its close button leads back to the cards.
        Assert.Contains("click " + Tab + "Select/CloseBtn", shows[2]);
    }

    [Fact]
    public void FirstHeroIsPickedAndTheGameEntered()
    {
        // The four shows follow entering the game, the boss button, the store draw and the coin
        // purchase. That order is why the level-1 boss refusal and the gold, level and coin
        // asserts pick the pieces they do.
        string output = GameRun.Play("newbie", GameRun.LogIn("newbie").Concat(new[]
        {
            "type " + Tab + "RegisterName/Name/Input 司马懿", "click " + Tab + "RegisterName/Btn/Login",
            "click " + Tab + "Select/Detial/Enter", "wait 5", "show", "click Camera/CenterAnchor/MainUI/Btns_Right/Boss", "show",
            "click MainScene/Btn1", "click Camera/CenterAnchor/Store/Tab/GetCard/Tab2/Button", "wait 4", "show", "click Camera/CenterAnchor/Store/Btn_Close",
            "click Camera/CenterAnchor/MainUI/Data/Coin", "click Camera/CenterAnchor/BuyGold/Sprite/Button", "click Camera/CenterAnchor/BuyGold/Btn_Close",
            "click Camera/CenterAnchor/PlayerInfo/Toggle", "show",
        }).ToArray());
        Assert.Contains("label Camera/CenterAnchor/PlayerInfo/Toggle/Label/Nick = 司马懿", output);
        Assert.Contains("label Camera/CenterAnchor/PlayerInfo/Toggle/Level = Lv.1", output);
        Assert.Contains("label Camera/CenterAnchor/TipsMsg/Label_tips = 13级开放强敌", output);
        // The new role's free draw leaves it as it was.
        Assert.Contains("label Camera/CenterAnchor/MainUI/Data/Gold/Label = 50", output.Split("\n--\n")[2]);
        Assert.Contains("label Camera/CenterAnchor/PlayerInfo/Toggle/Level = Lv.1", output.Split("\n--\n")[2]);
        Assert.Contains("label Camera/CenterAnchor/MainUI/Data/Coin/Label = 11000", output.Split("\n--\n")[3]);
        Assert.DoesNotContain("Exception", output);
    }
}
