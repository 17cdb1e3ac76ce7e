/*
 * Runs the talent panel: it opens the panel only when the role's limit table has a Talent entry,
 * and it refreshes the panel on role and kill-book updates. It also sends talent upgrades to the
 * server. Init builds the ValentView and fills its bag list from the role's kill books. It also
 * asks Cmds1 for all kill books and gives the bible tab only those with ToTalent above zero. A
 * confirm click checks SP and the xZhu/yZhu counts, then calls TalentUpgrade. On success it writes
 * talents, SP and a rebuilt kill-book list into UIDataManager, then sends UPDATE_ROLE_INFO and
 * UPDATE_KILLBOOK_BAG, which this mediator handles too.
 */
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using UnityEngine;

public class ValentMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "ValentMediator";

	/// <summary>
	/// Shared instance, built when the type is first used.
	/// </summary>
	public static readonly ValentMediator Instance = new ValentMediator();

    private ValentView view;

	/// <summary>
	/// Talents list reference last used to build the talent tab; it is compared by reference, so
	/// initView runs again only after UIDataManager.Talents is replaced with a new list object, as
	/// the upgrade success path does.
	/// </summary>
	private List<TalentConfig> _Talents;

    /// <summary>
    /// True from the moment a TalentUpgrade request is sent until either of its callbacks runs;
    /// while true, further confirm clicks are ignored.
    /// </summary>
    private bool isLoading;

    public ValentMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_VALENT";
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
			{
				"OPEN_VALENT",
                "UPDATE_ROLE_INFO",
                "UPDATE_KILLBOOK_BAG"
			};
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_VALENT":

                // A role with no Talent entry in LimitDic only gets a float message; the panel is
                // not opened and the talent tab is not rebuilt.
                if (!UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Talent))
                {
                    UITool.ShowFloatMsg("系统暂未开放");
                    return;
                }

                OpenView();
				// Reference check: reopening with the same list object skips initView, and the
				// first open (null field) always builds it.
				if (_Talents == null || _Talents != UIDataManager.Instance.Talents)
				{
					_Talents = UIDataManager.Instance.Talents;
					view.talentView.initView();
				}
                break;
            case "UPDATE_ROLE_INFO":
                if (view != null)
                {
                	// Role updates can change SP, so the point label is rewritten from
                	// RoleInfo.SP.
                	view.getDataLab();
                    view.valentBagView.dataSource = UIDataManager.Instance.role.KillBooks;
                    // The bible list is fetched again on every role update; on error only the
                    // loading mask is cleared and the old list stays shown.
                    Cmds1.GetAllKillBooks(
                    list =>
                    {
                        view.bibleView.dataSource = list.FindAll(a => a.ToTalent > 0);
                    },
                    err =>
                    {
                        isLoading = false;
                        UITool.ShowLoading(isLoading);
                    });
                    // Level, info and the current page (Num) are redrawn from the updated role
                    // data.
                    view.talentView.SetTalentLevel();
                    view.talentView.SetTalentInfo();
                    view.talentView.BtnPaye(view.talentView.Num);
                }
                break;
            case "UPDATE_KILLBOOK_BAG":
                if (view != null)
                {
                    view.valentBagView.dataSource = UIDataManager.Instance.role.KillBooks;
                }
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Valent", UITool.PanelType.Center);
        baseView = view = new ValentView(go);
        // The bag tab shows the role's own kill books directly, with no server call.
        view.valentBagView.dataSource = UIDataManager.Instance.role.KillBooks;
        Cmds1.GetAllKillBooks(
            list =>
            {
                view.bibleView.dataSource = list.FindAll(a => a.ToTalent > 0);
            },
            err =>
            {
                isLoading = false;
                UITool.ShowLoading(isLoading);
            });
        // Called last, once go, view and baseView have been assigned.
        base.Init();
    }

    protected override void AddEvent()
    {
        // The panel's close button and the talent sub-view's buttons both report their button name
        // to the same handler.
        view.onClickBtn = OnClickBtn;
        view.talentView.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
            case "ConfirmBtn":
                if (isLoading)
                {
                    return;
                }
                // The cost shown by the talent view (needPoint) must not exceed the role's SP;
                // otherwise a float message is shown and no request is sent.
                if (UIDataManager.Instance.role.RoleInfo.SP < view.talentView.needPoint)
                {
                    UITool.ShowFloatMsg("天赋点不足");
                    return;
                }
                // The held bead count xZhu must be at least the required yZhu, else the upgrade is
                // refused locally.
                if (view.talentView.xZhu < view.talentView.yZhu)
                {
                    UITool.ShowFloatMsg("天赋珠不足");
                    return;
                }

                isLoading = true;
                UITool.ShowLoading(isLoading);

                // The loading flag is set before the call so a double click cannot send the
                // upgrade twice.
                Cmds1.TalentUpgrade(view.talentView.talentLine,
                    talents =>
                    {
                        // Storing a new list object here makes the next OPEN_VALENT see a
                        // different reference and rebuild the talent tab.
                        UIDataManager.Instance.Talents = UIDataManager.Instance.ChangeSimpleTalentConfig(talents.Talents);
                        UIDataManager.Instance.role.RoleInfo.SP = talents.roleInfo.SP;
                        UIDataManager.Instance.role.Talents = talents.Talents;
                        // Worked case: owned books with ForTalent 3 and 5, rewards {3, count 2}
                        // and {5, count 0} → the first book keeps its place with Count 2, the
                        // second is left out of the new list.
                        List<KillBookConfig> list = new List<KillBookConfig>();
                        // Each owned book is checked against every rewarded book. A book is added
                        // once, unless a matching reward entry reports it at BookCount 0.
                        for (int i = 0; i < UIDataManager.Instance.role.KillBooks.Count; i++)
                        {
                            KillBookConfig config = UIDataManager.Instance.role.KillBooks[i];
                            // A missing reward list is replaced with an empty one, so the loop
                            // below changes no book.
                            if (talents.RewardKillBooks == null)
                            {
                                talents.RewardKillBooks = new List<KillBookSimpleConfig>();
                            }
                            bool dropped = false;
                            foreach (KillBookSimpleConfig config2 in talents.RewardKillBooks)
                            {
                                if (config.ForTalent == config2.BookForTalent)
                                {
                                    if (config2.BookCount == 0)
                                    {
                                        dropped = true;
                                        break;
                                    }
                                    // Count is overwritten, not added; if several reward entries
                                    // match one book, the last non-zero one seen before any zero
                                    // entry wins.
                                    config.Count = config2.BookCount;
                                }
                            }
                            if (!dropped)
                            {
                                list.Add(config);
                            }
                        }
                        // The role's list is replaced, so the bag view must be given this new
                        // list, which the UPDATE_KILLBOOK_BAG notification below does.
                        UIDataManager.Instance.role.KillBooks = list;
                        if (UIDataManager.Instance.role.KillBooks == null)
                        {
                            UIDataManager.Instance.role.KillBooks = new List<KillBookConfig>();
                        }
                        // Both notifications come back into HandleNotification here, refreshing
                        // the SP label, bag and bible lists.
                        Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                        Facade.Instance.SendNotification("UPDATE_KILLBOOK_BAG");
                        view.talentView.SetTalentLevel();
                        view.talentView.SetTalentInfo();
                        view.talentView.BtnPaye(view.talentView.Num);
                        Debug.Log("xxxxxxx---------xxxxxx" + view.talentView.Num);
                        // Cleared only after all role data and views are updated, so the next
                        // confirm sees the new SP.
                        isLoading = false;
                        UITool.ShowLoading(isLoading);
                    }, err =>
                    {
                        // On failure no role data is changed; only the lock and loading mask are
                        // released.
                        isLoading = false;
                        UITool.ShowLoading(isLoading);
                    });
                break;
            default:
                break;
        }
    }
}
