/*
 * Keeps the main-screen player info panel in sync with the role data and handles clicks on its
 * head card. UpdateData pushes the nick, level, VIP and head card into the view. Picking a
 * different card sends SetHeadCard and updates local state in the callback.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;

public class PlayerInfoMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "PlayerInfoMediator";
    private PlayerInfoView view;
    public LimitIdEum LimitIdEum;


    public static readonly PlayerInfoMediator Instance = new PlayerInfoMediator();
    public PlayerInfoMediator() : base(MEDIATOR_NAME)
    {
        mNotify = NotifyDef.OPEN_PLAYERINFO_VIEW;
        _uiLayer = UIManager.Layer.MainUI;
        // Runs in the constructor, so creating the static Instance registers it as main UI.
        UIManager.Instance.RegisterMainUI(this);
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
        {
            NotifyDef.OPEN_PLAYERINFO_VIEW,
            NotifyDef.CLOSE_PLAYERINFO_VIEW,
            NotifyDef.UPDATE_ROLE_INFO,
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_PLAYERINFO_VIEW:
                OpenView();
                break;
            case NotifyDef.CLOSE_PLAYERINFO_VIEW:
                CloseView();
                break;
            case NotifyDef.UPDATE_ROLE_INFO:
                UpdateData();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("PlayerInfo", UITool.PanelType.Center);
        baseView = view = new PlayerInfoView(go);
        base.Init();
        // Fills the new view at once, because updates received while view was null were ignored.
        UpdateData();
    }

    protected void UpdateData()
    {
        if(view != null)
        {
            // Without a role there is nothing to show, and the view keeps its old values.
            if (UIDataManager.Instance.role == null)
            {
                return;
            }
            RoleInfo info = UIDataManager.Instance.role.RoleInfo;
            view.SetData(UIDataManager.Instance.role.Nick, info.Exp, info.LvExp, info.Level, info.VIP);
            view.heroItem.ResetItemVO(UIDataManager.Instance.HeadCard);
        }
    }

    protected override void AddEvent()
    {
        view.heroItem.onClick = OnClickHeroItem;
        view.heroItem.onVOChange = OnHeroItemChange;
    }

    private void OnHeroItemChange(BaseItem source)
    {
        if (source == null)
        {
            return;
        }
        HeroConfig tvo = source.itemVO as HeroConfig;
        // Only a hero config that differs from the current head card triggers a request; choosing
        // the same card again does nothing.
        if (tvo != null && UIDataManager.Instance.HeadCard._id != tvo._id)
        {
            Cmds1.SetHeadCard(tvo._id, delegate(RoleInfo roleInfo)
            {
                // The local role info and head card change only after the server replies;
                // UPDATE_BAG then lets bag views refresh.
                UIDataManager.Instance.role.RoleInfo = roleInfo;
                UIDataManager.Instance.HeadCard = tvo;
                SendNotification(NotifyDef.UPDATE_BAG);

                UITool.ShowFloatMsg(tvo.Name + "已设置为援助武将");
            });
        }
    }
    private void OnClickHeroItem(BaseItem source)
    {
        // 新手引导的卡牌点击  客户端就不发标志 打开更多菜单
        if (DataSource.newguide)
        {
            return;
        }
        // The clicked item becomes the body, which PopBoxMediator stores and hands to its hero
        // menu tab.
        SendNotification(NotifyDef.OPEN_HERO_MENU, source);
    }
}
