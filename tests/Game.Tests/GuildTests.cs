/*
 * Drives the guild screens with one whole game process per test. Each test logs in as the
 * activated account tester, opens building 7, then clicks and types at widget paths and checks the
 * text printed at each show. The constants build those paths: a bare row path names the first
 * clone, and a #n suffix names the nth. Play hands back the output split into one piece per show,
 * so the nth show's output is shows[n-1]. Tests that need the player to chair a guild run the
 * Create lines first, then the steps under test.
 */
using System.Linq;
using Xunit;

public class GuildTests
{
    const string G = "Camera/CenterAnchor/Guild/";
    const string List = G + "Tab/GuildList/";
    /// <summary>
    /// Rows names the first row of the guild list; appending #2 or #3 picks later rows. The asserts
    /// place 虎豹骑 first, 白马义从 second and 江东水师 third.
    /// </summary>
    const string Rows = List + "GuildList/ClipView/Panel/ItemRoot/Item(Clone)";
    const string Icon = G + "Tab/GuildIconSetting/";
    const string Mine = G + "Tab/Myguild/";
    /// <summary>
    /// First row of the member list. Right after creation it holds the player, 卧龙; once another
    /// member is crowned, that member takes the first row.
    /// </summary>
    const string Members = Mine + "Member/ClipView/Panel/ItemRoot/Item(Clone)";
    const string Box = "Camera/CenterAnchor/MsgBox/";
    /// <summary>
    /// Ends with " = ", so each assert appends only the tip text to match the whole printed label
    /// line.
    /// </summary>
    const string Tip = "Camera/CenterAnchor/TipsMsg/Label_tips = ";

    /// <summary>Plays the lines after logging in and opening the guild (building 7): the shows' outputs, with no exception.</summary>
    static string[] Play(params string[] lines)
    {
        // The account is both activated on the server, through GameRun.Play's first argument, and
        // typed at login. With no activation the login stops at the activation-code screen, as
        // LoginTests shows.
        string[] input = GameRun.LogIn("tester").Append("click MainScene/Btn7").Concat(lines).ToArray();
        string output = GameRun.Play("tester", input);
        // Checked on the whole output, so an exception printed anywhere fails the test even if
        // every later assert would pass.
        Assert.DoesNotContain("Exception: ", output);
        // Each piece is the output before one divider, so a test with n shows reads shows[0] to
        // shows[n-1].
        return output.Split("\n--\n");
    }

    /// <summary>Creates the guild 桃园结义 from the list (name, description, three emblem steps).</summary>
    static readonly string[] Create =
    {
        "click " + List + "GuildList/Btn_Create",
        "type " + List + "CreateGuild/Input_Name 桃园结义",
        "type " + List + "CreateGuild/Input_Description 同心协力，共图大业",
        "click " + List + "CreateGuild/Button",
        "click " + Icon + "Btn_Confirm",
        "click " + Icon + "Btn_Confirm",
        "click " + Icon + "Btn_Confirm",
    };

    /// <summary>
    /// With no guild, the list tab opens with the no-guild tip. Join on row #2 asks for
    /// confirmation first, and once confirmed the row reads (已申请). Selecting the row and pressing
    /// Join again withdraws the application with no confirm box in between: shows[3] comes straight
    /// after that Join and holds no (已申请) anywhere.
    /// </summary>
    [Fact]
    public void OpensGuildListWithoutGuildThenAppliesAndCancels()
    {
        string[] shows = Play(
            "click " + G + "TabBtns/TabBtn1",
            "show",
            "click " + Rows + "#2",
            "click " + List + "GuildList/Btn_Join",
            "show",
            "click " + Box + "Btn_Confirm",
            "show",
            "click " + Rows + "#2",
            "click " + List + "GuildList/Btn_Join",
            "show");
        Assert.Contains(Rows + "/Name = 虎豹骑   LV.3", shows[0]);
        // The count label reads members/cap, so 白马义从 starts with one member of twenty.
        Assert.Contains(Rows + "#2/Count/Label = 1/20", shows[0]);
        Assert.Contains(Rows + "#3/Detail = 长江天险，水战无敌", shows[0]);
        Assert.Contains(Tip + "你没有公会", shows[0]);
        Assert.Contains(Box + "Content = 确定要加入【白马义从】公会？", shows[1]);
        Assert.Contains(Tip + "请求已发送", shows[2]);
        Assert.Contains(Rows + "#2/Name = 白马义从   LV.1", shows[2]);
        Assert.Contains(Rows + "#2/inviteLabel = (已申请)", shows[2]);
        Assert.DoesNotContain("(已申请)", shows[3]);
    }

