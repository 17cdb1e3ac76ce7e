/*
 * Shows the recharge list in a single-column scroll view and a button that sends the OPEN_VIP
 * notification; the charge list is requested from the server once and cached in UIDataManager.
 */
using UnityEngine;

public class StoreRechargeView : BaseView
{
    public ClipView clipView;
    private GameObject vipShowBtn;

    /// <summary>
    /// Set while GetChargeList is pending so repeated Show calls do not start a second request.
    /// </summary>
    private bool isLoading;

    public StoreRechargeView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        vipShowBtn = mTrans.Find("ClipView/Award/VIPShowBtn").gameObject;
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;

        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)//生成RechargeItem并调用构造函数
    {
        RechargeItem item = new RechargeItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(vipShowBtn).onClick = OnClickVIPShowBtn;
    }

    private void OnClickVIPShowBtn(GameObject source)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_VIP");
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        // Fetches only when nothing is cached and no request is in flight; once the list is
        // cached, later Show calls do not refill the list here.
        if (isShow && UIDataManager.Instance.chargeConfigList == null && !isLoading)
        {
            isLoading = true;
            Cmds1.GetChargeList((list) =>
            {
                isLoading = false;
                UIDataManager.Instance.chargeConfigList = list;

                clipView.ResetAllItem(UIDataManager.Instance.chargeConfigList);
            }, (error) =>
            {
                // Clearing the flag on error lets the next Show try the request again.
                isLoading = false;
            });
        }
    }
}
