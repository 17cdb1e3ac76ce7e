/*
 * Binds one hero card record to a grid cell and draws its name, level, stars, portrait, frame,
 * lock, status text and hint badge. InitStatic runs first and looks up each optional child widget
 * by path, storing null when a child is absent. UpdateItemVO stores the record in vo, and Update
 * then either fills every widget from it or blanks them all when vo is null. The text under the
 * portrait depends on the card's sortType. In experience mode, changeExpeiceShow can replace that
 * text with an HP bar looked up by the card's _id.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardGridItem : BaseItem
{
    /// <summary>
    /// Record shown by this cell; null means an empty slot. It is set only through UpdateItemVO,
    /// and Update reads it on every refresh.
    /// </summary>
    public HeroConfig vo;
    UILabel name, m_level, leader;
    GameObject detials;
    /// <summary>
    /// 等级 Lv.
    /// </summary>
    UILabel LV;
    //战力
    UILabel LD;
    /// <summary>
    /// Five star sprites, Star0 to Star4 under Detials/Item2, in index order; Update's star loop
    /// indexes them 0 to 4 directly.
    /// </summary>
    List<UISprite> starList;
    UISprite iconSprite, lockSprite, labelBg, zhulingSprite, zhulingBg;
    /// <summary>
    /// Hint badge that stays hidden (alpha 0) unless the bag holds a matching duplicate card, as
    /// tested at the end of Update's filled branch.
    /// </summary>
    UISprite TipsSp = null;
    UISprite jobSprite;
    UILabel level, stateLabel;
    public GameObject guide;
    UISprite line1, line2;
    public UISprite iconBg;
    public GameObject plus, hp;
    public UISprite hpSp;

    /// <summary>
    /// Turns toggleEnabled off for this cell, so any selection mark comes only from Update copying
    /// vo.isSelected into toggle.
    /// </summary>
    public CardGridItem(GameObject go, object itemVO = null)
        : base(go, itemVO)
    {
        toggleEnabled = false;
    }

    /// <summary>
    /// Resolves each child widget by relative path, and a missing path leaves its field null.
    /// Update null-checks the widgets before use, so prefabs that lack some children still render.
    /// </summary>
    protected override void InitStatic()
    {
        base.InitStatic();

        Transform _UISprite_Transform;
        _UISprite_Transform = this.mTrans.Find("Icon");
        if (_UISprite_Transform != null)
        {
            this.iconSprite = _UISprite_Transform.GetComponent<UISprite>();
        }
        _UISprite_Transform = this.mTrans.Find("Label");
        if (_UISprite_Transform != null)
        {
            this.stateLabel = _UISprite_Transform.GetComponent<UILabel>();
        }
        _UISprite_Transform = this.mTrans.Find("LabelBg");
        if (_UISprite_Transform != null)
        {
            this.labelBg = _UISprite_Transform.GetComponent<UISprite>();
        }
        _UISprite_Transform = this.mTrans.Find("Level");
        if (_UISprite_Transform != null)
        {
            this.level = _UISprite_Transform.GetComponent<UILabel>();
        }
        _UISprite_Transform = this.mTrans.Find("Sprite_Job");
        if (_UISprite_Transform != null)
        {
            this.jobSprite = _UISprite_Transform.GetComponent<UISprite>();
        }
        _UISprite_Transform = this.mTrans.Find("IconBg");
        if (_UISprite_Transform != null)
        {
            this.iconBg = _UISprite_Transform.GetComponent<UISprite>();
        }

        _UISprite_Transform = this.mTrans.Find("Sprite_Zhuling");
        if (_UISprite_Transform != null)
        {
            this.zhulingSprite = _UISprite_Transform.GetComponent<UISprite>();
        }
        _UISprite_Transform = this.mTrans.Find("ZhulingBg");
        if (_UISprite_Transform != null)
        {
            this.zhulingBg = _UISprite_Transform.GetComponent<UISprite>();
        }

        _UISprite_Transform = this.mTrans.Find("Sprite_Lock");
        if (_UISprite_Transform != null)
        {
            this.lockSprite = _UISprite_Transform.GetComponent<UISprite>();
        }

        _UISprite_Transform = this.mTrans.Find("Detials/Item3/LD");
        if (_UISprite_Transform != null)
        {
            this.LD = _UISprite_Transform.GetComponent<UILabel>();
        }
        _UISprite_Transform = this.mTrans.Find("Detials/Guide");
        if (_UISprite_Transform != null)
        {
            this.guide = _UISprite_Transform.gameObject;
        }
        _UISprite_Transform = this.mTrans.Find("Detials/Item1/Sprite");
        if (_UISprite_Transform != null)
        {
            this.line1 = _UISprite_Transform.GetComponent<UISprite>();
        }
        _UISprite_Transform = this.mTrans.Find("Detials/Item3/Sprite");
        if (_UISprite_Transform != null)
        {
            this.line2 = _UISprite_Transform.GetComponent<UISprite>();
        }
        _UISprite_Transform = this.mTrans.Find("Detials/Item1/LV");
        if (_UISprite_Transform != null)
        {
            this.LV = _UISprite_Transform.GetComponent<UILabel>();
        }
        _UISprite_Transform = this.mTrans.Find("Detials/Item1/Name");
        if (_UISprite_Transform != null)
        {
            this.name = _UISprite_Transform.GetComponent<UILabel>();
        }
        _UISprite_Transform = this.mTrans.Find("Detials/Item1/Level");
        if (_UISprite_Transform != null)
        {
            this.m_level = _UISprite_Transform.GetComponent<UILabel>();
        }
        // When Item2 exists, all five children Star0 to Star4 must exist too, because each Find
        // result is used without a null check.
        _UISprite_Transform = this.mTrans.Find("Detials/Item2");
        if (_UISprite_Transform != null)
        {
            starList = new List<UISprite>();
            for (int i = 0; i < 5; i++)
            {
                starList.Add(_UISprite_Transform.Find("Star" + i).GetComponent< UISprite>());
            }

        }
        _UISprite_Transform = this.mTrans.Find("Detials/Item3/Leader");
        if (_UISprite_Transform != null)
        {
            this.leader = _UISprite_Transform.GetComponent<UILabel>();
        }
        _UISprite_Transform = this.mTrans.Find("Detials");
        if (_UISprite_Transform != null)
        {
            this.detials = this.mTrans.gameObject;
        }
        _UISprite_Transform = this.mTrans.Find("plus");
        if (_UISprite_Transform != null)
        {
            this.plus = _UISprite_Transform.gameObject;
        }
        // The Hp container needs a nested child also named Hp. That child's sprite is the fill bar
        // that changeExpeiceShow scales.
        _UISprite_Transform = this.mTrans.Find("Hp");
        if (_UISprite_Transform != null)
        {
            this.hp = _UISprite_Transform.gameObject;
            hpSp = _UISprite_Transform.Find("Hp").GetComponent<UISprite>();
        }
        // The badge starts hidden so it never flashes before the first Update decides whether to
        // show it.
        _UISprite_Transform = this.mTrans.Find("TipsSp");
        if (_UISprite_Transform != null)
        {
            this.TipsSp = _UISprite_Transform .GetComponent<UISprite>();
            TipsSp.alpha = 0;
        }
    }

    /// <summary>
    /// The cast yields null for anything that is not a HeroConfig, so Update then draws the
    /// empty-slot state. vo is assigned before the base call runs.
    /// </summary>
    protected override void UpdateItemVO(object itemVO)
    {
        this.vo = itemVO as HeroConfig;
        base.UpdateItemVO(itemVO);
    }


    /// <summary>
    /// Redraws the whole cell from vo. Every widget is set in both branches, so a recycled cell
    /// that held another card keeps nothing stale.
    /// </summary>
    public override void Update()
    {
        if (this.vo != null)
        {
            // Stats for the card's current quality tier. The same lvData entry is read again below
            // for Leadership and Quality.
            HeroLevelData data = vo.lvData[vo.CurrQualityIndex];
            if (this.name != null)
            {
                this.name.text = vo.Name.ToString();
            }
            if (this.LV != null)
            {
                this.LV.text = "Lv.";
            }
            if (this.m_level != null)
            {
                this.m_level.text = vo.Level.ToString();
            }
            if (this.jobSprite != null)
            {
                this.jobSprite.alpha = 1f;
                this.jobSprite.spriteName = "jobShort" + vo.Character;
            }

            // The leadership values 999 and 998 each replace the LD caption with a fixed red text
            // and blank the number. Any other value shows the caption with the result of
            // HeroFightNum.
            if (this.leader != null)
            {
                if ((vo.lvData[vo.CurrQualityIndex].Leadership == 999))
                {
                    this.LD.text = "[ff0000]经验卡[-]";
                    this.leader.text = string.Empty;
                }
                else if ((vo.lvData[vo.CurrQualityIndex].Leadership == 998))
                {
                    this.LD.text = "[ff0000]金币卡[-]";
                    this.leader.text = string.Empty;
                }
                else
                {
                    this.LD.text = "战力";
                    this.leader.text = vo.HeroFightNum().ToString();
                }
            }
            // Converts the quality index into full stars. For example, quality 5 gives _quality 3,
            // so stars 0 to 2 get star1 and stars 3 and 4 get no sprite.
            int quality = data.Quality;//品质的index
            int _quality = (quality + 1) / 2;
            // Star 0 always shows star1. An even quality puts star0 on the slot just past the full
            // stars. For example, quality 4 gives _quality 2, so star 1 is star1, star 2 is star0
            // and the rest are blank. Quality 0 or 1 shows only star 0.
            if (this.starList != null)
            {
                this.starList[0].spriteName = "star1";
                this.starList[0].alpha = 1f;
                for (int i = 1; i < 5; i++)
                {
                    this.starList[i].alpha = 1f;
                    if (i < _quality)
                    {
                        this.starList[i].spriteName = "star1";
                    }
                    else if (i == _quality && quality % 2 == 0)
                    {
                        this.starList[i].spriteName = "star0";
                    }
                    else
                    {
                        this.starList[i].spriteName = string.Empty;
                    }
                }
            }
            // The frame sprite is picked by ShowValue offset by one. ShowValue 0 gives kuang1, the
            // same frame the empty-slot branch sets.
            if (this.iconBg != null)
            {
                this.iconBg.spriteName = "kuang" + (vo.ShowValue + 1);

            }
            // For names that Config.GetIsFirstCardName accepts, tier 2 art is swapped for tier 3.
            // This changes only the icon key below, because the stars are already drawn.
            if (Config.GetIsFirstCardName(vo.Name))
            {
                if (_quality == 2)
                {
                    _quality = 3;
                }
            }
            if (this.iconSprite != null)
            {
                this.iconSprite.alpha = 1f;
                // The icon key joins CardId and the art tier. For example, CardId 12 at quality 3
                // gives _quality 2 and key C122, or C123 after the swap above.
                UITool.SetCardIcon("C" + vo.CardId + _quality, this.iconSprite);
                // Cards flagged isUsed are tinted grey at 70 percent; all others draw in their
                // normal colour.
                this.iconSprite.color = vo.isUsed ? Color.grey * 0.7f : Color.white;
            }
            if (this.zhulingBg != null)
            {
                zhulingBg.alpha = 1;
            }
            if (this.zhulingSprite != null)
            {
                this.zhulingSprite.alpha = 1;
                this.zhulingSprite.spriteName = ("zhuling" + (vo.ZhuLingLevel + 1)).ToString();
            }
            // The colour and the HP bar are reset here because the Leader branch and
            // changeExpeiceShow can turn the text red or show the bar. Without the reset, a
            // recycled cell would keep them.
            if (this.level != null)
            {
                this.level.color = Color.white;
                if (hp != null)
                {
                    this.hp.SetActive(false);
                }
                // Picks the caption by the active sort. In the Lv or leadership cases,
                // defaultTextType 0 shows the level and any other value shows leadership. A
                // leadership of 900 or more leaves the caption empty, and the label background
                // hides with it.
                switch (vo.sortType)
                {
                    case HeroCardSortType.Attack:
                        if (vo.defaultTextType == 0)
                        {
                            level.text = "Lv." + vo.Level;
                        }
                        else
                        {
                            // Only the Attack, Attack2 and Leader cases call changeExpeiceShow
                            // after writing leadership, so in experience mode the HP display can
                            // overwrite the text just set.
                            if (vo.lvData[vo.CurrQualityIndex].Leadership<900 )
                            {
                                level.text = "领导力 " + vo.lvData[vo.CurrQualityIndex].Leadership;
                                changeExpeiceShow();
                            }
                            else
                            {
                                level.text = string.Empty;
                            }
                        }
                        break;
                    case HeroCardSortType.Attack2:
                        if (vo.defaultTextType == 0)
                        {
                            level.text = "Lv." + vo.Level;
                        }
                        else
                        {
                            if (vo.lvData[vo.CurrQualityIndex].Leadership < 900)
                            {
                                level.text = "领导力 " + vo.lvData[vo.CurrQualityIndex].Leadership;
                                changeExpeiceShow();
                            }
                            else
                            {
                                level.text = string.Empty;
                            }
                        }
                        break;
                    case HeroCardSortType.Career:
                        // Clamp keeps the index inside JobSign, so an out-of-range Character shows
                        // the first or last sign instead of throwing.
                        level.text = Language.JobSign[Mathf.Clamp(vo.Character, 0, Language.JobSign.Length - 1)];
                        break;
                    case HeroCardSortType.CollectTime:
                        if (vo.defaultTextType == 0)
                        {
                            level.text = "Lv." + vo.Level;
                        }
                        else
                        {
                            if (vo.lvData[vo.CurrQualityIndex].Leadership < 900)
                            {
                                level.text = "领导力 " + vo.lvData[vo.CurrQualityIndex].Leadership;
                            }
                            else
                            {
                                level.text = string.Empty;
                            }
                        }
                        break;
                    case HeroCardSortType.Country:
                        // Country counts from 1, so Country 1 maps to entry 0. Values of 0 or
                        // less, or past the end, clamp to the nearest entry.
                        level.text = Language.CountrySign[Mathf.Clamp(vo.Country - 1, 0, Language.CountrySign.Length - 1)];
                        break;
                    case HeroCardSortType.Quality:
                        if (vo.defaultTextType == 0)
                        {
                            level.text = "Lv." + vo.Level;
                        }
                        else
                        {
                            if (vo.lvData[vo.CurrQualityIndex].Leadership < 900)
                            {
                                level.text = "领导力 " + vo.lvData[vo.CurrQualityIndex].Leadership;
                            }
                            else
                            {
                                level.text = string.Empty;
                            }
                        }
                        break;
                    case HeroCardSortType.Hp:
                        level.text = vo.GetHpData().ToString();
                        break;
                    // Shows leadership in red when adding it to DataSource.LeaderValueCurrent
                    // would exceed the player's leadership. A card whose tips match the literal
                    // checked here always stays white.
                    case HeroCardSortType.Leader:
                        if (vo.lvData[vo.CurrQualityIndex].Leadership < 900)
                        {
                            level.text = "领导力 " + vo.lvData[vo.CurrQualityIndex].Leadership;
                            if (vo.tips != "使用中")
                            {
                                level.color = vo.lvData[vo.CurrQualityIndex].Leadership + DataSource.LeaderValueCurrent > UIDataManager.Instance.role.RoleInfo.Leadership ? Color.red : Color.white;
                            }
                            else
                            {
                                level.color = Color.white;
                            }
                            changeExpeiceShow();
                        }
                        else
                        {
                            level.text = string.Empty;
                        }
                        break;
                }
                // The background follows the caption: it is shown only when the switch above left
                // non-empty text.
                if (this.labelBg != null)
                {
                    this.labelBg.alpha = string.IsNullOrEmpty(level.text) ? 0 : 1;
                }
                if (this.stateLabel != null)
                {
                    this.stateLabel.text = vo.tips;
                }
                if (this.lockSprite != null)
                {
                    this.lockSprite.alpha = vo.Locked ? 1 : 0;
                }
                if (this.TipsSp != null)
                {
                    this.TipsSp.alpha = 0;
                    // Finds the first other bag card with the same Name, a different _id and the
                    // same quality at its own current tier.
                    var HeroConfig= UIDataManager.Instance.Bag.Find(a => a.Name == vo.Name && a._id!=vo._id && a.lvData[a.currqualityIndex].Quality == vo.lvData[vo.currqualityIndex].Quality);
                    if (HeroConfig != null)
                    {
                        // The badge appears only when such a twin exists, this card's quality is
                        // at least 3, its level is at least the twin's, its leadership is not 999
                        // and GetCardReachMaxQuailty returns false.
                        if (vo.lvData[vo.currqualityIndex].Quality >= 3 && vo.Level >= HeroConfig.Level && vo.lvData[vo.currqualityIndex].Leadership != 999 && !UIDataManager.Instance.GetCardReachMaxQuailty(vo))
                        {
                            TipsSp.alpha = 1;
                        }
                    }
                }
            }




            if (this.line1 != null) this.line2.alpha = this.line1.alpha = 1f;
            // The toggle mirrors the record's selection flag on every refresh, so external changes
            // to isSelected show on the next Update.
            if (this.toggle != null) this.toggle.value = this.vo.isSelected;
        }
        else
        {
            // Empty-slot state: texts are cleared, sprites hidden, the toggle is cleared and the
            // frame falls back to kuang1.
            if (this.name != null)
            {
                this.name.text = string.Empty;
            }
            if (this.m_level != null)
            {
                LV.text = string.Empty;
                this.m_level.text = string.Empty;
            }
            if (this.jobSprite != null)
            {
                this.jobSprite.alpha = 0f;
            }
            if (this.line1 != null) this.line2.alpha = this.line1.alpha = 0;
            if (this.starList != null)
            {
                for (int j = 0; j < 5; j++)
                {
                    this.starList[j].GetComponent<UISprite>().alpha = 0f;
                }
            }
            if (this.leader != null)
            {
                this.leader.text = string.Empty;
                this.LD.text = string.Empty;
            }
            if (this.toggle != null)
            {
                this.toggle.value = false;
            }
            if (this.iconSprite != null)
            {
                this.iconSprite.alpha = 0f;
            }
            if (this.zhulingSprite != null)
            {
                this.zhulingSprite.alpha = 0f;
            }
            if (this.zhulingBg != null)
            {
                this.zhulingBg.alpha = 0;
            }
            if (this.lockSprite != null)
            {
                this.lockSprite.alpha = 0f;
            }
            if (this.level != null)
            {
                this.level.text = string.Empty;
                if (this.labelBg != null)
                {
                    this.labelBg.alpha = 0;
                }
            }
            if (this.stateLabel != null)
            {
                this.stateLabel.text = string.Empty;
            }
            if (this.iconBg != null)
            {
                this.iconBg.spriteName = "kuang1";
            }
            if (hp != null)
            {
                this.hp.SetActive(false);
            }
            if (lockSprite != null)
            {
                this.lockSprite.alpha = 0;
            }
            if (this.TipsSp != null)
            {
                this.TipsSp.alpha = 0;
            }

        }
    }
    /// <summary>
    /// Experience-mode overlay for the caption under the portrait. It is called right after the
    /// caption is set to leadership, and outside EXPERIENCE mode it changes nothing.
    /// </summary>
    private void changeExpeiceShow()
    {
        if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
        {
            if (hp != null)
            {
                hp.SetActive(true);
            }
            // Only the first list in LilianCardInfoConfig is searched. When there are no lists at
            // all, the caption is cleared and the bar is shown full.
            if (DataSource.LilianCardInfoConfig.Count>0)
            {
                var LilianCardInfoConfigs = DataSource.LilianCardInfoConfig[0];
                // Matches by _id, not by name, so each owned copy of a hero keeps its own HP.
                var config = LilianCardInfoConfigs.Find(a => a._id == vo._id);
                if (config != null)
                {
                    // With HP at zero or below, the caption is replaced by the red text set here
                    // and the bar is hidden.
                    if (config.HP <= 0)
                    {
                        level.text = "已阵亡";
                        level.color = Color.red;
                        if (hp != null)
                        {
                            this.hp.SetActive(false);
                        }
                    }
                    else
                    {
                        if (hp != null)
                        {
                            this.hp.SetActive(true);
                            level.text = string.Empty;
                            // The fill is the remaining HP over the card's full HP. For example,
                            // HP 300 with GetHpData 1200 gives 0.25.
                            hpSp.fillAmount = config.HP / (float)vo.GetHpData();
                        }
                    }
                }
                else
                {
                    // When the card has no entry, the caption is cleared while the bar turned on
                    // above stays visible.
                    level.text = string.Empty;

                }
            }
            else
            {
                level.text = string.Empty;
                if (hpSp != null)
                {
                    hpSp.fillAmount = 1;
                }

            }

        }
    }
}