    /// <summary>
    /// Applications are kept per guild. Rows #3 and the first row are both applied to and
    /// confirmed. Join on #3 again then drops only that one, and the first row still reads (已申请).
    /// </summary>
    [Fact]
    public void KeepsEachApplicationAndLosesTheCancelledOne()
    {
        string[] shows = Play(
            "click " + G + "TabBtns/TabBtn1",
            "click " + Rows + "#3",
            "click " + List + "GuildList/Btn_Join",
            "click " + Box + "Btn_Confirm",
            "click " + Rows,
            "click " + List + "GuildList/Btn_Join",
            "click " + Box + "Btn_Confirm",
            "click " + Rows + "#3",
            "click " + List + "GuildList/Btn_Join",
            "show");
        Assert.Contains(Rows + "#3/Name = 江东水师   LV.2", shows[0]);
        Assert.Contains(Rows + "/Name = 虎豹骑   LV.3", shows[0]);
        Assert.Contains(Rows + "/inviteLabel = (已申请)", shows[0]);
        // Asserting the path with no label text rules out any inviteLabel on row #3, not only the
        // applied text.
        Assert.DoesNotContain(Rows + "#3/inviteLabel", shows[0]);
    }

    /// <summary>
    /// An empty search stays on the search panel with a prompt, so the next step types without
    /// reopening it. A search that finds something closes the panel and lists only the matches, so
    /// each later search presses Btn_Search again. A partial name (白马) still matches, and a name
    /// with no guild gives the not-found tip.
    /// </summary>
    [Fact]
    public void SearchesGuildByName()
    {
        string[] shows = Play(
            "click " + List + "GuildList/Btn_Search",
            "click " + List + "SearchGuild/Button",
            "show",
            "type " + List + "SearchGuild/Input_Search 江东水师",
            "click " + List + "SearchGuild/Button",
            "show",
            "click " + List + "GuildList/Btn_Search",
            "type " + List + "SearchGuild/Input_Search 白马",
            "click " + List + "SearchGuild/Button",
            "show",
            "click " + List + "GuildList/Btn_Search",
            "type " + List + "SearchGuild/Input_Search 黄巾军",
            "click " + List + "SearchGuild/Button",
            "show");
        Assert.Contains(Tip + "请输入公会名称", shows[0]);
        Assert.Contains(Rows + "/Name = 江东水师   LV.2", shows[1]);
        Assert.DoesNotContain("虎豹骑", shows[1]);
        // No SearchGuild path in this show means the search panel closed once it found a guild.
        Assert.DoesNotContain("SearchGuild", shows[1]);
        Assert.Contains(Rows + "/Name = 白马义从   LV.1", shows[2]);
        Assert.DoesNotContain("江东水师", shows[2]);
        Assert.Contains(Tip + "没有搜索到相关公会", shows[3]);
    }

