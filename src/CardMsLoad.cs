/*
 * Paints one hero card from a HeroConfig. Setup clears the card with Reset, then fills the
 * portrait texture, country and job sprites, one sprite per name character, the star row, the
 * leadership label and the special-type label. SetupMarCard is a lighter variant keyed on the raw
 * CardId, with fixed country and job sprites. Star count comes from a quality number: an odd
 * quality q lights (q + 1) / 2 stars, an even one lights q / 2 stars and also shows StarOff.
 * SpecialDes and SpecialImage are optional, and every method that touches them checks both first.
 */
using UnityEngine;

public class CardMsLoad : MonoBehaviour
{
    public UITexture Hero;

    public UISprite Charecter;
    public UISprite County;
    public UIGrid StarGrid;
    public UILabel Leadship;  // 带兵

    /// <summary>
    /// SetStart touches the first five entries unconditionally, so this list needs at least five.
    /// </summary>
    public System.Collections.Generic.List<GameObject> Stars;

    /// <summary>
    /// One sprite slot per name character; slots beyond the name's length are blanked.
    /// </summary>
    public System.Collections.Generic.List<UISprite> Names;

    public UILabel SpecialDes;
    public UISprite SpecialImage;
    public UISprite zhulingSprite;
    public UISprite jobSprite;

    public GameObject StarOff;
    public GameObject Suipian;

    /// <summary>
    /// Card frames indexed by ZhuLingLevel; an empty array leaves this object's texture as is.
    /// </summary>
    public Texture2D[] MyTexture;

    public void Setup(HeroConfig config,bool needGridStart  = true)
    {
        // Reset first so leftovers from a previous hero, such as hidden special widgets, do not
        // carry over.
        Reset();
        SetSimpleInfo(config);
        // bSpe false: stars come from the lvData quality.
        SetStart(config,false );
        SetLeaderShip(config);
        SetSpecialType(config);

        // needGridStart only decides whether the Hero texture object is switched on; everything
        // else is already filled.
        if(needGridStart == false)
            return;

 

        Hero.gameObject.SetActive(true);
        
    }


    //设置特型
    void SetSpecialType(HeroConfig config)
    {
        // Either widget missing skips the whole type display.
        if (SpecialDes == null || SpecialImage == null) return;
        switch (config.HeroType)
        {
           
           
            // An undefined type hides both widgets; Reset turns them back on for the next Setup.
            case HeroType.weidin:
                Debug.Log("----------该卡片未定义------------");
                
                SpecialDes.enabled = false;
                SpecialImage.enabled = false;
                break;
            // Each family shares one sprite for all three grades, with only the text changing:
            // Roudun HeroClass1, Fuzhu HeroClass2, Zhiliao HeroClass3, Qungong HeroClass4,
            // Mengjiang HeroClass5.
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
                // Any HeroType not listed throws, which stops Setup after stars and leadership are
                // set and before the Hero object is activated.
                throw new System.ArgumentOutOfRangeException();
        }

     
    }





    public void SetupMarCard(HeroConfig config)
    {

        string cardid = config.CardId;

        // The special type is hidden on this card variant.
        if (SpecialDes != null && SpecialImage != null)
        {
            SpecialDes.enabled = false;
            SpecialImage.enabled = false;
        }

        #region 卡牌类型
        // The texture key is the bare CardId, unlike SetSimpleInfo, which adds a C prefix and a
        // quality suffix.
        string imageType = cardid;

        #endregion
     
        // Looks up the child named Hero when no texture was assigned.
        if (Hero == null)
        {
            Hero = transform.FindChild("Hero").GetComponent<UITexture>();
        }

        TextureManager.Instance.card.SetTexture(imageType, Hero);
        // bSpe true: stars come from CurrQualityIndex rather than the lvData quality.
        SetStart(config, true);
        // Country and job sprites are fixed here, not read from the config.
        County.spriteName = "country3";
        Charecter.spriteName = "job0";
    }


    /// <summary>
    /// 界面重置
    /// </summary>
    public void Reset()
    {
        // Undoes what Setup fills: stars and StarOff hidden, name slots blanked; the special
        // widgets are re-enabled because the weidin case disables them.
        foreach (var item in Stars)
        {
            item.SetActive(false);
        }

        foreach (var item in Names)
        {
            item.spriteName = string.Empty;
        }
        StarOff.SetActive(false);
        if (SpecialDes == null || SpecialImage == null) return;
        SpecialDes.enabled = true;
        SpecialImage.enabled = true;
        SpecialDes.text = string.Empty;
    }

