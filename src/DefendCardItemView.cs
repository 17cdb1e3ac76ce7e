/*
 * Shows a card cell with an icon sprite, a frame sprite and an optional name label.
 * SetDefendCardInfo sets the icon, and given a hero it also sets a frame picked from the hero's
 * ShowValue and the hero's name.
 */
using UnityEngine;
public class DefendCardItemView : BaseView
{
    public UISprite IconUiSprite;
    public UISprite iconBg;
    public UILabel nameLab;
    public DefendCardItemView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        IconUiSprite = mTrans.Find("Sprite_Icon").gameObject.GetComponent<UISprite>();
        iconBg = mTrans.Find("Sprite_Frame0").gameObject.GetComponent<UISprite>();
		// The name label is optional, so nameLab stays null when the child is missing and every
		// use checks it.
		if (mTrans.Find("Label") != null)
			nameLab =  mTrans.Find("Label").gameObject.GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {

    }

    private void OnBtnClicked(GameObject source)
    {

    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }

    public void SetDefendCardInfo(string iconSpriteName, HeroConfig vo)
    {
        IconUiSprite.spriteName = iconSpriteName;
        // With no hero the icon is still set and the name is cleared, while the frame keeps its
        // previous sprite.
        if (vo == null)
        {
            if (nameLab != null)
            {
                nameLab.text = string.Empty;
            }
            return;
        }
        // A ShowValue of 2 gives the frame sprite "kuang3".
        iconBg.spriteName = "kuang" + (vo.ShowValue + 1);
        if(nameLab != null)
            nameLab.text = vo.Name;
    }
}
