/*
 * Lists charge options in a ClipView, two per line, with a VipReItem for each cell. A click shows
 * loading and refuses an option whose PayAwardLog entry is above zero, showing the days left.
 * Otherwise it records the diamond balance and type 4 in StatisticsManager and calls Cmds1.Charge.
 * On success the role is replaced by the response, loading hides, and only the item with the name
 * tested in the callback logs gold.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VIP充值
/// </summary>
public class VipRechargeView : BaseView
{
    List<ChargeConfig> mData;
    List<ChargeConfig> _data;
    public StringDelegate onClickBtn;
    public ClipView clipView;
    public VipRechargeView(GameObject go) : base(go)
    {

    }
    public List<ChargeConfig> dataSource
    {
        set
        {
            // Only a different list reference resets the cells; the same list reassigned is
            // ignored.
            if (mData != value)
            {
                mData = value;
                clipView.ResetAllItem(mData);
            }
        }
    }
    protected override void InitStatic()
    {

        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.onClickItem = OnClickItem;
        clipView.Padding = new Vector2(10, 15);
        clipView.MaxPerLine = 2;
    }
    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        // Each new cell starts unselected.
        return new VipReItem(itemGO, itemVO) { toggleValue = false };
    }
    protected override void AddEvent()
    {

        clipView.onClickItem = OnClickItem;
    }

    private void OnClickItem(BaseItem source)
    {

        UITool.ShowLoading(true);
        // Clicking an empty cell deselects it and hides the loading mask again.
        if (source.itemVO == null)
        {
            source.toggleValue = false;
            UITool.ShowLoading(false);
            return;
        }
        VipReItem itme = source as VipReItem;

        // PayAwardLog is keyed by the charge _id and holds the days left; a missing entry or 0
        // lets the purchase go ahead.
        bool isResult = UIDataManager.Instance.role.PayAwardLog.ContainsKey(itme.vo._id);
        if (isResult && UIDataManager.Instance.role.PayAwardLog[itme.vo._id] > 0)
        {
            UITool.ShowLoading(false);
            UITool.ShowFloatMsg("这个月已购买\n月卡特权剩余[CC0000]" + UIDataManager.Instance.role.PayAwardLog[itme.vo._id] + "[-]天");
            return;
        }
        // The balance is captured before the charge, so the later gold log can compare it with the
        // new one.
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        StatisticsManager.Instance.GoldType = 4; 
        Cmds1.Charge(itme.vo._id, (Param) =>
        {
            // The whole role object is replaced by the server's response.
            UIDataManager.Instance.role = Param;
            UITool.ShowLoading(false);
            UITool.ShowFloatMsg("购买成功");
            Log.Cly("itme.vo.Name:::"+itme.vo.Name,"");
            if (itme.vo.Name == "月卡")
            {
                StatisticsManager.Instance.LogUserGold();
            }
        },
       null);
    }
}