    /// <summary>
    /// 载入基本信息
    /// </summary>
    /// <param name="config"></param>
    private void SetSimpleInfo(HeroConfig config)
    {
        #region 卡牌图片

        string cardid = config.CardId;

        // Quality of the current grade; a first-card name at quality 4 gets quality 5 artwork. The
        // bump only affects the image key, since SetStart reads quality again.
        int quality = config.lvData[config.CurrQualityIndex].Quality;

        if (Config.GetIsFirstCardName(config.Name) && quality == 4)
        {
            quality += 1;
        }

        #region 卡牌类型
        // The key is C, then the CardId, then whatever DataSource.GetImageInfo returns for the
        // quality.
        string imageType = "C" + cardid + DataSource.GetImageInfo(quality);

        #endregion

        #region 国籍
        // Country is 1-based while the sprites start at 0: Country 1 selects country0.
        string imageContry = "country" + (config.Country - 1);
        #endregion

        #region 职业
        string imageposition = "job" + config.Character;
        #endregion

        #endregion

        TextureManager.Instance.card.SetTexture(imageType, Hero);
        County.spriteName = imageContry;
        Charecter.spriteName = imageposition;

        // Frame texture chosen by ZhuLingLevel, set on this object's own UITexture.
        if (MyTexture.Length > 0)
        {
            this.gameObject.GetComponent<UITexture>().mainTexture = MyTexture[config.ZhuLingLevel];
        }
       

        if (jobSprite != null)
        {
            jobSprite.spriteName = "jobShort" + config.Character;
          
        }
        if (zhulingSprite != null)
        {
            // ZhuLingShow 0 falls back to ZhuLingLevel; either way the sprite number is value + 1,
            // so level 2 with show 0 gives zhuling3.
            if (config.ZhuLingShow == 0)
            {
                zhulingSprite.spriteName = "zhuling" + (config.ZhuLingLevel + 1);
            }
            else
            {
                zhulingSprite.spriteName = "zhuling" + (config.ZhuLingShow + 1);
            }
        }
        //姓名
        if (Names.Count > 0)
        {
            int Countlength = config.Name.Length;
            int nameCount = Names.Count;
            // Each slot takes the name character at its index as the sprite name; a
            // three-character name on four slots blanks the fourth, and characters past the last
            // slot are dropped.
            for (int i = 0; i < nameCount; i++)
            {
                if (i < Countlength)
                {
                    Names[i].spriteName = config.Name.Substring(i, 1);
                }
                else
                {
                    Names[i].spriteName = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// 设置带兵
    /// </summary>
    /// <param name="config"></param>
    private void SetLeaderShip(HeroConfig config)
    {
        // Optional label showing the current grade's Leadership.
        if (Leadship)
            Leadship.text = config.lvData[config.CurrQualityIndex].Leadership.ToString();
    }

    /// <summary>
    /// 设置星级
    /// </summary>
    /// <param name="config"></param>
    /// <param name="bSpe">特出</param>
    private void SetStart(HeroConfig config, bool bSpe)
    {
        // Clears the first five stars and StarOff before lighting any.
        for (int i = 0; i < 5; i++)
        {
            Stars[i].SetActive(false);
            StarOff.SetActive(false);
        }

        int index = 0;
        int quality = 0;
        if (!bSpe)
        {
            quality = config.lvData[config.CurrQualityIndex].Quality;
            // Even quality: q / 2 stars plus StarOff, so 4 lights stars 0 and 1; odd: (q + 1) / 2
            // stars, so 5 lights 0 to 2. Quality 0 gives index -1, lighting no stars but showing
            // StarOff.
            if (quality %2 ==0)
            {
                StarOff.SetActive(true);
                index = (quality -2) / 2;
            }
            else
            {
                index = (quality - 1) / 2;
            }
            for (int i = 0; i <= index; i++)
            {
                Stars[i].SetActive(true);
            }
        }
        else
        {
            // Special mode treats CurrQualityIndex as the quality, with the same even/odd rule.
            quality = config.CurrQualityIndex;
            Debug.Log("Kim............" + quality);

            if (quality %2 ==0)
            {
                StarOff.SetActive(true);
                index = (quality - 2) / 2;
            }
            else
            {
                index = (quality - 1) / 2;
            }
            for (int i = 0; i <= index; i++)
            {
                Stars[i].SetActive(true);
            }
        }
        // Asks the grid to lay out the stars again now that their active states changed.
        StarGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 设置碎片数目接口
    /// </summary>
    /// <param name="mysuipianList"></param>
    /// <param name="i"></param>
    public void SetSuipian(System.Collections.Generic.List<HeroConfig> mysuipianList, int i)
    {
        // Full Setup with the default needGridStart, so the Hero texture is switched on.
        Setup(mysuipianList[i]);
    }
    /// <summary>
    /// 碎片状态更换接口
    /// </summary>
    /// <param name="ena">ena=true,散片模式关闭;反之则打开</param>
    public void SuipianEnable(bool ena)
    {
        // Does nothing when no Suipian object is assigned.
        if (Suipian)
        {
            Suipian.SetActive(!ena);
        }
    }
}
