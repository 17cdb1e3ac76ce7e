/*
 * Opens and closes the activity window in response to two notifications. Init builds a
 * NewActivityPanel and fetches two lists from Cmds1, and their callbacks fill the panel's pages.
 * Button names forwarded by the panel become tab switches, a close, or a horizontal scroll of the
 * tab strip. The movEnd field is shared by OnClickBtn and MoveCOmplete and blocks further scroll
 * clicks while a tween is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewActivityMediator : BaseMediator
{
    /// <summary>
    /// 单例类实例
    /// </summary>
    public static readonly NewActivityMediator Instance = new NewActivityMediator();

    /// <summary>
    /// 中介者名字
    /// </summary>
    public new const string MEDIATOR_NAME = "NewActivityMediator";

    /// <summary>
    /// 模块根视图
    /// </summary>
    private NewActivityPanel view;

    private bool isLoading = false;
    /// <summary>
    /// Holds the list from GetActivityList after it has been sorted in place.
    /// </summary>
    private List<ActivityConfig> activtyList;

    private List<SevenActivityListConfig> sevenActivityList;
    /// <summary>
    /// False from the moment a scroll starts until MoveCOmplete runs at the end of the 0.4 second
    /// move tween.
    /// </summary>
    bool movEnd = true;

    /// <summary>
    /// 构造函数
    /// </summary>
    public NewActivityMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_NEWACTIVITY";
    }

    /// <summary>
    /// 模块当前关注的所有的系统通知编号的列表 
    /// </summary>
    /// <returns></returns>
    public override IList<string> ListNotificationInterests()
    {
        return new List<string>(){"OPEN_NEWACTIVITY",
                                 "CLOSE_NEWACTIVITY"};
    }

    /// <summary>
    ///  处理接收到的系统通知
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_NEWACTIVITY":
                OpenView();
                // view is assigned only in Init; when it exists, every open resets the panel to
                // tab 0.
                if (view != null)
                {
                    view.showVipTapy(0);
                    
                }
                break;
            case "CLOSE_NEWACTIVITY":
                CloseView();

                break;


        }
    }
    //-------------------------------------	

    /// <summary>
    /// 模块逻辑初始化
    /// </summary>
    protected override void Init()
    {
        go = UITool.FindUIGameObject("NewActivity", UITool.PanelType.Center);
        baseView = view = new NewActivityPanel(go);
        // The loading indicator is switched off in the GetSevenActiveList callback, not in the
        // activity list callback.
        UITool.ShowLoading(true);
        base.Init();
        Cmds1.GetActivityList((list) =>
        {
            activtyList = list;
            // With an empty list, only the message is shown and creatActivity is never called, so
            // those pages stay unfilled.
            if (activtyList.Count == 0)
            {
                UITool.ShowFloatMsg("暂无活动");
            }
            else
            {
                activtyList.Sort((a1, a2) =>
                {
                    // Later OpenTime comes first and ties go to the smaller _id. For example,
                    // OpenTime 5 sorts before 3, and two entries with OpenTime 5 order by _id.
                    var num = -a1.OpenTime.CompareTo(a2.OpenTime);
                    if (num == 0)
                    {
                        return a1._id.CompareTo(a2._id);
                    }
                    return num;
                });
                view.creatActivity(activtyList);
            }
        }, null);
        Cmds1.GetSevenActiveList((lists) =>
        {
            UITool.ShowLoading(false);
            sevenActivityList = lists;
            view.creatSeven(sevenActivityList);
        }, null);
    }

    /// <summary>
    /// 注册事件方法
    /// </summary>
    protected override void AddEvent()
    {
        // The panel calls this with the name of the clicked button GameObject, so the case labels
        // below must match those object names.
        view.onClickBtn = OnClickBtn;
    }


    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            case "Btn_firstPunch":
                view.showVipTapy(0);
                break;
            case "Btn_tili":
                view.showVipTapy(1);
                break;
            case "Btn_level":
                view.showVipTapy(2);
                break;
            case "Btn_qiri":
                view.showVipTapy(3);
                // The qiri tab also calls setinfo(1) on the panel's newQiRi each time it is
                // selected.
                view.newQiRi.setinfo(1);
                break;
            case "Btn_jihuoma":
                view.showVipTapy(4);
                break;
            case "Button_Left":
                // Clicks during a running scroll are dropped rather than queued.
                if (!movEnd)
                {
                    return;
                }
                movEnd = false;
                // Adds 220 to the x position, capped at -1.7. For example, -100 becomes -1.7 and
                // -224.4 becomes -4.4.
                float valAdd = view.panel.transform.localPosition.x + 220 > -1.7f ? -1.7f : view.panel.transform.localPosition.x + 220;
                LeanTween.moveLocalX(view.panel, valAdd, 0.4f).onComplete = MoveCOmplete;
                // clipOffset.x is tweened to the negated target alongside the move, so the clip
                // region shifts opposite to the panel.
                LeanTween.value(view.panel,value, view.panel.GetComponent<UIPanel>().clipOffset.x,-valAdd,0.4f);
                break;
            case "Button_Right":
                if (!movEnd)
                {
                    return;
                }
                movEnd = false;
                // Subtracts 220, floored at -224.4. For example, -1.7 becomes -221.7 and -100
                // becomes -224.4.
                float valSub = view.panel.transform.localPosition.x - 220 < -224.4f ? -224.4f : view.panel.transform.localPosition.x - 220;
                LeanTween.moveLocalX(view.panel, valSub, 0.4f).onComplete = MoveCOmplete;
                LeanTween.value(view.panel, value, view.panel.GetComponent<UIPanel>().clipOffset.x, -valSub, 0.4f);
                break;
        }
    }

    /// <summary>
    /// Per-tick callback of the LeanTween.value calls. It writes the tweened value into
    /// clipOffset.x and sets y to 0.
    /// </summary>
    void value(float val)
    {
        view.panel.GetComponent<UIPanel>().clipOffset = new Vector2(val,0);
    }

    private void MoveCOmplete()
    {
        movEnd = true;
    }
}
