/*
 * Prompt panel that shows the icon of a share platform. The login button, the close button and the
 * background mask all hide it and then call the stored BoolDelegate, if one is set.
 */
using System;
using PureMVC.Patterns;
using UnityEngine;
public delegate void StringDelegate(string param);
/// <summary>
/// 分享登录提示界面
/// <summary>
public class ShareLoginBox : BasePanel
{
    private static ShareLoginBox instance;
    public static ShareLoginBox Instance
    {
        get
        {
			if(instance==null)
			{
				instance=new ShareLoginBox(UITool.FindUIGameObject("ShareLoginBox",UITool.PanelType.Center));
			}
            return instance;
        }
    }
    private ShareLoginBox(GameObject go)
        : base(go)
    {
    }
    private StringDelegate onClickBtn;
    private BoolDelegate callback;
    private GameObject lockLoginBtn;
    private GameObject closeBtn;
    private UISprite icon;

    protected override void InitStatic()
    {
        // Children are looked up by path, so a missing child makes Find return null and the
        // .gameObject access throw.
        lockLoginBtn = mTrans.Find("LockLoginBtn").gameObject;
        icon = mTrans.Find("Icon").GetComponent<UISprite>();
        closeBtn = mTrans.Find("CloseBtn").gameObject;
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(lockLoginBtn).onClick = OnClickLockLoginBtn;
        MouseClickEvent.Get(closeBtn).onClick = OnClickLockLoginBtn;
        MouseClickEvent.Get(mTrans.Find("Mask").gameObject).onClick = OnClickLockLoginBtn;
    }
    /// <summary>
    /// Every clickable routes here; the callback receives true only when the clicked object's name
    /// is "Btn_Confirm".
    /// </summary>
    private void OnClickLockLoginBtn(GameObject source)
    {
        Show(false);
        if (callback != null)
        {
            callback(source.name == "Btn_Confirm");
        }
    }
    /// <summary>
    /// Sets the sprite from the platform type before showing the panel; a value outside the enum
    /// keeps the previous icon.
    /// </summary>
    public void Show(ShareLoginBox.Type type)
    {
        switch(type)
        {
            case ShareLoginBox.Type.RenRen:
                this.icon.spriteName = "renren";
                break;
            case ShareLoginBox.Type.WeiBo:
                {
                    this.icon.spriteName = "sina";
                    break;
                }
            case ShareLoginBox.Type.WeiXin:
                {
                    this.icon.spriteName = "wechat";
                    break;
                }
            case ShareLoginBox.Type.QQZone:
                {
                    this.icon.spriteName = "qqzone";
                    break;
                }
            case ShareLoginBox.Type.QQWeiBo:
                {
                    this.icon.spriteName = "QQweibo";
                    break;
                }
        }
        Show(true);
    }
    /// <summary>
    /// Share platforms, each mapped to a sprite name in Show.
    /// </summary>
    public enum Type
    {
        WeiBo,
        RenRen,
        WeiXin,
        QQZone,
        QQWeiBo
    }
}
