/*
 * Lists the three time-limited dungeon groups and routes clicks on them. The first Show(true)
 * loads the activity stages through DataReader, sets each stage's remaining tries from the stage
 * clear record, splits the stages into three groups and caches the result in
 * UIDataManager.litmitDupList; later shows reuse that cache. A click on a group's button stores
 * the group in DataSource.SelectLitmitDup and asks for the choice tab of the dungeon screen. A
 * click on its question mark opens NewLitmitDupInfoView instead. Both handlers first write the
 * static selectTap, which the info view reads to pick its title and text.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class NewLitmitDupView : BaseView
{
    private const int TotalItem = 3;

    /// <summary>
    /// These values are compared with ZhenConfig.Chapter to pick the first two groups.
    /// </summary>
    public enum Tab
    {
        COIN = 150,
        KuangBao = 151,
        JiangHun = 152
    }

    /// <summary>
    /// Position of the last clicked group in litmitDupList, 0 to 2, shared with
    /// NewLitmitDupInfoView; it becomes -1 if the clicked list is not in litmitDupList.
    /// </summary>
    public static int selectTap = 0;
    private List<NewLitmitDupItemView> items = null;

    public ObjectDelegate onClickJoinBtn;

    public NewLitmitDupInfoView infoView;

    public NewLitmitDupView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {

        items = new List<NewLitmitDupItemView>();
        // Runs from 1 to match the 1-based names item1 to item3.
        for (int i = 1; i < TotalItem + 1; i++)
        {
            NewLitmitDupItemView item = new NewLitmitDupItemView(mTrans.Find("Panel/item" + i).gameObject);
            item.onChannelClick = new NewLitmitDupItemView.OnClick(itemChanelClik);

            item.onQustionClick = new NewLitmitDupItemView.OnClick(itemQustionClik);

            items.Add(item);
        }


        infoView = new NewLitmitDupInfoView(mTrans.Find("LitmitDupInfo").gameObject);
    }

    protected override void AddEvent()
    {
    }

    private void btnsHander(GameObject source)
    {

    }


    private void itemChanelClik(NewLitmitDupItemView value)
    {
        // Set before any check, so even a rejected click changes which group the info view
        // describes.
        selectTap = UIDataManager.Instance.litmitDupList.IndexOf(value.VO);
       

        if (value.state == NewLitmitDupItemView.ChannelTab.NOT)
        {
            UITool.ShowFloatMsg("开放时间未到");
            return;
        }

        // Only the first config's tries are checked.
        if (value.VO[0].LastNum == 0)
        {
            UITool.ShowFloatMsg("挑战次数已经用完");
            return;
        }
        
        DataSource.SelectLitmitDup = value.VO;
        Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDupChoice);
    }

    private void itemQustionClik( NewLitmitDupItemView value)
    {
        
        selectTap = UIDataManager.Instance.litmitDupList.IndexOf(value.VO);
        infoView.Show(true);
        infoView.showInfo( value.VO);


    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            infoView.Show(false);
            // Null only until the first load finishes; this class never clears the cache.
            if (UIDataManager.Instance.litmitDupList == null)
            {
                UITool.ShowLoading(true, true);
                DataReader.ReadActivityStageInfoList(list => {
                    // The loading indicator shown above is hidden first thing when the list
                    // arrives.
                    UITool.ShowLoading(false);
                    for (int i = 0, imax = list.Count; i < imax; i++)
                    {
                         ZhenConfig item = list[i];

                         StageClearRecordConfig stageClearRecord = UIDataManager.Instance.stageClearRecord;

                         // Remaining tries come from the clear record, keyed by chapter and stage
                         // and cast to int.
                         item.LastNum = (int)stageClearRecord.GetTimesByCS(item.Chapter, item.Stage);
                    }

                    UIDataManager.Instance.activityDupList = list;
                    List<List<ZhenConfig>> temp = new List<List<ZhenConfig>>();
                    List<ZhenConfig> ones = list.FindAll(aa => aa.Chapter == (ushort)Tab.COIN);
                    List<ZhenConfig> ones2 = list.FindAll(aa => aa.Chapter == (ushort)Tab.KuangBao);
                    // Server-corrected current time, using the same offset formula as the item
                    // views.
                    DateTime serverTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
                    // The third group is chosen by day of month, not by chapter: days 1 to 7 match
                    // a Cyclest containing a, days 8 to 14 b, days 15 to 21 c, and later days d.
                    // Example: on the 10th, configs whose Cyclest contains b are taken from the
                    // whole list.
                    List<ZhenConfig> ones3 = list.FindAll(aa => aa.Cyclest.Contains(serverTime.Day <= 7 ? "a" :
                                                                                    (serverTime.Day > 7 && serverTime.Day <= 14) ? "b" :
                                                                                    (serverTime.Day > 14 && serverTime.Day <= 21) ? "c" : "d"));

                            temp.Add(ones);
                            temp.Add(ones2);
                            temp.Add(ones3);

                            // Groups are shown before being cached; their order sets selectTap and
                            // the title index.
                            showItem(temp);

                            UIDataManager.Instance.litmitDupList = temp;
                });
            }
            else
            {
                showItem(UIDataManager.Instance.litmitDupList);
            }
        }
    }

    /// <summary>
    /// Gives each of the three item views one group; groups past the third are ignored.
    /// </summary>
    private void showItem(List<List<ZhenConfig>> value)
    {
        int count = value.Count;

        for (int i = 0; i < count; i++)
        {

            if (i > TotalItem - 1)
            {
                return;
            }

            items[i].VO = value[i];
        }
    }
}
/// <summary>
/// 条目view
/// </summary>
public class NewLitmitDupItemView : BaseView
{
    public GameObject changelBtn;

    public enum ChannelTab
    {
        OK,
        NOT
    }

    private ChannelTab changeType;

    /// <summary>
    /// Starts empty so that changeState can read Count before any VO is set.
    /// </summary>
    private List<ZhenConfig> vo = new List<ZhenConfig>();

    public UILabel nameLab;

    public UILabel timeLab;

    public UISprite Logo;

    public GameObject qustionObj;

    public UISprite changelBtnBg;

    public OnClick onChannelClick;

    public OnClick onQustionClick;

    public NewLitmitDupItemView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        changelBtn = mTrans.Find("Btn").gameObject;

        nameLab = mTrans.Find("NameLabel").GetComponent<UILabel>();

        timeLab = mTrans.Find("TimeLabel").GetComponent<UILabel>();

        Logo = mTrans.Find("Logo").GetComponent<UISprite>();

        qustionObj = mTrans.Find("Question").gameObject;

        changelBtnBg = mTrans.Find("Btn/Background").GetComponent<UISprite>();

            
        changeState();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(changelBtn).onClick = btnsHander;
        MouseClickEvent.Get(qustionObj).onClick = btnsHander;
    }

    /// <summary>
    /// Both objects share this handler, so it dispatches on the clicked object's name, Btn or
    /// Question.
    /// </summary>
    private void btnsHander(GameObject source)
    {
        switch (source.name)
        {
            case "Btn":
                if (onChannelClick != null)
                    onChannelClick(this);
                break;
            case "Question":
                 if (onQustionClick != null)
                    onQustionClick(this);
                break;
        }

    }

    public List<ZhenConfig> VO
    {
        get
        {
            return vo;
        }
        set
        {
            vo = value;

            changeState();
        }
    }

    public ChannelTab state
    {
        get { return changeType; }
        set
        {
            changeState();
        }
    }

    /// <summary>
    /// Decides from the group's first config whether the group is open today.
    /// </summary>
    public void changeState()
    {
        if (vo.Count == 0)
            return;

        DateTime serverTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
        // DayOfWeek's hash code is its integer value, 0 for Sunday up to 6 for Saturday; Sunday
        // becomes 7 so the week runs 1 to 7. Example: Wednesday gives 3.
        string weekday = serverTime.DayOfWeek.GetHashCode() == 0 ? "7" : serverTime.DayOfWeek.GetHashCode().ToString();


        ZhenConfig item = vo[0];

        // Open when Cyclest is 0, or when it equals or contains the weekday digit. Example:
        // Cyclest 135 contains 3, so the group is open on Wednesday.
        bool state = (item.Cyclest == "0" || item.Cyclest == weekday || item.Cyclest.Contains(weekday));

        // The four Zhou types are open on every day.
        if (item.ZhenType == ZhenType.ZhouA || item.ZhenType == ZhenType.ZhouB || item.ZhenType == ZhenType.ZhouC || item.ZhenType == ZhenType.ZhouD)
        {
            state = true;
        }

        changeType = state ? ChannelTab.OK : ChannelTab.NOT;
        changelBtnBg.color = changeType == ChannelTab.NOT ? Color.gray : Color.white;
        // A closed group also disables its UIButton, not only its colour.
        changelBtn.GetComponent<UIButton>().enabled = changeType == ChannelTab.NOT ? false : true;
        changelBtn.transform.Find("Sprite").GetComponent<UISprite>().color = changeType == ChannelTab.NOT ? Color.gray : Color.white;
    }

    public delegate void OnClick(NewLitmitDupItemView param);

}
