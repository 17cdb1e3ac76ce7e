/*
 * Hosts five guild sub-views (guild list, members, enrollment check, creation and search) and
 * shows them by tab. Show re-applies currTab on every open. ShowTab handles creation and search
 * first: choosing either hides both, shows the chosen one and returns before the other three are
 * touched. Any other tab hides the list, member and enrollment views and shows the matching one.
 */
using UnityEngine;

public class GuildDetailView : BasePanel
{
    public VoidDelegate onClickCloseBtn;

    GameObject closeBtn;

    public GuildListView guildListView;

    public GuildMemberView memberView;

    public GuildEnrollCheckView enrollCheckView;

    public CreatGuildView creatGuildView;

    public SearchGuildView searchGuildView;

    /// <summary>
    /// Tab shown on the next Show; the mediator sets it and ShowTab updates it.
    /// </summary>
    public Tab currTab
    {
        get;
        set;
    }
    public GuildDetailView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
       
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        guildListView = new GuildListView(mTrans.Find("Tab/GuildList").gameObject);
        memberView = new GuildMemberView(mTrans.Find("Tab/Member").gameObject);
        enrollCheckView = new GuildEnrollCheckView(mTrans.Find("Tab/EnrollCheck").gameObject);
        creatGuildView = new CreatGuildView(mTrans.Find("Tab/CreateGuild").gameObject);
        searchGuildView = new SearchGuildView(mTrans.Find("Tab/SearchGuild").gameObject);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnCloseBtnClicked;
    }

    void OnCloseBtnClicked(GameObject source)
    {
        if (onClickCloseBtn != null)
        {
            onClickCloseBtn();
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(currTab);
        }
    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;
        creatGuildView.Show(false);

        searchGuildView.Show(false);
        // Because of this early return, whichever of the list, member or enrollment views was
        // already visible stays shown beneath the creation or search view.
        if (currTab == Tab.CreatGuild)
        {
            creatGuildView.Show(true);
            return;
        }
        else if (currTab == Tab.SearchGuild)
        {
            searchGuildView.Show(true);
            return;
        }

        guildListView.Show(false);
        memberView.Show(false);
        enrollCheckView.Show(false);
        switch (tab)
        {
            case Tab.GuildList:
                guildListView.Show(true);
                break;
            case Tab.Member:
                memberView.Show(true);
                break;
            case Tab.EnrollCheck:
                enrollCheckView.Show(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Values match the int body of OPEN_GUILD_DETAIL, starting at 0 for GuildList.
    /// </summary>
    public enum Tab
    {
        GuildList = 0,
        Member,
        EnrollCheck,
        CreatGuild,
        SearchGuild
    }

}
