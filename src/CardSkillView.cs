/*
 * Holds three CardSkillItem rows found under Panel and fills one row per team-up skill config of a
 * hero.
 */
using System.Collections.Generic;

public class CardSkillView : BaseView
{
    public List<CardSkillItem> items = new List<CardSkillItem>();

    public CardSkillView(UnityEngine.GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        // Row order follows the Lainxue1 to Lainxue3 children.
        items.Add(new CardSkillItem(mTrans.Find("Panel/Lainxue1").gameObject));
        items.Add(new CardSkillItem(mTrans.Find("Panel/Lainxue2").gameObject));
        items.Add(new CardSkillItem(mTrans.Find("Panel/Lainxue3").gameObject));
    }

    protected override void AddEvent()
    {

    }
    public void setLianXieSkillConfig(List<LianXieSkillConfig> parame, HeroConfig heroConfig)
    {
        // A null list hides every row; otherwise two configs fill rows 0 and 1 and hide row 2, and
        // configs past the third are ignored.
        if (parame == null)
        {
            foreach (var item in items)
            {
                item.Show(false);
            }
            return;
        }
        int length = parame.Count;
        for (int i = 0; i < 3; i++)
        {
            if (i < length)
            {
                items[i].Show(true);
                items[i].setLianXieSkillItemConfig(parame[i],heroConfig);
                continue;
            }

            items[i].Show(false);
        }
    }
}
