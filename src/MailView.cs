/*
 * Mail list panel. Each time it is shown, it sorts UIDataManager's NoticeConfigList with unread
 * mail first, then by date, and fills a one-column ClipView with MailItem rows. Whether shown or
 * hidden, it then refreshes main-scene news flag 2 from whether any mail is unread. The close
 * button is forwarded by object name to onClickBtn, which MailMediator handles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class MailView : BasePanel
{
    public VoidDelegate OnClickConfirmBtn;

    public StringDelegate onClickBtn;

    private GameObject CloseBtn;

    public ClipView clipView;

    public MailView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        CloseBtn = mTrans.Find("Btn_Close").gameObject;
        // The ClipView builds each row through CreateItem, with one row per line and 5-unit
        // padding.
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5f, 5f);
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        return new MailItem(itemGO, itemVO)
        {
            onClickBtn = OnItemBtnClicked
        };
    }

    /// <summary>
    /// Receives the row button names from MailItem. "Btn_Delete" only writes a log line.
    /// </summary>
    private void OnItemBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Delete":
                Debug.Log("删除邮件!");
                break;
        }
    }

    protected override void AddEvent()
    {
        //添加关闭按钮的单击时间
        MouseClickEvent.Get(CloseBtn).onClick = OnBtnClicked;
    }
    
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    //-------------------------------------- Event --------------------------------------

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            if (UIDataManager.Instance.NoticeConfigList != null)
            {
                // The sort runs in place on the shared list, so other readers of NoticeConfigList
                // see the new order.
                UIDataManager.Instance.NoticeConfigList.Sort(SortByRead);
                clipView.ResetAllItem(UIDataManager.Instance.NoticeConfigList);
            }
            clipView.Show(true);
            clipView.ScrollValue = 0.0f;
        }
        // This also runs when the panel is hidden. The flag is set while any notice is unread.
        MainSceneManager.SetHasNews(2, !IsAllNoticeReaded());
    }

    /// <summary>
    /// Unread comes before read. For example, if a is unread and b is read, the result is -1 and a
    /// sorts first. Mails with the same read state sort by parsed ShowDay, oldest first, with a
    /// string comparison as the tie-break. DateTime.Parse throws on a ShowDay it cannot parse. A
    /// null entry compares equal to anything.
    /// </summary>
    private int SortByRead(NoticeConfig a, NoticeConfig b)
    {
        if (a != null && b != null)
        {
            if (a.IsRead == b.IsRead)
            {
                DateTime now = DateTime.Parse(a.ShowDay);
                DateTime next = DateTime.Parse(b.ShowDay);
                int value = now.CompareTo(next);
                return value == 0 ? a.ShowDay.CompareTo(b.ShowDay) : value;
            }
            else
            {
                if (a.IsRead)
                {
                    return 1;
                }
                else if (b.IsRead)
                {
                    return -1;
                }
            }
        }
        return 0;
    }

    private bool IsAllNoticeReaded()
    {
        List<NoticeConfig> noticeList = UIDataManager.Instance.NoticeConfigList;
        // With no list loaded, every notice counts as read.
        if (noticeList == null) 
            return true;
        for (int i = 0, imax = noticeList.Count; i < imax; i++)
        {
            if (!noticeList[i].IsRead)
            {
                return false;
            }
        }
        return true;
    }
}
