/*
 * Tab for incoming friend requests: a one-column ClipView on the tab's own GameObject lists
 * FriendMemberItem rows. The Btn_Confirm and Btn_Refuse buttons forward their names to
 * FriendMediator, which acts on the focused row.
 */
using UnityEngine;

public class FriendReqTabView : BaseView
{
    public ClipView clipView;
    GameObject confirmBtn;
    GameObject refuseBtn;

    public StringDelegate onClickBtn;

    public FriendReqTabView(GameObject go)
        : base(go)
    { }

    protected override void InitStatic()
    {
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        refuseBtn = mTrans.Find("Btn_Refuse").gameObject;
        // clipView is public so FriendMediator can refill it with friendBag.Invites and read its
        // focusVO.
        clipView = new ClipView(mGO);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        FriendMemberItem item = new FriendMemberItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        clipView.onClickItem = OnClickItem;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(refuseBtn).onClick = OnBtnClicked;
    }

    void OnClickItem(BaseItem source)
    {

    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            clipView.Show(isShow);
            // Unlike the friend and stranger tabs, this one scrolls back to the top every time it
            // is shown.
            clipView.ScrollValue = 0;
        }
    }
}
