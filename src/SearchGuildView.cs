/*
 * Searches guilds by name and passes the matches to the guild list tab. A search press rejects
 * input still showing its placeholder, shows loading and calls Cmds1.GetSociatysByName. A
 * non-empty reply is stored in the static searchResultList, and "OPEN_GUID" is sent with the
 * GuildList tab. GuildListView then sorts that list, draws it and sets it back to null. An empty
 * reply only shows a message and leaves the field unchanged.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class SearchGuildView : BaseView
{
    public GameObject closeBtn;
    public GameObject searchBtn;
    public UILabel inputLabel;
    /// <summary>
    /// Static so that GuildListView can read it after this view closes; GuildListView clears it
    /// once drawn.
    /// </summary>
    public static List<SociatyConfig> searchResultList;

    public SearchGuildView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Gos/Button_Close").gameObject;
        searchBtn = mTrans.Find("Button").gameObject;
        inputLabel = mTrans.Find("Input_Search/Label").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(searchBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button_Close":
                Show(false);
                break;
            case "Button":
                
                // The label still holding its hint text means no name was entered.
                if (inputLabel.text == "请输入公会名称")
                {
                    UITool.ShowFloatMsg("请输入公会名称");
                    return;
                }


                UITool.ShowLoading(true, true);
                Cmds1.GetSociatysByName(inputLabel.text, (data) =>
                {
                    UITool.ShowLoading(false, true);
                    // The view hides on any reply, before the result count is checked.
                    Show(false);
                    if (data.Count == 0)
                    {
                        UITool.ShowFloatMsg("没有搜索到相关公会");
                        return;
                    }
                    Debug.Log("返回公会搜索!");
                    searchResultList = data;
                    Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.GuildList);
                },null);
             
                break;
        }
    }
}
