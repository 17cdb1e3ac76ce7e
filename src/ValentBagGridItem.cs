/*
 * Shows one KillBookConfig in a bag grid: UpdateItemVO stores the value, and Update sets the icon
 * from its _id and a count label, or hides the icon and clears the labels for an empty slot.
 */
using System;
using UnityEngine;

public class ValentBagGridItem : BaseItem
{
    public StringDelegate onClickBtn;
    public GameObject iconGO;
    private UISprite iconSprite;
    private UILabel count;
    private UILabel label;
   
    public KillBookConfig vo;
    public ValentBagGridItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
      if (toggle != null)
        toggle.enabled = false;
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();

        Transform t = mTrans.Find("Label");
        if (t != null)
        {
          label = t.GetComponent<UILabel>();
        }

        t = mTrans.Find("Count");
        if (t != null)
        {
          count = t.GetComponent<UILabel>();
        }

    }

    protected override void UpdateItemVO(object itemVO)
    {
        // A value of another type leaves vo null, which Update draws as an empty slot.
        vo = itemVO as KillBookConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            iconSprite.alpha = 1f;
            UITool.SetCardIcon("T"+ vo._id, iconSprite);

            if (label != null)
            {
                label.text = string.Empty;
            }

            if (count != null)
            {
                // A count of 1 is left blank and a count of 0 is blanked after formatting, so 3
                // shows "3" but 0 and 1 show nothing.
                count.text = vo.Count == 1 ? string.Empty : vo.Count.ToString();
                if (count.text == "0")
                {
                    count.text = string.Empty;
                }
            }
        }
        else
        {
          if (toggle != null)
            toggle.enabled = false;
            iconSprite.alpha = 0f;
          if (label != null)
            label.text = String.Empty;
          if (count != null)
            count.text = String.Empty;
        }
    }
}
