/*
 * Shows the player's VIP status and two subviews, recharge and a privileges mall, switched by
 * showVipTapy. InitStatic finds the UI, builds both subviews and reads the role's VIP level and
 * configs from UIDataManager. It then fills the header through SetLordVipVO, which shows the
 * current and next level as digit sprites and the experience toward the next level. In the mall,
 * Variables holds the VIP level being browsed: the arrow buttons change it and setVO redraws
 * prices, rewards and the buy button, while setBuyVip claims that level's gift through Cmds1. The
 * buy sprite's gray color marks a gift as claimed, and setBuyVip reads it back.
 */
using UnityEngine;

public class VipView : BasePanel
{
    public StringDelegate onClickBtn;
    public GameObject closeBtn;

    private UILabel SpriteVip;
    public UISprite SpriteExe;
    private UILabel SpriteVipNum;

    public GameObject tabBtn;
    public GameObject tab1Btn;
    public GameObject titleLabel1;
    public GameObject titleLabel2;
    public UILabel labelExe;
    private UILabel labelDiamond;
    private GameObject go1;
    private GameObject go2;

    /// <summary>
    /// Digit sprites: num01 and num02 show the current level, num03 and num04 the next one.
    /// </summary>
    public UISprite num01;
    public UISprite num02;
    public UISprite num03;
    public UISprite num04;

    public VipRechargeView rechargeView;
    public VipPrivilegesMallView privilegesMallView;

    /// <summary>
    /// Configs for the current, previous and next VIP levels.
    /// </summary>
    private VIPConfig vipConfig;
    private VIPConfig vipConfig1;
    private VIPConfig vipConfig2;
    private RoleInfo roleInfo;
    private int roleVip;
    public GameObject label_Tips;
    public GameObject spritebg;
    public GameObject sprite_bb;
    public int numVip = 0;
    /// <summary>
    /// VIP level shown in the privileges mall, starting at 1. It is set to the role's level
    /// whenever that level is above 1.
    /// </summary>
    public int Variables = 1;
    public UISlider progressBar;

    public VipView(GameObject go)
        : base(go)
    {

    }

    public enum VipType
    {
        ONE=0,
        TWO=1

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        titleLabel1 = mTrans.Find("Sprite_Bg/SpriteTitle1").gameObject;
        titleLabel2 = mTrans.Find("Sprite_Bg/SpriteTitle2").gameObject;
        NGUITools.SetActive(titleLabel2, false);
        num01 = mTrans.Find("Sprite_Bg/Sprite_bg/num01").GetComponent<UISprite>();
        num02 = mTrans.Find("Sprite_Bg/Sprite_bg/num02").GetComponent<UISprite>();
        num03 = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg/num03").GetComponent<UISprite>();
        num04 = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg/num04").GetComponent<UISprite>();
        SpriteVip = mTrans.Find("Sprite_Bg/Sprite_bg/Sprite_vip").GetComponent<UILabel>();
        SpriteVipNum = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg/Label_vipNum").GetComponent<UILabel>();
        labelExe = mTrans.Find("Sprite_Bg/Sprite_bg/Label_exe").GetComponent<UILabel>();
        progressBar = mTrans.Find("Sprite_Bg/Sprite_bg/ProgressBar").GetComponent<UISlider>();
        tabBtn = mTrans.Find("Sprite_Bg/Sprite_bg/Button_Tab").gameObject;
        tab1Btn = mTrans.Find("Sprite_Bg/Sprite_bg/Button_Tab1").gameObject;
        labelDiamond = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg/Label_diamond").GetComponent<UILabel>();
        label_Tips = mTrans.Find("Sprite_Bg/Sprite_bg/Label_Tips").gameObject;
        spritebg = mTrans.Find("Sprite_Bg/Sprite_bg/Spritebg").gameObject;
        sprite_bb = mTrans.Find("Sprite_Bg/Sprite_bg/Sprite_bb").gameObject;

