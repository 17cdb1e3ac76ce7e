/*
 * One recharge offer, showing a ChargeConfig's money, diamond and gift amounts. A click shows the
 * loading indicator, sends Cmds1.Charge with the config id, and starts the SDK payment with the
 * role id and the amount. The Charge callback hides the loading indicator, replaces the role with
 * the returned one and broadcasts UPDATE_ROLE_INFO so listeners refresh.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;

public class RechargeItem : BaseItem {
    UILabel money;//充值金额多少钱
    UISprite yuanbao;//元宝图标
    UILabel goldAmount; //铜钱数量
    UILabel sendGoldAmount;//赠送铜钱数量
    ChargeConfig chargeConfig;//充值配置
    GameObject buy;//购买按钮

    public RechargeItem(GameObject go, object itemVO)
        : base(go, itemVO) {
            chargeConfig = itemVO as ChargeConfig;
    }

    protected override void InitStatic() {
        base.InitStatic();
        money = mTrans.Find("Money").GetComponent<UILabel>();
        yuanbao = mTrans.Find("YuanBao").GetComponent<UISprite>();
        goldAmount = mTrans.Find("GoldAmount").GetComponent<UILabel>();
        sendGoldAmount = mTrans.Find("SendGoldAmount").GetComponent<UILabel>();
        buy = mTrans.Find("BuyBtn").gameObject;
    }

    protected override void AddEvent() {
        UIEventListener.Get(buy).onClick = OnClickBtn;
    }

    void OnClickBtn(GameObject ob) {
        UITool.ShowLoading(true);
        Debug.Log("充值成功");
        Cmds1.Charge(chargeConfig._id.ToString(), (param) => {
            UITool.ShowLoading(false);
            UIDataManager.Instance.role = param;
            Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
        });
        SDKTool.Pay3k("dadshfjajh", "fasjfsj", UIDataManager.Instance.role._id, Convert.ToInt32(chargeConfig.money));
    }
    void chongzhi(RoleInfo role) {
        UIDataManager.Instance.role.RoleInfo = role;
    }

    protected override void UpdateItemVO(object itemVO) {
        chargeConfig = itemVO as ChargeConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update() {
        // A value that is not a ChargeConfig leaves chargeConfig null, and the labels then keep
        // their previous text.
        if (chargeConfig != null) {
            money.text = chargeConfig.money.ToString();
            goldAmount.text = chargeConfig.diamond.ToString();
            sendGoldAmount.text = chargeConfig.gift.ToString();
        }
    }
}
