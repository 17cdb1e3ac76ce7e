/*
 * Mediator that opens and closes the guild emblem editor and sends the chosen emblem to the
 * server. An open notification carries a SetGuildIconVO. The mediator caches it and pushes it into
 * the view right away if the view exists, or in Init once the panel is built. On confirm, the
 * three ids selected in the view are joined into a comma-separated string. Depending on the view's
 * open type, that string either creates a guild from the cached creation data or modifies the
 * existing guild's icon. In both cases the guild window is then reopened on its MyGuild tab.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
public class GuildIconSettingMediator : BaseMediator
{
    public GuildIconSettingMediator() : base(MEDIATOR_NAME) { _uiLayer = UIManager.Layer.Second; mNotify = "OPEN_GUILD_ICON_SETTING"; }
    public static readonly GuildIconSettingMediator Instance = new GuildIconSettingMediator();

    public const string MEDIATOR_NAME = "GuildIconSettingMediator";

    private  GuildIconSettingView view;
    /// <summary>
    /// Cached so Init can apply it when the view is only built after the open notification has
    /// arrived.
    /// </summary>
    private SetGuildIconVO setIconVo;

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
		{

		};
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_GUILD_ICON_SETTING":
                // Only a non-empty Type overwrites lastNotify, so an open without a Type keeps the
                // earlier value.
                if (!String.IsNullOrEmpty(notification.Type)) { lastNotify = notification.Type; }
                SetGuildIconVO vo = (SetGuildIconVO)notification.Body;
                setIconVo = vo;
                // On the first open the view is still null, and Init applies setIconVo after
                // creating it.
                if (view != null) {
                    view.setVO(setIconVo);
                }
                this.OpenView(); 
                break;
			case "CLOSE_GUILD_ICON_SETTING":
				this.CloseView();
				break;
        }
    }


    protected override void Init()
    {
        go = UITool.FindUIGameObject("GuildIconSetting", UITool.PanelType.Center);
        baseView = view = new GuildIconSettingView(go);
        base.Init();
        // Applies the VO that HandleNotification cached before the view existed.
        view.setVO(setIconVo);
    }

    protected override void AddEvent()
    {
        // Routes the view's string button events to OnClickBtn, which switches on the button name.
        view.onClickBtn = OnClickBtn;

    }

    private int iconCode;
    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                this.Close();
                break;
            case "Btn_Confirm":
            {
                // Emblem format is icon id, shade id, color index; for example, ids 3, 7 and 12
                // give "3,7,12".
                string icon = view.ioncId[0].ToString() + ","+view.ioncId[1].ToString()+","+view.ioncId[2].ToString();
                switch(view.openType){
                      case GuildIconSettingView.OpenType.CreatRole:
                        // The icon is stored on the shared creation VO, and the request reads it
                        // back from there along with the cached name and description.
                        CearGuildVO.Instance.creatGuilDIcon = icon;
                        UITool.ShowLoading(true);
                        Cmds1.CreateSociaty(CearGuildVO.Instance.creatGuildName,String.Empty,CearGuildVO.Instance.creatGuilDes, CearGuildVO.Instance.creatGuilDIcon,
                        (obj) =>{
                                    Debug.Log("返回创建公会");
                                    UITool.ShowLoading(false);
                                    // The response pair supplies the new guild config as Key and
                                    // the role info as Value.roleInfo, and UPDATE_ROLE_INFO is
                                    // sent only after the role info is replaced so listeners see
                                    // the new values.
                                    UIDataManager.Instance.sociatyConfig = obj.Key;
                                    UIDataManager.Instance.role.RoleInfo = obj.Value.roleInfo;
                                    SendNotification("UPDATE_ROLE_INFO");
                                    CloseView();
                                    SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
                        },null);
                        break;
                    case GuildIconSettingView.OpenType.Setting:
                        UITool.ShowLoading(true);
                        // The guild's current description is sent again along with the new icon.
                        Cmds1.ModifySociatyInfo(string.Empty,UIDataManager.Instance.sociatyConfig.Desc, icon,
                        (obj) =>{
                                UIDataManager.Instance.sociatyConfig = obj;
                                UITool.ShowLoading(false);
                                CloseView();
                                SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
                        });
                        break;
                }
            }
                break;
        }
    }
}