        go1 = mTrans.Find("Sprite_recharge").gameObject;
        go2 = mTrans.Find("Sprite_privilegesMall").gameObject;
        // Each subview gets its own child object; their button callbacks are wired in AddEvent.
        rechargeView = new VipRechargeView(go1);
        privilegesMallView = new VipPrivilegesMallView(go2);

        roleInfo = UIDataManager.Instance.role.RoleInfo;
        vipConfig = UIDataManager.Instance.GetVipConfig(roleInfo.VIP);
        vipConfig1 = UIDataManager.Instance.GetVipConfig(roleInfo.VIP - 1);
        vipConfig2 = UIDataManager.Instance.GetVipConfig(roleInfo.VIP + 1);
        roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
        // Levels 0 and 1 leave Variables at 1; higher levels start browsing at the role's own
        // level.
        if (roleVip > 1)
        {
            Variables = roleVip;
        }
        SetLordVipVO();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(tabBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(tab1Btn).onClick = OnBtnClicked;
        // Both subviews report clicks by object name to OnClickBtn. The mall also calls
        // UpClickBtn, which hides the tip that Sprite_Box shows in OnClickBtn.
        rechargeView.onClickBtn = OnClickBtn;
        privilegesMallView.onClickBtn = OnClickBtn;   
        privilegesMallView.upClickBtn = UpClickBtn; 

    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Button_right":
                // The arrows change the browsed level by one. setVO hides the left arrow at 1 and
                // the right arrow at 12, which keeps the level between 1 and 12.
                Variables++;
                setVO(Variables);
                break;
            case "Button_left":
                Variables--;
                setVO(Variables);
                break;
            case "Button_buy":
                // Claims the gift of the level being browsed, which need not be the role's own
                // level.
                setBuyVip(Variables);
                break;
            case "Sprite_Box":
                NGUITools.SetActive(privilegesMallView.spriteTip, true);
                break; 
        }
    }

