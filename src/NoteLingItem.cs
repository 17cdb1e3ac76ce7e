/*
 * A list cell for a hero card. InitStatic looks up each child by path and leaves the field null
 * when the path is missing. UpdateItemVO stores the data as a HeroConfig, and Update redraws from
 * it. With data, Update shows the name and level, a power or card-type label, an icon and stars
 * derived from quality, a text chosen by the sort type, tips, a country tag and a lock. With no
 * data, it blanks or hides every part. Most parts are null-checked before use, so prefabs without
 * some children still work.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
/// <summary>
/// 灵石装备系统 列表item
/// </summary>
public class NoteLingItem : BaseItem
{
    /// <summary>
    /// The card being drawn. Null marks an empty cell, and Update takes its blanking branch.
    /// </summary>
    public HeroConfig vo;
    UILabel name;
    UILabel m_level;//"Level"

    UILabel leader;
    GameObject detials;
    UILabel LV;
    UILabel LD;
    List<UISprite> starList;
    UISprite iconSprite;
    UISprite lockSprite;
    UISprite labelBg;
    UISprite countrySprite;
    UILabel level;
    UILabel label;
    public GameObject guide;
    public NoteLingItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        toggleEnabled = false;
    }
    protected override void InitStatic()
    {
        base.InitStatic();
        Transform t;
        t = mTrans.Find("Icon");
        if (t != null)
        {
            iconSprite = t.GetComponent<UISprite>();
        }
        t = mTrans.Find("Label");
        if (t != null)
        {
            label = t.GetComponent<UILabel>();
        }
        t = mTrans.Find("LabelBg");
        if (t != null)
        {
            labelBg = t.GetComponent<UISprite>();
        }
        t = mTrans.Find("Level");
        if (t != null)
        {
            level = t.GetComponent<UILabel>();
        }
        t = mTrans.Find("Sprite_Country");
        if (t != null)
        {
            countrySprite = t.GetComponent<UISprite>();
        }
        t = mTrans.Find("Sprite_Lock");
        if (t != null)
        {
            lockSprite = t.GetComponent<UISprite>();
        }

        // LD is written whenever leader is found, so Detials/Item3 needs both LD and Leader
        // together.
        t = mTrans.Find("Detials/Item3/LD");
        if (t != null)
        {
            LD = t.GetComponent<UILabel>();
        }
        t = mTrans.Find("Detials/Guide");
        if (t != null)
        {
            guide = t.gameObject;
        }

        // LV is written under the Name check when data is present and under the Level check when
        // it is not, so it must exist whenever either of those children does.
        t = mTrans.Find("Detials/Item1/LV");
        if (t != null)
        {
            LV = t.GetComponent<UILabel>();
        }
        t = mTrans.Find("Detials/Item1/Name");
        if (t != null)
        {
            name = t.GetComponent<UILabel>();
        }
        t = mTrans.Find("Detials/Item1/Level");
        if (t != null)
        {
            m_level = t.GetComponent<UILabel>();
        }
        // All five children, Star0 to Star4, must exist under Item2. Find returns null for a
        // missing one, and GetComponent on that null throws.
        t = mTrans.Find("Detials/Item2");
        if (t != null)
        {
            starList = new List<UISprite>();
            for (int i = 0; i < 5; i++)
            {
                starList.Add(t.Find("Star" + i).GetComponent<UISprite>());
            }
        }
        t = mTrans.Find("Detials/Item3/Leader");
        if (t != null)
        {
            leader = t.GetComponent<UILabel>();
        }
        t = mTrans.Find("Detials");
        if (t != null)
        {
            detials = mTrans.gameObject;
        }
    }

    protected override void UpdateItemVO(object itemVO){
        // The as cast yields null for any other type, which Update treats as an empty cell. vo is
        // assigned before the base call, so it is already current for anything the base call
        // triggers.
        vo = itemVO as HeroConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update(){
        if (vo != null){
            // The level data for the current quality index. The icon, stars, attack and leadership
            // texts all read from it.
            HeroLevelData hld = vo.lvData[vo.CurrQualityIndex];
            if (name != null){
                LV.text = "Lv.";
                name.text = vo.Name;
            }
            if (m_level != null)
                m_level.text = vo.Level.ToString();
            #region  领导力
            if (leader != null)
            {
                // A leadership of 999 marks an experience card and 998 a gold card. Both show a
                // red label and no number. Any other value shows the power label with
                // HeroFightNum.
                if (vo.lvData[vo.CurrQualityIndex].Leadership == 999)
                {
                    LD.text = "[ff0000]经验卡[-]";
                    leader.text = string.Empty;
                }
                else if (vo.lvData[vo.CurrQualityIndex].Leadership == 998)
                {
                    LD.text = "[ff0000]金币卡[-]";
                    leader.text = string.Empty;
                }
                else
                {
                    LD.text = "战力";
                    leader.text = vo.HeroFightNum().ToString();
                }
            }
            #endregion
            #region vo.level
            int q = hld.Quality;
            // Integer division pairs the quality values: q = 1 or 2 gives s = 1, q = 3 or 4 gives
            // 2, and q = 5 gives 3. s sets both the icon suffix and the number of full stars.
            int s = (q + 1) / 2;
            if (iconSprite != null)
            {
                iconSprite.alpha = 1;
                // For example, CardId 12 with s = 2 gives the sprite "C122".
                UITool.SetCardIcon("C" + vo.CardId + s, iconSprite);
                // Cards marked isUsed are dimmed to 70% gray.
                iconSprite.color = vo.isUsed ? Color.gray * 0.7f : Color.white;
            }
            if (starList != null)
            {
                // Star 0 is always full. Stars below s are full, star s gets "star0" only when q
                // is even, and the rest are blanked. With q = 4 (s = 2), stars 0 and 1 are full,
                // star 2 is star0, and stars 3 and 4 are empty. With q = 3, star 2 is empty as
                // well.
                starList[0].spriteName = "star1";
                starList[0].alpha = 1;
                for (int i = 1; i < 5; i++)
                {
                    starList[i].alpha = 1;
                    if (i < s)
                    {
                        starList[i].spriteName = "star1";
                    }
                    else if (i == s && q % 2 == 0)
                    {
                        starList[i].spriteName = "star0";
                    }
                    else
                    {
                        starList[i].spriteName = string.Empty;
                    }
                }
            }
            if (level != null)
            {
                // Only the Leader case turns the text red, so the color is reset first. Otherwise
                // a reused cell would keep red from an earlier card.
                level.color = Color.white;
                switch (vo.sortType)
                {
                    case HeroCardSortType.Attack:
                        // Attack grows linearly with level. For example, ATK 100, ATKDelta 5 and
                        // Level 10 show 150.
                        level.text = (hld.ATK + vo.Level * hld.ATKDelta).ToString();
                        break;
                    case HeroCardSortType.Career:
                        // Clamping keeps the index inside JobSign, so an out-of-range value shows
                        // the first or last sign.
                        level.text = Language.JobSign[Mathf.Clamp(vo.Character, 0, Language.JobSign.Length - 1)];
                        break;
                    case HeroCardSortType.CollectTime:
                        // defaultTextType 0 shows the level. Otherwise leadership is shown only
                        // below 900, which hides the 998 and 999 card types, and any other case
                        // leaves the text empty.
                        if (vo.defaultTextType == 0)
                        {
                            level.text = "Lv." + vo.Level;
                        }
                        else if (vo.lvData[vo.CurrQualityIndex].Leadership < 900)
                        {
                            level.text = "领导力 " + vo.lvData[vo.CurrQualityIndex].Leadership;
                        }
                        else
                        {
                            level.text = string.Empty;
                        }
                        break;
                    case HeroCardSortType.Country:
                        // Country is 1-based here. Subtracting one and clamping maps it onto the
                        // CountrySign array.
                        level.text = Language.CountrySign[Mathf.Clamp(vo.Country - 1, 0, Language.CountrySign.Length - 1)];
                        break;
                    case HeroCardSortType.Quality:
                        if (vo.defaultTextType == 0)
                        {
                            level.text = "Lv." + vo.Level;
                        }
                        else if (vo.lvData[vo.CurrQualityIndex].Leadership < 900)
                        {
                            level.text = "领导力 " + vo.lvData[vo.CurrQualityIndex].Leadership;
                        }
                        else
                        {
                            level.text = string.Empty;
                        }
                        break;
                    case HeroCardSortType.Hp:
                        level.text = vo.GetHpData().ToString();
                        break;
                    case HeroCardSortType.Leader:
                        if (vo.lvData[vo.CurrQualityIndex].Leadership < 900)
                        {
                            level.text = "领导力 " + vo.lvData[vo.CurrQualityIndex].Leadership;
                            // Cards whose tips read "使用中" stay white. For the others, the text
                            // turns red when this card's leadership plus
                            // DataSource.LeaderValueCurrent exceeds the role's Leadership: for
                            // example, 20 + 85 > 100 is red.
                            if (vo.tips != "使用中")
                            {
                                level.color = vo.lvData[vo.CurrQualityIndex].Leadership + DataSource.LeaderValueCurrent > UIDataManager.Instance.role.RoleInfo.Leadership ? Color.red : Color.white;
                            }
                            else
                            {
                                level.color = Color.white;
                            }
                        }
                        else
                        {
                            level.text = string.Empty;
                        }
                        break;
                }
                if (labelBg != null)
                    labelBg.alpha = string.IsNullOrEmpty(level.text) ? 0 : 1;
                if (label != null)
                    label.text = vo.tips;

                if (countrySprite != null)
                {
                    countrySprite.alpha = 1;
                    // For example, Country 2 gives "Country_tag1". Unlike the CountrySign lookup,
                    // this value is not clamped.
                    countrySprite.spriteName = "Country_tag" + (vo.Country - 1);
                }
                if (lockSprite != null)
                    lockSprite.alpha = vo.Locked ? 1 : 0;
            }
            #endregion
            // The toggle follows the card's isSelected flag.
            if (toggle != null)
                toggle.value = vo.isSelected;
        }
        else
        {
            // Without data, every part is hidden by setting alpha to 0 or emptying its text.
            if (name != null){
                name.text = string.Empty;
            }
            if (m_level != null)
            {
                LV.text = string.Empty;
                m_level.text = string.Empty;
            }
            if (starList != null)
            {
                for (int i = 0; i < 5; i++)
                {
                    starList[i].GetComponent<UISprite>().alpha = 0;
                }
            }
            if (leader != null)
            {
                leader.text = string.Empty;
                LD.text = string.Empty;
            }
            if (toggle != null)
                toggle.value = false;
            if (iconSprite != null)
                iconSprite.alpha = 0;
            if (countrySprite != null)
                countrySprite.alpha = 0;
            if (lockSprite != null)
                lockSprite.alpha = 0;
            if (level != null)
            {
                level.text = string.Empty;
                if (labelBg != null)
                    labelBg.alpha = 0;
            }
            if (label != null)
                label.text = string.Empty;
        }
    }
}
