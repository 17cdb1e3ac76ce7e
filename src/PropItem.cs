/*
 * One shop entry in the prop list, showing a ShopConfig's name, description, price and icon, and
 * buying it through UIDataManager.BuyShopItem when its button is clicked. UpdateItemVO stores the
 * item as a ShopConfig before the base class handles it, and Update redraws from that stored
 * value.
 */
using UnityEngine;

/// <summary>
/// 道具图标
/// </summary>
public class PropItem : BaseItem {

    //Icon图片控件
    UISprite iconSprite;
    UILabel name;
    UILabel detail;
    UILabel price;
    UILabel priceTip;
    UILabel salePrice;
    GameObject buyBtn;

    ShopConfig vo;

    public PropItem(GameObject go, object itemVO) : base(go, itemVO) { }

    protected override void InitStatic() {
        base.InitStatic();
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        name = mTrans.Find("Label/Name").GetComponent<UILabel>();
        detail = mTrans.Find("Label/Detail").GetComponent<UILabel>();
        price = mTrans.Find("Label/Price").GetComponent<UILabel>();
        priceTip = mTrans.Find("Label/Price/Label").GetComponent<UILabel>();
        salePrice = mTrans.Find("Label/SalePrice").GetComponent<UILabel>();
        buyBtn = mTrans.Find("Btn_Buy").gameObject;
    }

    protected override void AddEvent() {
        MouseClickEvent.Get(buyBtn).onClick = OnClickBtn;
    }

    void OnClickBtn(GameObject source) {
        // Compares by reference against the configs stored under the BuyFatigue and BuyMaxBag
        // keys. Buying stamina is refused from 100 current stamina upward, and buying bag space
        // from a MaxBag of 252 upward; either case shows a floating message instead of making a
        // purchase.
        if (UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyFatigue.ToString()] == vo && FatigueTimer.GetCurrFatigue() >= 100) {
            UITool.ShowFloatMsg("体力已满");
            return;
        }
        if (UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyMaxBag.ToString()] == vo && UIDataManager.Instance.role.RoleInfo.MaxBag >= 252) {
            UITool.ShowFloatMsg("背包格数已达上限");
            return;
        }
        UIDataManager.Instance.BuyShopItem(this.vo);
        
    }

    protected override void UpdateItemVO(object itemVO) {
        // The as cast yields null for anything that is not a ShopConfig, and Update then shows the
        // 00 sprite.
        vo = itemVO as ShopConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update() {
        if (vo != null) {
            name.text = vo.name;
            detail.text = vo.desc;
            price.text = vo.currPrice.ToString();
            salePrice.text = vo.currPrice.ToString();
            if (vo.currPrice < vo.currPrice) {
                NGUITools.SetActive(salePrice.gameObject, true);
                priceTip.text = "价格：";
            } else {
                NGUITools.SetActive(salePrice.gameObject, false);
                priceTip.text = "价格：";
            }
            // The icon sprite name is store_prop followed by the item id.
            iconSprite.spriteName = "store_prop" + vo._id;
        } else {
            iconSprite.spriteName = "00";
        }
    }
}
