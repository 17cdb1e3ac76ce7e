/*
 * Fills the info popup for one time-limited dungeon group: a title and a description picked by
 * NewLitmitDupView.selectTap, and up to four reward slots. showInfo hides every slot, then walks
 * the group's configs and parses each Drop.DropStForShow with UIDataManager.GetRewardFromString.
 * It fills slots in order with cards, then fragments, then stones, and skips names already shown.
 * Each filled slot gets a frame, an icon, a count label and a tooltip registered through
 * TipsManger. The slot lists built in InitStatic are parallel: index i of each one refers to the
 * same Good_i child.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class NewLitmitDupInfoView : BaseView
{

    public GameObject closeBtn;

    /// <summary>
    /// Indexed by selectTap, so the three entries follow the order of the groups built in
    /// NewLitmitDupView.Show.
    /// </summary>
    private string[] titleData = new string[] { "金币来了", "狂暴试炼", "将魂秘境" };

    private string[] desData = new string[] { "1.通关副本可获得大量金币卡，难度越高奖励越丰厚噢~\n2.挑战失败不扣除体力且不进入冷却时间", 
        "1.通关副本可获得大量经验卡，难度越高奖励越丰厚噢~\n2.挑战失败不扣除体力且不进入冷却时间",
        "1.通关副本可获得稀有武将灵石，难度越高奖励越丰厚噢~\n2.挑战失败不扣除体力且不进入冷却时间" };

    private List<UISprite> dropItems = null;

    private List<UILabel> droplabels = null;

    private List<GameObject> itemGamObject = null;
    private List<UISprite> DesIcons = null;
    private List<UISprite> Frames = null;

    public UILabel desLab;

    public UILabel timeLab;

    public UILabel titleLab;

    /// <summary>
    /// Names already placed in a slot, one list per reward kind; showInfo rebuilds them on every
    /// call, so duplicates are removed only within one group.
    /// </summary>
    private List<string> CarArr;

    private List<string> FragmentArr;

    private List<string> StoneArr;

    public NewLitmitDupInfoView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        dropItems = new List<UISprite>();
        droplabels = new List<UILabel>();
        itemGamObject = new List<GameObject>();
        DesIcons = new List<UISprite>();
        Frames = new List<UISprite>();
        // Four reward slots, Good_0 to Good_3; every list gets exactly one entry per slot.
        for (int i = 0; i < 4; i++)
        {
            itemGamObject.Add( mTrans.Find("Rewards/Good_" + i).gameObject);
            dropItems.Add(mTrans.Find("Rewards/Good_" + i + "/Sprite_Icon").GetComponent<UISprite>());
            droplabels.Add(mTrans.Find("Rewards/Good_" + i + "/Label_Count").GetComponent<UILabel>());

            DesIcons.Add(mTrans.Find("Rewards/Good_" + i + "/DesnIcon").GetComponent<UISprite>());
            Frames.Add(mTrans.Find("Rewards/Good_" + i + "/Sprite_Frame").GetComponent<UISprite>());
        }

        timeLab = mTrans.Find("Label_tips").GetComponent<UILabel>();
        desLab = mTrans.Find("desLab2").GetComponent<UILabel>();
        titleLab = mTrans.Find("Label_Title").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = btnsHander;
    }

    private void btnsHander(GameObject source)
    {

        switch (source.name)
        {
            case "Btn_Close":
                Show(false);
                break;
        }

    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
        }
    }

    public void showInfo( List<ZhenConfig> value)
    {
        titleLab.text = titleData[NewLitmitDupView.selectTap];

        desLab.text = desData[NewLitmitDupView.selectTap];

        // Hides all slots first so items from a previously shown group disappear, even when value
        // is null.
        for (int j = 0; j < 4; j++)
        {
            itemGamObject[j].SetActive(false);
        }

        if (value == null)
            return;

        CarArr = new List<string>();
        FragmentArr = new List<string>();
        StoneArr = new List<string>();
        // Index of the next free slot. It grows only when a slot is filled; once it reaches four,
        // later rewards are still recorded in the name lists but not shown.
        int have = 0;

        foreach (var item in value)
        {
            // Configs without a Drop add nothing.
            if (item.Drop == null)
                continue;

                RewardForShow temp = UIDataManager.Instance.GetRewardFromString(item.Drop.DropStForShow);
                if (temp.CardDic.Count != 0)
                {
                    // Only the first card key is used. It is split on an ASCII or full-width
                    // comma: part 0 is the hero name, and part 1 is parsed as an integer for the
                    // image suffix, so a key needs at least two parts.
                    string[] str = temp.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                    string name = str[0];
                    // This continue moves on to the next config, so a repeated card name also
                    // skips that config's fragments and stones.
                    if (CarArr.Contains(name))
                        continue;

                    CarArr.Add(name);

                    int maxLv = Convert.ToInt32(str[1]);

                    HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                    string picname = "C" + config.CardId + DataSource.GetImageInfo(maxLv);
                    if (dropItems.Count > have)
                    {
                        Frames[have].spriteName = "kuang" + (config.ShowValue + 1);
                        DesIcons[have].alpha = 0;
                        dropItems[have].spriteName = picname;
                        // The count label shows how many card entries the reward has and stays
                        // empty when there is only one.
                        droplabels[have].text = temp.CardDic.Count > 1?temp.CardDic.Count.ToString():string.Empty;
                        itemGamObject[have].SetActive(true);
                        TipsManger.Instance.RegisterTips(itemGamObject[have], config);
                        have++;
                    }
                }

                if (temp.FragDic.Count != 0)
                {
                    string name = temp.FragDic.Keys.ToList()[0];

                    if (FragmentArr.Contains(name))
                        continue;

                    FragmentArr.Add(name);
                    HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                    // Fragment icons take the quality of the hero's first level entry, not a value
                    // from the key.
                    string picname = "C" + config.CardId + DataSource.GetImageInfo(config.lvData[0].Quality);
                    if (dropItems.Count > have)
                    {
                        Frames[have].spriteName = "kuang" + (config.ShowValue + 1);
                        // DesnIcon is made visible only for fragments; cards and stones hide it.
                        DesIcons[have].alpha = 1;
                        dropItems[have].spriteName = picname;
                        droplabels[have].text = temp.FragDic.Count > 1 ? temp.FragDic.Count.ToString() : string.Empty;
                        itemGamObject[have].SetActive(true);
                        FragmentConfig config1 = UIDataManager.Instance.GetFragmentConfigByName(name);
                        TipsManger.Instance.RegisterTips(itemGamObject[have], config1);
                        have++;
                    }
                      
                }

                Log.Cly( item.Drop.DropStForShow + " ", "");
                if (temp.ZhuLingStoneList.Count != 0)
                {
                    // Unlike cards and fragments, every stone key is considered, and each one
                    // takes its own slot with the fixed frame kuang1.
                    foreach (var item2 in temp.ZhuLingStoneList.Keys )
                    {
                        string name = item2;
                        Log.Cly(name, "");

                        if (StoneArr.Contains(name))
                            continue;

                        StoneArr.Add(name);

                        ZhuLingStoneConfig zhuStone = UIDataManager.Instance.GetZhuLingConfig(name);
                        string picname = "NoteLingSprite" + zhuStone._id;
                        if (dropItems.Count > have)
                        {
                            Frames[have].spriteName = "kuang1";
                            DesIcons[have].alpha = 0;
                            dropItems[have].spriteName = picname;
                            // Here the label shows how many stone kinds the reward lists.
                            droplabels[have].text = temp.ZhuLingStoneList.Count > 1 ? temp.ZhuLingStoneList.Count.ToString() : string.Empty;
                            itemGamObject[have].SetActive(true);
                            TipsManger.Instance.RegisterTips(itemGamObject[have], zhuStone);
                            have++;
                        }
                    }
                }
        }

    }

}
