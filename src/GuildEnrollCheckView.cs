/*
 * Lists pending requests to join the player's guild and lets each one be agreed or refused. Each
 * Show fetches the list with Cmds1.GetAddSociatyList, keeps it in _data and fills a one-column
 * ClipView. A button press takes the focused row and asks for confirmation through MsgBox. On yes,
 * sendToSever posts the decision. Its reply replaces the global guild config, removes the row from
 * _data and redraws the list. curSociatyMemberConfig carries the chosen request from the press to
 * that reply.
 */
using System;
using PureMVC.Interfaces;
using UnityEngine;

public class GuildEnrollCheckView : BaseView
{
    public ClipView clipView;
    private GameObject confirmBtn;
    private GameObject refuseBtn;
    private GameObject CloseBtn;
    private SociatyMemberConfig curSociatyMemberConfig;
    private System.Collections.Generic.List<SociatyMemberConfig> _data;

    public GuildEnrollCheckView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        CloseBtn = mTrans.Find("Button_Close").gameObject;
        confirmBtn = mTrans.Find("Btn_Agree").gameObject;
        refuseBtn=mTrans.Find("Btn_Refuse").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        // One row per line with 5-unit padding, so the list reads as a single column.
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        EnrollCheckItem item = new EnrollCheckItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        clipView.onClickItem = OnClickItem;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(refuseBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(CloseBtn).onClick = OnBtnClicked;
    }

    private void OnClickItem(BaseItem item)
    {
        curSociatyMemberConfig = (SociatyMemberConfig)clipView.focusVO;
    }
    private void OnBtnClicked(GameObject source)
    {
        if (source.name == "Button_Close")
        {
            Show(false);
            return;
        }
        // With an empty list nothing is focused, so agree and refuse do nothing.
        if (clipView.focusVO == null)
        {
            return;
        }
        // The list focuses its first row by itself, before any row is clicked.
        curSociatyMemberConfig = (SociatyMemberConfig)clipView.focusVO;
        switch (source.name)
        {
            case "Btn_Agree":
                // AgreeJoin and RefuseJoin act only when the dialog passes them true.
                MsgBox.Instance.Show(AgreeJoin, "提 示", string.Format("确定同意【{0}】加入公会？", (clipView.focusVO as SociatyMemberConfig).Name), "确 定", "取 消", true);
                break;
            case "Btn_Refuse":
                
                MsgBox.Instance.Show(RefuseJoin, "提 示", string.Format("确定拒绝【{0}】加入公会？", (clipView.focusVO as SociatyMemberConfig).Name), "确 定", "取 消", true);
                break;
        }
    }

    private void AgreeJoin(bool prarm)
    {
        if (prarm)
        {
            sendToSever(true);
        }
    }

    private void RefuseJoin(bool prarm)
    {
        if (prarm)
        {
            sendToSever(false);
        }
    }

    private void sendToSever(bool value)
    {
        // Agree and refuse send the same request id, with true for agree and false for refuse.
        Cmds1.AgreeAddSociaty(curSociatyMemberConfig._id, value, (data) =>
        {
            UIDataManager.Instance.sociatyConfig = data;
            // Depends on _data having been filled by the fetch in Show. The held row object is
            // removed locally, and no new list is requested from the server.
            _data.Remove(curSociatyMemberConfig);
            // Cleared after use; the next button press reads the focused row again.
            curSociatyMemberConfig = null;
            clipView.ResetAllItem(_data);
            clipView.ScrollValue = 0;
        }, null);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            clipView.Show(true);
            //往sever 获得数据
            Cmds1.GetAddSociatyList((data) =>
            {
                Debug.Log("返回公会审核列表..........................:" + data.Count);
                _data = data;
                clipView.ResetAllItem(data);
                clipView.ScrollValue = 0;
            }, null);
        }
    }
}
