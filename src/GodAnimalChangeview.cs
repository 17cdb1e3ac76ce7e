/*
 * Change tab of the god-animal panel: a three-per-line ClipView under the ClipView child builds an
 * AnimalChangItem for each entry. Btn_Change is routed by its GameObject name in OnBtnClicked.
 */
using UnityEngine;
using System.Timers;
public class GodAnimalChangeview:BaseView
{

    public GameObject ChangeBtn;
    public ClipView clipView;
    
    public GodAnimalChangeview(GameObject go)
        : base(go)
    {

    }
    protected override void InitStatic()
    {
        ChangeBtn = mTrans.Find("Btn_Change").gameObject;
        // Unlike the friend tabs, this list lives in a ClipView child rather than on the tab's own
        // GameObject, with a padding of 5 by 5.
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 3;
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(ChangeBtn).onClick = OnBtnClicked;
        clipView.onClickItem = OnClickItem;
    }
    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        AnimalChangItem item = new AnimalChangItem(itemGO, itemVO);
        return item;
    }

    void OnClickItem(BaseItem item)
    {

    }
    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Change":
                {
                    
                }
                break;
        }
    }
    
    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }
}
