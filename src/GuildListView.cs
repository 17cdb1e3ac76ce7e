/*
 * Browses guilds and lets the player apply to one, withdraw an application, or move to the create
 * and search tabs. On open it shows either a pending name-search result, left in
 * SearchGuildView.searchResultList, or the server's full list. Either list is sorted and drawn
 * into a one-column ClipView. Clicking a row sets curTab to Cancel when the player has already
 * applied there, otherwise to Join, and the join button acts on that. _data holds the last server
 * list, and _shownData holds the sorted copy on screen, which is redrawn after each apply or
 * cancel.
 */
using System;
using System.Linq;
using PureMVC.Patterns;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class GuildListView : BaseView
{
    public ClipView clipView;
    private GameObject joinBtn;
    private GameObject createBtn;
    private GameObject searchBtn;
    /// <summary>
    /// Last list object received from GetSociatyList; it is compared by reference to skip redundant
    /// redraws.
    /// </summary>
    private System.Collections.Generic.List<SociatyConfig> _data;
    /// <summary>
    /// The sorted copy actually drawn; apply and cancel replies redraw from it so the row markers
    /// update.
    /// </summary>
    private System.Collections.Generic.List<SociatyConfig> _shownData;
    /// <summary>
    /// Starts as Join; it changes only when a row is clicked or after a cancel reply.
    /// </summary>
    private Tab curTab=Tab.Join;

    public GuildListView(UnityEngine.GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        joinBtn = mTrans.Find("Btn_Join").gameObject;
        createBtn = mTrans.Find("Btn_Create").gameObject;
        searchBtn = mTrans.Find("Btn_Search").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new UnityEngine.Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(UnityEngine.GameObject itemGO, object itemVO)
    {
        GuildItem item = new GuildItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        clipView.onClickItem = OnClickItem;
        MouseClickEvent.Get(joinBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(createBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(searchBtn).onClick = OnBtnClicked;
    }
    private void OnClickItem(BaseItem item)
    {
        if (UIDataManager.Instance.role.RoleInfo.ApplySociatyList != null)
        {
            // Chooses the join button's action for the clicked guild from the player's application
            // list.
            curTab = UIDataManager.Instance.role.RoleInfo.ApplySociatyList.Contains((clipView.focusVO as SociatyConfig)._id) ? Tab.Cancel : Tab.Join;
        }
        else
        {
            curTab = Tab.Join;
        }

        
        showButtonState();
    
    }
    private void showButtonState()
    {
    }
    private void OnBtnClicked(UnityEngine.GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Join":
                
                // Nothing happens until a row is focused.
                if (clipView.focusVO == null)
                {
                    return;
                }
                if (curTab == Tab.Join)
                {
                    MsgBox.Instance.Show(JoinGuild, "提 示", string.Format("确定要加入【{0}】公会？", (clipView.focusVO as SociatyConfig).Name), "确 定", "取 消", true);
                }
                else
                {
                    // A withdrawal skips the confirmation dialog and calls JoinGuild with true
                    // directly.
                    JoinGuild(true);
                }
                break;
            case "Btn_Create":
                Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.CreatGuild);
                break;
            case "Btn_Search":
                Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.SearchGuild);
                break;
        }
    }

    private void JoinGuild(bool param)
    {
        if (param)
        {
            if (curTab == Tab.Join)
            {
                // The reply replaces the application list. curTab stays Join here and becomes
                // Cancel only when the row is clicked again.
                Cmds1.AddSociatyByScId((clipView.focusVO as SociatyConfig)._id, (data) =>
                {
                    UIDataManager.Instance.role.RoleInfo.ApplySociatyList = data;
                    Debug.Log("申请加入公会返回");
                    UITool.ShowFloatMsg("请求已发送");
                    // Redraws from _shownData, the sorted copy that is actually on display.
                    clipView.ResetAllItem(_shownData);
                }, null);
            }
            else
            {
                Cmds1.CancelAddSociaty((clipView.focusVO as SociatyConfig)._id, (data) =>
                {
                    Debug.Log("取消申请加入公会返回");
                    UIDataManager.Instance.role.RoleInfo.ApplySociatyList = data;
                    clipView.ResetAllItem(_shownData);
                    // After withdrawing, the next press on the same row would apply again.
                    curTab = Tab.Join;
                    showButtonState();
                }, null);
            }
        }
    }


    public override void Show(bool isShow)
    {
        base.Show(isShow);
        clipView.Show(isShow);
        if (show)
        {
            // A search result is used once. It is set to null after drawing, so the next open
            // fetches from the server.
            if (SearchGuildView.searchResultList != null)
            {
                SearchGuildView.searchResultList.Sort(SortConfigByLevel);
                // Level sort first, then a stable orderby on Name descending. For B(lv3), A(lv5),
                // B(lv1): Sort gives B1, B3, A5, and orderby keeps B1, B3, A5, so level only
                // orders guilds with equal names.
                var sortedData = from pet in SearchGuildView.searchResultList orderby pet.Name descending select pet;
                _shownData = sortedData.ToList();
                clipView.ResetAllItem(_shownData);
                SearchGuildView.searchResultList = null;
                // This return also skips the search button placement and the join/create
                // visibility below, so they keep their previous state.
                return;
            }
            else
            {
                Cmds1.GetSociatyList((data) =>
                {
                    Debug.Log("返回公会列表..........................:" + data.Count);
                    // Redraws only when a different list object arrives; the scroll resets either
                    // way.
                    if (_data != data)
                    {
                        data.Sort(SortConfigByLevel);
                        var sortedData = from pet in data orderby pet.Name descending select pet;
                        _shownData = sortedData.ToList();
                        clipView.ResetAllItem(_shownData);
                        _data = data;
                    }
                    clipView.ScrollValue = 0;
                }, null);
            }
            // With no guild, the search button sits at x -230 and join and create are shown. In a
            // guild, it moves to x -22 and both are hidden.
            searchBtn.transform.localPosition = UIDataManager.Instance.sociatyConfig == null ? new UnityEngine.Vector3(-230, -280, 0) : new UnityEngine.Vector3(-22, -280, 0);
            NGUITools.SetActive(joinBtn, UIDataManager.Instance.sociatyConfig == null);
            NGUITools.SetActive(createBtn, UIDataManager.Instance.sociatyConfig == null);
        }
    }
    /// <summary>
    /// Places the player's own guild (matched by _id) ahead of all others, then orders by ascending
    /// Level; a null on either side gives 0.
    /// </summary>
    private static int SortConfigByLevel(SociatyConfig a, SociatyConfig b)
    {
        if (a != null && b != null)
        {
            if (UIDataManager.Instance.sociatyConfig != null)
            {
                if (a._id == UIDataManager.Instance.sociatyConfig._id)
                {
                    // Own guild at level 1 against another at level 9 returns -1, so own comes
                    // first regardless of level.
                    return b._id == UIDataManager.Instance.sociatyConfig._id ? 0 : -1;
                }
                if (b._id == UIDataManager.Instance.sociatyConfig._id)
                {
                    return 1;
                }
            }

            //如果a等级低于b则应该放在前面
            if (a.Level < b.Level) return -1;
            if (a.Level > b.Level) return 1;//大的话 则a应该放在b的后面
        }
        return 0;
    }

    public enum Tab
    {
        Join,
        Cancel,
    }

}
