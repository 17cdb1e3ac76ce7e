/*
 * Friend-list tab: a one-column ClipView of FriendMemberItem rows, plus Delete, Connect and Detail
 * buttons under Btn. Their GameObject names are forwarded through onClickBtn to FriendMediator.
 */
using UnityEngine;
public class FriendTabView : BaseView
{
    public ClipView clipView;
    GameObject deleteBtn;
    GameObject connectBtn;
    GameObject detailBtn;
    

    public StringDelegate onClickBtn;

    /// <summary>
    /// FriendMediator sets this to false before opening a card detail.
    /// </summary>
    public bool scrollToTop = true;

    public FriendTabView(GameObject go)
        : base(go)
    { }

    protected override void InitStatic()
    {
        deleteBtn = mTrans.Find("Btn/Delete").gameObject;
        connectBtn = mTrans.Find("Btn/Connect").gameObject;
        detailBtn = mTrans.Find("Btn/Detail").gameObject;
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
        MouseClickEvent.Get(deleteBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(connectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(detailBtn).onClick = OnBtnClicked;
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

            // The flag flips on every show. Starting at true, the first show scrolls to 0 and
            // clears it, the second keeps the position and sets it again, and the third scrolls
            // again. A false set from outside makes just the next show keep its position.
            if (scrollToTop)
            {
                scrollToTop = false;
                clipView.ScrollValue = 0;
            }
            else
            {
                scrollToTop = true;
            }
            
        }
    }
}
