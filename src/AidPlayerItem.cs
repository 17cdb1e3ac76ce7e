/*
 * Renders one row of the helper list from a friend record. InitStatic caches the row's labels and
 * card icon once, and Update fills them from the stored record. The leader hero's config supplies
 * the card icon, the card level and a captain-skill description whose placeholders come from the
 * skill's values at the hero's current quality. A relation of 0 picks the 5-point bonus and the
 * stranger label, and any other value picks the 10-point bonus and the friend label.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AidPlayerItem : BaseItem
{
    private UILabel name;
    private UILabel skillDetail;
    private UILabel cardLevel;
    private UILabel level;
    private UILabel tips;
    private UILabel relation;	//关系
    private CardGridItem cardGrid;
    private FriendInfo vo;

    public AidPlayerItem(GameObject go, System.Object itemVO) : base(go, itemVO) { }

    /// <summary>
    /// The child names are fixed and each lookup is used directly, so a missing child makes this
    /// throw. The "Label" child holds the card level, not the player level.
    /// </summary>
    protected override void InitStatic()
    {
        base.InitStatic();

        cardGrid = new CardGridItem(mTrans.Find("Icon").gameObject, null);
        name = mTrans.Find("Label_Name").GetComponent<UILabel>();
        skillDetail = mTrans.Find("Label_Skill").GetComponent<UILabel>();
        cardLevel = mTrans.Find("Label").GetComponent<UILabel>();
        level = mTrans.Find("Label_Level").GetComponent<UILabel>();
        tips = mTrans.Find("Label_Tips").GetComponent<UILabel>();
        relation = mTrans.Find("Label_Guild").GetComponent<UILabel>();

    }

    protected override void UpdateItemVO(System.Object itemVO)
    {
        // The cast gives null for anything that is not a FriendInfo, and Update then leaves every
        // label as it was.
        this.vo = itemVO as FriendInfo;

        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            HeroConfig hero = vo.HeadHero.GetHeroFromSimple();
            name.text = vo.Nick;
            level.text = "Lv." + vo.Level;
            cardLevel.text = "Lv." + hero.Level;
            tips.text = "友情点+" + (vo.relation == 0 ? "5" : "10");
            relation.text = vo.relation == 0 ? "陌生" : "好友";

            cardGrid.ResetItemVO(hero);

            // The captain-skill row is chosen by the Quality stored in the current level entry,
            // not by CurrQualityIndex itself.
            HeroLevelData data = hero.lvData[hero.CurrQualityIndex];
            int quality = data.Quality;
            if (hero.SkillCaptain != null)
            {
                List<int> list = hero.SkillCaptain.LevelData[quality].Values;
                if (list == null) { list = new List<int>(); }
                // Missing values default to 0, so a skill whose values are {12} formats as (12, 0,
                // 0).
                skillDetail.text = string.Format(UITool.GetSkillCaptainDesc(hero.Name), list.Count > 0 ? list[0] : 0, list.Count > 1 ? list[1] : 0, list.Count > 2 ? list[2] : 0);
            }
            else
            { skillDetail.text = string.Empty; }

        }
    }


}
