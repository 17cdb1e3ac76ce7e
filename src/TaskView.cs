/*
 * A task panel with four tabs (main, daily, achievement and designation), each shown as a
 * one-per-row ClipView of TaskItem rows. SetTaskData sorts each tab's list, lights that tab's tip
 * sprite when a task has IsFinish 1 or 3, and reports the combined main and daily flag to
 * MainSceneManager. ShowTab hides all four lists and shows only the chosen one, scrolled to the
 * top; Show reopens currTab. Button clicks are forwarded by GameObject name through onClickBtn.
 * Row clicks go to the callback given to SetTaskItemClickCallback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TaskView : BasePanel
{
    public enum Tab
    {
        MainTask = 0,
        DayTask = 1,
        Achieve = 2,
        Designation = 3,
    }

    public StringDelegate onClickBtn;
    public GameObject guide;
    private GameObject closeBtn;
    private GameObject dayTaskBtn;
    public GameObject mainTaskBtn;
    private GameObject achieveBtn;
    private GameObject designationBtn;
    private GameObject menuGO;
    /// <summary>
    /// Indexed like Tab: entry 0 belongs to MainTask, 1 to DayTask, 2 to Achieve and 3 to
    /// Designation. All entries start hidden with alpha 0.
    /// </summary>
    private List<UISprite> tipsSprite;
    /// <summary>
    /// Points to whichever panel most recently ran InitStatic.
    /// </summary>
    public static TaskView Instance;

    private ClipView dayTaskView;
    private ClipView mainTaskView;
    private ClipView achieveView;
    private ClipView designationView;
    /// <summary>
    /// True when the main or daily tab has a task that lights its tip; the achievement and
    /// designation tabs do not affect it.
    /// </summary>
    private bool showTips;

    public TaskView(GameObject go)
        : base(go)
    {

    }

    public GameObject cachedGO
    {
        get
        {
            return mGO;
        }
    }

    public Tab currTab { get; set; }

    protected override void InitStatic()
    {
        guide = mTrans.Find("Tab/Menu/Guide").gameObject;
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        menuGO = mTrans.Find("Tab/Menu").gameObject;
        tipsSprite = new List<UISprite>();

        mainTaskBtn = menuGO.transform.Find("Btns/MainTask").gameObject;
        tipsSprite.Add(menuGO.transform.Find("Btns/Sprite_tips2").GetComponent<UISprite>());
        tipsSprite[0].alpha = 0;

        dayTaskBtn = menuGO.transform.Find("Btns/DayTask").gameObject;
        tipsSprite.Add(menuGO.transform.Find("Btns/Sprite_tips1").GetComponent<UISprite>());
        tipsSprite[1].alpha = 0;

        achieveBtn = menuGO.transform.Find("Btns/Achieve").gameObject;
        tipsSprite.Add(menuGO.transform.Find("Btns/Sprite_tips3").GetComponent<UISprite>());
        tipsSprite[2].alpha = 0;

        designationBtn = menuGO.transform.Find("Btns/Designation").gameObject;
        tipsSprite.Add(menuGO.transform.Find("Btns/Sprite_tips4").GetComponent<UISprite>());
        tipsSprite[3].alpha = 0;

        dayTaskView = new ClipView(mTrans.Find("Tab/DayTask").gameObject);
        dayTaskView.createItem = CreateItem;
        dayTaskView.Padding = new Vector2(5, 5);
        dayTaskView.MaxPerLine = 1;

        mainTaskView = new ClipView(mTrans.Find("Tab/MainTask").gameObject);
        mainTaskView.createItem = CreateItem;
        mainTaskView.Padding = new Vector2(5, 5);
        mainTaskView.MaxPerLine = 1;

        Instance = this;

        achieveView = new ClipView(mTrans.Find("Tab/Achieve").gameObject);
        achieveView.createItem = CreateItem;
        achieveView.Padding = new Vector2(5, 5);
        achieveView.MaxPerLine = 1;

        designationView = new ClipView(mTrans.Find("Tab/Designation").gameObject);
        designationView.createItem = CreateItem;
        designationView.Padding = new Vector2(5, 5);
        designationView.MaxPerLine = 1;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        TaskItem item = new TaskItem(itemGO, itemVO);
        return item;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(dayTaskBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(mainTaskBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(achieveBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(designationBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// The handler receives the clicked GameObject's name, such as "Btn_Close" or "DayTask". With
    /// no listener, the click is ignored.
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    /// <summary>
    /// Must run after InitStatic, because it writes into the four ClipViews created there.
    /// </summary>
    public void SetTaskItemClickCallback(BaseItem.OnClick callback)
    {
        mainTaskView.onClickItem = callback;
        dayTaskView.onClickItem = callback;
        achieveView.onClickItem = callback;
        designationView.onClickItem = callback;
    }

    public void SetTaskData(Dictionary<int, List<TaskTableConfig>> currTasks)
    {
        // Every tab that is missing from the dictionary, and every tab when the dictionary is
        // null, shares this one empty list.
        List<TaskTableConfig> emptyList = new List<TaskTableConfig>();
        List<TaskTableConfig> tasks;

        tasks = currTasks != null && currTasks.ContainsKey(0) ? currTasks[0] : emptyList;
        if (tasks != null)
        {
            // The sort runs in place, so the caller's lists are reordered too.
            tasks.Sort(SortTaskByFinish);
        }
        tipsSprite[0].alpha = CheckTipsShow(tasks) ? 1 : 0;
        showTips = tipsSprite[0].alpha == 1;
        mainTaskView.ResetAllItem<TaskTableConfig>(tasks);

        tasks = currTasks != null && currTasks.ContainsKey(1) ? currTasks[1] : emptyList;
        // Without a DailyTask entry in the role's limit table, the daily list becomes null, and
        // its tip sprite stays off.
        if (!UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.DailyTask))
        {
            tasks = null;
        }
        if (tasks != null)
        {
            tasks.Sort(SortTaskByFinish);
        }
        tipsSprite[1].alpha = CheckTipsShow(tasks) ? 1 : 0;
        // Keeps a true result from the main tab, so the daily tab can only turn the flag on.
        if (!showTips)
        {
            showTips = tipsSprite[1].alpha == 1;
        }
        dayTaskView.ResetAllItem<TaskTableConfig>(tasks);

        tasks = currTasks != null && currTasks.ContainsKey(2) ? currTasks[2] : emptyList;
        if (tasks != null)
        {
            tasks.Sort(SortTaskByFinish);
        }
        tipsSprite[2].alpha = CheckTipsShow(tasks) ? 1 : 0;
        achieveView.ResetAllItem<TaskTableConfig>(tasks);

        tasks = currTasks != null && currTasks.ContainsKey(3) ? currTasks[3] : emptyList;
        if (tasks != null)
        {
            tasks.Sort(SortTaskByFinish);
        }
        tipsSprite[3].alpha = CheckTipsShow(tasks) ? 1 : 0;
        designationView.ResetAllItem<TaskTableConfig>(tasks);

        // CheckTaskTipsShow returns false, so this line only logs that value.
        Log.Cly(CheckTaskTipsShow() + " CheckTaskTipsShow()");
        // Passes showTips to MainSceneManager.SetHasNews together with the fixed id 12.
        MainSceneManager.SetHasNews(12, showTips);
    }

    private bool CheckTaskTipsShow()
    {
        return false;
    }

    private bool CheckTipsShow(List<TaskTableConfig> taskList)
    {
        if (taskList != null)
        {
            for (int i = 0, count = taskList.Count; i < count; i++)
            {
                // Only IsFinish values 1 and 3 count, and the first match ends the scan.
                if (taskList[i].IsFinish == 1 || taskList[i].IsFinish == 3)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            int guideStep = UIDataManager.Instance.localGuideStep;
            int level = UIDataManager.Instance.role.RoleInfo.Level;
            // The guide marker is activated only at local guide step 12 when the role is level 10
            // or higher.
            if (guideStep == 12 && level >= 10)
            {
                guide.SetActive(true);
            }
            ShowTab(currTab);
        }
    }

    public void ShowTab(Tab tab)
    {
        // currTab is stored so that a later Show(true) reopens this tab.
        currTab = tab;
        menuGO.SetActive(true);
        dayTaskView.Show(false);
        mainTaskView.Show(false);
        achieveView.Show(false);
        designationView.Show(false);
        switch (tab)
        {
            case Tab.DayTask:
                dayTaskView.Show(true);
                dayTaskView.ScrollValue = 0.0f;
                break;
            case Tab.MainTask:
                mainTaskView.Show(true);
                mainTaskView.ScrollValue = 0.0f;
                break;
            case Tab.Achieve:
                achieveView.Show(true);
                achieveView.ScrollValue = 0.0f;
                break;
            case Tab.Designation:
                designationView.Show(true);
                designationView.ScrollValue = 0.0f;
                break;
        }
    }

    /// <summary>
    /// Orders tasks by IsFinish from high to low, so values 0, 3, 1 sort to 3, 1, 0. A null entry
    /// compares equal to everything.
    /// </summary>
    private static int SortTaskByFinish(TaskTableConfig a, TaskTableConfig b)
    {
        if (a != null && b != null)
        {
            if (a.IsFinish < b.IsFinish)
            {
                return 1;
            }
            if (a.IsFinish > b.IsFinish)
            {
                return -1;
            }
        }
        return 0;
    }
}
