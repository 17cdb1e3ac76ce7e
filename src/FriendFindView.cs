/*
 * Holds the tab for finding a player by nick. InputName is public so FriendMediator can read the
 * typed nick. The confirm button forwards its GameObject name through onClickBtn, and the mediator
 * ignores that name when it sends the invite.
 */
using UnityEngine;

public class FriendFindView : BaseView
{
    GameObject comfirmBtn;
    public UIInput InputName;
    public StringDelegate onClickBtn;
    public FriendFindView(GameObject go)
        : base(go)
    {
        
    }

    protected override void InitStatic()
    {
         comfirmBtn= mTrans.Find("Btn_Comfirm").gameObject;
         InputName = mTrans.Find("InputName").GetComponent<UIInput>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(comfirmBtn).onClick = OnBtnClicked;
    }
    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    
}
