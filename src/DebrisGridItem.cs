/*
 * Shows one fragment cell in a grid. InitStatic caches the optional children, binds the CheckBtn
 * click and enlarges the cell slightly. UpdateItemVO casts the value to a FragmentConfig before
 * calling the base. Update resolves the hero the fragment builds and draws its name, icon, frame
 * and job. It also draws the player's owned count against the combine count, a fill bar, and stars
 * limited to the hero's top quality. The one special fragment name that ChekHander skips gets full
 * stars and a bare count, and an empty cell hides or clears every widget.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DebrisGridItem : BaseItem
{

    private GameObject debris;
    private UISprite iconSprite;
    public UISprite iconBg;
    private UISprite labelBg;
    
    private UILabel level;
    private UILabel count;
    private UILabel label;
    private UILabel name;
    private UISprite jobSprite;
    private UISprite zhulingBg;
    private UISprite countProgressbar;
    private List<UISprite> starList;
    private GameObject CheckBtn;
    public DebrisGridItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
      if (toggle != null)
      {
        toggle.enabled = false;
      }
    }
    
    protected override void InitStatic()
    {
        base.InitStatic();
        // Icon is required; every other child is optional and stays null when absent.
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

        t = mTrans.Find("Sprite_Job");
        if (t != null)
        {
            jobSprite = t.GetComponent<UISprite>();
        }

        t = mTrans.Find("ZhulingBg");
        if (t != null)
        {
          zhulingBg = t.GetComponent<UISprite>();
        }

        t = mTrans.Find("IconBg");
        if (t != null)
        {
            iconBg = t.GetComponent<UISprite>();
        }

        t = mTrans.Find("Debris");
        if (t != null)
        {
            debris = t.gameObject;
        }

        t = mTrans.Find("Name");
        if (t != null)
        {
            name = t.GetComponent<UILabel>();
        }

        t = mTrans.Find("Stars");
        if (t != null)
        {
            starList = new List<UISprite>();
            // Once Stars exists, Star0 to Star4 are expected under it.
            for (int i = 0; i < 5; i++)
            {
                starList.Add(t.Find("Star" + i).GetComponent<UISprite>());
            }
        }

        t = mTrans.Find("Countprogrss");
        if (t != null)
        {
            countProgressbar = t.GetComponent<UISprite>();
        }

        t = mTrans.Find("CheckBtn");
        if(t!= null)
        {
            CheckBtn = t.gameObject;
            MouseClickEvent.Get(CheckBtn).onClick = ChekHander;
        }

        // Scales the cell to 1.05 on each axis after the lookups.
        mTrans.localScale = new Vector3(1.05f, 1.05f, 1.05f);
    }


    /// <summary>
    /// Opens the part-card source view for this fragment; ignores empty cells and does nothing for
    /// the special fragment name.
    /// </summary>
    void ChekHander(GameObject source)
    {
        if (vo == null)
            return;
        if (vo.Name == "万能碎片")
        {
            
        }
        else
        {
            CharactarPartCardView.partCardGetView.ShowGet(vo);
        }
        
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // The cast runs before the base call, the reverse of CardItemView; a value of another type
        // leaves vo null.
        vo = itemVO as FragmentConfig;
        base.UpdateItemVO(itemVO);
    }

    private FragmentConfig vo;
    public override void Update()
    {
        if (vo != null)
        {
            if(zhulingBg != null)
            {
                zhulingBg.alpha = 1f;
            }
            if (debris != null)
                debris.SetActive(true);
          
            // With an unknown target hero the method stops here, after zhulingBg and debris were
            // turned on, so the other widgets keep what they last showed.
            var heroconfig = UIDataManager.Instance.GetHeroBaseConfigByID(vo.TargetHeroId);
            if (heroconfig == null)
            {
                return;
            }
            // The fragment config for the hero's name supplies CombineCount for the count label
            // and bar below.
            var fragmentConfig = UIDataManager.Instance.GetFragmentConfigByName(heroconfig.Name);

            name.text = heroconfig.Name;
            var heroLevelData = heroconfig.lvData[vo.TargetQualityIndex];
            var quality = heroLevelData.Quality;
            var showIndex = (quality + 1) / 2;
            iconSprite.alpha = 1f;
            // The icon key is C, CardId and showIndex, the same scheme as the card art in
            // CardItemView.
            UITool.SetCardIcon("C" + heroconfig.CardId + showIndex,iconSprite);

            if(iconBg != null)
            {
                // ShowValue 0 gives kuang1, the frame the empty branch also uses.
                iconBg.spriteName = "kuang" + (heroconfig.ShowValue+1);
            }

            if (level != null)
            {
                
                if (labelBg != null)
                    labelBg.alpha = (string.IsNullOrEmpty(level.text) ? 0 : 1);
                if (label != null)
                    label.text = string.Empty;
            }
            if (jobSprite != null)
            {
                jobSprite.alpha = 1f;
                jobSprite.spriteName = "jobShort" + heroconfig.Character;
            }
            
            // The owned count comes from the role's fragment with the same name; no match counts
            // as 0.
            FragmentSimpleConfig fragConfig = UIDataManager.Instance.role.Fragments.Find((FragmentSimpleConfig b) => { return b.Name == vo.Name; });
            int countValue = fragConfig == null ? 0 : fragConfig.Count;
       
            if (count != null)
            {
                // For example, 3 owned of 10 needed shows "3/10".
                count.text = countValue + "/" + fragmentConfig.CombineCount;
               
            }
            if (countProgressbar != null)
            {
                // Fill is owned over needed, capped at 1: 3 of 10 gives 0.3, 15 of 10 gives 1.
                var value = (float)countValue / (float)fragmentConfig.CombineCount;
                value = value > 1 ? 1 : value;
                countProgressbar.fillAmount = value;
            }

            if (starList != null)
            {
                var confighightLevelData = heroconfig.lvData[vo.TargetQualityIndex];
                var confighightQuality = confighightLevelData.Quality;
                // The special fragment is treated as quality 9, index 5, so all five stars are
                // full.
                if (vo.Name == "万能碎片")
                    confighightQuality = 9;
                var confighightShowIndex = (confighightQuality + 1) / 2;

                starList[0].spriteName = "star1";
                starList[0].alpha = 1f;
                // The same rule as in CardItemView, but unreached positions use stardesat: quality
                // 4 gives index 2, so stars 0 and 1 are full, star 2 is half, and stars 3 and 4
                // are stardesat.
                for (int i = 1; i < 5; i++)
                {
                    starList[i].alpha = 1f;
                    if (i < confighightShowIndex)
                    {
                        starList[i].spriteName = "star1";
                        continue;
                    }

                    if (i == confighightShowIndex && quality % 2 == 0)
                    {
                        starList[i].spriteName = "star0";
                        continue;
                    }

                    starList[i].spriteName = "stardesat";
                }

                var canonShowIndex = heroconfig.lvData[heroconfig.lvData.Count-1].Quality; //碎片上显示最大星级
                canonShowIndex = (canonShowIndex + 1) / 2;
                // A hero whose last level has quality 7 tops out at index 4, so star 4 is blanked
                // entirely; the special fragment keeps all five.
                for (int i = canonShowIndex; i < 5; i++)
                {
                    if(vo.Name == "万能碎片")
                        break;
                    starList[i].spriteName = string.Empty;
                }
            }
            if (vo.Name == "万能碎片")
            {
                // The special fragment shows only the owned number, overwriting the "n/m" text.
                count.text = countValue.ToString();
            }

        }
        else
        {
          if (toggle != null)
          {
            toggle.enabled = false;
          }
            iconSprite.alpha = 0f;
            if (iconBg != null)
            {
                iconBg.spriteName = "kuang1";
            }
          if (level != null)
          {
            level.text = String.Empty;

            if (labelBg != null)
              labelBg.alpha = 0f;
          }
          if (label != null)
            label.text = String.Empty;
          if (debris != null)
            debris.SetActive(false);
          if (name != null)
            name.text = String.Empty;
          if (count != null)
            count.text = String.Empty;
          if (countProgressbar != null)
            countProgressbar.fillAmount = 0f;
          if (starList != null)
          {
            for (int i = 0; i < starList.Count; i++)
              starList[i].alpha = 0f;
          }

          if (jobSprite != null)
          {
            jobSprite.alpha = 0f;
          }

          if (zhulingBg != null)
          {
            zhulingBg.alpha = 0f;
          }
        }
    }
}
