/*
 * Drives the friend panel: it opens on OPEN_FRIEND, loads the friend bag from the server through
 * Cmds1, and turns tab button names from FriendView into invite, accept, refuse, remove and detail
 * requests. The friend count and limit are cached in currCount and countMax. GetFriendList and the
 * UPDATE_FRIEND and UPDATE_ROLE_INFO notifications refresh them, and every add path checks them
 * before calling the server. Server replies that change friends are written back to
 * UIDataManager.Instance.friendBag, but the tab lists are refilled only on UPDATE_FRIEND.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class FriendMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "FriendMediator";
    FriendView view;
    /// <summary>
    /// Both counts start at 0, so a limit check such as 0 &gt;= 0 refuses every add until a friend
    /// list load or an update notification fills them in.
    /// </summary>
    int currCount = 0;
    int countMax = 0;
    public FriendMediator()
        : base(MEDIATOR_NAME)
    {
        mNotify = "OPEN_FRIEND";
        _uiLayer = UIManager.Layer.First;
    }

    public static readonly FriendMediator Instance = new FriendMediator();

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            "OPEN_FRIEND",
            "FRIEND_ADD_AID",
            "UPDATE_FRIEND",
            "UPDATE_ROLE_INFO"
        };
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_FRIEND":
                {
                    OpenView();
                }
                break;
            case "FRIEND_ADD_AID":
                {
                    // Without a loaded bag the counts are not known yet, so the list is fetched
                    // first and AddFriendRequest runs from its callback with the same notification
                    // body.
                    if (UIDataManager.Instance.friendBag == null)
                    {
                        GetFriendList(AddFriendRequest, notification.Body);
                    }
                    else
                    {
                        AddFriendRequest(notification.Body);
                    }
                }
                break;
            case "UPDATE_FRIEND":
                {
                    if (view != null)
                    {
                        // The count is recomputed before redrawing; for example, 12 friends with
                        // MaxFriend 50 shows "12/50". The friend tab and request tab are then
                        // refilled from the bag's Friends and Invites.
                        currCount = UIDataManager.Instance.friendBag.Friends.Count;
                        countMax = UIDataManager.Instance.role.RoleInfo.MaxFriend;
                        view.SetCount(currCount, countMax);

                        view.friendTab.clipView.ResetAllItem(UIDataManager.Instance.friendBag.Friends);
                        view.friendReqTab.clipView.ResetAllItem(UIDataManager.Instance.friendBag.Invites);
                    }
                }
                break;
            case "UPDATE_ROLE_INFO":
                {
                    if (view != null)
                    {
                        // Either source may still be unloaded here; returning early leaves the
                        // previous count on screen.
                        if (UIDataManager.Instance.role == null || UIDataManager.Instance.friendBag == null)
                        {
                            return;
                        }
                        countMax = UIDataManager.Instance.role.RoleInfo.MaxFriend;
                        currCount = UIDataManager.Instance.friendBag.Friends.Count;
                        view.SetCount(currCount, countMax);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Sends an invite to the Role passed as the notification body; at the limit it returns without
    /// any message, unlike the panel's own add buttons.
    /// </summary>
    void AddFriendRequest(object target)
    {
        if (currCount >= countMax)
        {
            return;
        }
        Role playerRole = target as Role;
        // Roles whose relation is 1 get no invite; the success message names the role's Nick.
        if (playerRole.relation != 1)
        {
            Cmds1.SendInvite(playerRole._id, data=> {
                UITool.ShowFloatMsg(string.Format("你已请求加 {0} 为好友",playerRole.Nick));
            });
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Friend", UITool.PanelType.Center);

        this.baseView = view = new FriendView(go);

        base.Init();
    }

    protected override void Open()
    {
        // && binds tighter than ||, so the list is fetched when no bag is loaded, or when the
        // ClanFriend red point is both present and set; the red point is then cleared.
        if (UIDataManager.Instance.friendBag == null ||
            MainSceneManager.HasNews.ContainsKey((int)RedPoint.ClanFriend) &&
            MainSceneManager.HasNews[(int)RedPoint.ClanFriend])
        {
            GetFriendList();
            MainSceneManager.SetHasNews((int)RedPoint.ClanFriend, false);
        }

        base.Open();
    }

    /// <summary>
    /// Shows the loading indicator, stores the reply as the shared friend bag, and refreshes both
    /// cached counts from it before calling callback with param; callback and param default to null
    /// for a plain reload.
    /// </summary>
    void GetFriendList(ObjectDelegate callback = null, object param = null)
    {
        UITool.ShowLoading();
        Cmds1.GetFriendList(data=> {
            UITool.ShowLoading(false);
            UIDataManager.Instance.friendBag = data;
            currCount = UIDataManager.Instance.friendBag.Friends.Count;
            countMax = UIDataManager.Instance.role.RoleInfo.MaxFriend;

            if (callback != null)
            {
                callback(param);
            }
        });
    }

    protected override void AddEvent()
    {
        // Each sub-view forwards the GameObject name of the clicked button, and the handlers below
        // switch on those names.
        view.onClickBtn = OnCilckBtn;
        view.friendReqTab.onClickBtn = OnFriendReBtnClicked;
        view.friendTab.onClickBtn = OnTabReBtnClicked;
        view.strangerTab.onClickBtn = OnSTabReBtnClicked;
        view.friendFindTab.onClickBtn = OnFrFiBtnClicked;
    }



    void OnCilckBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                {
                    Close();
                }
                break;
        }
    }

    void OnFriendReBtnClicked(string btnName)
    {
        // Every tab handler acts on its clip view's focusVO and stops with a prompt when no row is
        // selected.
        if (view.friendReqTab.clipView.focusVO == null)
        {
            UITool.ShowFloatMsg("请选择操作对象");
            return;
        }

        var player = view.friendReqTab.clipView.focusVO as FriendInfo;
        switch (btnName)
        {
            case "Btn_Confirm":
                {
                    // Accepting adds a friend, so it is refused at the limit; refusing, further
                    // down, has no such check.
                    if (currCount >= countMax)
                    {
                        UITool.ShowFloatMsg("好友数量已达上限");
                        return;
                    }

                    UITool.ShowLoading();
                    Cmds1.AcceptInvite(player.PlayID, data=> {
                        UITool.ShowLoading(false);
                        // The reply replaces the friend bag; this handler does not redraw the tabs
                        // itself.
                        UIDataManager.Instance.friendBag = data;
                    });
                }
                break;

            case "Btn_Refuse":
                {
                    UITool.ShowLoading();
                    Cmds1.RefuseInvite(player.PlayID, data=> {
                        UITool.ShowLoading(false);
                        UIDataManager.Instance.friendBag = data;
                    });
                }
                break;
        }
    }

    void OnTabReBtnClicked(string btnName)
    {
        if (view.friendTab.clipView.focusVO == null)
        {
            UITool.ShowFloatMsg("请选择操作对象");
            return;
        }

        var player = view.friendTab.clipView.focusVO as FriendInfo;
        switch (btnName)
        {
            case "Delete":
                {
                    // MsgBox passes true on confirm, and only then is the removal sent. The prompt
                    // names the player focused at click time, while the id is read again from
                    // focusVO when the box is answered.
                    MsgBox.Instance.Show(prarm =>
                    {
                        if (prarm)
                        {
                            UITool.ShowLoading();
                            Cmds1.RemoveFriend((view.friendTab.clipView.focusVO as FriendInfo).PlayID, data =>
                            {
                                UITool.ShowLoading(false);
                                UIDataManager.Instance.friendBag = data;
                            });
                        }
                    }, "提 示",string.Format("确定要将玩家【{0}】从好友列表中删除？",player.Nick),
                       "确 定", "取 消", true);
                }
                break;
            case "Connect":
                {

                }
                break;
            case "Detail":
                {
                    // Clearing scrollToTop makes the next Show of this tab skip its scroll reset
                    // (see FriendTabView.Show).
                    view.friendTab.scrollToTop = false;
                    UITool.ShowCardDetail(player.HeadHero.GetHeroFromSimple(), CardDetailView.Tab.Card);
                }
                break;
        }
    }

    void OnSTabReBtnClicked(string btnName)
    {
        if (view.strangerTab.clipView.focusVO == null)
        {
            UITool.ShowFloatMsg("请选择操作对象");
            return;
        }

        var player = view.strangerTab.clipView.focusVO as FriendInfo;
        switch (btnName)
        {
            case "Add":
                {
                    if (currCount >= countMax)
                    {
                        UITool.ShowFloatMsg("好友数量已达上限");
                        return;
                    }

                    UITool.ShowLoading();
                    Cmds1.SendInvite(player.PlayID, data=> {
                        UITool.ShowLoading(false);
                        UITool.ShowFloatMsg("请求已发送");
                    });
                }
                break;
            case "Connect":
                {

                }
                break;
            case "Detail":
                {
                    view.strangerTab.scrollToTop = false;
                    UITool.ShowCardDetail(player.HeadHero.GetHeroFromSimple(), CardDetailView.Tab.Card);
                }
                break;
        }
    }

    void OnFrFiBtnClicked(string btnName)
    {
        // The find tab has a single action, so btnName is not checked; the nick is taken from the
        // input field as typed.
        if (currCount >= countMax)
        {
            UITool.ShowFloatMsg("好友数量已达上限");
            return;
        }

        UITool.ShowLoading();
        Cmds1.SendInviteByNick(view.friendFindTab.InputName.value,
        data => {
            UITool.ShowLoading(false);
            UITool.ShowFloatMsg("请求已发送");
        });
    }


}
