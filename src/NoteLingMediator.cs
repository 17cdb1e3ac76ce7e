/*
 * Drives the spirit-infusion panel: it opens the panel on notification, turns button names from
 * the panel and its two sub-panels into actions, and sends the upgrade request. A notification
 * opens or refreshes the panel, and NoteLingView.OnMainCardChange then renders the chosen card and
 * sets setId, showBtn and the progress bar. OnClickBtn reads those three values to decide whether
 * an upgrade may be sent. After the request returns, the callback writes the new stone list and
 * level back into UIDataManager and renders the card again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using yIRC;

public class NoteLingMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "NoteLingMediator";
    /// <summary>
    /// Holds the card most recently passed in the body of an UPDATE_NOTELING_VIEW notification.
    /// </summary>
    private HeroConfig debrisVO;
    private NoteLingView view;
    private bool isLoading;
    private int totalNum;

    public NoteLingMediator() : base(MEDIATOR_NAME) 
    {
        _uiLayer = UIManager.Layer.Second;
    }

    // 单例
    public static readonly NoteLingMediator Instance = new NoteLingMediator();

    // 返回所有关心的通知
    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            "OPEN_NOTELING_VIEW",
            "UPDATE_NOTELING_VIEW"
        };
    }

    // 通知的回调方法
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_NOTELING_VIEW":      // 打开注灵界面
                OpenView();
                if (view != null)
                {
                    // Opening always resets the panel to the first card in the bag; the null check
                    // covers the case where the view has not been built yet.
                    view.OnMainCardChange(UIDataManager.Instance.Bag[0]);
                }
                break;
            case "UPDATE_NOTELING_VIEW":        // 更新卡片
                // The `as` cast yields null for a body that is not a HeroConfig, so the view then
                // takes its null branch and shows empty HP and attack labels.
                debrisVO = notification.Body as HeroConfig;
                view.OnMainCardChange(debrisVO);
                break;
        }
    }

    protected override void Init()
    {
        // Builds the view, stores it as both baseView and view, and renders Bag[0] before
        // base.Init, so the bag must hold at least one card at this point.
        go = UITool.FindUIGameObject("NoteLing", UITool.PanelType.Center);
        baseView = view = new NoteLingView(go);
        view.OnMainCardChange(UIDataManager.Instance.Bag[0]);
        base.Init();
    }

    protected override void Open()
    {
        // The hero news flag is cleared when friendBag is null or when the flag exists and is set;
        // the ContainsKey check keeps the indexer from throwing on a missing key.
        if (UIDataManager.Instance.friendBag == null || 
            (MainSceneManager.HasNews.ContainsKey(MainEum.MainNews.hero)&&MainSceneManager.HasNews[MainEum.MainNews.hero] == true))
        {
            MainSceneManager.SetHasNews(MainEum.MainNews.hero, false);
        }

        base.Open();
    }

    protected override void AddEvent()
    {
        // All three views share one handler, so GameObject names must stay distinct across them;
        // for example, "Button_close" closes the filter panel and "Button_Close1" closes the
        // source panel.
        view.onClickBtn = OnClickBtn;
        view.noteLingItemView.onClickBtn = OnClickBtn;
        view.noteLingComeCopy.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            case "Btn0":
                view.noteLingItemView.Show(true);
                break;
            case "Button":
                // The view sets showBtn to false once the card is at the highest level in the
                // upgrade table, so no stones are needed from that point on.
                if (view.showBtn == false)
                {
                    UITool.ShowFloatMsg("已到最高阶，无需获取材料");
                    return;
                }
                view.noteLingComeCopy.Show(true);
                break;
            case "Button_NoteLing":
                // The view sets the slider to held/required stones, or to 1 at max level. At max
                // level the first check therefore passes and the showBtn check below produces the
                // message instead.
                if (view.progressBar.value != 1)
                {
                    UITool.ShowFloatMsg("灵石不足，无法注灵");
                }
                else
                {
                    if (view.showBtn == false)
                    {
                        UITool.ShowFloatMsg("已到最高阶，无法注灵");
                        return;
                    }
                    // The loading overlay stays up until the request callback hides it.
                    isLoading = true;
                    UITool.ShowLoading(isLoading);
                    Cmds1.Zhuling(view.setId, (talents) =>
                    {
                        // The callback replaces the local stone list with the server's
                        // post-upgrade list and raises the level on the bag entry with the same
                        // _id. It then re-renders the card so the costs and preview reflect the
                        // new level.
                        UIDataManager.Instance.role.ZhuLingStone = talents.ZhuLingStoneListAfter;
                        SendNotification(NotifyDef.UPDATE_ZHULING_BAG);
                        UIDataManager.Instance.AddRewardData(talents, true, true);
                        HeroConfig temp = UIDataManager.Instance.Bag.Find(a => a._id == view.setId);
                        temp.ZhuLingLevel ++;
                        view.buff.Go();
                        // 更新这张卡
                        view.OnMainCardChange(temp);
                        UITool.ShowLoading(false);
                    });
                }
                break;
            case "Button_close":
                view.noteLingItemView.Show(false);
                break;
            case "Button_Close1":
                view.noteLingComeCopy.Show(false);
                break;
            case "Button_Confirm":
                view.noteLingComeCopy.Show(false);
                break;
            case "itemButton1":
                // Opens the dungeon panel on its time-limited tab and then hides the source panel.
                SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
                view.noteLingComeCopy.Show(false);
                break;
            case "itemButton2":
                // When a StrongeEnemy limit entry exists, both branches open the boss panel and
                // close all tips, only in a different order. Without the entry, the limit config's
                // description is shown instead. In every case the source panel is hidden.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.StrongeEnemy) == true)
                {
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.StrongeEnemy] == 1)
                    {
                        MainSceneManager.Instance.CloseAllTips();
                        SendNotification("Open_Boss");
                    }
                    else
                    {
                        SendNotification("Open_Boss");
                        MainSceneManager.Instance.CloseAllTips();
                    }
                }
                else
                {
                    UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.StrongeEnemy).Discribe);
                }
                view.noteLingComeCopy.Show(false);
                break;
            case "itemButton3":
                SendNotification("OPEN_NEWSHOP");
                view.noteLingComeCopy.Show(false);
                break;
            default:
                break;
        }
    }
}
