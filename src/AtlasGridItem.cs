/*
 * Renders one card of the collection grid from a card collection entry. InitStatic looks up each
 * optional child and keeps null where one is absent, and Update skips each null part. Update finds
 * the hero's base config by name and the level entry whose quality matches the entry. From that
 * quality it derives the star count that picks the card icon and fills the star row. The seen
 * state dims the icon and shows or hides the obtained marker.
 */
using UnityEngine;
using System.Collections.Generic;

public class AtlasGridItem : BaseItem
{
    
    public CardItemConfig vo;
    private UILabel name;
    private GameObject detials;
    private UILabel LV;
    private List<UISprite> starList;
    
    private UISprite iconSprite;
    private UISprite lockSprite;
    public UISprite iconBg;
    private UISprite zhulingSprite;
    private UISprite zhulingBg;
    private UISprite jobSprite;
    private UISprite countrySprite;
    private UILabel label;
    public UISprite GetIcon;
    public UILabel label2;

    public AtlasGridItem(GameObject go, System.Object itemVO) : base(go, itemVO){
        // The toggle is disabled here, so the toggle branch at the end of Update is skipped while
        // it stays disabled.
        toggleEnabled = false;
    }

    protected override void InitStatic()
    {
        base.InitStatic();

        Transform childT = mTrans.Find("Icon");
        if (childT != null) { iconSprite = childT.GetComponent<UISprite>(); }

        childT = mTrans.Find("Label");
        if (childT != null) { label = childT.GetComponent<UILabel>(); }

        childT = mTrans.Find("Sprite_Job");
        if (childT != null) { jobSprite = childT.GetComponent<UISprite>(); }

        childT = mTrans.Find("IconBg");
        if (childT != null) { iconBg = childT.GetComponent<UISprite>(); }

        childT = mTrans.Find("Sprite_Zhuling");
        if (childT != null) { zhulingSprite = childT.GetComponent<UISprite>(); }

        childT = mTrans.Find("ZhulingBg");

        childT = mTrans.Find("Sprite_Country");
        if (childT != null) { countrySprite = childT.GetComponent<UISprite>(); }

        childT = mTrans.Find("Sprite_Lock");
        if (childT != null) { lockSprite = childT.GetComponent<UISprite>(); }

        childT = mTrans.Find("Detials/Item1/LV");
        if (childT != null) { LV = childT.GetComponent<UILabel>(); }

        childT = mTrans.Find("Detials/Item1/Name");
        if (childT != null) { name = childT.GetComponent<UILabel>(); }

        childT = mTrans.Find("Detials/Item2");
        if (childT != null)
        {
            // Exactly five stars, Star0 to Star4, are expected under Item2. A missing one throws
            // because its lookup is used directly.
            starList = new List<UISprite>();
            for (int i = 0; i < 5; i++)
            {
                starList.Add(childT.Find("Star" + i).GetComponent<UISprite>());
            }

        }

        childT = mTrans.Find("Detials");
        if (childT != null) { detials = mTrans.gameObject; }

        childT = mTrans.Find("GetIcon");
        if (childT != null) { GetIcon = childT.GetComponent<UISprite>(); }

        childT = mTrans.Find("Label2");
        if (childT != null) { label2 = childT.GetComponent<UILabel>(); }

    }



    protected override void UpdateItemVO(System.Object itemVO)
    {

        // The cast gives null for anything that is not a CardItemConfig, and Update then does
        // nothing.
        vo = itemVO as CardItemConfig;

        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    {
        if (vo != null)
        {
            HeroConfig baseConfig = UIDataManager.Instance.GetHeroBaseConfigByName(vo.Name);
            // A negative quality is clamped to 0 in the shared entry itself, before the level
            // lookup.
            if (vo.Quality < 0) { vo.Quality = 0; }
            // Find gives null when no level entry has this quality. In that case the name is still
            // written, the error is logged, and the rest of the row keeps its previous contents.
            HeroLevelData data = baseConfig.lvData.Find(o => { return o.Quality == vo.Quality; });
            if (name != null) { name.text = vo.Name.ToString(); }
            if (data == null)
            {
                Log.Cly(baseConfig.Name + " 的配置出错,找不到品质:" + vo.Quality, string.Empty);
                return;
            }
            int quality = data.Quality;
            // Two quality steps make one star, rounding up. Quality 0 gives 0, 1 and 2 give 1, and
            // 3 and 4 give 2. The icon sprite name is "C" followed by the card id and this star
            // count.
            int star = (quality + 1) >> 1;

            if (iconSprite != null)
            {                
                iconSprite.alpha = 1;
                UITool.SetCardIcon("C" + baseConfig.CardId + star, iconSprite);
                // CardSeen 0 means unseen, and the icon is dimmed to grey times 0.9, which is
                // (0.45, 0.45, 0.45) with alpha 0.9. Any other value shows it in full white.
                if (vo.CardSeen != 0)
                {
                    iconSprite.color = Color.white;
                }
                else
                {
                    iconSprite.color = Color.grey * 0.9f;
                }
            }

            if (iconBg != null)
            {
                // The frame sprite index is ShowValue plus one, so ShowValue 2 gives "kuang3".
                iconBg.spriteName = "kuang" + (baseConfig.ShowValue + 1);
            }

            if (jobSprite != null)
            {
                jobSprite.alpha = 1;
                jobSprite.spriteName = "jobShort" + baseConfig.Character;
            }

            if (zhulingBg != null)
            {
                zhulingBg.alpha = 1;
            }

            if (zhulingSprite != null)
            {
                zhulingSprite.alpha = 1;
                // When ZhuLingShow is 0, ZhuLingLevel supplies the suffix. Otherwise ZhuLingShow
                // is used. Both are offset by one.
                if (baseConfig.ZhuLingShow == 0)
                {
                    zhulingSprite.spriteName = "zhuling" + (baseConfig.ZhuLingLevel + 1);
                }
                else
                {
                    zhulingSprite.spriteName = "zhuling" + (baseConfig.ZhuLingShow + 1);
                }
                
            }
            if (starList != null)
            {
                // Star 0 is always filled. Each later index below star is filled, the index equal
                // to star gets "star0" only for even quality, and the rest are blank. For example,
                // quality 4 (star 2) fills 0 and 1 and marks 2, while quality 3 (star 2) fills 0
                // and 1 and blanks 2 to 4.
                starList[0].spriteName = "star1";
                starList[0].alpha = 1;
                for (int i = 1; i < 5; i++)
                {
                    starList[i].alpha = 1;
                    if (i < star)
                    {
                        starList[i].spriteName = "star1";
                    }
                    else if (i == star && quality % 2 == 0)
                    {
                        starList[i].spriteName = "star0";
                    }
                    else
                    {
                        starList[i].spriteName = "";
                    }
                }
            }
            if (label != null)
            {
                label.text = baseConfig.tips;                
            }

            if (lockSprite != null)
            {
                lockSprite.alpha = baseConfig.Locked ? 1 : 0;
            }
            if (GetIcon != null)
            {
                // The obtained marker follows the same CardSeen test as the icon tint: hidden for
                // 0 and shown otherwise.
                GetIcon.alpha = vo.CardSeen == 0 ? 0 : 1;
            }
            // IsShow 1 clears the second label, and any other value shows the coming-soon text.
            if(vo.IsShow == 1)
            {
                if (label2 != null) { label2.text = ""; }
            }
            else
            {
                if (label2 != null) { label2.text = "敬请期待"; }
            }

            if (toggle != null && toggle.enabled)
            {
                toggle.value = baseConfig.isSelected;
            }

        }
    }

}
