/*
 * Wraps the registration form: account, password and repeated-password inputs plus register and
 * login buttons. Clicks on both buttons go to onClickBtn as the button object's name. The inputs
 * are public so the listener can read their values itself.
 */
using UnityEngine;

public class RegisterAccountView : BaseView
{
    public StringDelegate onClickBtn;

    public UIInput account;
    public UIInput password;
    public UIInput passwordRepeat;

    GameObject registerBtn;
    GameObject loginBtn;

    public RegisterAccountView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        registerBtn = mTrans.Find("Btn/Register").gameObject;
        loginBtn = mTrans.Find("Btn/Login").gameObject;
        account = mTrans.Find("Account/Input").GetComponent<UIInput>();
        password = mTrans.Find("Password/Input").GetComponent<UIInput>();
        passwordRepeat = mTrans.Find("PasswordRepeat/Input").GetComponent<UIInput>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(registerBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(loginBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// Forwards the clicked object's name, such as Register or Login under Btn, so one callback
    /// serves both buttons.
    /// </summary>
    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    #region Public Function

    /// <summary>
    /// Adds nothing to the base Show.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }

    #endregion
}
