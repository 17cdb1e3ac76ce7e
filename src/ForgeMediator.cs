/*
 * Mediates the forge panel as a single static instance on the third UI layer. OPEN_UPGRADE and
 * OPEN_EVOLVE open the panel and switch it to the matching tab, passing the notification body as
 * the main card. The two guide notifications place tutorial markers, but only once the view
 * exists, and CLOSE_FORGE closes the panel. The close button returns to the card detail of the
 * last received card, refreshed from the bag.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Linq;

public class ForgeMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "ForgeMediator";

    /// <summary>
    /// CardEvolveView reaches the mediator through this instance.
    /// </summary>
    public static readonly ForgeMediator Instance = new ForgeMediator();

    public ForgeView view;

    private int mainCard;
    private List<int> materialCard;

    private ForgeView.Tab currTab;

    /// <summary>
    /// Body of the latest notification cast to HeroConfig; null when the body is not one.
    /// </summary>
    private HeroConfig vo;

    private string title;

    public ForgeMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Third;
        materialCard = new List<int>();
    }

    #region PureMVC

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            "OPEN_UPGRADE",
            "OPEN_EVOLVE",

			"ADD_STRENGTH_GUILD",
			"ADD_EVOlE_GUILD",
			"CLOSE_FORGE"
        };
    }

    public override void HandleNotification(INotification notification)
    {
        // Assigned before the switch for every notification, so guide and close notifications also
        // overwrite vo.
        vo = notification.Body as HeroConfig;
        lastNotify = notification.Type;
        switch (notification.Name)
        {
            case "OPEN_UPGRADE":
                OpenView();
                // The body becomes the main card of the chosen tab, which drives that tab's detail
                // refresh.
                view.ShowTab(ForgeView.Tab.Upgrade, vo);
                break;

            case "OPEN_EVOLVE":
                OpenView();
                view.ShowTab(ForgeView.Tab.Evolve, vo);
                break;

            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;

			case "ADD_STRENGTH_GUILD":
				// addNewGuild dereferences view, so guide notifications arriving before Init are
				// ignored.
				if(view!=null)
				{
					addNewGuild();
				}
				break;

			case "ADD_EVOlE_GUILD":
				if(view!=null)
				{
					addNewGuild();
				}
				break;

			case "CLOSE_FORGE":

				Close();

				break;
        }
    }
    #endregion

    #region Protocol

    void UpdateData()
    {
        if (view != null)
        {
        }
    }

    #endregion

    #region Functions

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Forge", UITool.PanelType.Center);
        // baseView and view reference the same ForgeView instance.
        baseView = view = new ForgeView(go);

        base.Init();

        UpdateData();
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                view.upgradeView.guide1.SetActive(false);

                if(vo!=null)
                {
                    // Looks up the bag entry with the same _id so the detail shows post-forge
                    // data; FirstOrDefault gives null if the card is gone.
                    UITool.ShowCardDetail(UIDataManager.Instance.Bag.FirstOrDefault(t=>t._id==vo._id),CardDetailView.Tab.BagCard);
                }


                // On tutorial step 6 the close also unregisters all displays.
                if(UIDataManager.Instance.localGuideStep==6)
                {
                    view.upgradeView.guide1.SetActive(false);
                    UIManager.Instance.UnRegisterAllDisplay(false);
                }

                Close();

				// Runs after Close and still uses view.cachedGO.
				NewGuildManager.Instance.removeGuild(view.cachedGO,true);
                break;
        }
    }

	private void addNewGuild()
	{
		// Each listed guide action maps to a target object, a fixed offset and a clamp mode; any
		// other action adds no marker.
		if(NewGuildManager.Instance.GuideAction==NewGuildConfig.GuideAction.Strength_Step5)
		{
			NewGuildManager.Instance.addGuild(view.upgradeView.cachedGO, new Vector3(386,-160,0), 
				                                  (int)NewGuildConfig.ClampMode.up, 1.5f,0);
		}
		else if(NewGuildManager.Instance.GuideAction==NewGuildConfig.GuideAction.Strength_Step6)
		{
			NewGuildManager.Instance.addGuild(view.upgradeView.cachedGO, new Vector3(553,-165,0), 
				                                  (int)NewGuildConfig.ClampMode.up, 1.5f,0);
		}
		else if(NewGuildManager.Instance.GuideAction==NewGuildConfig.GuideAction.Strength_Step7)
		{
			NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(380.3238f, 107.0143f, 0), 
				                                  (int)NewGuildConfig.ClampMode.down, 1.5f,0);
		}
		else if(NewGuildManager.Instance.GuideAction==NewGuildConfig.GuideAction.EVOlE_Step5)
		{
			NewGuildManager.Instance.addGuild(view.evolveView.cachedGO, new Vector3(-36, -360, 0), 
				                                  (int)NewGuildConfig.ClampMode.down, 1.5f,0);
		}
		else if(NewGuildManager.Instance.GuideAction==NewGuildConfig.GuideAction.EVOlE_Step6)
		{
			NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(380.3238f, 107.0143f, 0), 
				                                  (int)NewGuildConfig.ClampMode.down, 1.5f,0);
		}
	}

    #endregion
}
