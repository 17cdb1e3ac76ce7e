/*
 * Edits the guild description. Closing hides the panel. Confirming sends the label's text to the
 * server together with an empty first argument and the current icon string, then stores the
 * returned config, hides the panel and reopens the guild view on its MyGuild tab.
 */
using UnityEngine;
using PureMVC.Patterns;
/// <summary>
/// 公会描述
/// </summary>
public class GuildDesSettingView : BaseView
{
    public GameObject closeBtn;
    public GameObject confirmBtn;
    public UILabel inputeLbel;
    public GuildDesSettingView(GameObject go):base(go)
    {

    }
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        inputeLbel = mTrans.Find("Input_Description/Label").gameObject.GetComponent<UILabel>();
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked; 
        MouseClickEvent.Get(confirmBtn).onClick =OnBtnClicked; 
    }
    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Close":
                Show(false);
                break;
            case "Btn_Confirm":
                // If the label still shows its hint text, nothing was typed, so the request is
                // refused with a prompt.
                if (inputeLbel.text == "公会描述不超过15个字")
                {
                    UITool.ShowFloatMsg("请输入公会描述");
                    return;
                }
                // The loading indicator is cleared only inside the success callback, together with
                // closing the panel.
                UITool.ShowLoading(true, true);
                Cmds1.ModifySociatyInfo(string.Empty, inputeLbel.text, UIDataManager.Instance.sociatyConfig.IcoInfo, delegate(SociatyConfig data) {
                    UIDataManager.Instance.sociatyConfig = data;
                    UITool.ShowLoading(false, true);
                    Show(false);
                    Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
                });
                break;
            default:
                break;
        }
    }
}
