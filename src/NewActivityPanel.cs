/*
 * Root view of the activity window. It finds its buttons and five page GameObjects, wraps each
 * page in its own view class, and forwards each button click as the button's name through
 * onClickBtn, which the mediator assigns. showVipTapy shows one page at a time. creatActivity and
 * creatSeven pass fetched data down to the pages.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NewActivityPanel : BasePanel
{
    /// <summary>
    /// 点击事件
    /// </summary>
    public StringDelegate onClickBtn;

    private NewActivityActivation newActivityActivation;
    private NewfirstPunch newfirstPunch;
    private NewLevelbg newLevelbg;
    /// <summary>
    /// Public so the mediator can call setinfo on it when the qiri tab is chosen.
    /// </summary>
    public NewQiRi newQiRi;
    private NewTili newTili;

    private GameObject leftBtn;
    private GameObject rightBtn;
    private GameObject closeBtn;
    private GameObject itemfirstPunchBtn;
    private GameObject itemtiliBtn;
    private GameObject itemlevelBtn;
    private GameObject itemqiriBtn;
    /// <summary>
    /// 激活码
    /// </summary>
    private GameObject itemjihuomaBtn;


    /// <summary>
    /// Scrollable tab strip; the mediator tweens its local x and its UIPanel clipOffset.
    /// </summary>
    public GameObject panel;
    private GameObject go1;
    private GameObject go2;
    private GameObject go3;
    private GameObject go4;
    private GameObject go5;
    private int curTime;
    private List<ActivityConfig> data;
    private List<SevenActivityListConfig> dataSeven;
    public NewActivityPanel(GameObject go) : base(go)
    {
        
    }
    public enum NewActivityType
    {
        ONE,
        TWO,
        THREE,
        FOUR,
        FIVE
    }

    /// <summary>
    /// 初始化静态参数,一开始就传入GO
    /// </summary>
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        itemfirstPunchBtn = mTrans.Find("Panel/item_firstPunch/Btn_firstPunch").gameObject;
        itemtiliBtn = mTrans.Find("Panel/item_tili/Btn_tili").gameObject;
        itemlevelBtn = mTrans.Find("Panel/item_level/Btn_level").gameObject;
        itemqiriBtn = mTrans.Find("Panel/item_qiri/Btn_qiri").gameObject;
        itemjihuomaBtn = mTrans.Find("Panel/item_jihuoma/Btn_jihuoma").gameObject;
        leftBtn = mTrans.Find("Button_Left").gameObject;
        rightBtn = mTrans.Find("Button_Right").gameObject;

        go1 = mTrans.Find("firstPunch").gameObject;
        // go2 is the Activation page, which showVipTapy maps to index 4, not 1.
        go2 = mTrans.Find("Activation").gameObject;
        go3 = mTrans.Find("tili").gameObject;
        go4 = mTrans.Find("levelbg").gameObject;
        go5 = mTrans.Find("qiri").gameObject;
        panel = mTrans.Find("Panel").gameObject;
        newActivityActivation = new NewActivityActivation(go2);
        newfirstPunch = new NewfirstPunch(go1);
        newLevelbg = new NewLevelbg(go4);
        newQiRi = new NewQiRi(go5);
        newTili = new NewTili(go3);
        // Called last because showVipTapy calls Show on all five page views, which must already
        // exist.
        showVipTapy(0);
    }

    /// <summary>
    /// 关联事件
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemfirstPunchBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemtiliBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemlevelBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemqiriBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemjihuomaBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(leftBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(rightBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// Every button shares this handler and passes only its GameObject name, so renaming a button
    /// in the scene changes which mediator case runs.
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        // Without a subscriber, clicks are ignored.
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    /// <summary>
    /// 展示那个页的方法
    /// </summary>
    /// <param name="lab"></param>
    public void showVipTapy(int lab)
    {
        // 0 is firstPunch, 1 tili, 2 level, 3 qiri and 4 activation. Each case hides the other
        // four pages; any other value leaves visibility unchanged.
        switch (lab)
        {
            case 0:
                newfirstPunch.Show(true);
                newActivityActivation.Show(false);
                newLevelbg.Show(false);
                newQiRi.Show(false);
                newTili.Show(false);
                break;
            case 1:
                newfirstPunch.Show(false);
                newActivityActivation.Show(false);
                newLevelbg.Show(false);
                newQiRi.Show(false);
                newTili.Show(true);
                break;
            case 2:
                newfirstPunch.Show(false);
                newActivityActivation.Show(false);
                newLevelbg.Show(true);
                newQiRi.Show(false);
                newTili.Show(false);
                break;
            case 3:
                newfirstPunch.Show(false);
                newActivityActivation.Show(false);
                newLevelbg.Show(false);
                newQiRi.Show(true);
                newTili.Show(false);
                break;
            case 4:
                newfirstPunch.Show(false);
                newActivityActivation.Show(true);
                newLevelbg.Show(false);
                newQiRi.Show(false);
                newTili.Show(false);
                break;
        }
    }
    public void creatActivity(List<ActivityConfig> value = null)
    {
        data = value;
        // A null list clears the stored data and leaves every page untouched.
        if (value == null)
        {
            return;
        }
        // tili gets all Type 3 entries, and firstPunch gets the first Type 7 entry, or null if
        // none exists. The level page receives the whole list and filters it itself.
        newTili.SetVO(data.FindAll(a => a.Type == 3));
        newfirstPunch.SetVO(data.Find(a => a.Type == 7));
        newLevelbg.SetVOList(data);
    }

    public void creatSeven(List<SevenActivityListConfig> value = null)
    {
        dataSeven = value;
        // The list is passed on as given, including null, with no check here.
        newQiRi.setinfoData(dataSeven);
    }
}
