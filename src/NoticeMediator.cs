/*
 * Mediator for the notice panel, which opens either to page through the global notice queue or to
 * show one mail passed in a notification. The type field records which mode was requested, and
 * Open uses it to choose the content. Button names from MailDetailView then drive closing,
 * claiming rewards, the bag-full prompt and buying bag space. Claiming sends ReadedNotice; its
 * callback merges the reward, marks the notice read, and either advances the queue or closes the
 * panel.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


public class NoticeMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "NoticeMediator";

    public bool isloading = false;
    private NoticeView view = null;
    private NoticeConfig currNotice;
    /// <summary>
    /// 0 means queue mode; 1 means a single mail from OPEN_MAIL_DETAIL.
    /// </summary>
    private int type;

    public static readonly NoticeMediator Instance = new NoticeMediator();
    public NoticeMediator() : base(MEDIATOR_NAME)
    {
        mNotify = NotifyDef.OPEN_NOTICE;
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            NotifyDef.OPEN_NOTICE,
            NotifyDef.OPEN_MAIL_DETAIL,
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_NOTICE:
                // With no queued notices, the panel is not opened at all.
                if (Global.NoticeConfigList == null || Global.NoticeConfigList.Count == 0)
                {
                    Debug.Log(" -------------------- no new notice! 没有新公告! ByeBye-------------------------");
                    return;
                }
                type = 0;
                OpenView();
                break;
            case NotifyDef.OPEN_MAIL_DETAIL:
                // The body is cast with as, so a body that is not a NoticeConfig gives null, which
                // SetVO ignores.
                currNotice = notification.Body as NoticeConfig;
                type = 1;
                OpenView();
                break;
        }
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("Notice", UITool.PanelType.Center);
        baseView = view = new NoticeView(go);
        base.Init();
    }

    protected override void Open()
    {
        // Queue mode pops the next notice, while mail mode shows the stored one; both run before
        // base.Open.
        if (type == 0) ReadNextNotice();
        else
            view.mailDetailView.SetVO(currNotice);

        base.Open();
    }

    protected override void AddEvent()
    {
        view.mailDetailView.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Close":
                Close();
                break;
            case "GetReward":
                if (!currNotice.IsRead)
                {
                    int maxbag = UIDataManager.Instance.role.RoleInfo.MaxBag;
                    int nowbag = UIDataManager.Instance.Bag.Count;

                    // Two free places are required. With MaxBag 50, a bag of 48 passes because 50
                    // is not over 50, but a bag of 49 gives 51 and shows the prompt.
                    if ((nowbag + 2) > maxbag)
                    {
                        // The MsgBoxBtn1 and MsgBoxBtn2 cases below open the bag tab or buy more
                        // bag space.
                        view.mailDetailView.MyMsgBoxShow("你的武将存放位置不足或者强化武将", "强化武将", "购买背包", MailDetailView.MyEnum.bag);
                    }
                    else
                    {
                        UITool.ShowLoading(true);
                        Cmds1.ReadedNotice(currNotice._id, delegate(RewardConfig data)
                        {
                            UIDataManager.Instance.AddRewardData(data);
                            UITool.ShowLoading(false);
                            // Marking the notice read makes later GetReward clicks take the
                            // advance-or-close branches instead of claiming again.
                            currNotice.IsRead = true;
                            view.mailDetailView.getRewardBtnLabel.text = "关闭";
                            // In queue mode a queued notice is shown next; otherwise the claimed
                            // notice closes the panel when it had no reward.
                            if (type == 0 && Global.NoticeConfigList.Count > 0) ReadNextNotice();
                            else if (string.IsNullOrEmpty(currNotice.GitSt))
                            {
                                Close();
                            }
                        });
                    }
                }
                else if (type == 0 && Global.NoticeConfigList.Count > 0)
                {
                    ReadNextNotice();
                }
                else
                {
                    Close();
                }
                break;
            case "MsgBoxBtn1":
                // Clears and hides the prompt before jumping to the character panel's bag tab.
                view.mailDetailView.MsgBoxLabel.text = string.Empty;
                view.mailDetailView.MyMsgBox.SetActive(false);
                Facade.Instance.SendNotification(NotifyDef.OPEN_CHARACTAR, CharactarView.Tab.Bag);
                break;
            case "MsgBoxBtn2":
                ShopConfig buyShop = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyMaxBag.ToString()];
                BuyData data1 = new BuyData() { BuyShopItemType = buyShop._id };
                // The purchase callback merges the reward and hides the loading indicator and the
                // prompt. The mail stays unclaimed, so GetReward can be pressed again.
                Cmds1.BuyShopItem(data1, delegate(RewardConfig param)
                {
                    UIDataManager.Instance.AddRewardData(param);
                    UITool.ShowLoading(false);
                    UITool.ShowFloatMsg("购买成功");
                    view.mailDetailView.MyMsgBox.SetActive(false);
                });
                break;
        }
    }

    private void ReadNextNotice()
    {
        // Takes the head of the queue and removes it before showing, so each notice is shown once;
        // an empty queue leaves the current mail displayed.
        if(Global.NoticeConfigList.Count > 0) 
        {
            currNotice = Global.NoticeConfigList[0];
            Global.NoticeConfigList.RemoveAt(0);
            view.mailDetailView.SetVO(currNotice);
        }
        
    }
}
