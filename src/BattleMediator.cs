/*
 * Mediator for the chapter screen. On UPDATE_ROLE_INFO it reads the last chapter and stage for
 * Normal or Hard mode and refreshes the level view's progress, tip and hard-mode entry. Six guide
 * notifications all call addNewGuild, which places a marker based on the current GuideAction and
 * sets hasGuild. Opening uses hasGuild together with NeedCloseGuild to decide whether to make the
 * guide visible, and the close button removes the marker and clears hasGuild.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;


public class BattleMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "BattleMediator";
    public BattleView view;

	public int chapterMax = 7;
	private int lastChapter = 0;
	private int lastStage = 0;

    /// <summary>
    /// Cleared on close; not read anywhere else here.
    /// </summary>
    public bool hasRespvpList;
    /// <summary>
    /// True once addNewGuild has placed a marker; reset when the close button is pressed.
    /// </summary>
    public bool hasGuild;

	public BattleMediator()
        : base(MEDIATOR_NAME)
	{
		_uiLayer = UIManager.Layer.First;
		mNotify = "OPEN_BATTLE";
	}

	public static readonly BattleMediator Instance = new BattleMediator();

	public override IList<string> ListNotificationInterests()
	{
		return new List<string>()
		{
			"OPEN_BATTLE",
			"UPDATE_ROLE_INFO",
			"ADD_STRENGTH_GUILD",
            "ADD_BATTILE_GUILD",
            "ADD_EVOlE_GUILD",
            "ADD_MAINREWARD_GUILD",
            "ADD_FIGHT_GUILD",
            "ADD_START_GUILD"
		};
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case "OPEN_BATTLE":
			OpenView();
            // Only guides placed before reopening, and only for the three actions NeedCloseGuild
            // lists, are made visible again.
            if (hasGuild && NeedCloseGuild())
            {
                NewGuildManager.Instance.SetGuldVisibed = true;
            }
			break;
		case "UPDATE_ROLE_INFO":
			// A Battle_Type other than Normal or Hard leaves the stored values unchanged.
			switch (UIDataManager.Instance.Battle_Type)
			{
				case UIDataManager.BattleType.Normal:
					lastChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
					lastStage = UIDataManager.Instance.role.RoleInfo.LastStage;
					break;
				case UIDataManager.BattleType.Hard:
					lastChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
					lastStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
					break;
			}
			Log.Fenmetro(string.Format("lastChapter:{0}, lastStage:{1}", lastChapter, lastStage));
			UpdateData();
			break;
        case "ADD_STRENGTH_GUILD":
                if (view != null)
                {
                    addNewGuild();
                }
                break;
        case "ADD_BATTILE_GUILD":
                if (view != null)
                {
                    addNewGuild();
                }
                break;
        case "ADD_EVOlE_GUILD":
                if (view != null)
                {
                    addNewGuild();
                }
                break;
        case "ADD_MAINREWARD_GUILD":
                if (view != null)
                {
                    addNewGuild();
                }
                break;
        case "ADD_FIGHT_GUILD":
                if (view != null)
                {
                    addNewGuild();
                }
                break;
        case "ADD_START_GUILD":
                if (view != null)
                {
                    addNewGuild();
                }
                break;
		}
	}

	private void UpdateData()
	{
		// Does nothing before Init has created the view; Init calls this again once the view
		// exists.
		if (view != null)
		{
			view.levelView.UpdateProgress();
			switch (UIDataManager.Instance.Battle_Type)
			{
				case UIDataManager.BattleType.Normal:
					lastChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
					lastStage = UIDataManager.Instance.role.RoleInfo.LastStage;
					view.levelView.TipShow(lastChapter, lastStage);
					break;
				case UIDataManager.BattleType.Hard:
					lastChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
					lastStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
					// The hard-mode chapter is reduced by 50 before it is passed to TipShow.
					view.levelView.TipShow(lastChapter - 50, lastStage);
					break;
			}
			view.levelView.OpenHard();
		}

	}

	protected override void Init()
	{
		go = UITool.FindUIGameObject("Battle", UITool.PanelType.Center);
		baseView = view = new BattleView(go);
        
		UpdateData();
		base.Init();
	}

	protected override void AddEvent()
	{
		view.onClickBtn = OnBtnClicked;
	}

	private void OnBtnClicked(string btnName)
	{
		switch (btnName)
		{
		case "Btn_Close":
            hasRespvpList = false;
			view.levelView.IgnorgeBox.SetActive(false);
			// During the new-player guide, close works only at steps 5 and 7; at step 3 or any
			// other step the panel stays open. Marker removal and clearing hasGuild still run
			// either way.
			if (DataSource.newguide)
			{
				if (UIDataManager.Instance.localGuideStep == 3)
				{
				}
				else if (UIDataManager.Instance.localGuideStep == 5 || UIDataManager.Instance.localGuideStep == 7)
				{
					Close();
				}
			} else
			{
				Close();
			}
            NewGuildManager.Instance.removeGuild(view.cachedGO,true);
            hasGuild = false;
			break;
		}
	}

    /// <summary>
    /// The first matching GuideAction wins. Markers are anchored on either the panel root or the
    /// level view, and other actions leave hasGuild unchanged.
    /// </summary>
    private void addNewGuild() {
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step1)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(360.5889f, 124.2f, 0), 4, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step2)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.levelView.cachedGO, new Vector3(-178f, -249f, 0), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step1)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(360.5889f, 124.2f, 0), 4, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.MAIN_Awards1)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(360.5889f, 124.2f, 0), 4, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Fighting2)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.levelView.cachedGO, new Vector3(-180f, -388, 0), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.SamsungReward1)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.levelView.cachedGO, new Vector3(196f, -75f, 0), 1, 1.5f);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.SamsungReward2)
        {
            hasGuild = true;
            NewGuildManager.Instance.addGuild(view.levelView.cachedGO, new Vector3(184f, -135f, 0), 2, 1.5f);
        }
    }
    private bool NeedCloseGuild()
    {
        // Returns true only for Strength_Step1, EVOlE_Step1 and MAIN_Awards1.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step1 || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step1 || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.MAIN_Awards1)
        {
            return true;
        }
        return false;
    }
}
