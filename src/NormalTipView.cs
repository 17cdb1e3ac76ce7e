/*
 * A plain-text tooltip whose background panels grow to fit the text assigned through content.
 */
using UnityEngine;

public class NormalTipView : BaseView
{
    public UISprite sprite_bg;
   
    public UILabel label_Content;
    public UISprite sprite_mbg;
   public NormalTipView(GameObject go)
        : base(go)
    { 

    }

    protected override void InitStatic()
    {
        sprite_bg = mTrans.Find("Sprite_bg").GetComponent<UISprite>();
        sprite_mbg = mTrans.Find("Sprite_mbg").GetComponent<UISprite>();
        label_Content = mTrans.Find("Sprite_mbg/Label_Content").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        base.AddEvent();
    }
    public string content
    {
        set
        {
            label_Content.text = value;
            
            // Each panel is 25 units taller than what it wraps: a 40-high label gives a 65-high
            // inner sprite and a 90-high background. The outer height reads the inner sprite after
            // it has been set, so this order matters.
            sprite_mbg.height = (int)label_Content.localSize.y + 25;
            sprite_bg.height = (int)sprite_mbg.localSize.y + 25;
        }
    }

    public float getHeight()
    {
        return sprite_bg.localSize.y;
    }

    public float getWidth()
    {
        return sprite_bg.localSize.x;
    }
}
