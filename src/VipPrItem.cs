/*
 * Fills one reward slot in the VIP gift panel. It finds the icon, the name label, the count label
 * and an overlay sprite under Spritebg, and hides the overlay when built. SetInfo writes the icon,
 * count and name. Counts of 10000 or more are shown in whole ten-thousands.
 */
using UnityEngine;

public class VipPrItem : BaseView
{
    public StringDelegate onClickBtn;
    public VIPGiftConfig vo;

    private UISprite iconSprite;
    private UILabel name;
    private UILabel num;
    public UISprite content1;

    private bool isLoading;
    public VipPrItem(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        // Each child is optional; a missing one leaves its field null, and SetInfo then fails on
        // it.
        Transform tempTransform = mTrans.Find("Spritebg/icon");
        if (tempTransform != null)
        {
            iconSprite = tempTransform.GetComponent<UISprite>();
        }

        tempTransform = mTrans.Find("Spritebg/Label");
        if (tempTransform != null)
        {
            name = tempTransform.GetComponent<UILabel>();
        }
        tempTransform = mTrans.Find("Spritebg/num");
        if (tempTransform != null)
        {
            num = tempTransform.GetComponent<UILabel>();
        }
        tempTransform = mTrans.Find("Spritebg/Sprite");
        if (tempTransform != null)
        {
            content1 = tempTransform.GetComponent<UISprite>();
            content1.alpha = 0;
        }

    }
    /// <summary>
    ///  设置奖励
    /// </summary>
    public void SetInfo(string spriteName, int count, string lab)
    {
        iconSprite.spriteName = spriteName;
        // Integer division drops the remainder: 9999 → "x9999", 25000 → "x2万", 15500 → "x1万".
        if (count < 10000)
        {
            num.text = string.Format("x{0}", count);
        }
        else
        {
            num.text = string.Format("x{0}万", count / 10000);
        }
        name.text = lab;
    }

    /// <summary>
    ///  设置奖励
    /// </summary>
    public void SetInfo(int count, string lab)
    {
        // Only the count label changes; the icon and name keep what they had.
        if (count < 10000)
        {
            num.text = string.Format("x{0}", count);
        }
        else
        {
            num.text = string.Format("x{0}万", count / 10000);
        }
    }
}
