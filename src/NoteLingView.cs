/*
 * Renders one card's infusion state: current-to-next HP, attack, growth and combat power, tier
 * sprites, stone counts, and a progress bar toward the next level's stone cost. InitStatic binds
 * widgets by hierarchy path, and AddEvent forwards clicks as GameObject names through onClickBtn.
 * OnMainCardChange is the single entry point. It builds the preview from a fresh base config that
 * carries the card's level data with ZhuLingLevel raised by one. It also leaves setId and showBtn
 * for the mediator to read.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class NoteLingView : BasePanel
{
    /// <summary>
    ///点击按钮
    /// </summary>
    public StringDelegate onClickBtn;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject closeBtn;
    /// <summary>
    /// 主要大卡
    /// </summary>
    public CardItemView mainCard;
    /// <summary>
    /// 主要卡片数据
    /// </summary>
    private HeroConfig mainVO;
    /// <summary>
    /// 当前的血量
    /// </summary>
    public UILabel currHp;
    /// <summary>
    /// 当前的攻击力
    /// </summary>
    public UILabel currATK;
    /// <summary>
    /// 当前的注灵的等级名字
    /// </summary>
    public UISprite currName;
    /// <summary>
    /// 当前的注灵的等级背景
    /// </summary>
    public UISprite currSpriteIcon;
    /// <summary>
    /// 当前的金币数量
    /// </summary>
    public UILabel currGold;
    /// <summary>
    /// 当前的注灵的等级Icon
    /// </summary>
    public UISprite currIcon;
    /// <summary>
    /// 当前的金币
    /// </summary>
    public UISprite currGoldIcon;
    /// <summary>
    /// 当前的金币数量
    /// </summary>
    public UILabel currGoldILab;
    /// <summary>
    /// 替换灵卡的血量
    /// </summary>
    public UILabel nextHp;
    /// <summary>
    /// 替换灵卡的攻击力
    /// </summary>
    public UILabel nextATK;
    /// <summary>
    /// 替换灵卡的注灵的等级名字
    /// </summary>
    public UISprite nextName;
    /// <summary>
    /// 替换灵卡的注灵的等级背景
    /// </summary>
    public UISprite nextSpriteIcon;
    /// <summary>
    /// 当前的花费的灵石数量
    /// </summary>
    public UILabel currCoin;
    /// <summary>
    /// 替换灵卡的注灵的等级Icon
    /// </summary>
    public UISprite nextIcon;
    /// <summary>
    /// 当前的战斗力
    /// </summary>
    public UILabel combatLab;
    /// <summary>
    /// 进度条（XX/XX）
    /// </summary>
    public UILabel pageLab;
    /// <summary>
    /// 下位灵石大小文本
    /// </summary>
    public UILabel goldLab;
    /// <summary>
    /// 中位灵石大小文本
    /// </summary>
    public UILabel coinLab;
    /// <summary>
    /// 上位灵石大小文本
    /// </summary>
    public UILabel conutLab;
    /// <summary>
    /// 当前可以注灵的灵石等级
    /// </summary>
    public UILabel labName;
    /// <summary>
    /// 进度条的灵石Icon
    /// </summary>
    public UISprite progressBarIcon;
    /// <summary>
    /// 筛选界面按钮
    /// </summary>
    public GameObject btn0;
    /// <summary>
    /// 灵石获取途径按钮
    /// </summary>
    public GameObject btn;
    /// <summary>
    /// 注灵按钮
    /// </summary>
    public GameObject noteLingBtn;
    /// <summary>
    /// 灵石进度条
    /// </summary>
    public UISlider progressBar;
    /// <summary>
    /// 保存已经筛选的索引
    /// </summary>
    private List<int> filterIndex;
    /// <summary>
    /// 被吃卡片的索引集合
    /// </summary>
    private List<int> materialIndex;
    /// <summary>
    /// 主卡牌的索引
    /// </summary>
    private int mainIndex;
    /// <summary>
    /// 主要卡片的Id
    /// </summary>
    private string mainID;
    /// <summary>
    /// 灵石筛选界面
    /// </summary>
    public NoteLingItemView noteLingItemView;
    /// <summary>
    /// 灵石获取途径
    /// </summary>
    public NoteLingComeCopy noteLingComeCopy;
    /// <summary>
    /// 注灵筛选背景界面
    /// </summary>
    private GameObject go;
    /// <summary>
    /// 获取途径背景
    /// </summary>
    private GameObject go1;
    /// <summary>
    /// 金币Icon
    /// </summary>
    private GameObject goldIcon;
    /// <summary>
    /// 中位灵石Icon
    /// </summary>
    private GameObject coinIcon;
    /// <summary>
    /// 上位灵石Icon
    /// </summary>
    private GameObject countIcon;
    /// <summary>
    /// 注灵成功之后的特效
    /// </summary>
    public ZhuLingBuff buff;
    /// <summary>
    /// 注灵的御灵
    /// </summary>
    public HeroConfig hero;
    /// <summary>
    /// 开启注灵加载界面
    /// </summary>
    private bool isLoading;
    /// <summary>
    /// The _id of the displayed card; the mediator sends it with the upgrade request and uses it to
    /// find the card in the bag afterwards.
    /// </summary>
    public string setId;
    /// <summary>
    /// OnMainCardChange toggles its immutableTriangles flag according to the number of stones held.
    /// </summary>
    public Spine.Unity.SkeletonAnimation animation;
    /// <summary>
    /// Reset to true for each card and cleared only when the card has reached the table's highest
    /// level. The mediator then refuses both the upgrade and the source panel.
    /// </summary>
    public bool showBtn = true;
    public NoteLingView(GameObject go) : base(go) 
    {
        materialIndex = new List<int>();
        filterIndex = new List<int>();
    }

    /// <summary>
    /// Every path must match the prefab hierarchy, because Transform.Find returns null and the
    /// following .gameObject or GetComponent call would then fail. goldLab/currGold and
    /// coinLab/currCoin each bind the same UILabel, so a write through either name changes the same
    /// text.
    /// </summary>
    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        mainCard = new CardItemView(mTrans.Find("Tab/Upgrade/Card/Main").gameObject);
        mainCard.onClick = OnMainCardClicked;
        currHp = mTrans.Find("Tab/Upgrade/Detail/CurrLevel/HP").GetComponent<UILabel>();
        currATK = mTrans.Find("Tab/Upgrade/Detail/CurrLevel/ATK").GetComponent<UILabel>();
        currName = mTrans.Find("Tab/Upgrade/Detail/CurrLevel/Sprite").GetComponent<UISprite>();
        currSpriteIcon = mTrans.Find("Tab/Upgrade/Detail/CurrLevel/SpriteIcon").GetComponent<UISprite>();
        currIcon = mTrans.Find("Tab/Upgrade/Detail/CurrLevel/Icon").GetComponent<UISprite>();
        currGold = mTrans.Find("Tab/Upgrade/Detail/Gold").GetComponent<UILabel>();
        currGoldIcon = mTrans.Find("Tab/Upgrade/Detail/Gold/Icon").GetComponent<UISprite>();
        currGoldILab = mTrans.Find("Tab/Upgrade/Detail/Gold/Label").GetComponent<UILabel>();
        nextHp = mTrans.Find("Tab/Upgrade/Detail/NextLevel/HP").GetComponent<UILabel>();
        nextATK = mTrans.Find("Tab/Upgrade/Detail/NextLevel/ATK").GetComponent<UILabel>();
        nextName = mTrans.Find("Tab/Upgrade/Detail/NextLevel/Sprite").GetComponent<UISprite>();
        nextSpriteIcon = mTrans.Find("Tab/Upgrade/Detail/NextLevel/SpriteIcon").GetComponent<UISprite>();
        nextIcon = mTrans.Find("Tab/Upgrade/Detail/NextLevel/Icon").GetComponent<UISprite>();
        currCoin = mTrans.Find("Tab/Upgrade/Detail/Coin").GetComponent<UILabel>();
        combatLab = mTrans.Find("Tab/Upgrade/Detail/Label_Combat").GetComponent<UILabel>();
        pageLab = mTrans.Find("Tab/Upgrade/Detail/ProgressBar/Label_page").GetComponent<UILabel>();
        progressBarIcon = mTrans.Find("Tab/Upgrade/Detail/ProgressBar/Icon").GetComponent<UISprite>();
        labName = mTrans.Find("Tab/Upgrade/Detail/ProgressBar/Label_Name").GetComponent<UILabel>();
        btn0 = mTrans.Find("Tab/Upgrade/ModeSelect/Btn0").gameObject;
        btn = mTrans.Find("Tab/Upgrade/Detail/Button").gameObject;
        noteLingBtn = mTrans.Find("Tab/Upgrade/Detail/Button_NoteLing").gameObject;
        goldLab = mTrans.Find("Tab/Upgrade/Detail/Gold").GetComponent<UILabel>();
        coinLab = mTrans.Find("Tab/Upgrade/Detail/Coin").GetComponent<UILabel>();
        conutLab = mTrans.Find("Tab/Upgrade/Detail/Count").GetComponent<UILabel>();
        progressBar = mTrans.Find("Tab/Upgrade/Detail/ProgressBar").GetComponent<UISlider>();
        // The mediator plays this effect after a successful upgrade.
        buff = mTrans.Find("ZhuLing").GetComponent<ZhuLingBuff>();
        animation = mTrans.Find("New SkeletonAnimation").GetComponent<Spine.Unity.SkeletonAnimation>();
        go = mTrans.Find("Tab/BackSprite").gameObject;
        go1 = mTrans.Find("Tab/ComeCopy").gameObject;
        // The two sub-panels wrap the filter background and the stone-source objects, and the
        // mediator hooks their buttons separately.
        noteLingItemView = new NoteLingItemView(go);
        noteLingComeCopy = new NoteLingComeCopy(go1);
        goldIcon = mTrans.Find("Tab/Upgrade/Detail/Gold/Icon").gameObject;
        coinIcon = mTrans.Find("Tab/Upgrade/Detail/Coin/Icon").gameObject;
        countIcon = mTrans.Find("Tab/Upgrade/Detail/Count/Icon").gameObject;
    }

    protected override void AddEvent()
    {
        // The mediator switches on these objects' names ("Btn_Close", "Btn0", "Button",
        // "Button_NoteLing"), so renaming them in the prefab silently disables their actions.
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(btn0).onClick = OnBtnClicked;
        MouseClickEvent.Get(btn).onClick = OnBtnClicked;
        MouseClickEvent.Get(noteLingBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// 点击按钮的监听方法
    /// </summary>
    /// <param name="source"></param>
    private void OnBtnClicked(GameObject source)
    {
        // When no handler is assigned, the click is dropped.
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Button_close":
                noteLingItemView.Show(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 卡片的点击事件
    /// </summary>
    /// <param name="source"></param>
    private void OnMainCardClicked(BaseItem source)
    {
    }

    /// <summary>
    /// 主要卡片变化
    /// </summary>
    /// <param name="source"></param>
    public void OnMainCardChange(HeroConfig source)
    {
        // A null source is logged and falls through to the else branch, which clears the index, id
        // and stat texts. The stone tooltips at the end are registered either way.
        if(source == null)
        Debug.Log("xxxxxxxxxxxxxxxxxxxxxxx");
        if (source != null)
        {
           hero = source;
           mainCard.ResetItemVO(source);
            showBtn = true;
			// Fetches the life and attack multipliers for both the current and the next infusion
			// level; the growth lines below use them.
			ZhuLingStoneUpgradeConfig curr = UIDataManager.Instance.GetZhuLingUpgradeConfig(source.ZhuLingLevel, ParametersType.GrowthLife);
            ZhuLingStoneUpgradeConfig next = UIDataManager.Instance.GetZhuLingUpgradeConfig(source.ZhuLingLevel + 1, ParametersType.GrowthLife);
			ZhuLingStoneUpgradeConfig currAtkCfg = UIDataManager.Instance.GetZhuLingUpgradeConfig(source.ZhuLingLevel, ParametersType.GrowthAttack);
            ZhuLingStoneUpgradeConfig nextAtkCfg = UIDataManager.Instance.GetZhuLingUpgradeConfig(source.ZhuLingLevel + 1, ParametersType.GrowthAttack);
            // The preview object copies the card's level data, level, skills and quality, so only
            // ZhuLingLevel differs from the card when its HP, attack and combat power are
            // computed.
            HeroConfig before = UIDataManager.Instance.GetHeroBaseConfigByName(source.Name);
            setId = source._id;
            before.lvData = source.lvData;
            before.Level = source.Level;
            before.SkillLevel = source.SkillLevel;
            before.SkillKill = source.SkillKill;
            before.CurrQualityIndex = source.CurrQualityIndex;

            // Caps the preview at 5. For example, level 3 previews level 4, while level 5 previews
            // itself, so both sides of each arrow show the same value.
            if (source.ZhuLingLevel != 5)
            {
                before.ZhuLingLevel = source.ZhuLingLevel + 1;
            }
            else
            {
                before.ZhuLingLevel = source.ZhuLingLevel;
            }
			// NGUI color tags mark the current value in one color and the preview in another. Only
			// the preview is floored.
			currHp.text = "生命：[FF6347]" + source.GetHpData() + "[-][82e855]→" + Mathf.Floor((float)before.GetHpData()) + "[-]";
            currATK.text = "攻击：[FF6347]" + source.GetAtkData() + "[-][82e855]→" + Mathf.Floor(before.GetAtkData()) + "[-]";

            // Growth is the quality's base delta times the level multiplier. At level 0 the
            // current side shows the raw delta; for example, a delta of 10 with a next multiplier
            // of 1.2 shows "10→12".
            HeroLevelData temp = source.lvData[source.CurrQualityIndex];
            if (source.ZhuLingLevel == 0)
            {
                nextHp.text = "生命成长：[FF6347]" + temp.Hp_MaxDelta + "[-][82e855]→" + (next.Parameters * temp.Hp_MaxDelta).ToString() + "[-]";
                nextATK.text = "攻击成长：[FF6347]" + temp.ATKDelta + "[-][82e855]→" + (nextAtkCfg.Parameters * temp.ATKDelta).ToString("G15") + "[-]";
            }
            else if (source.ZhuLingLevel < UIDataManager.Instance.zhuLingUpgradeConfigNameDic.Max(o =>o.Level))
            {
                nextHp.text = "生命成长：[FF6347]" + (curr.Parameters * temp.Hp_MaxDelta).ToString() + "[-][82e855]→" + (next.Parameters * temp.Hp_MaxDelta).ToString() + "[-]";
                nextATK.text = "攻击成长：[FF6347]" + (currAtkCfg.Parameters * temp.ATKDelta).ToString("G15") + "[-][82e855]→" + (nextAtkCfg.Parameters * temp.ATKDelta).ToString("G15") + "[-]";
            }
            else if (source.ZhuLingLevel >= UIDataManager.Instance.zhuLingUpgradeConfigNameDic.Max(o => o.Level))
            {
                nextHp.text = "生命成长：[FF6347]" + (curr.Parameters* temp.Hp_MaxDelta).ToString() + "[-][82e855]→" + (curr.Parameters * temp.Hp_MaxDelta).ToString() + "[-]";
                nextATK.text = "攻击成长：[FF6347]" + (currAtkCfg.Parameters * temp.ATKDelta).ToString() + "[-][82e855]→" + (currAtkCfg.Parameters * temp.ATKDelta).ToString() + "[-]";
            }
            
            // The preview combat power is floored and cast to int.
            combatLab.text = "战斗力：[FF6347]" + source.HeroFightNum() + "[-] [82e855]→ " + (int)Mathf.Floor((float)before.HeroFightNum()) + "[-]";
            // Level n shows tier n+1 sprites as current and tier n+2 as next, and level 5 shows
            // tier 6 on both sides. A level outside 0–5 keeps the previous card's sprites.
            if(source.ZhuLingLevel == 0)
            {
                currName.spriteName = "NoteLing01";
                currIcon.spriteName = "NoteLing1";
                currSpriteIcon.spriteName = "kuang1";
                nextName.spriteName = "NoteLing02";
                nextIcon.spriteName = "NoteLing2";
                nextSpriteIcon.spriteName = "kuang2";
            }
            else if(source.ZhuLingLevel == 1)
            {
                currName.spriteName = "NoteLing02";
                currIcon.spriteName = "NoteLing2";
                currSpriteIcon.spriteName = "kuang2";
                nextName.spriteName = "NoteLing03";
                nextIcon.spriteName = "NoteLing3";
                nextSpriteIcon.spriteName = "kuang3";
            }
            else if (source.ZhuLingLevel == 2)
            {
                currName.spriteName = "NoteLing03";
                currIcon.spriteName = "NoteLing3";
                currSpriteIcon.spriteName = "kuang3";
                nextName.spriteName = "NoteLing04";
                nextIcon.spriteName = "NoteLing4";
                nextSpriteIcon.spriteName = "kuang4";
            }
            else if (source.ZhuLingLevel == 3)
            {
                currName.spriteName = "NoteLing04";
                currIcon.spriteName = "NoteLing4";
                currSpriteIcon.spriteName = "kuang4";
                nextName.spriteName = "NoteLing05";
                nextIcon.spriteName = "NoteLing5";
                nextSpriteIcon.spriteName = "kuang5";
            }
            else if (source.ZhuLingLevel == 4)
            {
                currName.spriteName = "NoteLing05";
                currIcon.spriteName = "NoteLing5";
                currSpriteIcon.spriteName = "kuang5";
                nextName.spriteName = "NoteLing06";
                nextIcon.spriteName = "NoteLing6";
                nextSpriteIcon.spriteName = "kuang6";
            }
            else if (source.ZhuLingLevel == 5)
            {
                currName.spriteName = "NoteLing06";
                currIcon.spriteName = "NoteLing6";
                currSpriteIcon.spriteName = "kuang6";
                nextName.spriteName = "NoteLing06";
                nextIcon.spriteName = "NoteLing6";
                nextSpriteIcon.spriteName = "kuang6";
            }
            
            // With no stone list, every count reads 0 and the bar is empty, so the mediator
            // answers an upgrade click with the not-enough-stones message. The source panel falls
            // back to stone type 1.
            if (UIDataManager.Instance.role.ZhuLingStone == null)
            {
                coinLab.text = "0";
                goldLab.text = "0";
                conutLab.text = "0";
                pageLab.text = "0/0";
                progressBar.value = 0;
                noteLingComeCopy.ShowCardChange("1", 1);
            }
            else
            {
                // Each of the three labels is filled from the stone entry with a matching display
                // name, and a missing entry shows 0.
                ZhuLingStoneConfig t = UIDataManager.Instance.role.ZhuLingStone.Find(a => a.Name == "1级");
                if (t != null)
                {
                    goldLab.text = t.Count.ToString();
                }
                else
                {
                    goldLab.text = "0";
                }
                ZhuLingStoneConfig t1 = UIDataManager.Instance.role.ZhuLingStone.Find(a => a.Name == "2级");
                if (t1 != null)
                {
                    coinLab.text = t1.Count.ToString();
                }
                else
                {
                    coinLab.text = "0";
                }
                ZhuLingStoneConfig t2 = UIDataManager.Instance.role.ZhuLingStone.Find(a => a.Name == "3级");
                if (t2 != null)
                {
                    conutLab.text = t2.Count.ToString();
                }
                else
                {
                    conutLab.text = "0";
                }
                // 总注灵进度条
                ZhuLingStoneUpgradeConfig powerConfig = UIDataManager.Instance.GetZhuLingUpgradeConfig(source.ZhuLingLevel + 1, ParametersType.UpgradeCount);
                int temps = 0;
                if (powerConfig != null)
                {
                    ZhuLingStoneConfig number = UIDataManager.Instance.role.ZhuLingStone.Find(o => o._id == powerConfig.Type.ToString());

                    if (number != null)
                    {
                        temps = number.Count;
                    }
                }
                // Below max level, for example 30 held of 50 required, the bar is set to 0.6 and
                // the label reads "30/50". The mediator allows the upgrade only at a value of 1.
                // immutableTriangles becomes false only when the held count strictly exceeds the
                // requirement.
                if (source.ZhuLingLevel < UIDataManager.Instance.zhuLingUpgradeConfigNameDic.Max(o => o.Level))
                {
                    progressBar.value = temps / (float)powerConfig.Parameters;
                    pageLab.text = temps.ToString() + "/" + powerConfig.Parameters.ToString();
                    progressBarIcon.spriteName = "NoteLingSprite" + powerConfig.Type;
                    labName.text = powerConfig.Type + "级灵石:";
                    animation.immutableTriangles = true;
                    if (temps > powerConfig.Parameters)
                    {
                        animation.immutableTriangles = false;
                    }
                }
                else
                {
                    // At max level the bar is forced full, the label reads "Max", and showBtn is
                    // cleared, so the mediator answers with the max-level message instead of
                    // sending a request.
                    progressBar.value = 1;
                    pageLab.text = string.Empty;
                    animation.immutableTriangles = true;
                    progressBarIcon.spriteName = string.Empty;
                    labName.text = "Max";
                    showBtn = false;
                }
                //获取途径的底部显示
                if (powerConfig != null)
                {
                    noteLingComeCopy.ShowCardChange(powerConfig.Type.ToString(), powerConfig.Type);
                }
            }
        }
        else
        {
            mainID = null;
            mainIndex = -1;
            currHp.text = "生命：";
            currATK.text = "攻击：";
        }
        // 灵石
        ZhuLingStoneConfig temp1 = UIDataManager.Instance.GetZhuLingConfig("1级");
        ZhuLingStoneConfig temp2 = UIDataManager.Instance.GetZhuLingConfig("2级");
        ZhuLingStoneConfig temp3 = UIDataManager.Instance.GetZhuLingConfig("3级");
        TipsManger.Instance.RegisterTips(goldIcon, temp1, Vector3.zero, TipsManger.Layer.NORMAL);
        TipsManger.Instance.RegisterTips(coinIcon, temp2, Vector3.zero, TipsManger.Layer.NORMAL);
        TipsManger.Instance.RegisterTips(countIcon, temp3, Vector3.zero, TipsManger.Layer.NORMAL);
       
    }
}
