/*
 * Shows one ZhuLingStoneConfig in a grid cell: the icon comes from NoteLingSprite plus _id, the
 * name label from Name and the count label from Count; an empty slot hides the icon and clears
 * both labels.
 */
using UnityEngine;

public class ZhuLingGridItem : BaseItem
{
    private UISprite iconSprite;
    private UILabel count;
    private UILabel name;
    private ZhuLingStoneConfig vo;
    public ZhuLingGridItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
      if (toggle != null)
        toggle.enabled = false;
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();

        Transform t = mTrans.Find("Count");
        if (t != null)
        {
            count = t.GetComponent<UILabel>();
        }
        t = mTrans.Find("Name");
        if (t != null)
        {
          name = t.GetComponent<UILabel>();
        }
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // A value of another type leaves vo null, and the cell is drawn empty.
        vo = itemVO as ZhuLingStoneConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            UITool.SetCardIcon("NoteLingSprite" + vo._id, iconSprite);
            iconSprite.alpha = 1f;
            if (name != null)
            {
                name.text = vo.Name;
            }
            // Counts of 0 or below leave the label blank rather than showing 0.
            count.text = vo.Count > 0 ? vo.Count.ToString() : string.Empty;
        }
        else
        {
          if (toggle != null)
            toggle.enabled = false;
            iconSprite.alpha = 0f;
            count.text = string.Empty;
            if (name != null)
            {
                name.text = string.Empty;
            }
        }
    }
}
