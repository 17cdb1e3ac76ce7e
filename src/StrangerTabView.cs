/*
 * Stranger tab: a one-column ClipView of FriendMemberItem rows, with Add, Connect and Detail
 * buttons forwarded by name to FriendMediator. Its list comes from Cmds1.RandomHelpRoles, fetched
 * the first time the tab is shown while UIDataManager.Instance.strangers is null, and cached there
 * afterwards.
 */
using UnityEngine;
public class StrangerTabView : BaseView
{
    public ClipView clipView;
    GameObject addBtn;
    GameObject connectBtn;
    GameObject detailBtn;
    public StringDelegate onClickBtn;
    public bool scrollToTop = true;

    public StrangerTabView(GameObject go)
        : base(go)
    { }

    protected override void InitStatic()
    {
        addBtn = mTrans.Find("Btn/Add").gameObject;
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
        MouseClickEvent.Get(addBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(connectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(detailBtn).onClick = OnBtnClicked;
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

            // This is the same alternating flag as in the friend tab: true scrolls to 0 and clears
            // it, while false keeps the position and sets it again.
            if (scrollToTop)
            {
                scrollToTop = false;
                clipView.ScrollValue = 0;
            }
            else
            {
                scrollToTop = true;
            }
            // The reply is stored before the list is filled, so later shows find it cached; once
            // cached, they neither fetch again nor refill the list.
            if (UIDataManager.Instance.strangers == null)
            {
                UITool.ShowLoading();
                Cmds1.RandomHelpRoles(roleList=> {
                    UITool.ShowLoading(false);
                    UIDataManager.Instance.strangers = roleList;
                    clipView.ResetAllItem(roleList);
                });
            }
        }
    }
}
