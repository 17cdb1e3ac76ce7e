/*
 * Lists KillBook items in a six-column ClipView and lets the player exchange a chosen quantity of
 * one for talent points. Clicking an item opens the SaleMode panel with quantity 1. The arrow and
 * Max buttons keep the quantity between 1 and the item's Count and recompute the points shown, and
 * the buy button sends the exchange through Cmds1.ExchangeKillBook. On success, the role info and
 * local KillBook counts are updated from the reward and UPDATE_ROLE_INFO is sent. Every button
 * reads the item from clipView.focusVO.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ValentBagView : BaseView
{
	private bool isLoading=false;
    public ClipView clipView;
    public GameObject saleMode;
    public UISprite iconUISprite;
    public UILabel labName;
    public UILabel labNum;
    public UILabel LabshowNum;
    public GameObject btnLeft;
    public GameObject btnRight;
    public GameObject btnMax;
    public GameObject btnBuy;
    public GameObject btnClose;
    public UILabel slabel;

    private List<KillBookConfig> mData;
    private List<KillBookConfig> _data;
    /// <summary>
    /// Write-only. Assigning the same list instance does nothing, so changes made inside an already
    /// assigned list do not reset the grid.
    /// </summary>
    public List<KillBookConfig> dataSource
    {
        set
        {
            if (mData != value)
            {
                mData = value;
                clipView.ResetAllItem(mData);
            }
        }
        
    }
    private GameObject item;
    public ValentBagView(GameObject go) : base(go) 
    {
        _data = new List<KillBookConfig>();
        mData = new List<KillBookConfig>();

    }

    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.onClickItem = OnClickItem;
        clipView.Padding = new Vector2(15f, 10f);
        saleMode = mTrans.Find("SaleMode").gameObject;
        iconUISprite = mTrans.Find("SaleMode/Sprite/Item/Icon").GetComponent<UISprite>();
        labName = mTrans.Find("SaleMode/Sprite/Label_Name").GetComponent<UILabel>();
        labNum = mTrans.Find("SaleMode/Sprite/Label_Num").GetComponent<UILabel>();
        LabshowNum = mTrans.Find("SaleMode/Sprite/Label_showNum").GetComponent<UILabel>();
        btnLeft = mTrans.Find("SaleMode/Sprite/Button_left").gameObject;
        btnRight = mTrans.Find("SaleMode/Sprite/Button_right").gameObject;
        btnMax = mTrans.Find("SaleMode/Sprite/Button_Max").gameObject;
        btnBuy = mTrans.Find("SaleMode/Sprite/Button_buy").gameObject;
        btnClose = mTrans.Find("SaleMode/Sprite/Button_Close").gameObject;
        slabel = mTrans.Find("SaleMode/Sprite/SpriteName/Label").GetComponent<UILabel>();
        clipView.MaxPerLine = 6;
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {

        return new ValentBagGridItem(itemGO, itemVO);
    }

    protected override void AddEvent()
    {

        MouseClickEvent.Get(btnLeft).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnRight).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnMax).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnBuy).onClick = OnBtnClicked;
        MouseClickEvent.Get(btnClose).onClick = OnBtnClicked;
    }
    /// <summary>
    /// The quantity is kept only as the text of LabshowNum and is parsed back on each click.
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        KillBookConfig kill = (KillBookConfig)clipView.focusVO;
        switch (source.name)
        {
            case "Button_Close":
                NGUITools.SetActive(saleMode, false);
                break;
            case "Button_left":
                // The quantity never drops below 1. The points text is GetTalent times the
                // quantity, so GetTalent 3 and quantity 4 show 12.
                if (LabshowNum.text != "1")
                {
                    LabshowNum.text = (Convert.ToInt32(LabshowNum.text) - 1).ToString();
                    labNum.text = "可获得天赋点：" +kill.GetTalent * Convert.ToInt32(LabshowNum.text);
                }
                break;
            case "Button_right":
                // The quantity only grows up to the item's Count.
                if (Convert.ToInt32(LabshowNum.text) < kill.Count)
                {
                    LabshowNum.text = (Convert.ToInt32(LabshowNum.text) + 1).ToString();
                    labNum.text = "可获得天赋点：" +kill.GetTalent * Convert.ToInt32(LabshowNum.text);
                }
                break;
            case "Button_Max":
                LabshowNum.text = kill.Count.ToString();
                labNum.text = "可获得天赋点：" + kill.GetTalent * Convert.ToInt32(LabshowNum.text);
                break;
            case "Button_buy":
                // Sends the item id and the chosen quantity; the first callback handles success
                // and the second handles failure.
                Cmds1.ExchangeKillBook(kill._id, Convert.ToInt32(LabshowNum.text),(RewardConfig list) => 
                {
                    UIDataManager.Instance.role.RoleInfo = list.roleInfo;

                    var newKillBook = new List<KillBookConfig>();
                    // Rebuilds the local list. A book whose reward entry has BookCount 0 is
                    // dropped, a matched book takes the new count, and an unmatched book is kept
                    // unchanged; reward entries with no local book are not added.
                    for (var i = 0; i < UIDataManager.Instance.role.KillBooks.Count; i++)
                    {
                        var kb = UIDataManager.Instance.role.KillBooks[i];
                        var dropped = false;
                        //修改本地天赋珠数
                        foreach(var rb in list.RewardKillBooks)
                        {
                            if (kb.ForTalent == rb.BookForTalent)
                            {
                                if (rb.BookCount == 0)
                                {
                                    //表示本地的天赋珠已经用完了，不用放进新的list
                                    dropped = true;
                                    break;
                                }
                                kb.Count = rb.BookCount; 

                            }



                        }
                        if (!dropped)
                        {
                            newKillBook.Add(kb);
                        }


                    }
                    //更新本地的天赋珠
                    UIDataManager.Instance.role.KillBooks = newKillBook;

                    if (UIDataManager.Instance.role.KillBooks == null)
                        UIDataManager.Instance.role.KillBooks = new List<KillBookConfig>();
			        PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                    UITool.ShowFloatMsg("兑换成功");
                    NGUITools.SetActive(saleMode, false);
                },(string error) => 
                {
                    // On failure only the loading indicator is updated, and the panel stays open.
                    isLoading = false;
                    UITool.ShowLoading(isLoading, true);
                });
                break;
        }
    }
    private void OnClickItem(BaseItem item)
    {

        // Resets the panel for the clicked item, always starting the quantity at 1.
        NGUITools.SetActive(saleMode, true);
        KillBookConfig kill = (KillBookConfig)item.itemVO;
        slabel.text = kill.ShowTips;
        labName.text = kill.Name;
        labNum.text = "可获得天赋点：" +kill.GetTalent;
        LabshowNum.text = "1";
        // The icon name is "T" followed by the item id.
        UITool.SetCardIcon(("T" + kill._id), iconUISprite);
    }


    public override void Show(bool isShow)
    {


        base.Show(isShow);
        if (isShow)
        {

            // Each time the view opens, it shows the grid and sets its scroll value to 0.
            clipView.Show(isShow);

            clipView.ScrollValue = 0;
        }

    }
}
