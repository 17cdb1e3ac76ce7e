/*
 * Shows the card-buy popup with a single-purchase price and a ten-purchase price, and forwards
 * every button click to whoever set onClickBtn, passing the clicked object's name. InitStatic
 * looks up the child objects by path, and AddEvent binds the guide and the three buttons to one
 * shared handler. When opening, Show fills the texts from the price table, then sets the guide
 * overlay from the locally stored guide step.
 */
using UnityEngine;

/// <summary>
/// 卡牌购买（购买一次与购买十次）
/// </summary>
public class CardBuyView : BaseView {

    //购买卡牌类型
    public int cardBuyType;
    /// <summary>
    /// Show fills these from cardPricesConfig: priceInfo under key cardBuyType and tenPriceInfo
    /// under key cardBuyType + 6, so type 1 reads keys 1 and 7.
    /// </summary>
    public PriceConfig priceInfo;
    public PriceConfig tenPriceInfo;

    /// <summary>
    /// Receives the name of the clicked GameObject, such as OneTime, TenTime, Cannel or Guide.
    /// </summary>
    public StringDelegate onClickBtn;
    GameObject cannelBtn;
    GameObject oneTimeBtn;
    GameObject tenTimeBtn;

    UILabel content;
    UILabel onePrice;
    UILabel tenPrice;

    UISprite onePriceIcon;
    UISprite tenPriceIcon;

    public GameObject guide;
    public GameObject IgnoreBox;

    public int step;
    public CardBuyView(GameObject go)
        : base(go) {

    }

    protected override void InitStatic() {
        IgnoreBox = mTrans.Find("IgnoreBox").gameObject;
        guide = mTrans.Find("Btn/OneTime/Guide").gameObject;
        cannelBtn = mTrans.Find("Btn/Cannel").gameObject;
        oneTimeBtn = mTrans.Find("Btn/OneTime").gameObject;
        tenTimeBtn = mTrans.Find("Btn/TenTime").gameObject;

        content = mTrans.Find("Label/Content").GetComponent<UILabel>();
        onePrice = mTrans.Find("Label/OnePrice").GetComponent<UILabel>();
        tenPrice = mTrans.Find("Label/TenPrice").GetComponent<UILabel>();

        onePriceIcon = mTrans.Find("Label/OnePrice/Icon").GetComponent<UISprite>();
        tenPriceIcon = mTrans.Find("Label/TenPrice/Icon").GetComponent<UISprite>();
    }

    protected override void AddEvent()	{
        MouseClickEvent.Get(guide).onClick = OnBtnClicked;
        MouseClickEvent.Get(cannelBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(oneTimeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(tenTimeBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source) {
        if (onClickBtn != null) {
            onClickBtn(source.name);
        }
    }

    public void ResetGuide() {
        guide.SetActive(false);
        IgnoreBox.SetActive(false);
    }

    public override void Show(bool isShow) {
        base.Show(isShow);

        if (isShow) {
            content.text = Language.CardBuyType[cardBuyType];
            priceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)cardBuyType];
            onePrice.text = priceInfo.Price.ToString();
            // A Point unit shows the frdpoint sprite, and every other unit shows the gold sprite.
            onePriceIcon.spriteName = (priceInfo.Unit == PriceUnitType.Point ? "frdpoint" : "gold");
            tenPriceInfo = UIDataManager.Instance.cardPricesConfig[(GetNewCardType)(cardBuyType + 6)];
            tenPrice.text = tenPriceInfo.Price.ToString();
            tenPriceIcon.spriteName = (tenPriceInfo.Unit == PriceUnitType.Point ? "frdpoint" : "gold");
        }

        // This runs whether the view is shown or hidden, so the guide and the blocking box start
        // hidden before the step check below turns them back on.
        ResetGuide();

        step = UIDataManager.Instance.localGuideStep;
        // Step 6 shows the guide together with IgnoreBox. Step 10 shows only the guide, and
        // IgnoreBox stays off from ResetGuide.
        if (step == 6) {
            IgnoreBox.SetActive(true);
            guide.SetActive(true);
        } else if (step == 10) {
            guide.SetActive(true);
        } else {
            IgnoreBox.SetActive(false);
            guide.SetActive(false);
        }
    }
}
