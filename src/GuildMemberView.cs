/*
 * Lists the player's guild members and acts on the focused one: send a friend invite, kick them,
 * or hand over leadership. A separate button jumps to the enrollment check tab. Show sorts and
 * redraws only when the global guild config object has changed, and initView then arranges the
 * buttons by the player's own Job. Each action asks for confirmation through MsgBox, shows a
 * loading indicator and calls Cmds1 with the member's id. Kick and leader replies replace the
 * global guild config and redraw its members. curSociatyMemberConfig carries the chosen member
 * from the button press into the confirmed action.
 */
using System;
using System.Linq;
using UnityEngine;
using PureMVC.Patterns;

public class GuildMemberView : BaseView
{
    public ClipView clipView;
    private GameObject friendBtn;
    private GameObject tickBtn;
    private GameObject assignLeaderBtn;
    private GameObject GuildEnrollBtn;

    /// <summary>
    /// Compared by reference with the global config on each Show to decide whether to re-sort and
    /// redraw.
    /// </summary>
    private SociatyConfig curSociatyConfig;
    private SociatyMemberConfig curSociatyMemberConfig;
    /// <summary>
    /// Always points at some config's Members list, first from Show and later from action replies.
    /// </summary>
    private System.Collections.Generic.List<SociatyMemberConfig> _data;

