/*
 * One guild skill cell showing the guild's level in the skill, the effect at that level and at the
 * next, and the contribution cost to upgrade. Levels are read from the shared guild config's
 * SociatyScience dictionary keyed by skill id, and an absent id counts as level 0. Clicking
 * upgrade sends the id to the server, writes the returned level into that dictionary and redraws.
 */
using UnityEngine;
/// <summary>
/// 帮派技能
/// </summary>
public class GuildSkillItem : BaseItem
{
    SociatyScienceConfig vo;
    GameObject buyBtn;
    UILabel nameLabel;
    public UILabel CostLabel;
    public UILabel CurLab;
    public UILabel NextLab;
    public UILabel TimeLabel;
    public UISprite Icon;
    public UILabel lvLabel;
    public GuildSkillItem(GameObject go,object itemVO):base(go,itemVO)
    {

    }
    protected override void InitStatic()
    {
        base.InitStatic();
        buyBtn = mTrans.Find("BuyBtn").gameObject;
        nameLabel = mTrans.Find("Name").GetComponent<UILabel>();
        CostLabel = mTrans.Find("Cost").GetComponent<UILabel>();
        CurLab = mTrans.Find("CurLab").GetComponent<UILabel>();
        NextLab = mTrans.Find("NextLab").GetComponent<UILabel>();
        TimeLabel = mTrans.Find("time").GetComponent<UILabel>();
        Icon = mTrans.Find("Icon").GetComponent<UISprite>();
        lvLabel = mTrans.Find("Lv").GetComponent<UILabel>();
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(buyBtn).onClick = OnBtnClicked;
    }
    void OnBtnClicked(GameObject source)
    {
        Cmds1.SociatyUpdateScience(vo._id, delegate(int data) {
            // Inserts or overwrites, so a skill's first upgrade adds its entry and later upgrades
            // replace the level.
            if (!UIDataManager.Instance.sociatyConfig.SociatyScience.ContainsKey(vo._id))
            {
                UIDataManager.Instance.sociatyConfig.SociatyScience.Add(vo._id, data);
            }
            else
            {
                UIDataManager.Instance.sociatyConfig.SociatyScience[vo._id] = data;
            }
            //初始化数据
            Update();
        });
    }
    protected override void UpdateItemVO(object itemVO)
    {
        // vo is null when the item object is not a SociatyScienceConfig, and Update then draws
        // nothing.
        vo = itemVO as SociatyScienceConfig;
        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    {
        if (vo != null)
        {
            int lv = UIDataManager.Instance.sociatyConfig.SociatyScience.ContainsKey(vo._id)? UIDataManager.Instance.sociatyConfig.SociatyScience[vo._id]:0;
            lvLabel.text = "LV."+lv;
            nameLabel.text = vo.Name;
            Log.Cly(vo.Desc,string.Empty);
            if (lv == 0)
            {
                // Desc carries a %ld% token that is replaced by the effect percentage; at level 0
                // it shows 0%.
                CurLab.text = "当前:"+vo.Desc.Replace("%ld%","0%");
            }
            else
            {
                // The parameter list is indexed directly by level, and Per is multiplied by 100,
                // so 0.2 displays as 20%.
                CurLab.text = "当前:"+vo.Desc.Replace("%ld%", (vo.SociatyParame[lv].Per*100).ToString ()+"%");
            }
            // A level equal to the number of parameter entries counts as the top level, so the
            // next-level and cost texts are blanked.
            if (lv == vo.SociatyParame.Count)
            {
                NextLab.text = string.Empty;
                CostLabel.text = string.Empty;
            }
            else
            {
                NextLab.text = "下级:"+vo.Desc.Replace("%ld%", (vo.SociatyParame[lv +1].Per * 100).ToString() + "%");
                CostLabel.text = "消耗"+vo.SociatyParame[lv + 1].NeedContribution.ToString()+"贡献值";
            }
        }
    }
}
