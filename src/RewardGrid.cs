/*
 * Reward cell with an icon and a count label prefixed by countTip. Counts from 10000 up are shown
 * in 万 using integer division, so 25000 shows "x2万" and 9999 shows "x9999".
 */
using UnityEngine;

public class RewardGrid : BaseView {

    public UISprite iconSprite;
    public UILabel countLabel;

    public string countTip;

    public RewardGrid(GameObject go) : base(go) {
        
    }


    protected override void InitStatic()
    {
        iconSprite = mTrans.Find("Sprite_Icon").gameObject.GetComponent<UISprite>();
        countLabel = mTrans.Find("Label_Count").gameObject.GetComponent<UILabel>() ;
    }

    /// <summary>
    /// Sets the icon sprite and then formats the count through the other overload.
    /// </summary>
    public void SetInfo(string spriteName , int count) {
        iconSprite.spriteName = spriteName;
        SetInfo(count);
    }

    public void SetInfo(int count) {
        if (count < 10000)
        {
            countLabel.text = countTip + string.Format("x{0}", count);
        }
        else {
            countLabel.text = countTip + string.Format("x{0}万", count / 10000);
        }
    }
}