    /// <summary>
    /// Creation checks the name before the description. Once both are typed, the button leads into
    /// the emblem editor, which takes three confirms. The third confirm lands on the new guild's
    /// page with the player as chair (会长). Gold falls from 1280 at login to 1180, so creating the
    /// guild cost 100 here. The contribution button and the skill tab only give not-open tips and
    /// leave the page in place.
    /// </summary>
    [Fact]
    public void CreatesGuildAndShowsItsPage()
    {
        string[] shows = Play(
            "click " + List + "GuildList/Btn_Create",
            "click " + List + "CreateGuild/Button",
            "show",
            "type " + List + "CreateGuild/Input_Name 卧龙会",
            "click " + List + "CreateGuild/Button",
            "show",
            "type " + List + "CreateGuild/Input_Description 兴复汉室",
            "show",
            "click " + List + "CreateGuild/Button",
            "click " + Icon + "IconStyle/Btn/Btn3",
            "click " + Icon + "Btn_Confirm",
            "click " + Icon + "IconStyle/Btn/Btn5",
            "click " + Icon + "Btn_Confirm",
            "show",
            "click " + Icon + "IconStyle/Btn/Btn2",
            "click " + Icon + "Btn_Confirm",
            "show",
            "click " + Mine + "MyGuild/Btns/Contribution",
            "show",
            "click " + Mine + "TabBtns/GuildSkill",
            "show");
        Assert.Contains(Tip + "请输入公会名称", shows[0]);
        Assert.Contains(Tip + "请输入公会描述", shows[1]);
        Assert.Contains("CreateGuild/Label_page = 4/15", shows[2]);
        // After two confirms the editor is on its colour-choice step. During creation its button
        // still reads 确定; editing an existing emblem shows 确定修改 instead.
        Assert.Contains(Icon + "Label_Title = 颜色选择", shows[3]);
        Assert.Contains(Icon + "Btn_Confirm/Label = 确定", shows[3]);
        Assert.Contains(Mine + "MyGuild/GuildInfo/Name = 公会名称:卧龙会", shows[4]);
        Assert.Contains(Mine + "MyGuild/GuildInfo/Detail = 兴复汉室", shows[4]);
        // The label has a space before the slash. Three members right after creation: the player
        // plus 水镜 and 凤雏, who appear in the member tests.
        Assert.Contains(Mine + "MyGuild/GuildInfo/Count/Label = 3 /20", shows[4]);
        Assert.Contains(Mine + "MyGuild/MyInfo/Job = 职位:会长", shows[4]);
        // In C# source "\\n" is a backslash followed by n. The assert therefore expects the guild
        // messages joined by a literal \n in the printed text, not by a line break.
        Assert.Contains(Mine + "MyGuild/GuildMsg/Conent = 凤雏 在招财中获得 元宝x50\\n水镜 在招财中获得 铜币x2000", shows[4]);
        Assert.Contains("MainUI/Data/Gold/Label = 1180", shows[4]);
        // No emblem-editor path at all shows the editor closed after its third confirm.
        Assert.DoesNotContain(Icon, shows[4]);
        Assert.Contains(Tip + "功能暂未开放", shows[5]);
        Assert.Contains(Tip + "该系统暂未开放", shows[6]);
        Assert.Contains(Mine + "MyGuild/GuildInfo/Name = 公会名称:卧龙会", shows[6]);
    }

    /// <summary>
    /// The description dialog refuses empty text and stays open; typed text replaces the detail,
    /// closes the dialog and leaves the name alone. Clicking the emblem reopens the editor in edit
    /// mode. Its button reads 确定修改 on the third step, and one more confirm closes it with the
    /// description intact.
    /// </summary>
    [Fact]
    public void EditsDescriptionAndEmblem()
    {
        string[] shows = Play(Create.Concat(new[]
        {
            "click " + Mine + "MyGuild/Btns/Change",
            "click " + Mine + "GuildDesSetting/Btn_Confirm",
            "show",
            "type " + Mine + "GuildDesSetting/Input_Description 兴复汉室",
            "click " + Mine + "GuildDesSetting/Btn_Confirm",
            "show",
            "click " + Mine + "MyGuild/GuildInfo/Icon",
            "click " + Icon + "IconStyle/Btn/Btn4",
            "click " + Icon + "Btn_Confirm",
            "click " + Icon + "Btn_Confirm",
            "show",
            "click " + Icon + "Btn_Confirm",
            "show",
        }).ToArray());
        Assert.Contains(Tip + "请输入公会描述", shows[0]);
        // The confirm button is still listed after the empty confirm, which shows the dialog did
        // not close.
        Assert.Contains(Mine + "GuildDesSetting/Btn_Confirm", shows[0]);
        Assert.Contains(Mine + "MyGuild/GuildInfo/Detail = 兴复汉室", shows[1]);
        Assert.Contains(Mine + "MyGuild/GuildInfo/Name = 公会名称:桃园结义", shows[1]);
        Assert.DoesNotContain("GuildDesSetting", shows[1]);
        Assert.Contains(Icon + "Btn_Confirm/Label = 确定修改", shows[2]);
        Assert.DoesNotContain(Icon, shows[3]);
        Assert.Contains(Mine + "MyGuild/GuildInfo/Detail = 兴复汉室", shows[3]);
    }

