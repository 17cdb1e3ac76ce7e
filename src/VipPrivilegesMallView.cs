/*
 * Drives the VIP gift panel. It finds its buttons, labels, VIP sprites and four reward slots,
 * Item1 to Item4, and hides the left button at start. Clicks on the right, left and buy buttons,
 * and presses on sprite_Box, pass the object's name through onClickBtn; a release on sprite_Box
 * goes through upClickBtn. SetRewardVO fills the slots in a fixed order: coin, diamond, card,
 * fatigue, exp, fragment, then stones. Each non-zero kind takes the next free slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VipPrivilegesMallView : BaseView
{
    public StringDelegate onClickBtn;
    public StringDelegate upClickBtn;
    public GameObject leftBtn;
    public GameObject rightBtn;
    private GameObject buyBtn;
    public UILabel buyLab;
    public UILabel vipContentLabel;
    public UILabel listPriceLabel;
    public UILabel specialOfferLabel;
    public UILabel promptLabel;
    private UIGrid rewardGrid;
    public UISprite spriteVIP1;
    public UISprite spriteVIP2;
    public GameObject sprite_Box;
    public GameObject spriteTip;
    public UISprite buySprite;

    private List<VipPrItem> rewards;
    public ClipView clipView;

    List<VIPGiftConfig> mData;
    List<VIPGiftConfig> _data;

    public VipPrivilegesMallView(GameObject go) : base(go)
    {
    }
    /// <summary>
    /// The list is handed to clipView only when a different list reference is assigned; reassigning
    /// the same list does nothing.
    /// </summary>
    public List<VIPGiftConfig> dataSource
    {
        set
        {
            if (mData != value)
            {
                mData = value;
                clipView.ResetAllItem(mData);
            }
        }
    }
    protected override void InitStatic()
    {

        rightBtn = mTrans.Find("Button_right").gameObject;
        leftBtn = mTrans.Find("Button_left").gameObject;
        buyBtn = mTrans.Find("Button_buy").gameObject;
        buySprite = mTrans.Find("Button_buy/Sprite").GetComponent<UISprite>();
        buyLab = mTrans.Find("Button_buy/Label").GetComponent<UILabel>();
        vipContentLabel = mTrans.Find("Label_vipContent").GetComponent<UILabel>();
        listPriceLabel = mTrans.Find("Label_listPrice").GetComponent<UILabel>();
        specialOfferLabel = mTrans.Find("Label_specialOffer").GetComponent<UILabel>();
        promptLabel = mTrans.Find("Panel/ItemRoot/Label_content").GetComponent<UILabel>();
        sprite_Box = mTrans.Find("Sprite_Box").gameObject;
        spriteTip = mTrans.Find("SpriteTip").gameObject;
        NGUITools.SetActive(leftBtn, false);
        rewardGrid = mTrans.Find("ClipView").GetComponent<UIGrid>();
        spriteVIP1 = mTrans.Find("SpriteVIP/Sprite1").GetComponent<UISprite>();
        spriteVIP2 = mTrans.Find("SpriteVIP/Sprite2").GetComponent<UISprite>();
        rewards = new List<VipPrItem>();

        // i runs 1 to 4, so rewards always holds four slots, all hidden until SetRewardVO fills
        // them.
        for (int i = 1; i < 5; i++)
        {
            VipPrItem tmp = new VipPrItem(mTrans.Find("ClipView/Item" + i).gameObject);
            tmp.Show(false);
            rewards.Add(tmp);
        }
    }


    protected override void AddEvent()
    {
        MouseClickEvent.Get(rightBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(leftBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(buyBtn).onClick = OnBtnClicked;
        // A press on sprite_Box is reported like a click, and its release goes to upClickBtn, so
        // callers can act on hold and let go.
        MouseDownEvent.Get(sprite_Box).onDown = OnBtnClicked;
        MouseDownEvent.Get(sprite_Box).onUP = UpBtnClicked;

    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    /// <summary>
    /// item点击
    /// </summary>
    private void OnClickItem(BaseItem source)
    {
        if (source.itemVO == null)
        {
            source.toggleValue = false;
            return;
        }
    }

    private void UpBtnClicked(GameObject source)
    {
        if (upClickBtn != null)
        {
            upClickBtn(source.name);
        }
    }

    /// <summary>
    ///  展示item的奖励信息
    /// </summary>
    public void SetRewardVO(RewardForShow vo, string name)
    {
        // A null reward returns before the slots are cleared, so the previous rewards stay shown.
        if (vo == null)  //是否有奖励物品
        {
            return;
        }
        RewardForShow newReward = vo;
        // Every slot is hidden and its overlay cleared first, so rewards from an earlier call do
        // not linger.
        for (int r = 0; r < rewards.Count; r++)
        {
            rewards[r].Show(false);
            rewards[r].content1.alpha = 0;
        }
        int index = 0;
        // Worked order: Coin 500, Diamond 0, one card entry → coin goes in slot 0, the card in
        // slot 1, and slots 2–3 stay hidden.
        bool result = newReward.Coin != 0;
        if (result)
        {
            rewards[index].SetInfo("new_coin", newReward.Coin, name);
            rewards[index].Show(result);
            index++;
        }
        int index2 = index;
        result = newReward.Diamond != 0;
        if (result)
        {
            rewards[index2].SetInfo("new_yuanbao", newReward.Diamond, name);
            rewards[index2].Show(result);
            index2++;
        }

        result = newReward.CardDic.Count != 0;
        int index3 = index2;
        if (result)
        {
            // Only the first card entry is used. Its key is split on an ASCII or full-width comma:
            // the first part is the hero name and the second the image number. A key with fewer
            // than two parts throws.
            string[] heroInfo = newReward.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
            string cardName = heroInfo[0];
            int image = Convert.ToInt32(heroInfo[1]);
            HeroConfig hero = UIDataManager.Instance.GetHeroBaseConfigByName(cardName);
            // The icon sprite name is "C" plus the hero's CardId plus the text GetImageInfo
            // returns for the image number.
            string cardString = "C" + hero.CardId + DataSource.GetImageInfo(image);
            int sprtNum = newReward.CardDic.Values.ToList()[0];
            rewards[index3].SetInfo(cardString, sprtNum, name);
            rewards[index3].Show(result);
            index3++;
        }
        int index4 = index3;
        result = newReward.Fatigue != 0;
        if (result)
        {
            rewards[index4].SetInfo("frdpoint", newReward.Fatigue, name);
            rewards[index4].Show(result);
            index4++;
        }
        int index5 = index4;
        result = newReward.Exp != 0;
        if (result)
        {
            // Exp gets an empty sprite name, so its slot shows only the count and name.
            rewards[index5].SetInfo(string.Empty, newReward.Exp, name);
            rewards[index5].Show(result);
            index5++;
        }
        int index6 = index5;
        result = newReward.FragDic.Count != 0;
        if (result)
        {
            string cardName = newReward.FragDic.Keys.ToList()[0];
            HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(cardName);
            // A fragment's image comes from the quality of the hero's first lvData entry; only the
            // first fragment entry is shown.
            string cardString = "C" + heroConfig.CardId + DataSource.GetImageInfo(heroConfig.lvData[0].Quality);
            int sprtNum = newReward.FragDic.Values.ToList()[0];
            rewards[index6].SetInfo(cardString, sprtNum, name);
            rewards[index6].Show(result);
            // Fragments and stones turn on the overlay sprite; the clearing loop above hides it
            // again on the next call.
            rewards[index6].content1.alpha = 1;
            rewards[index6].content1.spriteName = "C401444";
            index6++;
        }
        int index7 = index6;
        result = newReward.ZhuLingStoneList.Count != 0;
        if (result)
        {
            // Each stone entry takes the next free slot with its own count, while slots are left.
            for (int i = 0; i < newReward.ZhuLingStoneList.Count && index7 < rewards.Count; i++)
            {
                // The i-th key and the i-th value are read as one entry, giving the stone name and
                // its count.
                string sprtName = newReward.ZhuLingStoneList.Keys.ToList()[i];
                ZhuLingStoneConfig config = UIDataManager.Instance.GetZhuLingConfig(sprtName);
                // The slot icon name is "NoteLingSprite" plus the stone config's _id.
                string itemName = "NoteLingSprite" + config._id.ToString();
                int sprtNum = newReward.ZhuLingStoneList.Values.ToList()[i];
                rewards[index7].SetInfo(itemName, sprtNum, name);
                rewards[index7].Show(result);
                rewards[index7].content1.alpha = 1;
                rewards[index7].content1.spriteName = "wujianglingshi";
                index7++;
            }
        }
    }
}
