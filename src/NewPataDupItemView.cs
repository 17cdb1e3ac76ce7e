/*
 * Shows one tier of the tower dungeon, a group of floor configs, and starts the fight for it.
 * changeState compares the group's tier with the tier of the role's highest floor and marks the
 * group FINISH, OK or NOT. The group's tier is its position in NewPataDupView.pataAllData divided
 * by five. select then shows the title, the start button or the finished marker to match. The
 * start button checks tries and free bag space, stores the group in DataSource.PaTaZhenConfigs,
 * and opens either helper selection or the lineup screen.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 条目view
/// </summary>
public class NewPataDupItemView : BaseView
{
    public GameObject changelBtn;

    public enum ChannelTab
    {
        FINISH,
        OK,
        NOT
    }

    /// <summary>
    /// Assigned in the constructor body, which runs after the BaseView constructor; before that,
    /// changeState takes its null branch and gives NOT.
    /// </summary>
    private List<ZhenConfig> vo;

    public UILabel btnLab;

    public UITexture bg;

    public GameObject bgObj;

    public GameObject title;

    public OnClick onClick;

    private ChannelTab changeType = ChannelTab.NOT;

    public UISprite changed;

    public NewPataDupItemView(GameObject go)
        : base(go)
    {
        vo = new List<ZhenConfig>();
    }

    protected override void InitStatic()
    {
        changelBtn = mTrans.Find("Btn").gameObject;

        changelBtn.SetActive (false);

        title = mTrans.Find("title").gameObject;

        title.SetActive(false);

        bg = mTrans.Find("Bg").GetComponent<UITexture>();

        bgObj = mTrans.Find("Bg").gameObject;

        changed = mTrans.Find("Changed").GetComponent<UISprite>();

        changed.alpha = 0;

        changeState();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(changelBtn).onClick = new MouseClickEvent.MouseClick(btnsHander);
        MouseClickEvent.Get(bgObj).onClick = new MouseClickEvent.MouseClick(bgClickHander);
    }

    private void bgClickHander(GameObject source)
    {
        if (onClick != null)
            onClick(this);
    }

    private void btnsHander(GameObject source)
    {

        switch (source.name)
        {
            case "Btn":
                // A finished tier ignores the button.
                if (changeType == ChannelTab.FINISH)
                    return;

                if(vo[0].LastNum == 0)
                {
                    UITool.ShowFloatMsg("挑战次数不足");
                    return;
                }
                SceneControl.Instance.battleType = SceneControl.BattleType.PaTaDup;
                DataSource.PaTaZhenConfigs = vo;
                if (DataSource.PaTaZhenConfigs[0].LastNum > 0)
                {
                    // More than four free bag places are required before a fight.
                    if (UIDataManager.Instance.GetBagRemainNum() > 4)
                    {
                        // The Helper limit entry decides between helper selection and going
                        // straight to the lineup.
                        if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Helper))
                        {
                            Facade.Instance.SendNotification("OPEN_AID_SELECT");
                        }
                        else
                        {
                            Facade.Instance.SendNotification("OPEN_EMBATTLE");
                        }
                    }
                    else
                    {
                        UITool.ShowFloatMsg("你的武将存放位置不足或者强化武将");
                    }
                }
                else
                {
                    MsgBox.Instance.Show(null, string.Empty, "挑战次数已经用完", "确定");
                }

                break;
        }

    }

    /// <summary>
    /// Buys the shop item found under the BuyFloorNum name in shopConfigDic; the purchase callback
    /// is empty, and false does nothing.
    /// </summary>
    private void BuyPaTaTime(bool isbuy)
    {
        if (isbuy)
        {
            BuyData buyData = new BuyData();
            buyData.BuyShopItemType = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyFloorNum.ToString()]._id;
            Cmds1.BuyShopItem(buyData, (RewardConfig param) =>
            {

            }, null);
        }
        else
        {
            return;
        }

    }

    public List<ZhenConfig> VO
    {
        get
        {
            return vo;
        }
        set
        {
            vo = value;

            changeState();
        }
    }
    public ChannelTab state
    {
        get { return changeType;}
        set
        {
        }
    }

    public void changeState()
    {

        if (vo == null)
        {
            changeType = ChannelTab.NOT;
        }
        else
        {
            // Floors are grouped into tiers of five by integer division. Example: MaxFloorNum 12
            // is tier 2; a group starting at index 5 of pataAllData is tier 1, index 10 is tier 2
            // and index 15 is tier 3.
            int curMaxTierNum = UIDataManager.Instance.role.RoleInfo.MaxFloorNum / 5;
            // IndexOf returns -1 when vo[0] is not in pataAllData, and -1 / 5 is 0 in C#, so such
            // a group counts as tier 0.
            int tierNum = NewPataDupView.pataAllData.IndexOf(vo[0]) / 5;
            bool tili = true;
            // tili ends false if any config in the group has no tries left.
            foreach (var item in vo)
            {
                if (item.LastNum == 0)
                    tili = false;
            }

            
            // With MaxFloorNum 12: tier 1 with a spent config is FINISH, tier 1 with tries left
            // everywhere is OK, tier 2 is OK, and tier 3 is NOT.
            if (tierNum < curMaxTierNum && !tili)
            {
                changeType = ChannelTab.FINISH;
            }else if(tierNum > curMaxTierNum)
            {
                changeType = ChannelTab.NOT;
            }else 
            {
                changeType = ChannelTab.OK;
            }
              
        }
        // Only NOT greys the background.
        bg.color = changeType == ChannelTab.NOT ? Color.gray : Color.white;
    }

    public bool select
    {
        set
        {
            // Selecting shows title and button for OK, title and finished marker for FINISH, and
            // nothing for NOT; deselecting hides all three.
            if(value)
            {
                switch (changeType)
                {
                    case ChannelTab.FINISH:
                        changed.alpha = 1;
                        title.SetActive(true);
                        NGUITools.SetActive(changelBtn, false);
                    break;

                    case ChannelTab.OK:
                        title.SetActive(true);
                        NGUITools.SetActive(changelBtn, true);
                        changed.alpha = 0;
                        break;

                    case ChannelTab.NOT:
                        changelBtn.SetActive(false);
                        title.SetActive(false);
                        changed.alpha = 0;
                        break;
                }
            }
            else
            {
                changelBtn.SetActive(false);
                title.SetActive(false);
                changed.alpha = 0;
            }
        }
    }

    public delegate void OnClick(NewPataDupItemView param);

}
