/*
 * Mediator for the bottom-right main menu. It registers itself as main UI in its constructor,
 * which runs when the static Instance is created. It opens and closes the menu on notifications,
 * redraws the guide arrow on three guide notifications and refreshes the tips on UPDATE_BAG.
 * Buttons Item0 to Item4 map to panel-opening notifications. While DataSource.newguide is set,
 * only the buttons matching the current NewGuildManager guide step respond, and the others just
 * log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
public class MainMenuMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "MainMenuMediator";

    public LimitIdEum LimitIdEum;

    public static readonly MainMenuMediator Instance = new MainMenuMediator();
    private MainMenuView view;

    public MainMenuMediator()
        : base(MEDIATOR_NAME)
    {
        mNotify = NotifyDef.OPEN_MAIN_MENU;
        _uiLayer = UIManager.Layer.MainUI;
        UIManager.Instance.RegisterMainUI(this);
    }

    //--------------------------------------------------------------
    public void ShowNewsTips(int index, bool isShow)
    {
        // Only indexes 1 to Count-1 are honoured, and index 0 is always ignored. Nothing happens
        // before Init has created the view.
        if (view != null && index > 0 && index < view.tipsSprite.Count)
        {
            view.tipsSprite[index].alpha = isShow ? 1 : 0;
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string> { NotifyDef.OPEN_MAIN_MENU, NotifyDef.CLOSE_MAIN_MENU, NotifyDef.ADD_STRENGTH_GUILD, NotifyDef.ADD_EVOlE_GUILD, NotifyDef.ADD_MAINREWARD_GUILD, NotifyDef.UPDATE_BAG };
    }

    public override void HandleNotification(INotification notification)
    {
        string notifyName = notification.Name;
        switch (notifyName)
        {
            case NotifyDef.OPEN_MAIN_MENU:
                OpenView();
                break;
            case NotifyDef.CLOSE_MAIN_MENU:
                CloseView();
                break;
            case NotifyDef.ADD_STRENGTH_GUILD:
                // view stays null until Init has run, so guide notifications that arrive earlier
                // are dropped.
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case NotifyDef.ADD_EVOlE_GUILD:
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case NotifyDef.ADD_MAINREWARD_GUILD:
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case NotifyDef.UPDATE_BAG:
                if (view != null)
                {
                    view.ChangeTips();
                }
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("MainMenu", UITool.PanelType.BottomRight);
        baseView = view = new MainMenuView(go);

        base.Init();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    //--------------------------------------------------------------

    private void OnHeroItemChange(BaseItem source)
    {
        // Sends SetHeadCard only when the item's hero differs from the current HeadCard. The reply
        // replaces the role info, stores the new head card and triggers UPDATE_BAG.
        if (source == null)
        {
            return;
        }

        HeroConfig vo = source.itemVO as HeroConfig;
        if (vo != null && UIDataManager.Instance.HeadCard != vo)
        {
            string cardId = vo._id;
    
            Cmds1.SetHeadCard(cardId, (RoleInfo roleInfo) =>
            {
                UIDataManager.Instance.role.RoleInfo = roleInfo;
                UIDataManager.Instance.HeadCard = vo;
                SendNotification(NotifyDef.UPDATE_BAG);
                UITool.ShowFloatMsg(vo.Name + "已设置为援助武将");
            }, null);
        }
    }



    private void OnClickHeroItem(BaseItem source)
    {
        // Hero menu clicks are ignored during the forced guide.
        if (DataSource.newguide)
        {
            return;
        }
        SendNotification(NotifyDef.OPEN_HERO_MENU , source);
    }

    private void OnBtnClicked(String btnName)
    {
        switch (btnName) {
            case "Item0":
                //武将  
              
                if (DataSource.newguide)
                {
                    // During the guide, Item0 works only at the strength or evolve step-2 actions,
                    // and it removes the guide arrow from the menu object.
                    if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step2 || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step2)
                    {
                        Facade.Instance.SendNotification(NotifyDef.OPEN_CHARACTAR);
                        NewGuildManager.Instance.removeGuild(view.cachedGO, true);
                        MainSceneManager.Instance.CloseAllTips();
                    }
                }
                else
                {
                    Facade.Instance.SendNotification(NotifyDef.OPEN_CHARACTAR);
                    MainSceneManager.Instance.CloseAllTips();
                }
                break;
            case "Item1":
                //每日任务
                if (DataSource.newguide)
                {
                    if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.MAIN_Awards2)
                    {
                        SendNotification(NotifyDef.OPEN_TASK);
                        NewGuildManager.Instance.removeGuild(view.cachedGO, true);
                        MainSceneManager.Instance.CloseAllTips();
                    }
                   
                }
                else
                {
                    // Outside the guide, opening tasks hides guide2 once the role is level 10 or
                    // higher and the local guide step is 12.
                    if (UIDataManager.Instance.role.RoleInfo.Level >= 10 && UIDataManager.Instance.localGuideStep == 12)
                    {
                        view.guide2.SetActive(false);
                    }
                   SendNotification(NotifyDef.OPEN_TASK);
                   MainSceneManager.Instance.CloseAllTips();
                }

                    break;
            
            case "Item2":
                //活动
                if (DataSource.newguide)
                {
                    Debug.Log("强制引导不可用");
                }
                else
                {
                   SendNotification(NotifyDef.OPEN_NEWACTIVITY);
                    MainSceneManager.Instance.CloseAllTips();
                }

                break;
            case "Item3":
                //友情点
                if (DataSource.newguide)
                {
                    Debug.Log("新手不可用");
                }
                else
                {
                    // The friend entry opens freely when no Friend limit is recorded. With a
                    // recorded limit it opens only while the count is above 0; otherwise the
                    // limit's description is shown in a message box.
                    if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Friend))
                    {
                        int limitCount = UIDataManager.Instance.role.LimitDic[LimitIdEum.Friend];
                        if (limitCount > 0)
                        {
                            if (limitCount == 1)
                            {
                            }
                            Facade.Instance.SendNotification(NotifyDef.OPEN_FRIEND);
                            MainSceneManager.Instance.CloseAllTips();
                        }
                        else
                        {
                            UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Friend).Discribe);
                        }
                    }
                    else
                    {
                        Facade.Instance.SendNotification(NotifyDef.OPEN_FRIEND);
                        MainSceneManager.Instance.CloseAllTips();
                    }
                } 
                break;
            case "Item4":
                //灵弩
                if (DataSource.newguide)
                {
                    Debug.Log("强制引导不可用");
                }
                else
                {
                    SendNotification(NotifyDef.OPEN_NOTELING_VIEW);
                    MainSceneManager.Instance.CloseAllTips();
                }
                break;
            
                
        }
        
    }


    /// <summary>
    /// Adds the menu guide arrow at (-460,150,0) for the strength and evolve step-2 actions and at
    /// (-329,150,0) for MAIN_Awards2. Any other guide action adds no arrow.
    /// </summary>
    private void addNewGuild()
    {
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step2)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(-460, 150, 0), 2, 1.5f, ingoreDistance: 0, layername: string.Empty);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step2)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(-460, 150, 0), 2, 1.5f, ingoreDistance: 0, layername: string.Empty);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.MAIN_Awards2)
        { 
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(-329, 150, 0), 2, 1.5f, ingoreDistance: 0, layername: string.Empty);
        }
    } 
}
