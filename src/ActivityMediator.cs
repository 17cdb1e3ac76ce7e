/*
 * Runs the activity centre screen as a PureMVC mediator: an OPEN_ACTIVITY notification fetches the
 * activity list from the server, sorts it and hands it to ActivityView to build tabs, and
 * CLOSE_ACTIVITY closes the view. Init creates the ActivityView and an AidSelectItem for the
 * activation-code panel, and AddEvent routes both of their button clicks into OnClickBtn.
 * OnClickBtn dispatches on the clicked object's name to paging, reward claims, bag purchases,
 * activation codes and the bag-full message box. The view's page and activeData fields, set when a
 * tab is selected, tell the reward request which activity to claim.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.UI;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 活动中心
/// </summary>
public class ActivityMediator : BaseMediator
{
	public const string MEDIATOR_NAME = "ActivityMediator";
	/// <summary>
	/// Shared mediator instance; its constructor sets the UI layer and the opening notification
	/// name.
	/// </summary>
	public static readonly ActivityMediator Instance = new ActivityMediator();

	public ActivityMediator() : base(MEDIATOR_NAME)
	{
		this._uiLayer = UIManager.Layer.Second;
		this.mNotify = "OPEN_ACTIVITY";
	}

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            "OPEN_ACTIVITY",
            "CLOSE_ACTIVITY",
        };
    }

    public override void HandleNotification(INotification notification)
    {
		switch(notification.Name)
		{
		case "OPEN_ACTIVITY":
			MainSceneManager.SetHasNews(13, false);

			// A non-empty notification type is kept in lastNotify and turns on the loading
			// indicator; the callback below turns it off in both outcomes.
			if (!string.IsNullOrEmpty(notification.Type))
			{
				this.lastNotify = notification.Type;
				UITool.ShowLoading(true, true);
			}
			Cmds1.GetActivityList(list =>
			{
				
				UITool.ShowLoading(false, true);
				activtyList = list;
				// With no activities, only a floating message is shown and the view is never
				// opened.
				if (activtyList.Count == 0)
				{
					UITool.ShowFloatMsg("暂无活动");
					return;
				}
				// The view is opened before the list is passed in, so its widgets exist when
				// creatActivity runs.
				this.OpenView();
				// Sorts newest OpenTime first, with ties ordered by ascending _id. creatActivity
				// keeps only the first entry of each Type, so this order decides which activity
				// represents each type.
				activtyList.Sort((a1, a2) =>
				{
					var _dt = -a1.OpenTime.CompareTo(a2.OpenTime);
					if (_dt == 0)
					{
						return a1._id.CompareTo(a2._id);
					}
					return _dt;
				});
				view.creatActivity(activtyList);
			});
			break;
		case "CLOSE_ACTIVITY":
			this.CloseView();
			break;
		default:
			break;
		}
    }

	


    protected override void Init()
    {
        this.go = UITool.FindUIGameObject("Activity", UITool.PanelType.Center);
        this.baseView = this.view = new ActivityView(go);
		// The activation-code panel object comes from the view, so the view must be created first.
		item = new AidSelectItem(view.activationPackage);
		this.recordLast = false;
        base.Init();
    }

    protected override void AddEvent()
    {
        this.view.onClickBtn = this.OnClickBtn;
		this.item.onClickBtn = this.OnClickBtn;
    }

    /// <summary>
    /// Receives the clicked GameObject's name from ActivityView or AidSelectItem, so each case
    /// label must match an object name in the UI hierarchy.
    /// </summary>
    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                this.Close();
                break;
            case "Button_Left":
                 view.prePage();
                break;
            case "Button_right":
                view.nextPage();
				break;

            case "Button_Receive2":
				int MaxBag = UIDataManager.Instance.role.RoleInfo.MaxBag;
				int bagCount = UIDataManager.Instance.Bag.Count;
				Debug.Log("坑爹啊----"+view.activeData.IsRewardCanGet);
				// Needs room for two more items. For example, with MaxBag 50 and a bag count of
				// 49, 51 > 50 opens the message box instead of claiming.
				if (bagCount+2>MaxBag)
				{
					view.MyMsgBoxShow("你的武将存放位置不足或者强化武将", "强化武将", "购买背包", ActivityView.MyEnum.bag);
					return;
				}

				// view.page holds the _id of the selected activity tab, set in
				// ActivityView.OnBtnActClicked.
				Cmds1.AcitivtyReward(view.page, list=>
				{
					view.activeData.IsRewardCanGet = 1;
					UITool.ShowLoading(false, true);
					UIDataManager.Instance.AddRewardData(list, false, true);
					UITool.ShowFloatMsg("奖励领取成功");					 	
				});
				break;

            case "Button_Nowgo":
				// Opens an external forum page in the system browser.
				Application.OpenURL("http://bbs.9game.cn/forum-2720-1.html");
                break;
			case "MsgBoxBtn1":
				view.MsgBoxLabel.text = string.Empty;
				view.MyMsgBox.SetActive(false);
                // Clears and hides the message box, then opens the character screen on its bag
                // tab.
                Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
				break;
			case "MsgBoxBtn2":
				// Looks up the bag-expansion shop entry by the enum's name; the message box closes
				// only after the purchase succeeds.
				var shopConfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyMaxBag.ToString()];
				BuyData data0 = new BuyData()
				{
					BuyShopItemType = shopConfig._id,
				};
				Cmds1.BuyShopItem(data0, param=>
				{
					UIDataManager.Instance.AddRewardData(param, false, true);
					UITool.ShowLoading(false, true);
					UITool.ShowFloatMsg("购买成功");
					view.MyMsgBox.SetActive(false);
				});
				break;
			case "Button":
				UITool.ShowLoading(true, true);
				// Sends the text currently shown in the activation-code input label.
				Cmds1.UseActivationCode(item.input.text, param =>
				{
					UITool.ShowLoading(false, true);
					UITool.ShowFloatMsg("领取成功");
					UIDataManager.Instance.AddRewardData(param, false, true);
				});
				break;
			case "Tab_Redeem":
			
				NGUITools.SetActive(view.excitingActivities, false);
				item.Show(true);
				break;
            default:
                break;
        }
    }

    /// <summary>
    /// GetTime holds ';'-separated ranges in the form start-end, and only the first two characters
    /// of each side are parsed as an hour. For example, "10:00-12:00" gives 10 and 12, and a
    /// current hour of 11 returns true.
    /// </summary>
    public bool IsRewardCanGet(string GetTime)
    {


        string[] arr = GetTime.Split(';');
        foreach (var item in arr)
        {
            string[] info = item.Split('-');
            string starTime = info[0];
            string endTime = info[1];
            
            int time = DateTime.Now.Hour;
            string s2 = starTime.Substring(0, 2);
            int StarTime =int.Parse( starTime.Substring(0,2));
            int EndTime = int.Parse(endTime.Substring(0, 2));

            // A value of 0 means no reward has been taken, so the current local hour is tested.
            if (LastGainRewardTime == 0)
            {
                if (time > StarTime && time < EndTime)
                {
                    return true;
                }  
            }
            else
            {
                // Otherwise the stored value is read as DateTime ticks, and the hour of the last
                // claim is tested instead.
                DateTime dt = new DateTime(LastGainRewardTime).ToLocalTime();
                time = dt.Hour;
                if (time  < StarTime && time  < EndTime)
                {
                    return true;
                }
               
            }

           
        }
        return true;




    }

    private ActivityView view;

    private AidSelectItem item;

    private bool isLoading;

    private List<ActivityConfig> activtyList;

    List<RewardConfig> acitivtyReward;

    /// <summary>
    /// Ticks of the last reward claim; 0 means none.
    /// </summary>
    public long LastGainRewardTime = 0;

}
