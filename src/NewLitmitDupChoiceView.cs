/*
 * Shows the difficulty choices of one time-limited dungeon group and starts a battle when the
 * player picks one. Show(true) sorts DataSource.SelectLitmitDup by level limit and copies the
 * first four entries into the item views. It then shows the first entry's remaining tries and
 * starts a one-second timer that counts down the group's cooldown; Show(false) stops that timer.
 * Each item view forwards its button click to itemClik, which checks level, cooldown and remaining
 * tries before it writes DataSource.CurrentEnemyZhen and sends the notifications that leave this
 * screen. The cooldown is measured against a server-corrected clock built from UIDataManager's
 * stored tick pair.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class NewLitmitDupChoiceView : BaseView
{
    /// <summary>
    /// Number of item slots under Panel, named item1 to item4; showItem ignores list entries past
    /// this count.
    /// </summary>
    private const int TotalItem = 4;

    private List<LitmitDupChoiceItemView> items = null;

    /// <summary>
    /// Item that is currently highlighted, so the next valid pick can clear its flag before setting
    /// its own.
    /// </summary>
    private LitmitDupChoiceItemView lastItem;

    private ZhenConfig selectVo = null;

    public UILabel LeftNum;
    public UILabel LeftTime;

    public GameObject leftGameObj;
    private GameObject closeBtn;
    /// <summary>
    /// Remaining cooldown from the latest check; it is negative once the cooldown has passed.
    /// </summary>
    System.TimeSpan tspan3;

    public NewLitmitDupChoiceView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Button_Close").gameObject;

        items = new List<LitmitDupChoiceItemView>();
        // The loop runs from 1 so that i matches the 1-based child names item1 to item4.
        for (int i = 1; i < TotalItem + 1; i++)
        {
            LitmitDupChoiceItemView item = new LitmitDupChoiceItemView(mTrans.Find("Panel/item" + i).gameObject);
            item.onClick = new LitmitDupChoiceItemView.OnClick(itemClik);
            items.Add(item);
        }

        LeftNum = mTrans.Find("LeftNum/valueLab").GetComponent<UILabel>();
        LeftTime = mTrans.Find("LeftTime/valueLab").GetComponent<UILabel>();
        leftGameObj = mTrans.Find("LeftTime").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button_Close":
                Show(false);
                break;
        }
    }

    /// <summary>
    /// Handles a click on one difficulty entry. The checks run in the order level, cooldown,
    /// remaining tries, and each failure shows a floating message and returns. A click on an item
    /// without a VO does nothing.
    /// </summary>
    private void itemClik(LitmitDupChoiceItemView value)
    {

        if (value.VO != null)
        {
            if (value.VO.LevelLimit > UIDataManager.Instance.role.RoleInfo.Level)
            {
                UITool.ShowFloatMsg("该难度达到" + value.VO.LevelLimit + "级开放");
                return;
            }

            if (UIDataManager.Instance.role.RoleInfo.FightZhenTiks.ContainsKey(value.VO.ZhenType))
            {
                // Device UTC ticks shifted by serverTicks minus localTicks: if the server was 60
                // seconds ahead when the pair was stored, this time is 60 seconds later than the
                // device clock.
                DateTime utcNow = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
                // The cooldown ends ZhenTimeSpan seconds after the stored tick value for this
                // ZhenType; a type with no entry in FightZhenTiks has no cooldown.
                DateTime limitoutTime = new DateTime(UIDataManager.Instance.role.RoleInfo.FightZhenTiks[value.VO.ZhenType]).ToLocalTime().AddSeconds(value.VO.ZhenTimeSpan);
                tspan3 = limitoutTime - utcNow;

                if (tspan3.TotalSeconds > 0)
                {
                    UITool.ShowFloatMsg("挑战时间冷却中，不可挑战");
                    return;
                }

            }



            // The selection and DataSource.CurrentEnemyZhen are updated before the tries check
            // below, so an entry with zero tries still becomes the current one.
            showChoiceDupInfo(value.VO);

            if (lastItem != null)
                lastItem.select = false;

            lastItem = value;
            selectVo = value.VO;
            value.select = true;
            Log.Cly("xxxxxxxxxxxxxCurrentEnemyZhen", "");
            DataSource.CurrentEnemyZhen = value.VO;
            if (DataSource.CurrentEnemyZhen.LastNum == 0)
            {
                UITool.ShowFloatMsg("挑战次数已经用完");
                return;
            }
            if (DataSource.CurrentEnemyZhen.LevelLimit <= UIDataManager.Instance.role.RoleInfo.Level)
            {
                // CLOSE_DUP goes out first, then game mode and battle type are set, and only after
                // that is OPEN_MAP_MESSAGE sent.
                Facade.Instance.SendNotification("CLOSE_DUP");
                GameManager.GAMEMODE = GameManager.GameMODE.LIMIT;
                SceneControl.Instance.battleType = SceneControl.BattleType.TimeLimitDup;
                Facade.Instance.SendNotification("OPEN_MAP_MESSAGE");
            }
            else
            {
                UITool.ShowFloatMsg("该副本要到" + DataSource.CurrentEnemyZhen.LevelLimit.ToString() + "级开放");
            }
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // Sorting in place changes DataSource.SelectLitmitDup itself, and checkTime relies on
            // that: its entry 0 is the one with the lowest level limit.
            DataSource.SelectLitmitDup.Sort(SortBylevel);

            showItem(DataSource.SelectLitmitDup);
        }
        else
        {
            // Stops the countdown that showItem registered.
            TimerMgr.Instance.RemoveCallBack(checkTime, TimerMgr.RepeatType.OneSecond);
        }
    }

    private void showItem(List<ZhenConfig> value)
    {
        // An empty list leaves the slots, the tries label and the timer untouched.
        if (value.Count == 0)
        {
            return;
        }
        int count = value.Count;

        for (int i = 0; i < count; i++)
        {

            if (i > TotalItem - 1)
            {
                break;
            }

            items[i].VO = value[i];
        }

        ZhenConfig dupPackConfig = value[0];

        showChoiceDupInfo(dupPackConfig);

        // Runs once right away so the label is correct before the first timer tick.
        checkTime();

        TimerMgr.Instance.AddCallBack(checkTime, TimerMgr.RepeatType.OneSecond);
    }

    /// <summary>
    /// Sorts ascending by LevelLimit, and a pair with a null side compares equal. Example: limits
    /// 30 and 10 return 1, so 10 sorts first.
    /// </summary>
    private static int SortBylevel(ZhenConfig a, ZhenConfig b)
    {
        if (a != null && b != null)
        {
            if (a.LevelLimit < b.LevelLimit)
                return -1;

            else if (a.LevelLimit > b.LevelLimit)
                return 1;
        }
        return 0;
    }


    /// <summary>
    /// Redraws the cooldown label for the group's first entry. It starts from a hidden 00:00:00 row
    /// and removes its own callback when there is no cooldown record or the cooldown has run out.
    /// </summary>
    private void checkTime()
    {
        ZhenConfig value = DataSource.SelectLitmitDup[0];

        LeftTime.text = "00:00:00";
        leftGameObj.SetActive(false);
        if (!UIDataManager.Instance.role.RoleInfo.FightZhenTiks.ContainsKey(value.ZhenType))
        {
            TimerMgr.Instance.RemoveCallBack(checkTime, TimerMgr.RepeatType.OneSecond);
            return;
        }

        DateTime utcNow = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
        DateTime limitoutTime = new DateTime(UIDataManager.Instance.role.RoleInfo.FightZhenTiks[value.ZhenType]).ToLocalTime().AddSeconds(value.ZhenTimeSpan);
        tspan3 = limitoutTime - utcNow;

        // Only the Hours, Minutes and Seconds components are shown. Example: 5 seconds left gives
        // 00:00:05.
        LeftTime.text = string.Format("{0:00}:{1:00}:{2:00}", tspan3.Hours, tspan3.Minutes, tspan3.Seconds);

        leftGameObj.SetActive(true);

        // After expiry the span and its components are negative, so -5 seconds formats as
        // 00:00:-05; the minus sign marks the end of the cooldown.
        if (LeftTime.text.IndexOf("-") != -1)
        {
            leftGameObj.SetActive(false);
            LeftTime.text = "00:00:00";
            TimerMgr.Instance.RemoveCallBack(checkTime, TimerMgr.RepeatType.OneSecond);
        }
    }

    private void showChoiceDupInfo(ZhenConfig config)
    {
        // Tries left for the given entry, followed by a unit suffix.
        LeftNum.text = config.LastNum.ToString() + "次";
    }

}
/// <summary>
/// 条目view
/// </summary>
public class LitmitDupChoiceItemView : BaseView
{
    private ZhenConfig vo;

    public UIButton button;
    public GameObject buttonObj;

    public OnClick onClick;

    public UILabel LeftPoint;

    public enum ChannelTab
    {
        FINISH,
        OK,
        NOT
    }

    /// <summary>
    /// Starts as OK; changeState only sets OK or NOT, and FINISH is never assigned in this class.
    /// </summary>
    private ChannelTab changeType = ChannelTab.OK;

    public LitmitDupChoiceItemView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        button = mTrans.Find("Button").GetComponent<UIButton>();
        buttonObj = mTrans.Find("Button").gameObject;
        LeftPoint = mTrans.Find("LeftPoint/valueLab").GetComponent<UILabel>();
        changeState();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(buttonObj).onClick = new MouseClickEvent.MouseClick(bgClickHander);
    }

    /// <summary>
    /// Passes this item to the handler that the choice view put in onClick; with no handler the
    /// click is dropped.
    /// </summary>
    private void bgClickHander(GameObject source)
    {
        if (onClick != null)
        {
            onClick(this);
        }

    }

    private void btnsHander(GameObject source)
    {

        switch (source.name)
        {
            case "Btn":
                break;
        }

    }

    public ZhenConfig VO
    {
        get
        {
            return vo;
        }
        set
        {


            // value must be non-null, because its Fatigue is written to the label right away
            // before the button colour is refreshed.
            vo = value;
            LeftPoint.text = vo.Fatigue.ToString();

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
    /// Greys the button and its Sprite child when the role's level is below LevelLimit. Example:
    /// LevelLimit 30 at level 25 gives NOT and gray, and at level 30 gives OK and white. Does
    /// nothing before a VO is set.
    /// </summary>
    public void changeState()
    {
        if (vo == null)
            return;

        bool state = vo.LevelLimit <= UIDataManager.Instance.role.RoleInfo.Level;

        changeType = state ? ChannelTab.OK : ChannelTab.NOT;

        button.defaultColor = changeType == ChannelTab.NOT ? Color.gray : Color.white;
        button.transform.Find("Sprite").GetComponent<UISprite>().color = changeType == ChannelTab.NOT ? Color.gray : Color.white;

    }

    public bool select
    {
        set
        {
        }
    }

    public delegate void OnClick(LitmitDupChoiceItemView param);

}
