/*
 * PureMVC mediator for the arena challenge panel, reacting to the open, close, role-info-update
 * and refresh notifications it lists. Opening builds the panel through the base class and fills it
 * with the player's rank, remaining attempts and defence cards. It fetches the rival list when
 * none is cached, when the static refresh flag is set, or after 30 minutes of estimated server
 * time. The rival dictionary and its fetch time stay on the mediator, so reopening reuses them.
 * Challenging a rival checks remaining attempts, then chains two server requests (formation, then
 * talents) before sending OPEN_EMBATTLE.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class ChallengeMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "ChallengeMediator";
	/// <summary>
	/// Shared instance used by other code.
	/// </summary>
	public static readonly ChallengeMediator Instance = new ChallengeMediator();

	ChallengeView view;
	/// <summary>
	/// Server time of the last rival fetch, compared against the estimated current server time in
	/// InitMainView.
	/// </summary>
	DateTime dataServerTime;
	/// <summary>
	/// Null until the first fetch completes; a null value forces a fetch on the next open.
	/// </summary>
	Dictionary<int, Role> PvPRivalDic;

	private static bool _refresh = false;
	
	/// <summary>
	/// The setter also sets ChallengeRankView.refresh to true whatever value is assigned, so even
	/// the reset to false in InitMainView makes the ranking popup refetch on its next show.
	/// </summary>
	public static bool refresh
	{
		set
		{
			_refresh = value;
			ChallengeRankView.refresh = true;
		}
		get
		{
			return _refresh;
		}
	}

	public ChallengeMediator() : base(MEDIATOR_NAME)
	{
		_uiLayer = UIManager.Layer.First;
		mNotify = "OPEN_CHALLENGE";
	}
	//============================ 接口Impl ============================
	public override IList<string> ListNotificationInterests()
	{
		return new List<string>() {
			"OPEN_CHALLENGE",
			"CLOSE_CHALLENGE",
			"UPDATE_ROLE_INFO",
			"REFRESH_CHALLENGE",
		};
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "OPEN_CHALLENGE":
				OpenView();

				// The view field is assigned in Init, so the panel is filled only once a view
				// exists.
				if (view != null)
					initView();

				break;

			case "CLOSE_CHALLENGE":
				CloseView();
				break;

			case "UPDATE_ROLE_INFO":
				if (view != null)
					view.SetMainViewInfo(UIDataManager.Instance.role.jjcRank.ToString(), UIDataManager.Instance.role.RoleInfo.LeftJJCNum.ToString(), UIDataManager.Instance.role);
				break;

			case "REFRESH_CHALLENGE":
				// Sent by the panel's refresh button; fetches a new list without checking the 30
				// minute timer.
				GetPvPRivalList();
				break;
		}
	}

	protected override void Init()
	{
		go = UITool.FindUIGameObject("Challenge", UITool.PanelType.Center);
		baseView = view = new ChallengeView(this.go);
		recordLast = false;
		base.Init();
	}

	protected override void AddEvent()
	{
		view.onClickBtn = OnClickBtn;
	}

	void OnClickBtn(string btnName)
	{
		switch (btnName)
		{
			case "Btn_Close":
				Close();
				break;
		}
	}

	void initView()
	{
		InitMainView();
		// Marks the game as being in challenge PvP mode so later battle setup treats the fight as
		// an arena challenge.
		SceneControl.Instance.battleType = SceneControl.BattleType.Challenge;
		GameManager.GAMEMODE = GameManager.GameMODE.PVP;
	}
	void InitMainView()
	{
		view.SetMainViewInfo(UIDataManager.Instance.role.jjcRank.ToString(), UIDataManager.Instance.role.RoleInfo.LeftJJCNum.ToString(), UIDataManager.Instance.role);

		//第一次进入或刷新对手
		if (PvPRivalDic == null || refresh)
		{
			GetPvPRivalList();
			refresh = false;
		}
		//定时刷新
		else
		{
			// Estimates current server time as server ticks at sync plus local time elapsed since
			// sync; if 600 seconds passed locally since the sync, the result is the synced server
			// time plus 600 seconds.
			DateTime systemTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
			TimeSpan span = systemTime - dataServerTime;
			
			// The shared BattleMediator flag is set before requesting, so no new request starts
			// here while it stays true.
			if (span.TotalMinutes >= 30 && !BattleMediator.Instance.hasRespvpList)
			{
				BattleMediator.Instance.hasRespvpList = true;
				Debug.Log("开始请求对手列表........");
				GetPvPRivalList();
			}
		}
	}

	void GetPvPRivalList()
	{
		// The loading overlay is hidden in the callback once the list arrives.
		UITool.ShowLoading(true,true);

		Cmds1.GetPvPRivalList((data) =>
		{
			PvPRivalDic = data;

			view.SetChallengeRoles(PvPRivalDic);

			//保存请求的时间
			dataServerTime= new DateTime(UIDataManager.Instance.serverTicks);
			
			UITool.ShowLoading(false, true);
		});

	}

	public void ChallengeBtn(Role role)
	{
		if(role==null)
			Debug.Log("-------------------- challenge role is null! --------------------- melvifen ");
		else
			Debug.Log("-------------------- challenge role is! --------------------- melvifen " + role._id);
	
		// With zero attempts left a message box appears and no request is sent.
		if(UIDataManager.Instance.role.RoleInfo.LeftJJCNum <1)
		{
			UITool.ShowMsgBox("剩余挑战次数为0");
			Debug.Log("-------------------- 剩余挑战次数为0 ! --------------------- melvifen ");
			return ;
		}

		UITool.ShowLoading(true,true);

		// Formation and talents are requested in sequence; the loading overlay is hidden only
		// after the talents arrive, and the enemy data is stored in Global and DataSource before
		// the embattle screen opens.
		Cmds1.GetRoleZhen(role._id, (ZhenConfig zhenconfig) =>
				          {
			Global.ChallengeRole = role;
			DataSource.CurrentEnemyZhen = zhenconfig;
			Global.ChallengeRoleZhenConfig = zhenconfig;
			SceneControl.Instance.battleType = SceneControl.BattleType.Challenge;
			
			Cmds1.GetTalents(role._id, (List<TalentSimpleConfig> talents) =>
			                 {
		                         //初始化对手天赋
		                         UITool.ShowLoading(false,true);

				DataSource.ChallengeRoleTalent = UIDataManager.Instance.ChangeSimpleTalentConfig(talents);
						
				Global.ChallengeRole.Talents = talents;

				SendNotification("OPEN_EMBATTLE");
			});
		});

	}
}
