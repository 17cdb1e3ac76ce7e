/*
 * Wraps an activation-code panel: one text input and one button, whose click goes to onClickBtn as
 * the button object's name, leaving the listener to read inputLab.
 */
using UnityEngine;

public class ActivationCodeView : BaseView {

    public UIInput inputLab;
    public GameObject btn;
    public StringDelegate onClickBtn;
    public ActivationCodeView(GameObject go)
           : base(go) {
	}
    protected override void InitStatic() {
       
        btn = mTrans.Find("Btn/ActivationCodBtn").gameObject;
        inputLab = mTrans.Find("Input_Description").GetComponent<UIInput>();
    }

    protected override void AddEvent() {
        MouseClickEvent.Get(btn).onClick = OnBtnClicked;
       
    }
    void OnBtnClicked(GameObject source) {
        if (onClickBtn != null) {
            onClickBtn(source.name);
        }
    }
	
}
