/*
 * Lists activity stages in a one-column ClipView. DupSubView.Show loads the stage list once
 * through DataReader, caches it in UIDataManager.activityDupList, fills each stage's LastNum from
 * the clear record and hands the list to the ClipView. The ClipView's createItem builds a DupItem
 * for each entry. Each DupItem shows a name, a fatigue cost and a clamped LastNum/AllNum count,
 * and passes its ZhenConfig to the view's onClickJoinBtn when its join button is clicked.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

// ReSharper disable ArrangeThisQualifier
// ReSharper disable once CheckNamespace

public class DupItem : BaseItem
{
    /// <summary>
    /// Receives this item's vo when the join button is clicked; DupSubView.CreateItem sets it when
    /// the item is built.
    /// </summary>
    public ObjectDelegate onClickJoinBtn;

    public ZhenConfig vo;
    UILabel nameLabel;
    UILabel detailLabel;
    public UILabel timesLabel;
    GameObject joinBtn;
    public UILabel JoinBtnLabel;

    public DupItem(GameObject go, object itemVO) : base(go, itemVO) { }

    protected override void InitStatic()
    {
        base.InitStatic();
        JoinBtnLabel = mTrans.Find("Btn_Join/Label").GetComponent<UILabel>();
        nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
        detailLabel = mTrans.Find("Label/Detail").GetComponent<UILabel>();
        timesLabel = mTrans.Find("Label/Times").GetComponent<UILabel>();
        joinBtn = mTrans.Find("Btn_Join").gameObject;

        MouseClickEvent.Get(joinBtn).onClick = OnClickJoinBtn;
    }

    void OnClickJoinBtn(GameObject source)
    {
        // With no handler attached the click does nothing.
        if (onClickJoinBtn != null)
        {
            onClickJoinBtn(vo);
        }
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // vo is set before the base call, so it is already in place when base.UpdateItemVO runs; a
        // value that is not a ZhenConfig leaves vo null, and Update then skips the labels.
        vo = itemVO as ZhenConfig;
        base.UpdateItemVO(itemVO);
    }

    public void ReSetNumShow(int BuyNum)
    {
        // Writes the new count into the shared ZhenConfig, so later Update calls show it too. The
        // label clamps the count: LastNum 7 with AllNum 5 shows "5/5", and -1 shows "0/5". The
        // button caption changes only when LastNum is exactly 0.
        vo.LastNum = BuyNum;
        timesLabel.text = string.Format("{0}/{1}", Mathf.Clamp(vo.LastNum, 0, vo.AllNum), vo.AllNum);
        JoinBtnLabel.text = vo.LastNum == 0 ? "购买" : "参加";
    }

    public override void Update()
    {
        if (vo != null)
        {

            JoinBtnLabel.text = vo.LastNum == 0 ? "购买" : "参加";
            nameLabel.text = vo.Name;
            detailLabel.text = "体力消耗:" + vo.Fatigue;
            timesLabel.text = string.Format("{0}/{1}", Mathf.Clamp(vo.LastNum, 0, vo.AllNum), vo.AllNum);
        }
    }
}

public class DupSubView : BaseView
{
    public ClipView clipView;
    public ObjectDelegate onClickJoinBtn;

    public DupSubView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5, 5);
        clipView.MaxPerLine = 1;
    }

    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        // The delegate is copied into each item when it is created, so onClickJoinBtn must be set
        // before items are built; reassigning it later does not reach existing items.
        return new DupItem(itemGO, itemVO) { onClickJoinBtn = onClickJoinBtn };
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // A null list means no load has happened yet; once it is cached, later Show calls
            // reuse it without a new read.
            if (UIDataManager.Instance.activityDupList == null)
            {
                // The list stays hidden behind a loading indicator until the read callback fills
                // and shows it.
                clipView.Show(false);
                UITool.ShowLoading();
                DataReader.ReadActivityStageInfoList(list =>
                    {
                        UITool.ShowLoading(false);
                        UIDataManager.Instance.activityDupList = list;
                        StageClearRecordConfig record = UIDataManager.Instance.stageClearRecord;
                        for (int i = 0, g = list.Count; i < g; i++)
                        {
                            var item = list[i];
                            item.LastNum = record.GetTimesByCS(item.Chapter, item.Stage);
                        }
                        clipView.ResetAllItem<ZhenConfig>(list);
                        clipView.Show(true);
                        // The scroll position goes back to the top on every show.
                        clipView.ScrollValue = 0;
                    });
            }
            else
            {
                clipView.Show(true);
                clipView.ScrollValue = 0;
            }
        }
    }
}
