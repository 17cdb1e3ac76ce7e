/*
 * Wraps a GameObject as a view that adds no setup or events of its own, and Show passes straight
 * to the base.
 */
using UnityEngine;
public class DefendCardView : BaseView
{
    public DefendCardView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {

    }

    protected override void AddEvent()
    {

    }

    private void OnBtnClicked(GameObject source)
    {
        // The "Btn_Filter" case and the default case both do nothing.
        switch (source.name)
        {
            case "Btn_Filter":
                break;
            default:
                break;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }
}