    public GuildMemberView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        friendBtn = mTrans.Find("Btns/Friend").gameObject;
        tickBtn = mTrans.Find("Btns/Tick").gameObject;
        assignLeaderBtn = mTrans.Find("Btns/AssignLeader").gameObject;
        GuildEnrollBtn = mTrans.Find("Btns/GuildEnroll").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        GuildMemberItem item = new GuildMemberItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        clipView.onClickItem = OnClickItem;
        MouseClickEvent.Get(friendBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(tickBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(assignLeaderBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(GuildEnrollBtn).onClick = OnBtnClicked;
    }
    private void OnClickItem(BaseItem item)
    {
        curSociatyMemberConfig = clipView.focusVO as SociatyMemberConfig;
        Debug.Log("curSociatyMemberConfig" + curSociatyMemberConfig.Name);
    }
    private void OnBtnClicked(GameObject source)
    {
        // The enroll button needs no selected member, so it is handled before the selection
        // checks.
        if (source.name == "GuildEnroll")
        {
            Facade.Instance.SendNotification("OPEN_GUID",GuildView.Tab.EnrollCheck);
            return;
        }
       

        if (clipView.focusVO == null)
        {
            UITool.ShowFloatMsg("请选择操作对象");
            return;
        }
        // The list focuses its first row by itself, before any row is clicked.
        curSociatyMemberConfig = clipView.focusVO as SociatyMemberConfig;

        // Acting on oneself is refused before any dialog, by comparing the member id with the role
        // id.
        if (curSociatyMemberConfig._id == UIDataManager.Instance.role._id)
        {
            UITool.ShowFloatMsg("不能操作自己");
            return;
        }


        switch (source.name)
        {
            case "Friend":
                MsgBox.Instance.Show(AddFriend, "提 示", string.Format("确定要将玩家【{0}】加为好友？", (clipView.focusVO as SociatyMemberConfig).Name), "确 定", "取 消", true);
                break;
            case "Tick":
                MsgBox.Instance.Show(TickMember, "提 示", string.Format("确定要将【{0}】踢出公会？", (clipView.focusVO as SociatyMemberConfig).Name), "确 定", "取 消", true);
                break;
            case "AssignLeader":
                MsgBox.Instance.Show(AssignLeader, "提 示", string.Format("确定要将会长权限移交给【{0}】？", (clipView.focusVO as SociatyMemberConfig).Name), "确 定", "取 消", true);
                break;
        }
    }

    private void AddFriend(bool prarm)
    {
        if (prarm)
        {
            // Loading is hidden only inside the reply callback.
            UITool.ShowLoading(true, true);
            Cmds1.SendInvite(curSociatyMemberConfig._id,(data)=>
            {
                UITool.ShowLoading(false, true);
                UITool.ShowFloatMsg("请求已经发送");
            }, null);
        }
    }

    private void TickMember(bool prarm)
    {
        if (prarm)
        {
            UITool.ShowLoading(true, true);
            Cmds1.RemoveSociatyMember(curSociatyMemberConfig._id, (data) =>
            {
                UITool.ShowLoading(false, true);
                // The reply replaces the global config. curSociatyConfig still points at the old
                // one, so the next Show sorts and redraws the new members, which are drawn
                // unsorted here.
                UIDataManager.Instance.sociatyConfig = data;
                Debug.Log("踢出返回cout......." + data.Members.Count);
                clipView.ResetAllItem(UIDataManager.Instance.sociatyConfig.Members);
                clipView.ScrollValue = 0;
                // _data still refers to an earlier config's Members list, so Clear empties that
                // list object before _data moves to the new one.
                _data.Clear();
                _data = data.Members;
            },null);
        }
    }

    private void AssignLeader(bool prarm)
    {
        if (prarm)
        {
            UITool.ShowLoading(true, true);
            Cmds1.EnhanceSociatyMember(curSociatyMemberConfig._id, (data) =>
            {
                Debug.Log("cout......." + data.Members.Count);
                UITool.ShowLoading(false, true);
                UIDataManager.Instance.sociatyConfig = data;
                // Same ordering concern as after a kick: the old list object is emptied here, and
                // the unsorted new list is drawn until the next Show.
                _data.Clear();
                clipView.ResetAllItem(UIDataManager.Instance.sociatyConfig.Members);
                clipView.ScrollValue = 0;
                _data = data.Members;
            },null);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        clipView.Show(isShow);
        if (isShow)
        {
            // When both are null, as with no guild on first open, the list is left untouched.
            if (curSociatyConfig != UIDataManager.Instance.sociatyConfig)
            {
                curSociatyConfig = UIDataManager.Instance.sociatyConfig;
                // Sorts in place, so the shared config's own Members list is reordered too.
                curSociatyConfig.Members.Sort(SortConfigByContribution);

                clipView.ResetAllItem(curSociatyConfig.Members);
                _data = curSociatyConfig.Members;
                clipView.ScrollValue = 0;
            }

            initView();
        }
    }

    private void initView()
    {
        // Without the player's own member record, the buttons keep whatever layout they already
        // had.
        if (UIDataManager.Instance.mSociatyMemberConfig != null)
        {
            SociatyMemberConfig curConfig = UIDataManager.Instance.mSociatyMemberConfig;
            switch (curConfig.Job)
            {
       
                // All four buttons are shown at x -318, -95, 129 and 353.2, about 224 apart.
                case SociatyMemberJob.Chairman://会长
                    NGUITools.SetActive(tickBtn, true);
                    NGUITools.SetActive(assignLeaderBtn, true);
                    NGUITools.SetActive(GuildEnrollBtn, true);
                    friendBtn.transform.localPosition = new Vector3(-318.0f, -10.0f, 0.0f);
                    tickBtn.transform.localPosition = new Vector3(-95.0f,-10.0f, 0.0f);
                    assignLeaderBtn.transform.localPosition = new Vector3(129, -10.0f, 0.0f);
                    GuildEnrollBtn.transform.localPosition = new Vector3(353.2f, -10.0f, 0.0f);
                    break;
                // Leader transfer is hidden and kick moves to x 2, between friend and enroll.
                case SociatyMemberJob.Vice_Chairman://副会长
                    NGUITools.SetActive(tickBtn, true);
                    NGUITools.SetActive(assignLeaderBtn, false);
                    NGUITools.SetActive(GuildEnrollBtn, true);
                    friendBtn.transform.localPosition = new Vector3(-318.0f, -10.0f, 0.0f);
                    tickBtn.transform.localPosition = new Vector3(2, -10.0f, 0.0f);
                    GuildEnrollBtn.transform.localPosition = new Vector3(353.2f, -10.0f, 0.0f);
                    break;
                default:
                    NGUITools.SetActive(tickBtn, false);
                    NGUITools.SetActive(assignLeaderBtn, false);
                    NGUITools.SetActive(GuildEnrollBtn, false);
                    // Only the friend button remains visible, centred near x -34.
                    friendBtn.transform.localPosition = new Vector3(-34.0f, -10.0f, 0.0f);
                    break;
            }
        }
    }

    /// <summary>
    /// Orders by higher Job value first, then ascending Level, then ascending Contribution. For
    /// example, Job 2 against Job 1 returns -1, so the Job 2 member goes first. A null on either
    /// side gives 0.
    /// </summary>
    private static int SortConfigByContribution(SociatyMemberConfig a, SociatyMemberConfig b)
    {
        if (a != null && b != null)
        {
            if (a.Job < b.Job)
            {
                return 1;
            }
            if (a.Job > b.Job)
            {
                return -1;
            }
            if (a.Level < b.Level)
            {
                return -1;
            }
            if (a.Level > b.Level)
            {
                return 1;
            }
            if (a.Contribution < b.Contribution)
            {
                return -1;
            }
            if (a.Contribution > b.Contribution)
            {
                return 1;
            }
        }
        return 0;  
    }
}
