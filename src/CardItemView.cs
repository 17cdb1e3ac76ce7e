/*
 * Draws one hero card from a HeroConfig. InitStatic caches the child widgets once, by path under
 * the item's transform. UpdateItemVO stores the config and Show toggles visibility, and both then
 * call Update to redraw. Update turns the hero's current quality into a star count and an art
 * index. It then sets the stars, per-character name sprites, card art, a frame chosen by
 * ZhuLingLevel, job sprites, leadership and, through SetSpecialType, the hero type label. With no
 * config it clears the name, hides leadership and shows the CardBg widget instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardItemView : BaseItem
{
    private UITexture bgTex;
    private UITexture iconTex;
    private UILabel nameLabel;
    private UILabel leaderShipLabel;
    private UIWidget cardBg;
    private UISprite job;
    private UISprite zhulingSprite;
    private UISprite jobSprite;
    /// <summary>
    /// Five star sprites, Star/star0 to star4; index 0 is drawn full whenever a hero is shown.
    /// </summary>
    private List<UISprite> star;
    /// <summary>
    /// One sprite per name character, Name/Name1 to Name4; stays empty when the prefab has no Name1
    /// child.
    /// </summary>
    private List<UISprite> names;
    public UISprite SpecialImage;
    private UILabel SpecialDes;

    public CardItemView(GameObject go, object itemVO = null) : base(go, itemVO) { }

    // 初始化节点对象引用
    protected override void InitStatic()
    {
        base.InitStatic();
        // Background, Icon, Name, Sprite_Job and the five stars are required, because Find returns
        // null for a missing child and GetComponent on it then throws; the later children are
        // optional, stay null when absent, and are checked before use.
        bgTex = mTrans.Find("Background").GetComponent<UITexture>();
        iconTex = mTrans.Find("Icon").GetComponent<UITexture>();
        nameLabel = mTrans.Find("Name").GetComponent<UILabel>();

        names = new List<UISprite>();
        // Only Name1 is probed; once it exists, Name2 to Name4 must exist as well.
        if (mTrans.Find("Name/Name1") != null)
        {
            for (int i = 0; i < 4; i++)
            {
                names.Add(mTrans.Find("Name/Name" + (i + 1)).GetComponent<UISprite>());
            }
        }
        job = mTrans.Find("Sprite_Job").GetComponent<UISprite>();
        star = new List<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            star.Add(mTrans.Find("Star/star" + i).GetComponent<UISprite>());
        }
        star[0].spriteName = "star1";

        var t = mTrans.Find("LeaderShip");
        if (t != null)
        {
            leaderShipLabel = t.GetComponent<UILabel>();
        }
        t = mTrans.Find("CardBg");
        if (t != null)
        {
            cardBg = t.GetComponent<UIWidget>();
        }
        t = mTrans.Find("Texing");
        if (t != null)
        {
            SpecialImage = t.Find("sprite").GetComponent<UISprite>();
            SpecialDes = t.Find("Label").GetComponent<UILabel>();
        }
        t = mTrans.Find("Sprite_JobSign");
        if (t != null)
        {
            jobSprite = t.GetComponent<UISprite>();
        }
        t = mTrans.Find("Sprite_Zhuling");
        if (t != null)
        {
            zhulingSprite = t.GetComponent<UISprite>();
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        // Redraws on every visibility change so a reshown card reflects the current config.
        Update();
    }

    // 值对象
    protected override void UpdateItemVO(object itemVO)
    {
        base.UpdateItemVO(itemVO);
        // The as cast leaves vo null for any other type, and Update then takes the empty-card
        // branch.
        vo = itemVO as HeroConfig;
        Update();
    }

    private HeroConfig vo;



    // 更新显示
    public override void Update()
    {
        if (this.vo != null)
        {
            // The quality index is clamped into lvData, so an out-of-range CurrQualityIndex shows
            // the nearest level instead of throwing.
            var heroLevelData = vo.lvData[Mathf.Clamp(vo.CurrQualityIndex, 0, vo.lvData.Count - 1)];
            var quality = heroLevelData.Quality;
            // Two quality steps make one star, rounding up: quality 5 and quality 6 both give 3,
            // and the even value also earns a half star below.
            var showIndex = (quality + 1) / 2;

            Log.Wsy(string.Format("Card:{0:0} Quality:{1:0} image:{2:0}", vo.CardId, quality, showIndex));

            star[0].spriteName = "star1";
            // Stars below showIndex are full, the one at showIndex is half when quality is even,
            // the rest are blank; quality 6 gives stars 0 to 2 full, star 3 half, star 4 blank.
            for (int i = 1; i < 5; i++)
            {
                if (i < showIndex)
                {
                    star[i].spriteName = "star1";
                }
                else if (i == showIndex && quality % 2 == 0)
                {
                    star[i].spriteName = "star0";
                }
                else
                {
                    star[i].spriteName = string.Empty;
                }
            }

            if (jobSprite != null)
            {
                jobSprite.spriteName = "jobShort" + vo.Character;
            }

            if (names.Count > 0)
            {
                // Each name character becomes one sprite name; slots past the name are blanked and
                // characters past the slot count are dropped, so "ABC" in four slots fills three
                // and clears the fourth.
                int index = vo.Name.Length;
                int count = names.Count;
                for (int i = 0; i < count; i++)
                {
                    if (i < index)
                    {
                        names[i].spriteName = vo.Name.Substring(i, 1);
                    }
                    else
                    {
                        names[i].spriteName = string.Empty;
                    }
                }
            }

            // For names Config reports, a two-star card uses art index 3; the stars were already
            // drawn, so only the texture changes.
            if (Config.GetIsFirstCardName(vo.Name) && showIndex == 2)
            {
                showIndex = 3;
            }

            // The art key joins CardId and showIndex, e.g. CardId 12 at index 3 loads "C123".
            TextureManager.Instance.card.SetTexture("C" + vo.CardId + showIndex, iconTex);
            var zhulingLevel = vo.ZhuLingLevel;
            // Level 0 uses the plain frame name and any other level appends it, e.g. level 2 gives
            // "kapai_paikuang2"; this local shadows the cardBg field, hence this.cardBg below.
            var cardBg = zhulingLevel == 0 ? "kapai_paikuang" : "kapai_paikuang" + vo.ZhuLingLevel;
            TextureManager.Instance.cardBg.SetTexture(cardBg, bgTex);
            nameLabel.text = vo.Name;
            job.spriteName = "job" + vo.Character;

            SetSpecialType(vo);
            if (leaderShipLabel != null)
            {
                NGUITools.SetActive(leaderShipLabel.cachedGameObject, true);
                leaderShipLabel.text = heroLevelData.Leadership.ToString();
            }

            if (this.cardBg != null)
            {
                this.cardBg.alpha = 0f;
            }

            if (zhulingSprite != null)
            {
                // The suffix is the level plus one, so level 0 shows zhuling1, the same sprite the
                // empty branch sets.
                zhulingSprite.spriteName = "zhuling" + (vo.ZhuLingLevel + 1);
            }
        }
        else
        {
            if (leaderShipLabel != null)
            {
                NGUITools.SetActive(leaderShipLabel.cachedGameObject, false);
            }

            if (cardBg != null)
            {
                cardBg.alpha = 1f;
            }

            nameLabel.text = string.Empty;
            if (zhulingSprite != null)
            {
                zhulingSprite.spriteName = "zhuling1";
            }
        }
    }

    /// <summary>
    /// Fills the hero type label and icon, and does nothing unless both Texing children exist. Both
    /// are re-enabled first because the weidin case disables them and the item is reused. Types of
    /// one group share an icon from HeroClass1 to HeroClass5 and differ only in the label. An
    /// unlisted HeroType throws ArgumentOutOfRangeException, which escapes Update.
    /// </summary>
    void SetSpecialType(HeroConfig config)
    {
        if (SpecialDes == null || SpecialImage == null)
        {
            return;
        }
        SpecialDes.enabled = true;
        SpecialImage.enabled = true;
        switch (config.HeroType)
        {
            case HeroType.weidin:
                Debug.Log("----------该卡片未定义------------");
                SpecialDes.enabled = false;
                SpecialImage.enabled = false;
                break;
            case HeroType.RoudunLow:
                SpecialDes.text = "肉盾(初级)";
                SpecialImage.spriteName = "HeroClass1";
                break;
            case HeroType.RoudunNormal:
                SpecialDes.text = "肉盾(中级)";
                SpecialImage.spriteName = "HeroClass1";
                break;
            case HeroType.RoudunHeight:
                SpecialDes.text = "肉盾(高级)";
                SpecialImage.spriteName = "HeroClass1";
                break;
            case HeroType.FuzhuLow:
                SpecialDes.text = "辅助(初级)";
                SpecialImage.spriteName = "HeroClass2";
                break;
            case HeroType.FuzhuNormal:
                SpecialDes.text = "辅助(中级)";
                SpecialImage.spriteName = "HeroClass2";
                break;
            case HeroType.Fuzhuheight:
                SpecialDes.text = "辅助(高级)";
                SpecialImage.spriteName = "HeroClass2";
                break;
            case HeroType.QungongLow:
                SpecialDes.text = "群攻(初级)";
                SpecialImage.spriteName = "HeroClass4";
                break;
            case HeroType.QungongNormal:
                SpecialDes.text = "群攻(中级)";
                SpecialImage.spriteName = "HeroClass4";
                break;
            case HeroType.QungongHeight:
                SpecialDes.text = "群攻(高级)";
                SpecialImage.spriteName = "HeroClass4";
                break;
            case HeroType.ZhiliaoLow:
                SpecialDes.text = "治疗(初级)";
                SpecialImage.spriteName = "HeroClass3";
                break;
            case HeroType.ZhiliaoNormal:
                SpecialDes.text = "治疗(中级)";
                SpecialImage.spriteName = "HeroClass3";
                break;
            case HeroType.ZhiliaoHeight:
                SpecialDes.text = "治疗(高级)";
                SpecialImage.spriteName = "HeroClass3";
                break;
            case HeroType.MengjiangLow:
                SpecialDes.text = "虎将(初级)";
                SpecialImage.spriteName = "HeroClass5";
                break;
            case HeroType.MengjiangNormal:
                SpecialDes.text = "虎将(中级)";
                SpecialImage.spriteName = "HeroClass5";
                break;
            case HeroType.MengjiangHeight:
                SpecialDes.text = "虎将(高级)";
                SpecialImage.spriteName = "HeroClass5";
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
