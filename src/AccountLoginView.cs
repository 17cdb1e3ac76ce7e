/*
 * Wraps the account login panel. It finds the register and login buttons, the remember toggle and
 * the account and password inputs under the panel's transform. A click on either button goes to
 * onClickBtn as the clicked object's name. Each time the panel is shown, the inputs are filled
 * from PlayerPrefs.
 */
using UnityEngine;

public class AccountLoginView : BaseView
{
    public StringDelegate onClickBtn;

    public UIInput account;
    public UIInput password;
    public UIToggle rememberMe;

    GameObject registerBtn;
    GameObject loginBtn;

    public AccountLoginView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        registerBtn = mTrans.Find("Btn/Register").gameObject;
        loginBtn = mTrans.Find("Btn/Login").gameObject;
        rememberMe = mTrans.Find("Btn/RememberMe").GetComponent<UIToggle>();
        account = mTrans.Find("Account/Input").GetComponent<UIInput>();
        password = mTrans.Find("Password/Input").GetComponent<UIInput>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(registerBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(loginBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// Passes the GameObject's name, such as Register or Login for the nodes under Btn, so one
    /// string callback can tell the buttons apart; with no listener the click is dropped.
    /// </summary>
    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    #region Public Function

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // Only the Account key is checked; Password is read with GetString, which yields an
            // empty string when that key is absent.
            if (PlayerPrefs.HasKey("Account"))
            {
                account.value = PlayerPrefs.GetString("Account");
                password.value = PlayerPrefs.GetString("Password");
            }
            else
            {
                account.value = string.Empty;
                password.value = string.Empty;
            }
        }
    }

    #endregion
}
