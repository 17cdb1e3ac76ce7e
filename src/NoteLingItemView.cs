/*
 * A selection window that lists bag cards in a ClipView with two cells per row. Show(true) filters
 * the bag to cards whose current leadership is below 900 and not 2, then assigns that list.
 * Clicking a cell hides the window and broadcasts UPDATE_NOTELING_VIEW with the cell's data. The
 * close button passes its name to onClickBtn.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 灵石装备系统 选择界面
/// </summary>
public class NoteLingItemView : BaseView
{
    public StringDelegate onClickBtn;
    public GameObject closeBtn;
    public GameObject spriteBg;
    public ClipView clipView;
    List<HeroConfig> mData;
    public NoteLingItemView(GameObject go)
        : base(go)
    {
        mData = new List<HeroConfig>();
    }
    public List<HeroConfig> dataSource
    {
        set
        {
            // The check compares references. FindAll returns a new list on every Show, so the
            // cells are rebuilt each time the window opens.
            if (mData != value)
            {
                mData = value;
                clipView.ResetAllItem<HeroConfig>(mData);
            }
        }
    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Sprite/Sprite_BG/Button_close").gameObject;
        spriteBg = mTrans.Find("Sprite/Sprite_BG/spriteBg").gameObject;
        clipView = new ClipView(mTrans.Find("Sprite/Sprite_BG/ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 2;
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        // Each cell is a CardGridItem with its toggle off.
        return new CardGridItem(itemGO, itemVO) { toggleValue = false };
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnClickBtn;
        clipView.onClickItem = OnClickBagItem;
    }

    void OnClickBtn(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if(isShow){
            List<HeroConfig> tempList = UIDataManager.Instance.Bag.FindAll(a=>a.lvData[a.CurrQualityIndex].Leadership < 900 && !(a.lvData[a.CurrQualityIndex].Leadership == 2));
            dataSource = tempList;
        }
    }
    void OnClickBagItem(BaseItem source){
        // The window hides itself before the broadcast carries the chosen HeroConfig.
        Show(false);
        PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_NOTELING_VIEW", source.itemVO);
    }
}
