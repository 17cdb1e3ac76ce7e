/*
 * Guild skill tab built on a clip view laid out three cells per line with 5-unit padding, each
 * cell a GuildSkillItem made by CreateItem. Every time the tab is shown, the cells are refilled
 * from UIDataManager.Instance.SociatyScienceConfigs when that list is present.
 */
using UnityEngine;
/// <summary>
/// 帮派技能
/// </summary>
public class GuildSkillView : BaseView
{
    public  ClipView clipView;
    public GuildSkillView(GameObject go)
        : base(go)
    {
    }
    protected override void InitStatic()
    {
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5f,5f);
        clipView.MaxPerLine = 3;
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        clipView.Show(isShow);
        if (isShow)
        {
            if (UIDataManager.Instance.SociatyScienceConfigs != null)
            {
                clipView.ResetAllItem(UIDataManager.Instance.SociatyScienceConfigs);
            }

        }
    }
    BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        GuildSkillItem item = new GuildSkillItem(itemGO, itemVO);
        return item;
    }
   
}
