/*
 * Mediates the stage information panel on the second UI layer. OPEN_MAP_MESSAGE opens it and
 * remembers the sender's Type. While the panel is open, Update pushes the remaining attempt count
 * for the selected chapter and section to the view each frame. Guide notifications place a guide
 * pointer on the panel, and stage record updates are passed to the view. Only the close button has
 * an action, and it is blocked during the new-player guide.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;

using LitJson;
using System.Collections;
using UnityEngine;
using System;

/// <summary>
/// 关卡信息调解器
/// </summary>
public class MapMessageMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "MapMessageMediator";
    private MapMessageView view;
    private static Dictionary<string, int> enterCounts;
    private static Dictionary<string, int> buyCounts;
    /// <summary>
    /// 关卡信息的实例
    /// </summary>
    public static readonly MapMessageMediator Instance = new MapMessageMediator();

    /// <summary>
    /// Unlike MainUIMediator, it does not register with UIManager; it only sets its layer and
    /// opening notification.
    /// </summary>
    public MapMessageMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = NotifyDef.OPEN_MAP_MESSAGE;
       
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
        {
            NotifyDef.OPEN_MAP_MESSAGE,
            NotifyDef.ADD_BATTILE_GUILD,
            NotifyDef.ADD_FIGHT_GUILD,
            NotifyDef.UPDATA_STAGERECORD_INFO,
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_MAP_MESSAGE:
                // 打开 本界面之前的界面，通过发送的Type进行面板回溯。
                if (!string.IsNullOrEmpty(notification.Type))
                {
                    lastNotify = notification.Type;
                }


                OpenView();
                break;
            // Both guide notifications share addNewGuild, which picks the pointer position from
            // the current guide step. They are ignored until the view exists.
            case NotifyDef.ADD_BATTILE_GUILD:
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case NotifyDef.ADD_FIGHT_GUILD:
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case NotifyDef.UPDATA_STAGERECORD_INFO:
                if (view != null)
                {
                    view.UpdataStageRecod();
                }
                break;
            default:
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("MapMessage", UITool.PanelType.Center);
        baseView = view = new MapMessageView(go);
        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }
    /// <summary>
    /// Runs every frame: the attempts for the selected chapter and section are fetched again and
    /// passed to the view each time, and a debug line is logged per frame.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (view != null)
        {
            int chapterSelected = UIDataManager.Instance.chapterSelected;
            int sectionSelected = UIDataManager.Instance.sectionSelected;
            int times = UIDataManager.Instance.GetLevelLastTimes(chapterSelected, sectionSelected);
            Debug.Log("最后一张第八关次数是"+times);
            view.TimeShow(times, sectionSelected, chapterSelected);
        }
    }
    private void OnClickBtn(string btnName)
    {
        
        switch (btnName)
        {
            // 关闭界面
            case "Btn_Close":
                       
                // During the guide, the close button does nothing. Otherwise MoveToLastChapter is
                // reset before the panel closes.
                if (DataSource.newguide == true)
                {

                }
                else
                {
                    UIDataManager.Instance.MoveToLastChapter = false;
                    Close();
                }
              break;
            // Enter has no action in this mediator.
            case "Enter":
                  break;
           
          
     }
    }
   
    private void addNewGuild()
    {
        // Only the BATTLE_Step3 and Fighting3 steps get a pointer, and they differ only in x (413
        // versus 400) at y -528 on the panel's cached object. Any other step adds nothing.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step3)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(413f, -528f, 0f), 1, 1.5f, 0, string.Empty);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Fighting3)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(400f, -528f, 0f), 1, 1.5f, 0, string.Empty);
        }
    }
   
    
}
