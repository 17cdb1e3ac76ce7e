/*
 * Collects a new guild's name and description, checks that the player can pay and that both fields
 * were filled, then hands off to the icon setting step. The typed text is stored in the shared
 * CearGuildVO instance. This view then hides itself and sends an "OPEN_GUILD_ICON_SETTING"
 * notification carrying a SetGuildIconVO with a default icon string. AddEvent binds handlers to
 * the objects that InitStatic looks up, so those lookups must have found them.
 */
using UnityEngine;

public class CreatGuildView : BaseView
{
    public GameObject closeBtn;
    public UILabel inputNameLab;
    public UILabel inputDesLab;
    public GameObject nextBtn;
    public UILabel curLabel_Copper;
    public UILabel pageLabel;
    public UIInput desInput;

    /// <summary>
    /// Checked against RoleInfo.Diamond when the create button is pressed; for example, 99 is
    /// refused and 100 passes.
    /// </summary>
    private int costCoin = 100;
    public CreatGuildView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        inputNameLab = mTrans.Find("Input_Name/Label").gameObject.GetComponent<UILabel>();
        inputDesLab=mTrans.Find("Input_Description/Label").gameObject.GetComponent<UILabel>();
        nextBtn = mTrans.Find("Button").gameObject;
        curLabel_Copper = mTrans.Find("Label_Copper").gameObject.GetComponent<UILabel>();
        pageLabel = mTrans.Find("Label_page").gameObject.GetComponent<UILabel>();
        desInput = mTrans.Find("Input_Description").gameObject.GetComponent<UIInput>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(nextBtn).onClick = OnBtnClicked;
        EventDelegate.Add(desInput.onChange, changeHander);
    }

    private void changeHander()
    {
        // Runs on every edit of the description box; 7 typed characters show "7/15". The 15 is
        // only displayed, and nothing here cuts the text.
        pageLabel.text = desInput.text.Length + "/15";
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Close":
                Debug.Log("clsoe creatguild...........");
                this.Show(false);
                break;
            case "Button":
                int diamond = UIDataManager.Instance.role.RoleInfo.Diamond;
                // The cost check comes first, so a player short of diamonds gets that message even
                // when both fields are still empty.
                if (diamond < costCoin)
                {
                    UITool.ShowFloatMsg("元宝不足");
                    return;
                }

                // The label still holding its hint text means nothing was typed; the typed value
                // is read from the label, not from the UIInput.
                if (inputNameLab.text == "请输入公会名称")
                {
                    UITool.ShowFloatMsg("请输入公会名称");
                    return;
                }

                if (inputDesLab.text == "公会描述不超过15个字")
                {
                    UITool.ShowFloatMsg("请输入公会描述");
                    return;
                }

                CearGuildVO.Instance.creatGuildName = inputNameLab.text;
                CearGuildVO.Instance.creatGuilDes = inputDesLab.text;
                SetGuildIconVO iconSetting = new SetGuildIconVO();
                iconSetting.type = GuildIconSettingView.OpenType.CreatRole;
                // Three comma-separated fields, the same shape GuildItem later splits into icon,
                // shade and colour parts.
                iconSetting.iconStr = "0,0,0";
                // Hidden before the notification goes out, so the icon setting view opens with
                // this one already closed.
                Show(false);
                PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_GUILD_ICON_SETTING", iconSetting);
                break;
 
        }

    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Refreshed on each open, so the coin count reflects the role data at that moment.
            curLabel_Copper.text = "当前铜币:" + UIDataManager.Instance.role.RoleInfo.Coin;
        }
    }
}
