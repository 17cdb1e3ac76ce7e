/*
 * Mediates the character panel and its bag, fragment and zhuling tabs through PureMVC
 * notifications. HandleNotification stores each body and type. It then opens the panel on a chosen
 * tab, resets a tab's data source from UIDataManager, or places a guide marker, and each view
 * update is skipped while the view is null. Init builds the view from the "Charactar" UI object
 * and copies the stored tab and body into it before the base Init runs. A single static Instance
 * is shared.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;
public class CharactarMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "CharactarMediator";
    private CharactarView view;
    /// <summary>
    /// Kept here so a tab requested before the view exists can be applied in Init.
    /// </summary>
    private CharactarView.Tab currTab;
    private object vo;

    public CharactarMediator() : base(MEDIATOR_NAME)
    {
        mNotify = "OPEN_CHARACTAR";
    }

    public static readonly CharactarMediator Instance = new CharactarMediator();

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
        {
            "OPEN_DEBRIS_BAG", "OPEN_CHARACTAR", "UPDATE_BAG", "UPDATE_DEBRIS_BAG", "UPDATE_ROLE_INFO", "ADD_STRENGTH_GUILD", "ADD_BATTILE_GUILD", "ADD_EVOlE_GUILD", "UPDATE_ZHULING_BAG",
        };
    }

    public override void HandleNotification(INotification notification)
    {
        // Every notification overwrites vo, data updates included, so Init hands the view
        // whichever body came last.
        vo = notification.Body;
        lastNotify = notification.Type;
        switch (notification.Name)
        {
            case "OPEN_CHARACTAR":
                // A null body opens Tab.Bag. Otherwise the body must be a boxed int, so 2 selects
                // Tab.Zhuling.
                currTab = (CharactarView.Tab)(notification.Body == null ? 0 : (int)notification.Body);
                if (view != null)
                    view.currTab = currTab;
                OpenView();
                break;
            case "UPDATE_BAG":
                // The bag data is refreshed even with the panel closed, and only the view binding
                // needs the view.
                UIDataManager.Instance.BagDataChange();
                if (view != null)
                    view.bagView.dataSource = UIDataManager.Instance.Bag;
                break;
            case "OPEN_DEBRIS_BAG":
                // Unlike OPEN_CHARACTAR, this case only stores the tab and does not push it into
                // an existing view.
                currTab = CharactarView.Tab.Debris;
                OpenView();
                break;
            case "UPDATE_DEBRIS_BAG":
                if (view != null){
                    Log.Wsy("Fragments:"+UIDataManager.Instance.role.Fragments.Count);
                    view.partCardView.dataSource = UIDataManager.Instance.FragmentConfigList;
                }
                break;
            case "UPDATE_ZHULING_BAG":
                if (view != null){
                    Log.Cly("zhulingstron:"+UIDataManager.Instance.role.ZhuLingStone.Count, string.Empty);
                    view.zhuLingCardView.dataSource = UIDataManager.Instance.role.ZhuLingStone;
                }
                break;
            case "UPDATE_ROLE_INFO":
                UpdateData();
                break;
			// Three guide notifications share one handler, and addNewGuild itself checks which
			// guide step is current.
			case "ADD_STRENGTH_GUILD":
				if (view != null) {
                    addNewGuild();
                }
				break;
			case "ADD_BATTILE_GUILD":
				if (view != null) {
                    addNewGuild();
                }
				break; 
			case "ADD_EVOlE_GUILD":
				if (view != null) {
                    addNewGuild();
                }
				break;
			default:
				break;
        }
    }

    /// <summary>
    /// Sizes the bag grid to the role's MaxBag.
    /// </summary>
    private void UpdateData()
    {
        if (view != null)
        {
            view.bagView.bagGridCount = UIDataManager.Instance.role.RoleInfo.MaxBag;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Charactar", UITool.PanelType.Center);

        // The view is stored in both fields so the base mediator and this class refer to the same
        // panel.
        baseView = view = new CharactarView(go);
        view.bagView.dataSource = UIDataManager.Instance.Bag;
        view.partCardView.dataSource = UIDataManager.Instance.FragmentConfigList;
        view.zhuLingCardView.dataSource = UIDataManager.Instance.role.ZhuLingStone;
        // The tab and body are copied before base.Init, so the view already has them when it is
        // shown.
        view.currTab = currTab;
        view.vo = vo;
        UpdateData();
        base.Init();
    }

    protected override void Open()
    {
        base.Open();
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
                // Turns off the bag's guide3 object before closing the panel.
                view.bagView.guide3.SetActive(false);
                Close();
                break;
        }
    }

	private void addNewGuild() {
		// Only Strength_Step3 and EVOlE_Step3 add a marker, both on the bag view at the same
		// offset, and every other step does nothing.
		if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step3) {
			NewGuildManager.Instance.addGuild(view.bagView.cachedGO , new Vector3(36f , -15f , 0f), 3 ,1.5f , 0 ,string.Empty);
		}
		if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step3) {
			NewGuildManager.Instance.addGuild(view.bagView.cachedGO , new Vector3(36f , -15f , 0f), 3 ,1.5f , 0 ,string.Empty);
		}
	}
}
