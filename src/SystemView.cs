/*
 * Wraps the System panel. It finds the close button, builds a SystemSettingView from the Setting
 * child, and forwards close clicks by GameObject name through onClickBtn, doing nothing when no
 * callback is set.
 */
using UnityEngine;
public class SystemView : BasePanel
{
    public StringDelegate onClickBtn;
    public SystemSettingView settingView;
    private GameObject closeBtn;

    public SystemView(GameObject go) : base(go)
    {
    }
    protected override void InitStatic()
    {
        this.closeBtn = this.mTrans.Find("Btn_Close").gameObject;
        GameObject back = this.mTrans.Find("Setting").gameObject;
        this.settingView = new SystemSettingView(back);
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(this.closeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if(this.onClickBtn != null)
        {
            this.onClickBtn(source.name);
        }
    }

}
