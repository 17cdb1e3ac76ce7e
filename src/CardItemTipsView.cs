/*
 * Fills a card-style tooltip with a name, an icon and a description from one of four config types,
 * chosen by the SetVO overload. Each overload hides the stone object and writes the name and
 * content labels. The hero and fragment overloads derive the icon from the hero's current quality
 * level. getHeight and getWidth report the background sprite size, which TipsView reads after
 * SetVO to place the tooltip.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CardItemTipsView : BaseView
{
    public UISprite sprite_bg;
    public UISprite sprite_Frame;
    public UISprite sprite_Icon;
    public UILabel label_Name;
    public UILabel label_Content;
    public UISprite sprite_mbg;
    public GameObject stone;
    private NoticeConfig vo;
    public CardItemTipsView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        sprite_bg = mTrans.Find("Sprite_bg").GetComponent<UISprite>();
        sprite_Frame = mTrans.Find("Icon_bg/Sprite_Frame").GetComponent<UISprite>();
        sprite_Icon = mTrans.Find("Icon_bg/Sprite_Icon").GetComponent<UISprite>();
        label_Name = mTrans.Find("Label_Name").GetComponent<UILabel>();
        sprite_mbg = mTrans.Find("Sprite_mbg").GetComponent<UISprite>();
        label_Content = mTrans.Find("Sprite_mbg/Label_Content").GetComponent<UILabel>();
        stone = mTrans.Find("stone").gameObject;
    }

    protected override void AddEvent()
    {
        base.AddEvent();
    }

    void OnBtnClicked(GameObject source)
    {

    }

    public void SetInfo(string spriteName)
    {
        sprite_Icon.spriteName = spriteName;
    }

    public float getHeight()
    {
        return sprite_bg.localSize.y;
    }

    public float getWidth()
    {
        return sprite_bg.localSize.x;
    }

    ///绑定全新的Config数据
    public void SetVO(HeroConfig value)
    {
        stone.SetActive(false);
        label_Name.text = value.Name;
        // The quality index is clamped to the last level entry: a CurrQualityIndex of 5 with three
        // entries reads lvData[2].
        HeroLevelData heroLevelConfig = value.lvData[Mathf.Min(value.CurrQualityIndex, value.lvData.Count - 1)];
        int quality = heroLevelConfig.Quality;
        // Integer division maps two quality levels onto one icon suffix: qualities 1 and 2 give 1,
        // and 3 and 4 give 2. So CardId 12 at quality 3 loads "C122".
        int cc = (quality + 1) / 2;
        if (sprite_Icon != null)
        {
            sprite_Icon.alpha = 1;
            UITool.SetCardIcon("C" + value.CardId + cc, sprite_Icon);
        }
        // A null ShowTips falls back to the base hero config looked up by the same name.
        if (value.ShowTips == null )
        {
            label_Content.text = UIDataManager.Instance.GetHeroBaseConfigByName(value.Name).ShowTips;
        }
        else
        {
            label_Content.text = value.ShowTips;
        }
    }

    //绑定碎片Config
    public void SetVO(FragmentConfig value)
    {
        stone.SetActive(false);
        label_Name.text = value.Name;
        
        //取得真正卡片的ID
        HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(value.Name.Replace("碎片",string.Empty));
		HeroLevelData heroLevelConfig =heroConfig.lvData[Mathf.Min(heroConfig.CurrQualityIndex, heroConfig.lvData.Count - 1)];
		int quality = heroLevelConfig.Quality;
		int cc = (quality + 1) / 2;
		if (sprite_Icon != null)
		{
		    sprite_Icon.alpha = 1;
		    UITool.SetCardIcon("C" + heroConfig.CardId + cc, sprite_Icon);
		}
        // Counts the role's fragments with exactly this name, so the label ends with owned over
        // needed, for example "(2/10)".
        List<FragmentSimpleConfig> findFragmentList = UIDataManager.Instance.role.Fragments.FindAll(delegate(FragmentSimpleConfig a)
        {
            return a.Name == value.Name;
        });
        label_Content.text = value.ShowTips.Trim() + "(" + findFragmentList.Count + "/" + value.CombineCount + ")";
    }

    ///绑定全宝籍的Config数据
    public void SetVO(KillBookConfig value)
    {
        stone.SetActive(false);
        label_Name.text = value.Name;
        // The icon name is "T" plus the id, set directly on the sprite rather than through
        // UITool.SetCardIcon.
        sprite_Icon.spriteName = "T" + value._id.ToString();
        label_Content.text = value.ShowTips.Trim();
    }
    ///绑定全灵石的Config数据
    public void SetVO(ZhuLingStoneConfig value)
    {
        stone.SetActive(false);
        label_Name.text = value.Name + "灵石";
        label_Content.text = value.ShowTips.Trim();
        UITool.SetCardIcon("NoteLingSprite" + value._id, sprite_Icon);
    }
}