    private void UpClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Sprite_Box":
                NGUITools.SetActive(privilegesMallView.spriteTip, false);
                break;
        }
    }
    
    public void setVO(int lab)
    {
        // Reads the role again on each call so that later changes to its level or gift list are
        // seen.
        roleInfo = UIDataManager.Instance.role.RoleInfo;
        roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
        privilegesMallView.spriteVIP1.alpha = 1f;
        // A gray buy sprite means the gift cannot be claimed; setBuyVip treats gray as already
        // claimed.
        if (roleInfo.VipGitList == null || roleInfo.VipGitList[lab-1])
        {
            privilegesMallView.buySprite.color = Color.gray;
        }
        else
        {
            privilegesMallView.buySprite.color = Color.white;
        }
        
        // Arrow visibility by level: 1 shows only the right arrow, 2 to 11 show both, and 12 shows
        // only the left.
        if (lab == 1) {
            NGUITools.SetActive(privilegesMallView.rightBtn, true);
            NGUITools.SetActive(privilegesMallView.leftBtn, false);
        } else if (lab < 12) {
            NGUITools.SetActive(privilegesMallView.rightBtn, true);
            NGUITools.SetActive(privilegesMallView.leftBtn, true);
        } else if (lab == 12) {
            NGUITools.SetActive(privilegesMallView.rightBtn, false);
            NGUITools.SetActive(privilegesMallView.leftBtn, true);
        }

        // The level is drawn with two digit sprites. Below 10, only spriteVIP1 shows the digit; 10
        // gives "1" and "0"; above 10 gives "1" and lab minus 10, e.g. 12 gives "1" and "2".
        if (lab < 10)
        {
            privilegesMallView.spriteVIP2.alpha = 0f;
            privilegesMallView.spriteVIP1.spriteName = lab.ToString();
        }
        else if (lab == 10) 
        {
            privilegesMallView.spriteVIP2.alpha = 1f;
            privilegesMallView.spriteVIP1.spriteName = "1";
            privilegesMallView.spriteVIP2.spriteName = "0";
        }
        else if(lab > 10)
        {
            privilegesMallView.spriteVIP2.alpha = 1f;
            privilegesMallView.spriteVIP1.spriteName = "1";
            privilegesMallView.spriteVIP2.spriteName = (lab-10).ToString();
        }
        // Prices, rewards and description come from the gift config and VIP config of the browsed
        // level.
        VIPGiftConfig vIPGiftConfig = UIDataManager.Instance.GetVipGiftConfig(lab);

        privilegesMallView.listPriceLabel.text = vIPGiftConfig.Prices.ToString();
        privilegesMallView.specialOfferLabel.text = vIPGiftConfig.DiscountPrice.ToString();
        RewardForShow rewardForShow = UIDataManager.Instance.GetRewardFromString(vIPGiftConfig.Content);
        privilegesMallView.SetRewardVO(rewardForShow,vIPGiftConfig.Name);
        VIPConfig vip = UIDataManager.Instance.GetVipConfig(lab);
        privilegesMallView.promptLabel.text = vip.VipDesc;
        privilegesMallView.vipContentLabel.text = "VIP" + lab.ToString() + "" + "可购买VIP" + lab.ToString() + "" + "特权礼包";
        // A level above the role's gets one fixed label text. For a level already reached, the
        // text depends on the role's gift list entry, and a missing list gives the same text as a
        // false entry.
        if (roleVip < lab)
        {
            privilegesMallView.buyLab.text = "购买";
        }
        else
        {
            if (roleInfo.VipGitList!=null)
            {
                if (roleInfo.VipGitList[lab] == true)
                {
                    privilegesMallView.buyLab.text = "可购买";
                }
                else
                {
                    privilegesMallView.buyLab.text = "已购买";
                }
            }
            else
            {
                privilegesMallView.buyLab.text = "已购买";
            }
        }
    }

    public void setBuyVip(int lat)
    {
        roleInfo = UIDataManager.Instance.role.RoleInfo;
        roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
        VIPGiftConfig vIPGiftConfig = UIDataManager.Instance.GetVipGiftConfig(lat);
        // Only levels up to the role's own can be claimed; higher ones show a floating message
        // instead.
        if (lat <= roleVip)
        {
            // The gray color set by setVO or by an earlier claim is read as already claimed.
            if (privilegesMallView.buySprite.color == Color.gray)
            {
                UITool.ShowFloatMsg("已领取");
            }
            else
            {
                // On success the callback clears the role's gift entry for this level, adds the
                // reward, hides the loading indicator and grays the button, so a second click
                // takes the claimed branch.
                Cmds1.GetBuyGiftList(vIPGiftConfig._id, delegate(RewardConfig param)
                {
                    roleInfo.VipGitList[lat] = false;
                    UIDataManager.Instance.AddRewardData(param);
                    UITool.ShowLoading(false);
                    UITool.ShowFloatMsg("领取成功");
                    privilegesMallView.buySprite.color = Color.gray;
                    return;
                });
            }
        }
        else
        {
            UITool.ShowFloatMsg("无法领取，当前VIP等级不够");
        }
    }

    /// <summary>
    /// Case 0 shows recharge and case 1 shows the mall. Each case swaps the title and the tab
    /// buttons, so one tab button is visible at a time.
    /// </summary>
    public void showVipTapy(int lab)
    {
        switch (lab)
        {
            case 0:
                rechargeView.Show(true);
                privilegesMallView.Show(false);
                NGUITools.SetActive(titleLabel2, false);
                NGUITools.SetActive(titleLabel1, true);
                NGUITools.SetActive(tabBtn, true);
                NGUITools.SetActive(tab1Btn, false);
                break;
            case 1:
                rechargeView.Show(false);
                privilegesMallView.Show(true);
                int a = UIDataManager.Instance.role.RoleInfo.VIP;
                // Sets the browsed level to the role's level when that is above 1; otherwise it
                // keeps its current value.
                if (a > 1)
                {
                    Variables = a;
                }
                // At level 12 the header shows the max layout: tips and Sprite_bb on, the
                // next-level block off, and a full bar.
                if (a == 12)
                {
                    NGUITools.SetActive(label_Tips, true);
                    NGUITools.SetActive(sprite_bb, true);
                    NGUITools.SetActive(spritebg, false);
                    labelExe.text = "Max/Max";
                    progressBar.value = 1;
                }
                else
                {
                    NGUITools.SetActive(label_Tips, false);
                    NGUITools.SetActive(sprite_bb, false);
                    NGUITools.SetActive(spritebg, true);
                }
                NGUITools.SetActive(titleLabel1, false);
                NGUITools.SetActive(titleLabel2, true);
                NGUITools.SetActive(tabBtn, false);
                NGUITools.SetActive(tab1Btn, true);
                break;
        }
        
    }

    /// <summary>
    /// Fills the header from the role's current VIP level and the configs of that level and the
    /// next.
    /// </summary>
    public void SetLordVipVO()
    {
        roleInfo = UIDataManager.Instance.role.RoleInfo;
        roleVip = UIDataManager.Instance.role.RoleInfo.VIP;
        vipConfig = UIDataManager.Instance.GetVipConfig(roleInfo.VIP);
        vipConfig1 = UIDataManager.Instance.GetVipConfig(roleInfo.VIP - 1);
        vipConfig2 = UIDataManager.Instance.GetVipConfig(roleInfo.VIP + 1);
        // Level 0 counts from zero. With 30 experience and 100 needed for level 1, the label reads
        // "30/100", the bar 0.3 and the diamond label 70.
        if (roleVip.ToString() == "0")
        {
            labelExe.text = UIDataManager.Instance.role.RoleInfo.TotalVIPExp + "/" + vipConfig2.TotalVIPExp;
            // Mathf.Floor returns a float, so the division is not integer division.
            progressBar.value = Mathf.Floor(UIDataManager.Instance.role.RoleInfo.TotalVIPExp) / vipConfig2.TotalVIPExp;
            labelDiamond.text = (vipConfig2.TotalVIPExp - UIDataManager.Instance.role.RoleInfo.TotalVIPExp).ToString();
        }
        else if (roleVip < 12)
        {
            // Levels 1 to 11 count from the current level's threshold. With thresholds 100 and 300
            // and 150 experience, the label reads "50/200", the bar 0.25 and the diamond label
            // 150.
            labelExe.text = (roleInfo.TotalVIPExp - vipConfig.TotalVIPExp).ToString() + "/" + (vipConfig2.TotalVIPExp - vipConfig.TotalVIPExp).ToString();
            progressBar.value = Mathf.Floor(roleInfo.TotalVIPExp - vipConfig.TotalVIPExp) / Mathf.Floor(vipConfig2.TotalVIPExp - vipConfig.TotalVIPExp);
            // Experience still needed for the next level: the gap between the two thresholds minus
            // the progress made.
            labelDiamond.text = (vipConfig2.TotalVIPExp - vipConfig.TotalVIPExp - (roleInfo.TotalVIPExp - vipConfig.TotalVIPExp)).ToString();
        }
        else if (roleVip == 12)
        {
            NGUITools.SetActive(label_Tips, true);
            NGUITools.SetActive(sprite_bb, true);
            NGUITools.SetActive(spritebg, false);
            labelExe.text = "Max/Max";
            progressBar.value = 1;
        }

        SpriteVip.text = roleVip.ToString();
        // Current level as digit sprites: 0 to 9 use num01 alone, while 10 to 12 set num01 to "1"
        // and num02 to the second digit.
        if(roleVip == 0)
        {
            num01.spriteName = "lianxIcon0";
            num02.spriteName = string.Empty;
        }
        else if(roleVip == 1)
        {
            num01.spriteName = "lianxIcon1";
            num02.spriteName = string.Empty;
        }
        else if (roleVip == 2)
        {
            num01.spriteName = "lianxIcon2";
            num02.spriteName = string.Empty;
        }
        else if (roleVip == 3)
        {
            num01.spriteName = "lianxIcon3";
            num02.spriteName = string.Empty;
        }
        else if (roleVip == 4)
        {
            num01.spriteName = "lianxIcon4";
            num02.spriteName = string.Empty;
        }
        else if (roleVip == 5)
        {
            num01.spriteName = "lianxIcon5";
            num02.spriteName = string.Empty;
        }
        else if (roleVip == 6)
        {
            num01.spriteName = "lianxIcon6";
            num02.spriteName = string.Empty;
        }
        else if (roleVip == 7)
        {
            num01.spriteName = "lianxIcon7";
            num02.spriteName = string.Empty;
        }
        else if (roleVip == 8)
        {
            num01.spriteName = "lianxIcon8";
            num02.spriteName = string.Empty;
        }
        else if (roleVip == 9)
        {
            num01.spriteName = "lianxIcon9";
            num02.spriteName = string.Empty;
        }
        else if (roleVip == 10)
        {
            num01.spriteName = "lianxIcon1";
            num02.spriteName = "lianxIcon0";
        }
        else if (roleVip == 11)
        {
            num01.spriteName = "lianxIcon1";
            num02.spriteName = "lianxIcon1";
        }
        else if (roleVip == 12)
        {
            num01.spriteName = "lianxIcon1";
            num02.spriteName = "lianxIcon2";
        }

        // Level 12 has no next level. Otherwise the next level, roleVip + 1, is written to
        // SpriteVipNum and drawn with num03 and num04.
        if (roleVip.ToString() == "12")
        {
            NGUITools.SetActive(label_Tips, true);
            NGUITools.SetActive(sprite_bb, true);
            NGUITools.SetActive(spritebg, false);
            labelExe.text = "Max/Max";
            progressBar.value = 1;
        }
        else
        {
            SpriteVipNum.text = (roleVip + 1).ToString();
            // The digits are those of roleVip + 1, e.g. roleVip 9 gives "1" and "0" for level 10.
            if (roleVip == 0)
            {
                num03.spriteName = "lianxIcon1";
                num04.spriteName = string.Empty;
            }
            else if (roleVip == 1)
            {
                num03.spriteName = "lianxIcon2";
                num04.spriteName = string.Empty;
            }
            else if (roleVip == 2)
            {
                num03.spriteName = "lianxIcon3";
                num04.spriteName = string.Empty;
            }
            else if (roleVip == 3)
            {
                num03.spriteName = "lianxIcon4";
                num04.spriteName = string.Empty;
            }
            else if (roleVip == 4)
            {
                num03.spriteName = "lianxIcon5";
                num04.spriteName = string.Empty;
            }
            else if (roleVip == 5)
            {
                num03.spriteName = "lianxIcon6";
                num04.spriteName = string.Empty;
            }
            else if (roleVip == 6)
            {
                num03.spriteName = "lianxIcon7";
                num04.spriteName = string.Empty;
            }
            else if (roleVip == 7)
            {
                num03.spriteName = "lianxIcon8";
                num04.spriteName = string.Empty;
            }
            else if (roleVip == 8)
            {
                num03.spriteName = "lianxIcon9";
                num04.spriteName = string.Empty;
            }
            else if (roleVip == 9)
            {
                num03.spriteName = "lianxIcon1";
                num04.spriteName = "lianxIcon0";
            }
            else if (roleVip == 10)
            {
                num03.spriteName = "lianxIcon1";
                num04.spriteName = "lianxIcon1";
            }
            else if (roleVip == 11)
            {
                num03.spriteName = "lianxIcon1";
                num04.spriteName = "lianxIcon2";
            }
            else if (roleVip == 12)
            {
                num03.spriteName = string.Empty;
                num04.spriteName = string.Empty;
            }
        }
    }
}
