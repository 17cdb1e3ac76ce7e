/*
 * A prize dialog that fills itself from static state. The static showDupPrize overloads set that
 * state, and the dialog is opened through OPEN_DUP with the DupPrize tab. A NORMAL prize uses
 * curCofing, isWin, wave and WinPrize to fill up to three slots from the Rewards group. A SAODAN
 * prize totals the sweep configs into the three saodanRewards slots. Slot indexes 0 to 2 are
 * Rewards/Good_*, and 3 to 5 are saodanRewards/Good_*.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using PureMVC.Patterns;

public class DupPrizeView : BaseView
{

    GameObject closeBtn;
    GameObject takeBtn;
    public UILabel titleLab;
    public UILabel titlelab2;
    public UILabel btnLab;
    List<UILabel> rewardLabs;
    List<UISprite> rewardIcons;
    List<UISprite> rewardBGs;
    List<UISprite> DesIcons;
    List<GameObject> itemGamObject;

    /// <summary>
    /// //领取奖
    /// </summary>
    /// <param name="source"></param>
    void btnsHander(GameObject source)
    {
        // Both buttons only hide the dialog; no reward action is taken here.
        switch (source.name)
        {
            case "Button":
                this.Show(false);
                break;
            case "Button_close":
                this.Show(false);
                break;

        }
    }

    public DupPrizeView(GameObject go) : base(go) { }
    protected override void InitStatic()
    {
        takeBtn = mTrans.Find("Button").gameObject;
        titleLab = mTrans.Find("Gos/Label_Title").GetComponent<UILabel>();
        titlelab2 = mTrans.Find("Gos/Label_Title2").GetComponent<UILabel>();
        closeBtn = mTrans.Find("Button_close").gameObject;



        rewardLabs = new List<UILabel>();
        rewardIcons = new List<UISprite>();
        rewardBGs = new List<UISprite>();
        itemGamObject = new List<GameObject>();
        DesIcons = new List<UISprite>();
        for (int i = 0; i < 3; i++)
        {
            itemGamObject.Add(mTrans.Find("Rewards/Good_" + i).gameObject);
            rewardLabs.Add(mTrans.Find("Rewards/Good_" + i + "/Label_Count").GetComponent<UILabel>());
            rewardIcons.Add(mTrans.Find("Rewards/Good_" + i + "/Sprite_Icon").GetComponent<UISprite>());
            rewardBGs.Add(mTrans.Find("Rewards/Good_" + i + "/Sprite_Frame").GetComponent<UISprite>());
            DesIcons.Add(mTrans.Find("Rewards/Good_" + i + "/DesIcon").GetComponent<UISprite>());
        }

        // The second loop adds slots 3 to 5 only to the object, label and icon lists, so rewardBGs
        // and DesIcons hold just three entries and index only the first group.
        for (int j = 0; j < 3; j++)
        {
            itemGamObject.Add(mTrans.Find("saodanRewards/Good_" + j).gameObject);
            rewardLabs.Add(mTrans.Find("saodanRewards/Good_" + j + "/Label_Count").GetComponent<UILabel>());
            rewardIcons.Add(mTrans.Find("saodanRewards/Good_" + j + "/Sprite_Icon").GetComponent<UISprite>());
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(takeBtn).onClick = btnsHander;
        MouseClickEvent.Get(closeBtn).onClick = btnsHander;
    }



    /// <summary>
    /// A normal prize shows nothing unless isWin is set; hiding clears isWin, so each win opens the dialog once.
    /// </summary>
    public override void Show(bool isShow)
    {
        // The early return also covers Show(false): a NORMAL prize with no pending win skips
        // base.Show and leaves isWin untouched.
        if (!isWin && type == PrizeType.NORMAL)
        {
            return;
        }
        base.Show(isShow);

        if (isShow)
        {
            switch (type)
            {
                case PrizeType.NORMAL:
                    titleLab.text = "获取奖励";
                    setPrize();
                    break;
                case PrizeType.SAODAN:
                    titleLab.text = "通关额外奖励";
                    setSaodanPrize();
                    break;
            }

        }
        else
        {
            isWin = false;
        }
    }

    public void setPrize()
    {
        titlelab2.text = isWin? "恭喜你通过本关，获得额外奖励" : "本次止步于第" + wave + "波,请再接再厉";
        // All six slots are hidden first, so entries from an earlier showing do not remain
        // visible.
        int itemCount = itemGamObject.Count;
        for (int i = 0; i < itemCount; i++)
        {
            itemGamObject[i].SetActive(false);
        }

        // With no config, every slot stays hidden and only the titles are set.
        if (curCofing == null) return;

        
        //失败了
        if (!isWin)
        {
            RewardForShow reward = UIDataManager.Instance.GetRewardFromString(curCofing.Drop.DropStForShow);
            // On a loss, at most slot 0 is filled, and only with the stage coin reward when Coin
            // is above zero.
            if(curCofing.Coin >0)
            {
                rewardIcons[0].spriteName = "coin1";
                itemGamObject[0].SetActive(true);
                rewardLabs[0].text = "金币x" + curCofing.Coin;
                rewardBGs[0].spriteName = "kuang1";
                DesIcons[0].alpha = 0;
            }

            return;
        }

       //额外奖励 ShowData
        RewardForShow v = UIDataManager.Instance.GetRewardFromString(WinPrize);

        //卡牌
        int index = 0;
        // index is the next free slot. One card, then one fragment, then kill books are placed in
        // that order, each taking the next slot.
        if (v.CardDic.Count != 0)
        {
            // A card key holds a name and a quality split on an ASCII or full-width comma, e.g.
            // "Name,4" gives name "Name" and quality 4. Quality 4 is raised to 5 when
            // Config.GetIsFirstCardName accepts the name.
            string[] str0 = v.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
            string name = str0[0];
            int quality = Convert.ToInt32(str0[1]);
            if(Config.GetIsFirstCardName(name) && quality == 4)
            {
                quality = 5;
            }

            HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(name);
            string spriteName = "C" + config.CardId + DataSource.GetImageInfo(quality);
            rewardIcons[index].spriteName = spriteName;
            itemGamObject[index].SetActive(true);
            TipsManger.Instance.RegisterTips(itemGamObject[index], config, 
                new Vector3(0, 0, 0), TipsManger.Layer .NORMAL);

            rewardLabs[index].text = name;
            // The frame follows the hero's ShowValue, e.g. ShowValue 2 gives "kuang3".
            rewardBGs[index].spriteName = "kuang" + (config.ShowValue + 1);
            DesIcons[index].alpha = 0;
            index++;
        }

        //卡牌碎片

        if (v.FragDic.Count != 0)
        {
            var name = v.FragDic.Keys.ToList()[0];
            HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(name);
            // A fragment has no quality in its key, so the hero's first level entry supplies it.
            int quality = config.lvData[0].Quality;
            if (Config.GetIsFirstCardName(name) && quality == 4)
            {
                quality = 5;
            }
            var spriteName = "C" + config.CardId + DataSource.GetImageInfo(quality);
            rewardIcons[index].spriteName = spriteName;
            itemGamObject[index].SetActive(true);
            rewardLabs[index].text = name + "碎片";
            FragmentConfig fragmentConfig = UIDataManager.Instance.GetFragmentConfigByName(name);
            TipsManger.Instance.RegisterTips(itemGamObject[index], fragmentConfig,
    new Vector3(0, 0, 0), TipsManger.Layer.NORMAL);

            rewardBGs[index].spriteName = "kuang" + (config.ShowValue + 1);
            // DesIcon is made visible only for fragment slots; card and kill book slots set it to
            // alpha 0.
            DesIcons[index].alpha = 1;
            index++;
        }

        //秘卷碎片
        if (v.Killbook.Count != 0)
        {
            foreach (var item in v.Killbook.Keys)
            {
                KillBookConfig config = UIDataManager.Instance.GetKillBookConfig(item);
                // rewardBGs has three entries, so kill books stop once slot 2 is used; after a
                // card and a fragment, only one kill book fits.
                if (index > rewardBGs.Count - 1) { break; }
                itemGamObject[index].SetActive(true);
                rewardIcons[index].spriteName = "T" + config._id;
                rewardLabs[index].text = config.Name;

                TipsManger.Instance.RegisterTips(itemGamObject[index], config,
                   new Vector3(0, 0, 0), TipsManger.Layer.NORMAL);

                rewardBGs[index].spriteName = "kuang1";
                DesIcons[index].alpha = 0;
                index++;
            }
        }
    }

    public void setSaodanPrize()
    {
        // Slots 0 to 2 are hidden and the three sweep slots 3 to 5 are shown.
        for (int i = 0; i < 6; i++)
        {
            itemGamObject[i].SetActive((i > 2)?true:false);
        }
        // Coin and experience are summed over every sweep config, e.g. two sweeps of 100 and 150
        // coins show "金币x250".
        int totalCoin = 0;
        int totalExp = 0;
        foreach (var item in saoDanRewardConfig)
        {
            totalCoin += item.Coin;
            totalExp += item.Exp;
        }
        rewardLabs[3].text = "金币x" + totalCoin;
        rewardLabs[4].text = "经验x" + totalExp;
        // The third sweep slot shows only the first ResList entry of the first config, or "无" when
        // that list is null or empty.
        rewardLabs[5].text = saoDanRewardConfig[0].ResList == null || saoDanRewardConfig[0].ResList.Count < 1 ? "无" :"获得：" + saoDanRewardConfig[0].ResList[0];

    }

   



    #region static
    public enum PrizeType
    {
        NORMAL,
        SAODAN
    }
    /// <summary>
    /// These statics are shared by every instance and must be set through showDupPrize before the
    /// dialog opens.
    /// </summary>
    public static PrizeType type;
    public static ZhenConfig curCofing;
    public static bool isWin;

    //普通奖
    public static int wave;

    //随机额外奖 描述
    public static string WinPrize;

    //扫丹奖配置
    public static List<ShaoDanRewardConfig> saoDanRewardConfig;
    #endregion

    #region
    /// <summary>
    /// 扫荡奥丹
    /// </summary>
    public static void showDupPrize()
    {

        // This overload uses the last tower config and sends OPEN_DUP, but it does not set isWin,
        // so the dialog appears only while a win is still pending.
        curCofing = DataSource.PaTaZhenConfigs[DataSource.PaTaZhenConfigs.Count-1];
        type = PrizeType.NORMAL;

        Facade.Instance.SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.DupPrize);
    }


    /// <summary>
    /// 战斗结束 显示额外奖
    /// </summary>
    /// <param name="isWin"></param>
    /// <param name="wave"></param>
    public static void showDupPrize(bool isWin, int wave)
    {
        Log.Cly("showDupPrize....." + isWin, "");

        //这个用于 副本胜利开启奖励界面
        SceneControl.Instance.openLastView = true;
        // wave counts from 1, so wave 3 selects PaTaZhenConfigs[2].
        curCofing = DataSource.PaTaZhenConfigs[wave - 1];
        type = PrizeType.NORMAL;

        DupPrizeView.isWin = isWin;
        DupPrizeView.wave = wave;

    }


    //多次扫荡
    public static void showDupPrize(List<ShaoDanRewardConfig> config)
    {
        // A SAODAN prize ignores isWin, so it always shows once OPEN_DUP reaches this view.
        saoDanRewardConfig = config;
        type = PrizeType.SAODAN;

        Facade.Instance.SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.DupPrize);
    } 
    #endregion
}
