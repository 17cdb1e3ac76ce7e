/*
 * Panel that builds a MailDetailView over its own root object; Show defers entirely to the base
 * panel.
 */
using UnityEngine;

public class NoticeView : BasePanel
{
    public StringDelegate onClickBtn;
    public MailDetailView mailDetailView;

    public NoticeView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        mailDetailView = new MailDetailView(mGO);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }
}
