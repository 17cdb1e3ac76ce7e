/*
 * Wraps the character naming form: a name input that refuses spaces, man and female choices, and
 * buttons for a random name and login. Choosing a sex writes it to the current role, calls
 * RandomName.ClearNames and fills a new name. The random button and each showing also fill a new
 * name. Sex and login clicks are also sent to onClickBtn by object name.
 */
using System.Collections.Generic;
using UnityEngine;

public class RegisterNameView : BaseView {
    public StringDelegate onClickBtn;

    public UIInput name;
    public GameObject man;
    public GameObject female;

    private GameObject randomNameBtn;
    private GameObject loginBtn;

    private List<string> nameList;

    public RegisterNameView(GameObject go)
        : base(go) {
        nameList = new List<string>();
    }

    protected override void InitStatic()
    {
        man = mTrans.Find("Sex/Man").gameObject;
        female = mTrans.Find("Sex/Female").gameObject;

        randomNameBtn = mTrans.Find("Btn/RandomName").gameObject;
        loginBtn = mTrans.Find("Btn/Login").gameObject;
        name = mTrans.Find("Name/Input").GetComponent<UIInput>();
        name.onValidate = Validate;
    }

    /// <summary>
    /// Returning '\0' makes the input drop the typed character, so spaces never enter the name.
    /// </summary>
    private char Validate(string text, int pos,char ch)
    {
        if (ch == ' ')
        {
            return '\0';
        }
        return ch;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(man).onClick = OnBtnClicked;
        MouseClickEvent.Get(female).onClick = OnBtnClicked;
        MouseClickEvent.Get(randomNameBtn).onClick = OnRandomNameBtnClicked;
        MouseClickEvent.Get(loginBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// The sex change runs before the listener is told, so the role's Sex and the new name are
    /// already set when onClickBtn runs.
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Man":
                // Female maps to Sex true and Man to false.
                changeSex(false);
                break;
            case "Female":
                changeSex(true);
                break;
        }

        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    private void OnRandomNameBtnClicked(GameObject source)
    {
        RandomRoleName();
    }

    void changeSex(bool value)
    {
        UIDataManager.Instance.role.Sex = value;
        RandomName.ClearNames();
        RandomName.GetName(name);

        
    }
   
   
    void RandomRoleName()
    {
        RandomName.GetName(name);
    }

    #region Public Function

    public override void Show(bool isShow) {
        base.Show(isShow);
        if (isShow)
        {
            RandomRoleName();
        }
    }

    #endregion
}