    /// <summary>
    /// For the chair, Leave first asks whether to dissolve or leave, and confirming that box takes
    /// the dissolve branch with its own confirmation. After that, the guild tab falls back to the
    /// list with the create button and the no-guild tip, and no Myguild path is printed.
    /// </summary>
    [Fact]
    public void DissolvesGuild()
    {
        string[] shows = Play(Create.Concat(new[]
        {
            "click " + Mine + "MyGuild/Btns/Leave",
            "show",
            "click " + Box + "Btn_Confirm",
            "show",
            "click " + Box + "Btn_Confirm",
            "click " + G + "TabBtns/TabBtn1",
            "show",
        }).ToArray());
        Assert.Contains(Box + "Content = 请你选择解散或者离开帮会？", shows[0]);
        Assert.Contains(Box + "Content = 确定要解散公会？", shows[1]);
        Assert.Contains(Rows + "/Name = 虎豹骑   LV.3", shows[2]);
        Assert.Contains("click " + List + "GuildList/Btn_Create", shows[2]);
        Assert.DoesNotContain(Mine, shows[2]);
        Assert.Contains(Tip + "你没有公会", shows[2]);
    }

    /// <summary>
    /// Tick with no member picked acts on the first row, the player, and is refused. A friend
    /// request to #3 needs one confirm. Kicking #2 (水镜) is confirmed in a box naming that member,
    /// after which 凤雏 moves up to #2. Crowning 凤雏 makes the player an ordinary member (普通成员). Leave
    /// then asks only to leave, with no dissolve choice, and confirming returns to the guild list.
    /// </summary>
    [Fact]
    public void ManagesMembersThenLeaves()
    {
        string[] shows = Play(Create.Concat(new[]
        {
            "click " + Mine + "TabBtns/GuildMeber",
            "click " + Mine + "Member/Btns/Tick",
            "show",
            "click " + Members + "#3",
            "click " + Mine + "Member/Btns/Friend",
            "click " + Box + "Btn_Confirm",
            "show",
            "click " + Members + "#2",
            "click " + Mine + "Member/Btns/Tick",
            "show",
            "click " + Box + "Btn_Confirm",
            "show",
            "click " + Members + "#2",
            "click " + Mine + "Member/Btns/AssignLeader",
            "click " + Box + "Btn_Confirm",
            "click " + Mine + "TabBtns/MyGuild",
            "show",
            "click " + Mine + "MyGuild/Btns/Leave",
            "show",
            "click " + Box + "Btn_Confirm",
            "show",
        }).ToArray());
        Assert.Contains(Members + "/Name/Label = 卧龙", shows[0]);
        Assert.Contains(Members + "#2/Name/Label = 水镜", shows[0]);
        Assert.Contains(Members + "#3/LastLogin/Label = 2026/12/12", shows[0]);
        Assert.Contains(Tip + "不能操作自己", shows[0]);
        Assert.Contains(Tip + "请求已经发送", shows[1]);
        Assert.Contains(Box + "Content = 确定要将【水镜】踢出公会？", shows[2]);
        Assert.Contains(Members + "#2/Name/Label = 凤雏", shows[3]);
        Assert.DoesNotContain("水镜", shows[3]);
        Assert.Contains(Mine + "MyGuild/MyInfo/Job = 职位:普通成员", shows[4]);
        Assert.Contains(Box + "Content = 确定要离开公会？", shows[5]);
        Assert.Contains(Rows + "/Name = 虎豹骑   LV.3", shows[6]);
        Assert.DoesNotContain(Mine, shows[6]);
    }

    /// <summary>
    /// Kicking #3 (凤雏) leaves 水镜 at #2. Crowning 水镜 puts that member in the first row; the tab is
    /// left and reopened before the show so the list is printed again.
    /// </summary>
    [Fact]
    public void KicksAndCrownsTheMemberChosen()
    {
        string[] shows = Play(Create.Concat(new[]
        {
            "click " + Mine + "TabBtns/GuildMeber",
            "click " + Members + "#3",
            "click " + Mine + "Member/Btns/Tick",
            "click " + Box + "Btn_Confirm",
            "show",
            "click " + Members + "#2",
            "click " + Mine + "Member/Btns/AssignLeader",
            "click " + Box + "Btn_Confirm",
            "click " + Mine + "TabBtns/MyGuild",
            "click " + Mine + "TabBtns/GuildMeber",
            "show",
        }).ToArray());
        Assert.Contains(Members + "#2/Name/Label = 水镜", shows[0]);
        Assert.DoesNotContain("Name/Label = 凤雏", shows[0]);
        Assert.Contains(Members + "/Name/Label = 水镜", shows[1]);
    }

