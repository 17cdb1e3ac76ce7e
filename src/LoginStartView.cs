/*
 * Wraps the start screen: a server button whose label shows the server name set through
 * currServerName, and a game-enter button. A click on either button goes to onClickBtn as the
 * button object's name.
 */
using UnityEngine;

public class LoginStartView : BaseView {
    public StringDelegate onClickBtn;

    UILabel serverName;

    GameObject serverBtn;
    GameObject gameEnterBtn;

    public LoginStartView(GameObject go)
        : base(go)
    {
    }

    /// <summary>
    /// Write-only: the name is kept only in the label's text.
    /// </summary>
    public string currServerName
    {
        set { serverName.text = value; }
    }

    protected override void InitStatic()
    {
        serverBtn = mTrans.Find("Btn/Server").gameObject;
        gameEnterBtn = mTrans.Find("Btn/GameEnter").gameObject;
        serverName = mTrans.Find("Btn/Server/Label").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(serverBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(gameEnterBtn).onClick = OnBtnClicked;
    }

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
    }

    #endregion
}
