/*
 * Login panel that owns one sub-view per login tab, two background textures and an optional logo.
 * ShowTab hides every sub-view and then shows only the one matching the tab, so at most one is
 * visible; None and RegisterAccount show none. Show(true) reapplies currTab, which LoginMediator
 * sets before opening the panel.
 */
using UnityEngine;
using PureMVC.Patterns;

public class LoginView : BasePanel
{
    public AccountLoginView accountLoginView;
    public LoginStartView loginStartView;
    public ServerListView serverListView;
    public RegisterNameView registerNameView;
    public LoginSelectView loginselectView;
    public ActivationCodeView activationCodeView;
    private GameObject logo;
    public UITexture xuanzheBG;
    public UITexture textBG;
    public enum Tab
    {
        None,
        AccountLogin,
        RegisterAccount,
        LoginStart,
        ServerList,
        RegisterName,
        Select,
        ActiveCode
    }

    public Tab currTab { get; set; }

    public LoginView(GameObject go)
		: base(go)
    {

    }

    protected override void InitStatic()
    {
        // Each sub-view is built from a fixed child path under Tab, so these paths must exist in
        // the prefab.
        loginselectView = new LoginSelectView(mTrans.Find("Tab/Select").gameObject);
        accountLoginView = new AccountLoginView(mTrans.Find("Tab/AccountLogin").gameObject);
        loginStartView = new LoginStartView(mTrans.Find("Tab/LoginStart").gameObject);
        serverListView = new ServerListView(mTrans.Find("Tab/ServerList").gameObject);
        registerNameView = new RegisterNameView(mTrans.Find("Tab/RegisterName").gameObject);
        activationCodeView = new ActivationCodeView(mTrans.Find("Tab/ActivationCode").gameObject);
        Transform logoTrans = mTrans.Find("Logo");
        xuanzheBG = mTrans.Find("Sprite_bg").GetComponent<UITexture>();
        textBG = mTrans.Find("Texture").GetComponent<UITexture>();
        // The logo is optional, and ShowTab checks it for null.
        if (logoTrans != null)
        {
            logo = logoTrans.gameObject;
        }
        
    }

    protected override void AddEvent()
    {
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(currTab);
        }
    }


    public void ShowTab(Tab tab)
    {
        // Stored first so that a later Show(true) restores this tab.
        currTab = tab;

        accountLoginView.Show(false);
        registerNameView.Show(false);
        loginStartView.Show(false);
        serverListView.Show(false);
        loginselectView.Show(false);
        activationCodeView.Show(false);
        switch (tab)
        {
            case Tab.AccountLogin:
                accountLoginView.Show(true);
                break;
            case Tab.LoginStart:
                loginStartView.Show(true);
                break;
            case Tab.ServerList:
                serverListView.Show(true);
                break;
            case Tab.RegisterName:
                registerNameView.Show(true);
                break;
            case Tab.Select:
                loginselectView.Show(true);
                break;
            case Tab.ActiveCode:
                activationCodeView.Show(true);
                break;
        }

        if (logo != null)
        {
            // The logo is hidden on the server list and select tabs and shown on all the others.
            NGUITools.SetActiveSelf(logo, tab != Tab.ServerList && tab != Tab.Select);
        }
    }
}
