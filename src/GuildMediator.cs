/*
 * Mediates the guild panel as a singleton bound to OPEN_GUID. OPEN_GUID picks the tab from the
 * notification body, using MyGuild when the body is null. It then reopens an existing view, or on
 * first open loads the player's guild before showing. OPEN_GUILD_ICON_SETTING switches a live view
 * to icon setting with the given SetGuildIconVO. UPDATA_GUILD_INFO refreshes MyGuildView from the
 * cached sociatyConfig. Init builds the GuildView, copies currTab into it and sets hasInit.
 */
using System;
using System.Collections.Generic;
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GuildMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "GuildMediator";

	public static readonly GuildMediator Instance = new GuildMediator();

	private GuildView view;

	private GuildView.Tab currTab;

	private GuildView.MainTab currMainTab;

	private GuildData data;

	private bool hasInit;

	private GuildView.Tab defattab;

	public GuildMediator()
		: base("GuildMediator")
	{
		_uiLayer = UIManager.Layer.First;
		mNotify = "OPEN_GUID";
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "OPEN_GUID", "OPEN_GUILD_ICON_SETTING", "UPDATA_GUILD_INFO" };
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case "OPEN_GUID":
			Log.Cly("OPEN_GUILD");
			// Closing first means a repeated OPEN_GUID while the panel is open reopens it on the
			// newly requested tab.
			if (view != null)
			{
				Close();
			}
			if (!string.IsNullOrEmpty(notification.Type))
			{
				lastNotify = notification.Type;
			}
			// A non-null body must be a boxed GuildView.Tab, otherwise the unboxing cast throws
			// InvalidCastException.
			currTab = ((notification.Body == null) ? GuildView.Tab.MyGuild : ((GuildView.Tab)notification.Body));
			if (view != null)
			{
				// Once initialised, a null body keeps the view's previous tab instead of forcing
				// MyGuild.
				if (!hasInit || notification.Body != null)
				{
					view.currTab = currTab;
				}
				OpenView();
			}
			else
			{
				CheckGetdata();
			}
			break;
		case "OPEN_GUILD_ICON_SETTING":
		{
			SetGuildIconVO vo = (SetGuildIconVO)notification.Body;
			// Ignored if the view was never built.
			if (view != null)
			{
				Log.Cly("open guidSeting");
				view.currTab = GuildView.Tab.GuildIconSetting;
				view.guildIconSettingView.setVO(vo);
				view.Show(true);
			}
			break;
		}
		case "UPDATA_GUILD_INFO":
			if (view != null)
			{
				view.myGuildView.SetVO(UIDataManager.Instance.sociatyConfig);
			}
			break;
		}
	}

	protected override void Init()
	{
		go = UITool.FindUIGameObject("Guild", UITool.PanelType.Center);
		baseView = (view = new GuildView(go));
		view.currTab = currTab;
		recordLast = false;
		base.Init();
		hasInit = true;
	}

	protected override void AddEvent()
	{
		view.onClickCloseBtn = OnClickCloseBtn;
	}

	private void OnClickCloseBtn()
	{
		// Closing from the guild list returns to MyGuild when the player has a guild; otherwise
		// the panel closes.
		if (view.currTab == GuildView.Tab.GuildList && UIDataManager.Instance.sociatyConfig != null)
		{
			SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
		}
		else
		{
			Close();
		}
	}

	protected override void Open()
	{
		// Marks the mediator open before showing, then refreshes, registers with UIManager
		// (recordLast is false from Init) and raises the panel to the top.
		_isOpen = true;
		baseView.Show(true);
		UpdateView();
		UIManager.Instance.RegisterDisplay(this, recordLast);
		SetToTop();
	}

	private void CheckGetdata()
	{
		// Uses the cached guild when present; otherwise it requests it, and a null CreaterId means
		// the player has no guild, which selects the GuildList tab. currTab is assigned before
		// OpenView because Init copies currTab into a newly built view.
		if (UIDataManager.Instance.sociatyConfig != null)
		{
			OpenView();
			view.myGuildView.SetVO(UIDataManager.Instance.sociatyConfig);
			return;
		}
		UITool.ShowLoading(true);
		Cmds1.GetMySociaty(delegate(SociatyConfig data)
		{
			UITool.ShowLoading(false);
			if (data.CreaterId == null)
			{
				UIDataManager.Instance.sociatyConfig = null;
				currTab = GuildView.Tab.GuildList;
				OpenView();
			}
			else
			{
				UIDataManager.Instance.sociatyConfig = data;
				currTab = GuildView.Tab.MyGuild;
				OpenView();
			}
		}, null);
	}
}