    /// <summary>
    /// The enrol list acts on its first applicant when none is picked, so Agree asks about 徐庶.
    /// After 徐庶 is accepted and the other applicant refused, no applicant rows remain and the count
    /// goes from 3 /20 at creation to 4 /20.
    /// </summary>
    [Fact]
    public void AcceptsAndRefusesApplicants()
    {
        const string Applicants = Mine + "EnrollCheck/ClipView/Panel/ItemRoot/Item(Clone)";
        string[] shows = Play(Create.Concat(new[]
        {
            "click " + Mine + "TabBtns/GuildMeber",
            "click " + Mine + "Member/Btns/GuildEnroll",
            "show",
            "click " + Mine + "EnrollCheck/Btn_Agree",
            "show",
            "click " + Box + "Btn_Confirm",
            "click " + Mine + "EnrollCheck/Btn_Refuse",
            "click " + Box + "Btn_Confirm",
            "show",
            "click " + Mine + "EnrollCheck/Button_Close",
            "click " + Mine + "TabBtns/MyGuild",
            "show",
        }).ToArray());
        Assert.Contains(Applicants + "/Name/Label = 徐庶", shows[0]);
        Assert.Contains(Applicants + "#2/Name/Label = 司马徽", shows[0]);
        Assert.Contains(Applicants + "#2/Time/Label = 2026/12/9", shows[0]);
        Assert.Contains(Box + "Content = 确定同意【徐庶】加入公会？", shows[1]);
        Assert.DoesNotContain(Applicants + "/Name", shows[2]);
        Assert.Contains(Mine + "MyGuild/GuildInfo/Count/Label = 4 /20", shows[3]);
    }

    /// <summary>
    /// Picking row #2 first makes Agree act on 司马徽 instead of the default first row. Refuse then
    /// removes 徐庶, so only 司马徽 joins, listed as the second member.
    /// </summary>
    [Fact]
    public void AgreesOnlyToTheApplicantAgreed()
    {
        string[] shows = Play(Create.Concat(new[]
        {
            "click " + Mine + "TabBtns/GuildMeber",
            "click " + Mine + "Member/Btns/GuildEnroll",
            "click " + Mine + "EnrollCheck/ClipView/Panel/ItemRoot/Item(Clone)#2",
            "click " + Mine + "EnrollCheck/Btn_Agree",
            "click " + Box + "Btn_Confirm",
            "click " + Mine + "EnrollCheck/Btn_Refuse",
            "click " + Box + "Btn_Confirm",
            "click " + Mine + "EnrollCheck/Button_Close",
            "click " + Mine + "TabBtns/MyGuild",
            "click " + Mine + "TabBtns/GuildMeber",
            "show",
        }).ToArray());
        Assert.Contains(Members + "#2/Name/Label = 司马徽", shows[0]);
        Assert.DoesNotContain("Name/Label = 徐庶", shows[0]);
    }

    /// <summary>
    /// Each confirmed Agree takes one applicant, so two of them bring the guild from 3 /20 to 5
    /// /20, and the player is still chair afterwards.
    /// </summary>
    [Fact]
    public void FifthMemberLeavesTheChairWithItsCreator()
    {
        // Five members: the top quarter of the others by contribution become elite; the chair stays.
        string[] shows = Play(Create.Concat(new[]
        {
            "click " + Mine + "TabBtns/GuildMeber",
            "click " + Mine + "Member/Btns/GuildEnroll",
            "click " + Mine + "EnrollCheck/Btn_Agree",
            "click " + Box + "Btn_Confirm",
            "click " + Mine + "EnrollCheck/Btn_Agree",
            "click " + Box + "Btn_Confirm",
            "click " + Mine + "EnrollCheck/Button_Close",
            "click " + Mine + "TabBtns/MyGuild",
            "show",
        }).ToArray());
        Assert.Contains(Mine + "MyGuild/GuildInfo/Count/Label = 5 /20", shows[0]);
        Assert.Contains(Mine + "MyGuild/MyInfo/Job = 职位:会长", shows[0]);
    }
}
