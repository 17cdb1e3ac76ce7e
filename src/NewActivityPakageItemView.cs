/*
 * One row of the level list. The VO setter fills a level label and up to three reward slots from
 * an ActivityConfig. Clicking the button checks the player's level and the claimed state before
 * calling Cmds1.AcitivtyReward. The level shown on the label is parsed back out of its text at
 * click time. yiSprite's alpha acts as the claimed flag and is set to 1 after a successful claim.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NewActivityPakageItemView : BaseView
{

    /// <summary>
    /// Set only through VO, which also redraws the label and reward slots.
    /// </summary>
    ActivityConfig _vo;
    public UILabel Label_level;
    public GameObject getBtn;
    public UISprite yiSprite;
    /// <summary>
    /// Slot roots Reward/item1 to item3. Reward categories fill them in order and leftover slots
    /// are hidden.
    /// </summary>
    public List<GameObject> rewardItems;
    /// <summary>
    /// Sprite_bg under each slot, indexed like rewardItems, used as the target for RegisterTips.
    /// </summary>
    private List<GameObject> dropFrameGO;
    public NewActivityPakageItemView(GameObject go) : base(go)
    {
    }
    protected override void InitStatic()
    {
        Label_level = mTrans.Find("Label").GetComponent<UILabel>();
        getBtn = mTrans.Find("Button").gameObject;
        yiSprite = mTrans.Find("Sprite_yijing").GetComponent<UISprite>();

        rewardItems = new List<GameObject>();
        // i runs 1 to 3 to match the child names item1, item2 and item3.
        for (int i = 1; i < 4; i++)
        {
            rewardItems.Add(mTrans.Find("Reward/item" + i).gameObject);
        }

        dropFrameGO = new List<GameObject>();
        for(int i = 1; i < 4; i++)
        {
            dropFrameGO.Add(mTrans.Find("Reward/item" + i + "/Sprite_bg").gameObject);
        }
        
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(getBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// Checks run in order: required level, then already claimed, then a null GetTime. Each failed
    /// check hides the loading indicator and shows a message before the request would be sent.
    /// </summary>
    void OnBtnClicked(GameObject go)
    {
        var maxBag = UIDataManager.Instance.role.RoleInfo.MaxBag;
        var cruBag = UIDataManager.Instance.Bag.Count;
        UITool.ShowLoading(true);
        // The label holds "等级" plus digits, as written by the VO setter. Removing the prefix
        // leaves a number, so "等级30" becomes 30.
        string leve = Label_level.text.Replace("等级", string.Empty);
        if (int.Parse(leve) > UIDataManager.Instance.role.RoleInfo.Level)
        {
            UITool.ShowLoading(false);
            UITool.ShowFloatMsg("等级不够");
            return;
        }
        else if (yiSprite.alpha == 1)
        {
            UITool.ShowLoading(false);
            UITool.ShowFloatMsg("奖励已领取");
            return;
        }
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        if (_vo.GetTime == null)
        {
            UITool.ShowLoading(false);
            UITool.ShowFloatMsg("网络异常,请重新登录游戏");
            return;
        }
        StatisticsManager.Instance.GoldType = 6;
        // On a reply, the row is marked claimed on the config and on screen. The button is hidden
        // and tinted gray so the same row cannot be claimed again from this view.
        Cmds1.AcitivtyReward(_vo._id, (list) =>
        {
            _vo.IsRewardCanGet = 1;
            UITool.ShowLoading(false);
            UIDataManager.Instance.AddRewardData(list,false,true);
            UITool.ShowFloatMsg("奖励领取成功");
            NGUITools.SetActive(getBtn, false);
            yiSprite.alpha = 1;
            LeanTween.color(getBtn, Color.gray, 0.1f);
            StatisticsManager.Instance.LogUserGold();
        }, null);
    }
    public ActivityConfig VO
    {
        get { return _vo; }
        set
        {
            _vo = value;
            // Strips both ASCII and full-width brackets around the level. For example, "等级(30)"
            // and "等级（30）" both display as "等级30".
            Label_level.text = "等级" + value.GetForStr.Replace("等级(", string.Empty).Replace(")", string.Empty)
                .Replace("等级（", string.Empty).Replace("）", string.Empty);

            // Index of the next free slot. Categories fill in a fixed order: coin, diamond,
            // fragment, card, kill book, stone. A reward with only a diamond therefore uses item1.
            int multIndex = 0;
            RewardForShow reward = value.GetActivityReward();
            if (reward.Coin != 0)
            {
                rewardItems[multIndex].SetActive(true);
                rewardItems[multIndex].transform.Find("Icon").GetComponent<UISprite>().spriteName = "new_coin";
                // The Type overlay is hidden for coin, diamond, card and kill book slots. Fragment
                // and stone slots show it with their own sprite.
                rewardItems[multIndex].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
                // From 10000 upward the amount is shown divided by 10000 with integer division, so
                // 25000 shows as x2万.
                if (reward.Coin >= 10000)
                {
                    int coinWan = reward.Coin / 10000;
                    rewardItems[multIndex].transform.Find("Label").GetComponent<UILabel>().text = "金币x" + coinWan + "万";
                }
                else
                {
                    rewardItems[multIndex].transform.Find("Label").GetComponent<UILabel>().text = "金币x" + reward.Coin;
                }
                multIndex++;
            }
            if (reward.Diamond != 0)
            {
                rewardItems[multIndex].SetActive(true);
                rewardItems[multIndex].transform.Find("Icon").GetComponent<UISprite>().spriteName = "new_yuanbao";
                rewardItems[multIndex].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
                // Same rule as coins: 9999 shows as x9999, while 35000 shows as x3万.
                if (reward.Diamond >= 10000)
                {
                    int diamondWan = reward.Diamond / 10000;
                    rewardItems[multIndex].transform.Find("Label").GetComponent<UILabel>().text = "元宝x" + diamondWan + "万";
                }
                else
                {
                    rewardItems[multIndex].transform.Find("Label").GetComponent<UILabel>().text = "元宝x" + reward.Diamond;
                }
                multIndex++;
            }

            if (reward.FragDic.Count > 0)
            {
                rewardItems[multIndex].SetActive(true);
                rewardItems[multIndex].transform.Find("Type").GetComponent<UISprite>().spriteName = "suipian_icon";
                rewardItems[multIndex].transform.Find("Type").GetComponent<UISprite>().alpha = 1;
                // Only the first key and the first value of the fragment collection are shown,
                // even when more entries exist.
                string name = reward.FragDic.Keys.ToList<string>()[0];
                int count = reward.FragDic.Values.ToList<int>()[0];
                HeroConfig hc = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                // Quality comes from the hero's first level entry. A quality of 4 is raised to 5
                // when Config.GetIsFirstCardName accepts the name; the result picks the icon
                // suffix.
                int quality = hc.lvData[0].Quality;
                if (Config.GetIsFirstCardName(name) && quality == 4)
                {
                    quality = 5;
                }
                rewardItems[multIndex].transform.Find("Icon").GetComponent<UISprite>().spriteName = "C" + hc.CardId + DataSource.GetImageInfo(quality);
                rewardItems[multIndex].transform.Find("Label").GetComponent<UILabel>().text = name + "碎片x" + count;
                TipsManger.Instance.RegisterTips(dropFrameGO[multIndex], UIDataManager.Instance.GetFragmentConfigByName(name), Vector3.zero, TipsManger.Layer.NORMAL);
                multIndex++;
            }
            if (reward.CardDic.Count > 0)
            {
                rewardItems[multIndex].SetActive(true);
                // The key holds a name and a quality separated by an ASCII or full-width comma.
                // For example, "name,3" gives the name and quality 3, while empty pieces are
                // dropped.
                string[] strs = reward.CardDic.Keys.ToList<string>()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                string name = strs[0];
                int quality = Convert.ToInt32(strs[1]);
                HeroConfig hc = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                rewardItems[multIndex].transform.Find("Icon").GetComponent<UISprite>().spriteName = "C" + hc.CardId + DataSource.GetImageInfo(quality);
                rewardItems[multIndex].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
                // A card reward is always labelled as one card; no count is read from CardDic.
                rewardItems[multIndex].transform.Find("Label").GetComponent<UILabel>().text = name + "卡牌x1";
                TipsManger.Instance.RegisterTips(dropFrameGO[multIndex], hc, Vector3.zero, TipsManger.Layer.NORMAL);
                multIndex++;
            }
            if (reward.Killbook.Count > 0)
            {
                rewardItems[multIndex].SetActive(true);
                rewardItems[multIndex].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
                // As with fragments, only the first kill book entry is displayed.
                string name = reward.Killbook.Keys.ToList<string>()[0];
                int count = reward.Killbook.Values.ToList<int>()[0];
                KillBookConfig kc = UIDataManager.Instance.GetKillBookConfig(name);
                rewardItems[multIndex].transform.Find("Icon").GetComponent<UISprite>().spriteName = "T" + kc._id;
                rewardItems[multIndex].transform.Find("Label").GetComponent<UILabel>().text = name + "x" + count;
                TipsManger.Instance.RegisterTips(dropFrameGO[multIndex], kc, Vector3.zero, TipsManger.Layer.NORMAL);
                multIndex++;
            }

            if (reward.ZhuLingStoneList.Count > 0)
            {
                rewardItems[multIndex].SetActive(true);
                rewardItems[multIndex].transform.Find("Type").GetComponent<UISprite>().spriteName = "wujianglingshi";
                rewardItems[multIndex].transform.Find("Type").GetComponent<UISprite>().alpha = 1;
                // Only the first stone entry is displayed, and its config's _id builds the icon
                // name.
                string name = reward.ZhuLingStoneList.Keys.ToList<string>()[0];
                int count = reward.ZhuLingStoneList.Values.ToList<int>()[0];
                ZhuLingStoneConfig zlc = UIDataManager.Instance.GetZhuLingConfig(name);
                rewardItems[multIndex].transform.Find("Icon").GetComponent<UISprite>().spriteName = "NoteLingSprite" + zlc._id;
                rewardItems[multIndex].transform.Find("Label").GetComponent<UILabel>().text = name + "x" + count;
                TipsManger.Instance.RegisterTips(dropFrameGO[multIndex], zlc, Vector3.zero, TipsManger.Layer.NORMAL);
                multIndex++;
            }

            // Hides slots left unused. For example, a reward of coin plus diamond leaves item3
            // inactive.
            for (int i = multIndex; i < rewardItems.Count; i++)
            {
                rewardItems[i].SetActive(false);
            }

        }
    }
}
