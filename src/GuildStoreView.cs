/*
 * Guild store tab with no widgets or click handlers wired; OnBtnClicked passes a clicked object's
 * name to onClickBtn when a listener is set.
 */
using UnityEngine;
/// <summary>
/// 帮派商店
/// </summary>
public class GuildStoreView : BaseView
{
    public StringDelegate onClickBtn;

    public GuildStoreView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
    }

    protected override void AddEvent()
    {
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }


}
