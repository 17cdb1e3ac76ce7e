/*
 * Opens the VIP view on OPEN_VIP_VIEW and picks its tab from the notification body, or ONE when
 * the body is null. It sets view.Variables from the role's VIP level, raised to at least 1, and
 * switches to a max-level display at level 12. UPDATE_ROLE_INFO redraws the lord VIP data and
 * CLOSE_VIP_VIEW closes the view. Tab buttons map to showVipTapy indexes 1 and 0.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
/// <summary>
/// VIP
/// </summary>
public class VipMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "VipMediator";
    public static readonly VipMediator Instance = new VipMediator();
    private VipView view;

    bool isLoading;   //防止重入可能
    public VipView.VipType currTab;
    List<VIPConfig> getAllVipList;
    public VipMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_VIP_VIEW";
    }
    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
			{
				"OPEN_VIP_VIEW",
				"CLOSE_VIP_VIEW",
				"UPDATE_ROLE_INFO"
				
			};
    }
    public override void HandleNotification(INotification notification)
    {

        switch (notification.Name)
        {
            case "OPEN_VIP_VIEW":
                OpenView();
                // The body must be a boxed int, since it is unboxed with (int) before the enum
                // cast; for example a body of 1 selects the VipType with value 1.
                this.currTab = (notification.Body != null) ? ((VipView.VipType)(int)notification.Body) : VipView.VipType.ONE;
                if (view != null)
                {
                    int tempVip = UIDataManager.Instance.role.RoleInfo.VIP;
                    // Levels 0 and 1 both give 1; level 5 gives 5.
                    if (tempVip > 1)
                    {
                        view.Variables = tempVip;
                    }
                    else
                    {
                        view.Variables = 1;
                    }
                    // At level 12 the tips and bb sprites appear, spritebg hides, the label reads
                    // Max/Max and the bar is full; other levels only switch those sprites back.
                    if (tempVip == 12)
                    {
                        NGUITools.SetActive(view.label_Tips, true);
                        NGUITools.SetActive(view.sprite_bb, true);
                        NGUITools.SetActive(view.spritebg, false);
                        view.labelExe.text = "Max/Max";
						view.progressBar.value = 1;
                    }
                    else
                    {
                        NGUITools.SetActive(view.label_Tips, false);
                        NGUITools.SetActive(view.sprite_bb, false);
                        NGUITools.SetActive(view.spritebg, true);
                    }
                    view.setVO(view.Variables);
                    view.showVipTapy((int)this.currTab);
                }

                // The loading mask is cleared even when view is null.
                UITool.ShowLoading(false);
                break;

            // This case name is among the interests listed above, so it is delivered
            // here.
            case "CLOSE_VIP_VIEW":
                CloseView();
                break;

            case "UPDATE_ROLE_INFO":
                if (view != null)
                {
                    view.SetLordVipVO();
                }
                break;
        }

    }
    protected override void Init()
    {
		// Init only shows a float message; it builds no view object here.
		UITool.ShowFloatMsg("充值功能未开放");
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;

    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {

            case "Btn_Close":
                Close();
                break;

            // Button_Tab shows tab index 1 and Button_Tab1 shows tab index 0.
            case "Button_Tab":
                view.showVipTapy(1);
                break;
            case "Button_Tab1":
                view.showVipTapy(0);
                break;

        }
    }


}
