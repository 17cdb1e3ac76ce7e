/*
 * Sort-filter panel with six buttons, of which one at a time is marked as selected. The selected
 * button's collider is turned off and the button and its Sprite child are tinted gray, while the
 * previously selected one goes back to white. InitStatic preselects the collect-time button, and
 * each click first moves the selection and then reports the button name to onClickBtn.
 */
using UnityEngine;


/// <summary>
/// 英雄排序筛选界面
/// </summary>
public class HeroSortView : BaseView {
    public object itemVO;
    public StringDelegate onClickBtn;

    GameObject countryBtn;
    GameObject collectTimeBtn;
    GameObject qualityBtn;
    GameObject careerBtn;
    GameObject fightBtn;
    GameObject attackBtn;

    /// <summary>
    /// The button that is currently selected. It is null only before the first setSelect.
    /// </summary>
    GameObject lastObj;

    public HeroSortView(GameObject go)
        : base(go) {
    }

    protected override void InitStatic() {
        countryBtn = mTrans.Find("Btn/Country").gameObject;
        collectTimeBtn = mTrans.Find("Btn/CollectTime").gameObject;
        qualityBtn = mTrans.Find("Btn/Quality").gameObject;
        careerBtn = mTrans.Find("Btn/Career").gameObject;
        fightBtn = mTrans.Find("Btn/Fight").gameObject;
        attackBtn = mTrans.Find("Btn/Attack").gameObject;
        setSelect(collectTimeBtn);
    }

    protected override void AddEvent() {
        MouseClickEvent.Get(countryBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(collectTimeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(qualityBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(careerBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(fightBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(attackBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source) {
        setSelect(source);
        if (onClickBtn != null) {
            onClickBtn(source.name);
        }
    }

    void setSelect(GameObject source) {
        if (lastObj != null) {
            lastObj.GetComponent<BoxCollider>().enabled = true;
            lastObj.GetComponent<UIButton>().defaultColor = Color.white;
            lastObj.transform.Find("Sprite").GetComponent<UISprite>().color = Color.white;
        }
        // Turning off the collider stops further clicks on the already selected button, so the
        // same button is not reported twice in a row.
        source.GetComponent<BoxCollider>().enabled = false;
        source.GetComponent<UIButton>().defaultColor = Color.gray;
        source.transform.Find("Sprite").GetComponent<UISprite>().color = Color.gray;
        lastObj = source;
    }

    public override void Show(bool isShow) {
        base.Show(isShow);
        if (isShow) {

        }
    }

    /// <summary>
    /// Setting true hides the collect-time and attack buttons, and setting false shows them. The
    /// selection is left as it is, so a hidden button can still be the selected one.
    /// </summary>
    public bool isPartCardFiter {
        set {
            collectTimeBtn.SetActive(!value);
            attackBtn.SetActive(!value);
        }
    }
}
