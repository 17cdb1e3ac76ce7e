/*
 * One row of the mail list. Update shows a NoticeConfig's title, read state and display day, and a
 * click on the row's delete button is forwarded to onClickBtn by the button's object name.
 */
using UnityEngine;
public class MailItem : BaseItem
{
    /// <summary>
    /// Set by MailView when it creates the row. It receives "Btn_Delete" when the delete button is
    /// clicked, and nothing happens while it is null.
    /// </summary>
    public StringDelegate onClickBtn;

    private GameObject deleteBtn;

    private UILabel detaillLabel;

    private UILabel stateLabel;

    private UILabel timeLabel;

    private UILabel senderLabel;

    private NoticeConfig vo;

    public MailItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        vo = itemVO as NoticeConfig;
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        // Children are found by fixed paths. If a child is missing, Find returns null and the
        // following member access throws.
        deleteBtn = mTrans.Find("Btn_Delete").gameObject;
        detaillLabel = mTrans.Find("Detail/Label").GetComponent<UILabel>();
        timeLabel = mTrans.Find("Time/Label").GetComponent<UILabel>();
        stateLabel = mTrans.Find("State/Label").GetComponent<UILabel>();
        senderLabel = mTrans.Find("Sender/Label").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        base.AddEvent();
        MouseClickEvent.Get(deleteBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    //-------------------------------------- Event --------------------------------------

    protected override void UpdateItemVO(object itemVO)
    {
        // Keeps vo in step with the new itemVO. A value of another type makes vo null, and Update
        // then leaves the labels as they were.
        vo = itemVO as NoticeConfig;

        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        Color color = new Color();
        if (vo != null)
        {
            detaillLabel.text = vo.Title;
            // Read mail shows "已读" in green and unread mail shows "未读" in red.
            stateLabel.text = vo.IsRead ? "已读" : "未读";
            stateLabel.color = vo.IsRead ? Color.green : Color.red;
            timeLabel.text = vo.ShowDay;
        }
    }
}
