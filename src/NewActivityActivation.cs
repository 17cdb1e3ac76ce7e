/*
 * Tab page with one button that sends the input label's text to Cmds1.UseActivationCode. When the
 * reply arrives, it shows a float message and passes the returned rewards to UIDataManager.
 */
using UnityEngine;
public class NewActivityActivation : BaseView
{
    public StringDelegate onClickBtn;
    public GameObject btnReceive;
    public UILabel input;

    public NewActivityActivation(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        btnReceive = mTrans.Find("Button_Receive").gameObject;
        input = mTrans.Find("Input/Label").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        // The handler switches on the clicked GameObject's name, so only a child named exactly
        // "Button_Receive" reaches the request.
        MouseClickEvent.Get(btnReceive).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button_Receive":
                UITool.ShowLoading(true);
                // remain_Gold and GoldType are set before the request goes out, ahead of the
                // LogUserGold call in the reply.
                StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
                StatisticsManager.Instance.GoldType = 4;
                Cmds1.UseActivationCode(input.text, (param) =>
                { 
                    UITool.ShowLoading(false);
                    UITool.ShowFloatMsg("领取成功");
                    UIDataManager.Instance.AddRewardData(param,false,true);
                    StatisticsManager.Instance.LogUserGold();
                }, null);
                break;
        }
    }
}
