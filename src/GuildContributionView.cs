/*
 * Shows the guild donation panel: the guild's emblem, level, member caps for the current and next
 * level, an experience bar, the player's contribution and three donation slots. InitStatic caches
 * the widgets and fills several lists indexed by slot, which BuyHander and ShowDonationList use to
 * match a button or label to UIDataManager.Instance.SociatyDonationConfigs at the same index. Show
 * redraws the header only when the stored guild config is a different object from the shared one,
 * and refills the donation rows on every open. A successful donation replaces both configs, grants
 * the reward, broadcasts UPDATA_GUILD_INFO and redraws the header.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PureMVC.Patterns;
/// <summary>
/// 捐献界面
/// </summary>
public class GuildContributionView : BaseView
{
    public StringDelegate onClickBtn;

    GameObject CloseBtn;
    UISprite guildColor;
    UISprite guildShade;
    UISprite guildIcon;
    UILabel lvLabel;
    //捐献按钮集合
    List<GameObject> btns;
    //单个按钮花费的Label
    List<UILabel> costLabs;
    //得到帮派经验Labs
    List<UILabel> ExpLabs;
    //个人贡献值
    List<UILabel> contributonLabs;
    UILabel curMaxNumer;
    UILabel curGuildSkillLv;
    UILabel nextMaxNumer;
    UILabel nextGuildSkillLv;
    UISprite expbar;
    UILabel Mycontribute;
    /// <summary>
    /// 当前的公会捐献配置
    /// </summary>
    SociatyConfig curSociatyConfig;

    public GuildContributionView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        CloseBtn = mTrans.Find("Button_Close").gameObject;

        guildColor = mTrans.Find("GuildInfo/Icon/Color").GetComponent<UISprite>();
        guildShade = mTrans.Find("GuildInfo/Icon/Shade").GetComponent<UISprite>();
        guildIcon = mTrans.Find("GuildInfo/Icon/Icon").GetComponent<UISprite>();
        lvLabel = mTrans.Find("GuildInfo/Level").GetComponent<UILabel>();

        curMaxNumer = mTrans.Find("GuildInfo/CurLevel/Count/Value").GetComponent<UILabel>();
        curGuildSkillLv = mTrans.Find("GuildInfo/CurLevel/Skill/Value").GetComponent<UILabel>();
        nextMaxNumer = mTrans.Find("GuildInfo/NextLevel/Count/Value").GetComponent<UILabel>();
        nextGuildSkillLv = mTrans.Find("GuildInfo/NextLevel/Skill/Value").GetComponent<UILabel>();
        expbar = mTrans.Find("Exp/ProgressBar/Foreground").GetComponent<UISprite>();
        Mycontribute = mTrans.Find("Exp/Mycontribute/Value").GetComponent<UILabel>();


        btns = new List<GameObject>();
        costLabs = new List<UILabel>();
        ExpLabs = new List<UILabel>();
        contributonLabs = new List<UILabel>();
        // Slot objects are named Item1 to Item3, so each list holds three entries at indices 0 to
        // 2, the same indices BuyHander and ShowDonationList use into SociatyDonationConfigs.
        for (int i = 1; i < 4; i++)
        {
            btns.Add(mTrans.Find("Items/Item" + i + "/BuyBtn").gameObject);
            costLabs.Add(mTrans.Find("Items/Item" + i + "/CostLab").GetComponent<UILabel>());
            ExpLabs.Add(mTrans.Find("Items/Item" + i + "/ContributionLab/Value").GetComponent<UILabel>());
            contributonLabs.Add(mTrans.Find("Items/Item" + i + "/ExpLab").GetComponent<UILabel>());
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(CloseBtn).onClick = OnBtnClicked;
        foreach (GameObject item in btns)
        {  
                // All three buttons share one handler, which recovers the slot from the button's
                // position in btns rather than from its name.
                MouseClickEvent.Get(item).onClick = BuyHander; 
        }
    }

    void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Button_Close":
                Show(false);
                break;
            default:
                break;
        }
    }
    void BuyHander(GameObject source)
    {
        // Maps the clicked button back to its slot: Item2's BuyBtn is at index 1, so the second
        // donation config is sent.
        int index = btns.IndexOf(source);
        SociatyDonationConfig config = UIDataManager.Instance.SociatyDonationConfigs[index];
        Log.Cly("捐献按钮点击:"+index, string.Empty);
        // Current coin and diamond balances are recorded with fixed type codes before the request,
        // so the statistics calls in the callback can log against them.
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.CoinType = 54;
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        StatisticsManager.Instance.GoldType = 57;
        // On success the server returns the updated guild config and a reward. The callback stores
        // the config both globally and locally, so the next Show sees no change and skips a second
        // redraw. It then grants the reward, notifies other views, redraws the header and logs the
        // balances.
        Cmds1.SociatyDonation(config._id, delegate(KeyValuePair<SociatyConfig,  RewardConfig> data)
        {
            UIDataManager.Instance.sociatyConfig = data.Key;
            curSociatyConfig = data.Key;
            UIDataManager.Instance.AddRewardData (data.Value, false, true);
            Facade.Instance.SendNotification("UPDATA_GUILD_INFO");
            initView();
            StatisticsManager.Instance.LogUserCoin();
            StatisticsManager.Instance.LogUserGold();
        });
    }
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // This is a reference comparison, so the header is redrawn on the first open and
            // whenever another view has replaced the shared config, and is skipped otherwise.
            if (curSociatyConfig != UIDataManager.Instance.sociatyConfig)
            {
                curSociatyConfig = UIDataManager.Instance.sociatyConfig;
                initView();
            }
            // Donation rows are refilled on every open, whatever the header check decided.
            if (UIDataManager.Instance.SociatyDonationConfigs != null)
            {
                ShowDonationList();
            }

        }
    }
    void initView()
    {
            // IcoInfo is a comma-separated triple of icon number, text-overlay number and a colour
            // index for Config.GetColor. For example, "3,5,2" gives sprites gonghui_icon3 and
            // gonghui_icontext5 with colour 2.
            string str = curSociatyConfig.IcoInfo;
            string[] strs = str.Split(',');
            guildIcon.spriteName = "gonghui_icon" + strs[0];
            guildShade.spriteName = "gonghui_icontext" + strs[1];
            guildColor.color = Config.GetColor(int.Parse(strs[2]));
            lvLabel.text = "Lv."+ curSociatyConfig.Level;
            // First set from the guild config, then overwritten below by the level table's cap
            // when a row for this level exists.
            curMaxNumer.text = curSociatyConfig.MaxMember.ToString ();
            SociatyMemberConfig sociatyMemberConfig = UIDataManager.Instance.mSociatyMemberConfig;
            Mycontribute.text = sociatyMemberConfig.Contribution.ToString () ;
            SociatyLevelConfig curMemberCount = UIDataManager.Instance.SociatyLevelConfigs.Find(a => a.Level == curSociatyConfig.Level);
            if (curMemberCount != null)
            {
                curMaxNumer.text = curMemberCount.MaxMermberCount.ToString();
                // The foreground width scales a full bar of 304 units by current experience over
                // the experience needed for this level.
                expbar.width =(int) (304 * (curSociatyConfig.Exp / curMemberCount.NeedExp)); 
            }
            // The row count is taken as the highest level, so with 10 rows a level-10 guild hides
            // the next-level panel and its separator sprite.
            int topLevel = UIDataManager.Instance.SociatyLevelConfigs.Count;
            // The guild's own level is compared here, so a level missing from
            // SociatyLevelConfigs does not fail at this point.
            if (curSociatyConfig.Level == topLevel)
            {
                mTrans.Find("GuildInfo/NextLevel").gameObject.SetActive(false);
                mTrans.Find("GuildInfo/Sprite").gameObject.SetActive(false);
            }
            else
            {
                mTrans.Find("GuildInfo/NextLevel").gameObject.SetActive(true);
                mTrans.Find("GuildInfo/Sprite").gameObject.SetActive(true);
                // The next-level member cap comes from the row for Level + 1; if no such row
                // exists, the label keeps its previous text.
                SociatyLevelConfig nextMemberCount = UIDataManager.Instance.SociatyLevelConfigs.Find(a => a.Level == curSociatyConfig.Level + 1);
                if (nextMemberCount != null)
                {
                    nextMaxNumer.text = nextMemberCount.MaxMermberCount.ToString();
                }
            }
    }
    void ShowDonationList()
    {
        List<SociatyDonationConfig> ss = UIDataManager.Instance.SociatyDonationConfigs;
        // Configs are walked by index into the three-slot label lists, so row i fills Item(i+1).
        for (int i = 0; i < ss.Count; i++)
        {
            var config = ss[i];
            switch (config.Type)
            {
                case SociatyDonationType.Coin:
                    costLabs[i].text = "消耗"+config.UseCount+"金币"; 
                    break;
                case SociatyDonationType.Diamond:
                    costLabs[i].text = "消耗"+config.UseCount+"元宝";
                    break;
                // For any other donation type, the cost label keeps whatever text it had before.
                default:

                    break;
            }
            ExpLabs[i].text ="+"+ config.GetSociatyExp.ToString();
            contributonLabs[i].text = "个人贡献值+"+ config.GetContributionExp;
        }
    }
}
