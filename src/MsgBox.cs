/*
 * Shared confirm dialog with a title, content and confirm, cancel and close buttons. Show fills
 * the labels, stores one callback and hides the 3D camera. Any button click hides the dialog,
 * restores the camera and reports through the callback whether confirm was pressed.
 */
using PureMVC.Patterns;
using UnityEngine;
public delegate void BoolDelegate(bool param);
/// <summary>
/// 公共MsgBox界面
/// <summary>
public class MsgBox : BasePanel
{
    private static MsgBox instance;
    public static MsgBox Instance
    {
        get
        {
			if(instance==null)
			{
				instance=new MsgBox(UITool.FindUIGameObject("MsgBox",UITool.PanelType.Center));
			}
            // Also rebuilt when the cached GameObject is null, for example after the panel object
            // was destroyed, since Unity reports destroyed objects as null.
            if(instance.cachedGO==null)
            {
                instance = new MsgBox(UITool.FindUIGameObject("MsgBox", UITool.PanelType.Center));
            }
            return instance;
        }
    }
    private MsgBox(GameObject go)
        : base(go)
	{
    }
    private bool closeNeedCallBack = true;
    private BoolDelegate callBack;
    private GameObject cancelBtn;
    private GameObject confirmBtn;
    private UILabel cancel; 
    private UILabel confirm; 
    private UILabel content; 
    private UILabel title;

    private Vector3 confirmPos;
    protected override void InitStatic()
    {
        cancelBtn = mTrans.Find("Btn_Cancel").gameObject;
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        // The button's original position is kept so that only x changes between the two-button and
        // one-button layouts.
        confirmPos = confirmBtn.transform.localPosition;
        cancel = mTrans.Find("Btn_Cancel/Label").GetComponent<UILabel>();
        confirm = mTrans.Find("Btn_Confirm/Label").GetComponent<UILabel>();
        content = mTrans.Find("Content").GetComponent<UILabel>();
        title = mTrans.Find("Title").GetComponent<UILabel>();
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(cancelBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Btn_Close").gameObject).onClick = OnBtnClicked;
    }
    private void OnBtnClicked(GameObject source)
    {
        Show(false);
		UITool.camera3D.SetActive(true);
        // The close button skips the callback when the last two-button Show passed false for
        // _closeNeedCallBack; otherwise cancel and close both report false.
        if (source.name == "Btn_Close" && !closeNeedCallBack)
        {
            return;
        }
        if (callBack != null)
        {
            callBack(source.name == "Btn_Confirm");
        }
    }
    /// <summary>
    /// Two-button layout: cancel is visible and confirm moves to x -120.
    /// </summary>
    public void Show(BoolDelegate callBack,string title,string content,string yes = "确定",string no = "取消", bool _closeNeedCallBack = true)
    {
        AudioTool.PlaySound("MsgBox.mp3");

        Show(true);
		UITool.camera3D.SetActive(false);
        this.callBack = callBack;
        this.title.text = title;
        this.content.text = content;
        this.confirm.text = yes;
        this.cancel.text = no;
        this.confirmPos.x = -120;
        closeNeedCallBack = _closeNeedCallBack;
        NGUITools.SetActive(this.cancelBtn, true);
        this.confirmBtn.transform.localPosition = this.confirmPos;
    }
    /// <summary>
    /// One-button layout: cancel is hidden and confirm is centred at x 0, so the callback gets true
    /// for confirm and false for close.
    /// </summary>
    public void Show(BoolDelegate callBack, string title, string content, string yes)
    {
        Show(true);
		UITool.camera3D.SetActive(false);
        this.callBack = callBack;
        this.title.text = title;
        this.content.text = content;
        this.confirm.text = yes;
        NGUITools.SetActive(this.cancelBtn, false);
        this.confirmPos.x = 0;
        this.confirmBtn.transform.localPosition = this.confirmPos;
    }
}
