/*
 * Shows the player's own guild: name, description, member count, level, rank, the player's job and
 * head-card icon, and a list of recent reward messages. Show fills the header from
 * UIDataManager.Instance.sociatyConfig and fetches the message list from the server each time.
 * Clicks are routed by object name in OnBtnClicked to icon or description settings, to the guild
 * list, or to message boxes for leaving or dissolving. isDimiss carries the dissolve-or-leave
 * choice from the first box to LeaveGuild. Leaving or dissolving clears the shared guild config
 * and switches the guild view to its list tab.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
/// <summary>
/// 我的工会
/// </summary>
public class MyGuildView : BaseView
{

    public StringDelegate onClickBtn;
    GameObject leaveBtn;
    GameObject guildListBtn;
    GameObject memberBtn;
    GameObject ContributionBtn;
    GameObject changeBtn;

    int iconCode = 101205;

    UILabel guildName;//工会名称
    UILabel guildDetail;//工会描述
    UILabel guildCount;//工会会员数量
    UILabel guildJob;//工会职位
    UILabel guildLevel;
    UILabel guildContribute;
    UILabel ContributionLab;//公会排名
    UILabel FightLab;//公会总战力
    UISprite guildColor;
    UISprite guildShade;
    UISprite guildIcon;
    UISprite myIcon;

    GameObject TipsObj;
    SociatyConfig mySociatyConfig;

    /// <summary>
    /// 奖励记录
    /// </summary>
    public UILabel winersLab;
    /// <summary>
    /// True when the player picked dissolve in dissMissGuidhander; only LeaveGuild reads it.
    /// </summary>
    private bool isDimiss;
    /// <summary>
    /// Buffer of at most maxCount reward messages, kept oldest first.
    /// </summary>
    List<string> winsStrArr = new List<string>();
    int maxCount = 10;
    public MyGuildView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        leaveBtn = mTrans.Find("Btns/Leave").gameObject;
        guildListBtn =mTrans.Find("Btns/GuildList").gameObject;
        ContributionBtn =mTrans.Find("Btns/Contribution").gameObject;
        changeBtn = mTrans.Find("Btns/Change").gameObject;
        guildName = mTrans.Find("GuildInfo/Name").GetComponent<UILabel>();
        guildDetail = mTrans.Find("GuildInfo/Detail").GetComponent<UILabel>();
        guildCount = mTrans.Find("GuildInfo/Count/Label").GetComponent<UILabel>();
        guildColor = mTrans.Find("GuildInfo/Icon/Color").GetComponent<UISprite>();
        guildShade = mTrans.Find("GuildInfo/Icon/Shade").GetComponent<UISprite>();
        guildIcon = mTrans.Find("GuildInfo/Icon/Icon").GetComponent<UISprite>();
        winersLab = mTrans.Find("GuildMsg/Conent").GetComponent<UILabel>();
        guildJob = mTrans.Find("MyInfo/Job").GetComponent<UILabel>();
        guildLevel = mTrans.Find("MyInfo/Level").GetComponent<UILabel>();
        myIcon = mTrans.Find("MyInfo/Icon/Sprite").GetComponent<UISprite>();
        TipsObj = mTrans.Find("MyInfo/Tips").gameObject;
        ContributionLab = mTrans.Find("GuildInfo/Contribution").GetComponent<UILabel>();
        FightLab = mTrans.Find("MyInfo/Fight").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        // The icon container is named Icon, which OnBtnClicked sends down the icon-setting path.
        MouseClickEvent.Get(mTrans.Find("GuildInfo/Icon").gameObject).onClick = OnBtnClicked;
        MouseClickEvent.Get(leaveBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(guildListBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(ContributionBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(TipsObj).onClick = OnBtnClicked;
        MouseClickEvent.Get(changeBtn).onClick = OnBtnClicked;

    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            if (UIDataManager.Instance.sociatyConfig != null)
            {
                SetVO(UIDataManager.Instance.sociatyConfig);
            }
            showGainRewadMenbers();
        }
    }

    void OnBtnClicked(GameObject source)
    {
        // Dispatch is by GameObject name, so renaming an object in the prefab stops its case from
        // matching.
        switch (source.name)
        {
            case "Icon":
                ChoiceSettingGuildHander(false);
                break;
            case "Leave":
                // A member with job One is first asked to choose between dissolving and leaving;
                // any other member goes straight to the leave confirmation.
                if (UIDataManager.Instance.mSociatyMemberConfig.Job == JobType.One) {
                    dismissGuild();
                } else {
                    string msg = UIDataManager.Instance.mSociatyMemberConfig.Job == JobType.One ? "确定要解散公会？" : "确定要离开公会？";
                    MsgBox.Instance.Show  (LeaveGuild, "提 示", msg, "确 定", "取 消");
                }
                break;
            case "GuildList":
                Facade.Instance. SendNotification("OPEN_GUID",GuildView.Tab.GuildList);
                break;
            case "Member":
                break;
            case "Contribution":
                UITool.ShowFloatMsg("功能暂未开放");
                return;
            case "Tips":
                Log.Cly("显示公会描述",string.Empty);
                break;
            case "Change":
                ChoiceSettingGuildHander(true);
                break;
        }
    }
    /// <summary>
    /// 设置公会
    /// </summary>
    void settingGuild()
    {
        // Offers description or icon setting in one box; the bool answer goes to
        // ChoiceSettingGuildHander, where true means description.
        string msg = "请你选择设置描述或者图标？";
        MsgBox.Instance.Show(ChoiceSettingGuildHander, "提 示", msg, "设置描述", "设置图标", false);


    }
    void ChoiceSettingGuildHander(bool param)
    {
        // True opens the guild view's description tab. False opens the icon-setting window in
        // setting mode, seeded with the current IcoInfo string.
        if (param)
        {
            Facade.Instance.SendNotification("OPEN_GUID",GuildView.Tab.GuildDesSetting);
        }
        else {
            
            SetGuildIconVO iconVo = new SetGuildIconVO();
            iconVo.type = GuildIconSettingView.OpenType.Setting;
            iconVo.iconStr = UIDataManager.Instance.sociatyConfig.IcoInfo;
            Facade.Instance.SendNotification("OPEN_GUILD_ICON_SETTING",iconVo);
        }
    }
    void dismissGuild()
    {
        string msg = "请你选择解散或者离开帮会？";
        MsgBox.Instance.Show(dissMissGuidhander, "提 示", msg, "解散帮会", "离开帮会", false);

    }
    void dissMissGuidhander(bool param)
    {
        // Kept for LeaveGuild, which runs only after the second confirmation box.
        isDimiss = param;
        string msg = param ? "确定要解散公会？" : "确定要离开公会？";
        MsgBox.Instance.Show(LeaveGuild, "提 示", msg, "确 定", "取 消");
    }
    void LeaveGuild(bool param)
    {
        if (param)
        {
            // Dissolving needs both job One and the dissolve choice; in every other case,
            // including job One choosing leave, the leave request is sent.
            if (UIDataManager.Instance.mSociatyMemberConfig.Job == JobType.One && isDimiss)
            {
                UITool.ShowLoading(true, true);
                Cmds1.DissolveSociaty(delegate(bool data) {
                    Debug.Log("请求解散我的公会..........................");
                    UITool.ShowLoading(false, true);
                    // The shared config is cleared only when the server reports success, while the
                    // loading indicator is removed either way.
                    if (data)
                    {
                        UIDataManager.Instance.sociatyConfig = null;
                        Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.GuildList);
                    }
                });
            }
            else {
                UITool.ShowLoading(true, true);
                Cmds1.LeaveSociaty(delegate(bool data) {
                    UIDataManager.Instance.sociatyConfig = null;
                    Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.GuildList);
                    UITool.ShowLoading(false, true);
                });
            }
        }
    }


    /// <summary>
    /// 添加图标
    /// </summary>
    /// <param name="code"></param>
    public void SetIcon(int code)
    {
        iconCode = code;
        // The code is split into decimal fields: code % 100 picks the icon, code / 100 % 100 the
        // text overlay, and code % 10000 the colour texture. For example, 123456 gives
        // gonghui_icon56, gonghui_icontext34 and gonghui_icon_texture3456.
        guildIcon.spriteName = "gonghui_icon" + (code % 100);
        guildShade.spriteName = "gonghui_icontext" + (code / 100 % 100);
        guildColor.spriteName = "gonghui_icon_texture" + (code % 10000);
    }

    public void SetVO(SociatyConfig  config)
    {
        // Skips redrawing when given the same config object as mySociatyConfig.
        if (mySociatyConfig == config)
        {
            return;
        }
        guildName.text = "公会名称:"+config.Name;
        guildDetail.text = config.Desc;
        guildCount.text = config.HaveMember + " /" + config.MaxMember;
        guildLevel.text = "Lv."+config.Level;
        ContributionLab.text ="公会排名:"+ config.Rank.ToString();
        FightLab.text = "公会总战力:";
        HeroConfig card = UIDataManager.Instance.HeadCard;
        HeroLevelData levelData = card.lvData[card.CurrQualityIndex];
        int quality = levelData.Quality;
        // Quality levels are paired into icon numbers: quality 1 or 2 gives 1, and 3 or 4 gives 2.
        // The sprite name is C followed by the card id and then that number.
        int number = (quality + 1)/2;
        UITool.SetCardIcon("C"+ card.CardId+number , myIcon);
        SociatyMemberConfig memconfig = UIDataManager.Instance.mSociatyMemberConfig;
        // The emblem uses the same comma-separated IcoInfo format as the donation panel, read from
        // the shared config rather than from the config argument.
        string str = UIDataManager.Instance.sociatyConfig.IcoInfo;
        string[] strs = str.Split(',');
        guildIcon.spriteName = "gonghui_icon" + strs[0];
        guildShade.spriteName = "gonghui_icontext" + strs[1];
        guildColor.color = Config.GetColor(int.Parse( strs[2]));
        guildJob.text = "职位:"+UIDataManager.Instance.GetGuildJoName(memconfig.Job);
    }
    void showGainRewadMenbers()
    {
        // Requested on every Show, and a non-null reply replaces the whole message buffer.
        Cmds1.GetSociatyShowList(delegate(SociatyShowListConfig data)
        {
            // A null list blanks the label but leaves the buffer as it was.
            if (data.ShowStr == null)
            {
                winersLab.text = string.Empty;
            }
            else
            {
                winsStrArr.Clear();
                foreach (string s in data.ShowStr)
                {
                    addTxt(s);
                }
            }
        });
    }
    void addTxt(string value)
    {
        winsStrArr.Add(value);
        // Once the buffer exceeds maxCount, the oldest entry is dropped, so after 12 messages only
        // the last 10 remain.
        if (winsStrArr.Count > maxCount)
        {
            winsStrArr.RemoveAt(0);
        }
        // The label is rebuilt from the whole buffer after each add, with every message followed
        // by a newline.
        string conect = string.Empty;
        foreach (string s in winsStrArr)
        {
            conect += s+"\n";
        }
        winersLab.text = conect;
    }
}
