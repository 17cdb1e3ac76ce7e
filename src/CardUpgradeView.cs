/*
 * Lets the player pick a main card and up to five material cards from the bag, previews the level,
 * HP and attack the main card would reach, and sends the upgrade request. InitStatic finds every
 * child widget and builds the material slots, AddEvent routes the buttons into OnBtnClicked, and
 * Show resets mode, materials and effects each time the view opens. Slot contents are the source
 * of truth: UpdateMaterialInfo or the auto-select path rebuild the parallel materialVOList,
 * materialIndex and materialID lists and materialTotalExp from them, then SetCostMoney prices the
 * chosen mode and calls UpdateAddLevelInfo for the preview. After a successful upgrade the effects
 * play, the used materials leave the bag and Reset reloads the main card by its ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//卡牌强化视图
public class CardUpgradeView : BaseView {

    //素材数量上限
    public const int metarial_MAX = 5;

    //卡牌
    public CardItemView mainCard;

    //用来处理按钮点击事件
    public StringDelegate onClickBtn;

    #region UI

    public GameObject guide;
    public GameObject guide1;
    public GameObject guide2;
    public GameObject IgnoreBox1;


    private HeroConfig mainVO;  //主卡数据
    private GameObject confirmBtn;  //确认按钮
    private GameObject choiceBtn;  //选择按钮
    private GameObject menuArrow;  //菜单按钮
    private List<HeroConfig> materialVOList;  //素材卡数据
    private List<BaseItem> materialCards;   //素材卡片
    private List<GameObject> modeBtns;  //强化选项按钮
    private List<UILabel> modeLabels;   //强化选项文本
    private UILabel modeTips;   //强化选项文本
    private UILabel costCoin;   //消耗金币
    private UILabel costGold;   //消耗钻石
    private UILabel currHp, currLevel, currATK, nextHp, nextATK, addHp, addATK, nextLevel, expLabel, expTipsLabel, expAddLabel;
    private UISlider progressBar;   //经验条

    /// <summary>
    /// materialID, materialIndex and materialVOList are rebuilt together and hold one entry per
    /// filled slot, in slot order; materialID is what the server receives and materialIndex feeds
    /// the picker's exclusion filter.
    /// </summary>
    private List<string> materialID = new List<string>();    //素材卡ID
    private List<int> materialIndex = new List<int>();  //素材卡序列号
    private List<int> filterIndex = new List<int>();    //排除卡牌序列号
    private List<int> levelUpExp;    //等级升级经验值

    private bool menuShow;  //是否显示菜单
    private string mainID;  //主卡ID
    /// <summary>
    /// -1 when no main card is set; otherwise its bag index, which OnMaterialCardClicked uses to
    /// hide the main card from the picker.
    /// </summary>
    private int mainIndex;  //主卡序列号
    /// <summary>
    /// Levels the preview gains; UpdateAddLevelInfo sets it to 0 before every count, so the initial
    /// 1 only holds until the first preview.
    /// </summary>
    private int addLevel = 1;//+1级
    private int materialTotalExp;   //素材卡总经验
    /// <summary>
    /// 0, 1 or 2, matching TabBtn1 to TabBtn3; it picks the price formula in SetCostMoney and is
    /// sent as the request Type.
    /// </summary>
    private int upgradeMode;    //强化模式
    private UIPlayTween tipsTween;   //动画
    private TweenPosition menuTween;
    /// <summary>
    /// Copy of the local tutorial step taken in Show; 5 is the step that shows the guide over this
    /// view.
    /// </summary>
    public int step;
    #endregion

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="go"></param>
    public CardUpgradeView(GameObject go)
        : base(go) {
    }

    /// <summary>
    /// Looks up every widget by path under mTrans, so a renamed child makes Find return null and
    /// the following gameObject or GetComponent access throw. It must run before AddEvent, which
    /// reads confirmBtn, choiceBtn and modeBtns.
    /// </summary>
    protected override void InitStatic() {

        IgnoreBox1 = mTrans.Find("IgnoreBox1").gameObject;
        guide = mTrans.Find("Guide").gameObject;
        guide1 = mTrans.Find("Guide1").gameObject;
        guide2 = mTrans.Find("Guide2").gameObject;
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        choiceBtn = mTrans.Find("Btn_Choice").gameObject;

        modeBtns = new List<GameObject>();
        modeLabels = new List<UILabel>();
        modeTips = mTrans.Find("ModeSelect/Label_tips").GetComponent<UILabel>();
        tipsTween = modeTips.GetComponent<UIPlayTween>();
        // resetOnPlay makes the tip animation restart from its beginning each time
        // UpgradeModeChange plays it.
        tipsTween.resetOnPlay = true;

        modeBtns.Add(mTrans.Find("TabBtns/TabBtn1").gameObject);
        modeBtns.Add(mTrans.Find("TabBtns/TabBtn2").gameObject);
        modeBtns.Add(mTrans.Find("TabBtns/TabBtn3").gameObject);

        mainCard = new CardItemView(mTrans.Find("Card/Main").gameObject, null);
        mainCard.onClick = OnMainCardClicked;
        // onVOChange is how a new main card reaches this view: OnMainCardChange recomputes mainVO,
        // mainID, mainIndex and the current stats from the item.
        mainCard.onVOChange = OnMainCardChange;
        materialCards = new List<BaseItem>();
        materialVOList = new List<HeroConfig>();


        //材料卡的 强化特效
        evoluEffetGoList = new List<GameObject>();

        //evo主卡特效
        evoluEffCard = mTrans.Find("Card/Main/Background/evolutionEffect2").gameObject;
        // Builds one slot per index 0 to 4; each slot's explosion effect is added in the same
        // order so PlayFx can pair slot i with effect i.
        for (int i = 0; i < metarial_MAX; i++) {
            // Seeds five null placeholders; the first Clear in auto-select, UpdateMaterialInfo or
            // ClearMaterials empties the list, after which it only holds real cards.
            materialVOList.Add(null);

            GameObject go = mTrans.Find("Card/Material/Item" + i + "/StrengthenExplosion").gameObject;
            if (go) {
                evoluEffetGoList.Add(go);
            }

            materialCards.Add(CreateItem(mTrans.Find("Card/Material/Item" + i).gameObject, null));

            // All slots share OnMaterialCardClicked, which tells them apart by the item passed in.
            materialCards[i].onClick = OnMaterialCardClicked;
        }

        costCoin = mTrans.Find("Detail/Coin").GetComponent<UILabel>();
        costCoin.text = "0";
        costGold = mTrans.Find("Detail/Gold").GetComponent<UILabel>();
        costGold.text = "0";
        currHp = mTrans.Find("Detail/CurrLevel/HP").GetComponent<UILabel>();
        currATK = mTrans.Find("Detail/CurrLevel/ATK").GetComponent<UILabel>();
        currLevel = mTrans.Find("Detail/CurrLevel/Level").GetComponent<UILabel>();
        nextHp = mTrans.Find("Detail/NextLevel/HP").GetComponent<UILabel>();
        nextATK = mTrans.Find("Detail/NextLevel/ATK").GetComponent<UILabel>();
        addHp = mTrans.Find("Detail/NextLevel/HPadd").GetComponent<UILabel>();
        addATK = mTrans.Find("Detail/NextLevel/ATKadd").GetComponent<UILabel>();
        nextLevel = mTrans.Find("Detail/NextLevel/Level").GetComponent<UILabel>();
        expLabel = mTrans.Find("Detail/Exp/Label").GetComponent<UILabel>();

        expTipsLabel = mTrans.Find("Detail/Exp/Tips").GetComponent<UILabel>();
        expAddLabel = mTrans.Find("Detail/ExpAdd/Label").GetComponent<UILabel>();
        progressBar = mTrans.Find("Detail/ProgressBar").GetComponent<UISlider>();
    }

    //创建物体
    private BaseItem CreateItem(GameObject itemGO, object itemVO) {
        CardGridItem cardItem = new CardGridItem(itemGO, itemVO);
        return cardItem;
    }

    /// <summary>
    /// Every button goes to OnBtnClicked, which tells them apart by GameObject name, so the names
    /// in its switch must match the scene object names.
    /// </summary>
    protected override void AddEvent() {
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(choiceBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(modeBtns[0]).onClick = OnBtnClicked;
        MouseClickEvent.Get(modeBtns[1]).onClick = OnBtnClicked;
        MouseClickEvent.Get(modeBtns[2]).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source) {
        switch (source.name) {
            case "Btn_Confirm":
                //强化卡牌
                UpgradeCard();
                // After confirm or auto-select the tutorial highlight attached to this view is
                // removed.
                NewGuildManager.Instance.removeGuild(cachedGO, true);
                break;
            case "Btn_Choice":
                //一键选卡
                autuoSelectMatria();
                NewGuildManager.Instance.removeGuild(cachedGO, true);
                break;
            case "TabBtn1":
                // lastSlectTootle remembers the last tab the player was allowed into, so a refused
                // tab can switch the toggle back to it.
                lastSlectTootle = 0;
                upgradeMode = 0;
                UpgradeModeChange();
                break;
            case "TabBtn2":
                // Mode 1 opens only when the role's limit table has this key with a nonzero value;
                // a missing key or 0 re-selects the previous tab and shows the limit's description
                // instead of changing mode.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.TeJiUpgrateCard)) {
                    int value = UIDataManager.Instance.role.LimitDic[LimitIdEum.TeJiUpgrateCard];
                    if (value == 0) {
                        modeBtns[lastSlectTootle].GetComponent<UIToggle>().value = true;
                        UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.TeJiUpgrateCard).Discribe + "\n");
                    } else {
                        lastSlectTootle = 1;
                        upgradeMode = 1;
                        UpgradeModeChange();
                    }
                } else {
                    modeBtns[lastSlectTootle].GetComponent<UIToggle>().value = true;
                    UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.TeJiUpgrateCard).Discribe + "\n");
                }
                break;
            case "TabBtn3":
                // Same gate as TabBtn2, using the ShenJiUpgrateCard limit for mode 2.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.ShenJiUpgrateCard)) {
                    int value2 = UIDataManager.Instance.role.LimitDic[LimitIdEum.ShenJiUpgrateCard];
                    if (value2 == 0) {
                        modeBtns[lastSlectTootle].GetComponent<UIToggle>().value = true;
                        UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.ShenJiUpgrateCard).Discribe + "\n");
                    } else {
                        lastSlectTootle = 2;
                        upgradeMode = 2;
                        UpgradeModeChange();
                    }

                } else {
                    modeBtns[lastSlectTootle].GetComponent<UIToggle>().value = true;
                    UITool.ShowFloatMsg(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.ShenJiUpgrateCard).Discribe + "\n");
                }
                break;
        }
    }
    /// <summary>
    /// Running values of auto-select: autoMateriaExp is the experience of candidates accepted so
    /// far and autoAddLv the levels that total would add; checkReachMaxLv updates both.
    /// </summary>
    int autoAddLv = 0;
    int autoMateriaExp = 0;
    //一键强化逻辑
    private void autuoSelectMatria() {
        if (mainVO == null) {
            UITool.ShowFloatMsg(string.Format("请选择{0}的主卡", "强化"));
            return;
        }

        // Auto-select refuses when the main card is already at or above the player's level,
        // matching the message that a card may not exceed the player's level.
        if (UIDataManager.Instance.role.RoleInfo.Level <= mainVO.Level) {
            UITool.ShowFloatMsg("卡牌等级不能大于主角等级");
            return;
        }
        autoMateriaExp = 0;
        // Resets the running totals and the slot contents first, so the scan below always starts
        // from an empty selection.
        materialTotalExp = 0;
        materialVOList.Clear();
        materialIndex.Clear();
        materialID.Clear();
        foreach (BaseItem item in materialCards) {
            item.ResetItemVO(null);
        }

        bool maxLevelHeroBoo = false;
        List<HeroConfig> autoMaterialConfigs = new List<HeroConfig>();
        foreach (HeroConfig config in UIDataManager.Instance.Bag) {
            HeroLevelData lvData = config.lvData[config.CurrQualityIndex];
            if (materialID.Contains(config._id)) {
                continue;
            }
            if (lvData.Leadership == 999 || (config.Level <= 1 && !config.Locked && lvData.Quality < 3 &&
                lvData.Leadership != 998 && config.tips != "使用中" && config.tips != "代表" &&
                mainVO._id != config._id)) {
                // A rejected card raises maxLevelHeroBoo so that, if nothing at all is accepted,
                // the player is told the materials give too much experience rather than that none
                // exist.
                if (!checkReachMaxLv(config)) {

                    maxLevelHeroBoo = true;
                    continue;
                }
                autoMaterialConfigs.Add(config);
            }
            // Checked after every bag entry, qualifying or not, so the scan ends as soon as five
            // cards are accepted.
            if (autoMaterialConfigs.Count == metarial_MAX) {
                break;
            }
        }
        if (maxLevelHeroBoo && autoMaterialConfigs.Count == 0) {
            UITool.ShowFloatMsg("素材卡经验过高");
            return;
        }

        // With no candidates the message shows but the method goes on; the fill loop then adds
        // nothing and SetCostMoney redraws the empty preview.
        if (autoMaterialConfigs.Count == 0) {
            UITool.ShowFloatMsg("暂无低级素材卡");
        }
        int index = 0;
        // Fills empty slots in order with accepted cards; since every slot was just cleared, the
        // first N slots get the N candidates, and the three lists and materialTotalExp are built
        // alongside in the same order.
        foreach (BaseItem item in materialCards) {
            CardGridItem gridItem = item as CardGridItem;
            if (gridItem.itemVO == null) {
                if (autoMaterialConfigs.Count <= index) {
                    break;
                }
                HeroConfig autoConfig = autoMaterialConfigs[index];
                materialTotalExp += autoConfig.GetMaterialCardScar();
                materialVOList.Add(autoConfig);
                materialIndex.Add(UIDataManager.Instance.GetBagIndex(autoConfig));
                materialID.Add(autoConfig._id);
                gridItem.ResetItemVO(autoConfig);
                index++;
            }
        }
        SetCostMoney();
    }
    /// <summary>
    /// Adds the card's material experience to autoMateriaExp and simulates levelling the main card
    /// with it. For example, with main level 10 and Exp 50, a running total of 200 and level costs
    /// of 100 at level 10 and 150 at level 11, exp 250 pays 100 (level 11, 150 left) and then 150
    /// (level 12, 0 left). The reached level, capped at MaxLv, must not exceed the player's level;
    /// if it does, the card's experience is taken back off and false is returned.
    /// </summary>
    public bool checkReachMaxLv(HeroConfig config) {
        autoMateriaExp += config.GetMaterialCardScar();

        autoAddLv = 0;
        // The quality index is clamped so a card whose index runs past its lvData list still reads
        // the last entry.
        HeroLevelData lvData = mainVO.lvData[Mathf.Clamp(mainVO.CurrQualityIndex, 0, mainVO.lvData.Count - 1)];
        
        int exp = mainVO.Exp + autoMateriaExp;
        int levelUpExp = UIDataManager.Instance.GetLevelUpExp(mainVO.Level, lvData.Quality);
        // Stops at MaxLv, when the remaining exp no longer pays for the next level, or when the
        // cost lookup gives 0 or less, so a zero cost never grants levels.
        while (mainVO.Level + autoAddLv < lvData.MaxLv && exp >= levelUpExp && levelUpExp > 0) {
            exp -= levelUpExp;
            autoAddLv++;
            // The cost of the next step is read at the new level, clamped between the starting
            // level and MaxLv.
            levelUpExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp(mainVO.Level + autoAddLv, mainVO.Level, lvData.MaxLv), lvData.Quality);
        }
        //step exp
        levelUpExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp(mainVO.Level + autoAddLv + 1, mainVO.Level, lvData.MaxLv), lvData.Quality);
        int level = Mathf.Clamp(mainVO.Level + autoAddLv, mainVO.Level, lvData.MaxLv);
        bool levelUpped = level < lvData.MaxLv;
        int nextLvLv = levelUpped ? level : lvData.MaxLv;
        if (nextLvLv <= UIDataManager.Instance.role.RoleInfo.Level) {

            return true;
        } else {
            autoMateriaExp -= config.GetMaterialCardScar();
        }
        return false;
    }
    /// <summary>
    /// Same simulation for a whole list at once; it sums the list into a local total, leaving the
    /// field autoMateriaExp untouched, though it still overwrites autoAddLv. Returns true when the
    /// reached level does not exceed the player's level.
    /// </summary>
    public bool checkReachMaxLv(List<HeroConfig> configs) {
        int autoMateriaExp = 0;
        foreach (HeroConfig config in configs) {
            autoMateriaExp += config.GetMaterialCardScar();
        }

        autoAddLv = 0;
        HeroLevelData lvData = mainVO.lvData[Mathf.Clamp(mainVO.CurrQualityIndex, 0, mainVO.lvData.Count - 1)];
        int exp = mainVO.Exp + autoMateriaExp;
        int levelUpExp = UIDataManager.Instance.GetLevelUpExp(mainVO.Level, lvData.Quality);
        while (mainVO.Level + autoAddLv < lvData.MaxLv && exp >= levelUpExp && levelUpExp > 0) {
            exp -= levelUpExp;
            autoAddLv++;
            levelUpExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp(mainVO.Level + autoAddLv, mainVO.Level, lvData.MaxLv), lvData.Quality);
        }
        //step exp
        levelUpExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp(mainVO.Level + autoAddLv + 1, mainVO.Level, lvData.MaxLv), lvData.Quality);
        int level = Mathf.Clamp(mainVO.Level + autoAddLv, mainVO.Level, lvData.MaxLv);
        bool levelUpped = level < lvData.MaxLv;
        int nextLvLv = levelUpped ? level : lvData.MaxLv;
        if (nextLvLv <= UIDataManager.Instance.role.RoleInfo.Level) {
            return true;
        }
        return false;
    }


    //主卡片点击事件
    private void OnMainCardClicked(BaseItem source) {
    }

    //主卡片改变
    private void OnMainCardChange(BaseItem source) {
        // A null item leaves the previous main card in place; an item that holds no HeroConfig
        // clears it instead.
        if (source == null) return;
        mainVO = source.itemVO as HeroConfig;
        if (mainVO != null) {
            mainID = mainVO._id;
            mainIndex = UIDataManager.Instance.GetBagIndex(mainVO);
            HeroLevelData hero = mainVO.lvData[mainVO.CurrQualityIndex];
          // Current stats grow linearly with level: with Hp_Max 100, Hp_MaxDelta 10 and level 5
          // the label reads 150.
          currHp.text = "生命：" + (hero.Hp_Max + mainVO.Level * hero.Hp_MaxDelta);
          currATK.text = "攻击：" + (hero.ATK + mainVO.Level * hero.ATKDelta);
          currLevel.text = mainVO.Level < hero.MaxLv ? ("LV." + mainVO.Level) : "Max";
        } else {
            mainID = null;
            // -1 tells OnMaterialCardClicked there is no main card to exclude from the picker.
            mainIndex = -1;
            currHp.text = "生命：";
            currATK.text = "攻击：";
            currLevel.text = "LV.?";
        }
        // The preview is redrawn with the stored material total, so changing the main card keeps
        // the chosen materials.
        UpdateAddLevelInfo(materialTotalExp);
    }

    //材料点击事件
    private void OnMaterialCardClicked(BaseItem source) {
        // A click on a filled slot empties it and recomputes the totals; only an empty slot opens
        // the picker.
        CardGridItem cardItem = source as CardGridItem;
        if (cardItem.vo != null) {
            cardItem.ResetItemVO(null);
            this.OnMaterialCardChange();
            return;
        }

        // The picker is told which bag indices to hide: the main card and every card already used
        // as material, so none can be picked twice.
        filterIndex.Clear();
        if (mainIndex != -1) filterIndex.Add(mainIndex);
        if (materialIndex.Count > 0) filterIndex.AddRange(materialIndex);

        // The picker receives the slot list and reports back through OnMaterialCardChange, which
        // rebuilds the lists from the slots.
        UITool.OpenBagMultiSelect(filterIndex, null, materialCards, BagSelectMediator.Type.BagUpgradeMaterial, OnMaterialCardChange);
    }

    //材料卡改变
    private void OnMaterialCardChange() {
        // Derives everything from the slots rather than tracking changes, so it works the same
        // after a single removal or a full picker result.
        materialTotalExp = UpdateMaterialInfo();
        SetCostMoney();
    }

    //重置指引
    public void ResetGuide() {
        guide.SetActive(false);
        guide1.SetActive(false);
        guide2.SetActive(false);
        IgnoreBox1.SetActive(false);
    }

    /// <summary>
    /// On each opening the mode returns to 0 and materials and effects are cleared, while the main
    /// card stays as it was. The level table loads once; until its callback runs no preview is
    /// drawn, and the callback recomputes the material total before the first UpgradeModeChange.
    /// </summary>
    public override void Show(bool isShow) {
        base.Show(isShow);

        if (isShow) {
            ResetGuide();
            step = UIDataManager.Instance.localGuideStep;
            // Tutorial step 5 shows the first guide and IgnoreBox1 over this view; UpgradeCard
            // moves the tutorial on to step 6.
            if (step == 5) {
                guide.SetActive(true);
                guide1.SetActive(false);
                guide2.SetActive(false);
                IgnoreBox1.SetActive(true);
            } else {
                guide.SetActive(false);
                guide1.SetActive(false);
                guide2.SetActive(false);
                IgnoreBox1.SetActive(false);
            }

            upgradeMode = 0;
            ClearMaterials();
            ResetFx();
            if (UIDataManager.Instance.levelDataConfig == null) {
                //获取强化配置
                DataReader.ReadLevelData((List<LevelDataConfig> data) => {
                    UIDataManager.Instance.levelDataConfig = data;
                    //鉴于有点卡加入卡不带素材的情况
                    materialTotalExp = UpdateMaterialInfo();
                    UpgradeModeChange();
                });
            } else {
                UpgradeModeChange();
            }
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset() {
        // Reloads the main card by ID from the bag so it shows the entry now stored there;
        // FirstOrDefault gives null if no bag card has that ID.
        mainCard.ResetItemVO(UIDataManager.Instance.Bag.FirstOrDefault(t => t._id == mainID));
        ClearMaterials();

        // Redraws costs and the preview with the now empty material total.
        SetCostMoney();
    }

    #region Private

    //更新素材信息（总经验值）
    private int UpdateMaterialInfo() {
        int tempExp = 0;
        materialVOList.Clear();
        materialIndex.Clear();
        materialID.Clear();
        // Walks the slots in order, skipping empty ones, summing each card's material experience
        // and rebuilding the three parallel lists from scratch.
        for (int i = 0, iMax = materialCards.Count; i < iMax; i++) {
            HeroConfig vo = materialCards[i].itemVO as HeroConfig;
            if (vo != null) {
                tempExp += vo.GetMaterialCardScar();
				materialVOList.Add(vo);
				materialIndex.Add(UIDataManager.Instance.GetBagIndex(vo));
				materialID.Add(vo._id);

                
            }
        }
        return tempExp;
    }
    
    //更新升级信息
    private void UpdateAddLevelInfo(int materialExp) {

        // Runs the same levelling loop as checkReachMaxLv, but with the experience given and for
        // display: addLevel ends as the levels gained and exp as what is left inside the reached
        // level.
        if (mainVO != null) {
            Log.Cly(materialExp + " materialExp---", "");
            addLevel = 0;
            HeroLevelData lvData = mainVO.lvData[Mathf.Clamp(mainVO.CurrQualityIndex, 0, mainVO.lvData.Count - 1)];
            int exp = mainVO.Exp + materialExp;
            int levelUpExp = UIDataManager.Instance.GetLevelUpExp(mainVO.Level, lvData.Quality);
            while (mainVO.Level + addLevel < lvData.MaxLv && exp >= levelUpExp && levelUpExp > 0) {
                exp -= levelUpExp;
                addLevel++;
                levelUpExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp(mainVO.Level + addLevel, mainVO.Level, lvData.MaxLv), lvData.Quality);
            }
            Log.Cly("stepExp:" + levelUpExp + " addlevel:" + addLevel, "");
            //step exp
            levelUpExp = UIDataManager.Instance.GetLevelUpExp(Mathf.Clamp(mainVO.Level + addLevel, mainVO.Level, lvData.MaxLv), lvData.Quality);
            int level = Mathf.Clamp(mainVO.Level + addLevel, mainVO.Level, lvData.MaxLv);
            // The green NGUI colour tag shows the gain over the current level; for example going
            // from level 10 to 12 with Hp_MaxDelta 10 shows ↑20.
            nextHp.text = "生命：" + (lvData.Hp_Max + level * lvData.Hp_MaxDelta) + "[66ff42](↑" + (level - mainVO.Level) * lvData.Hp_MaxDelta + ")[-]";
            nextATK.text = "攻击：" + (lvData.ATK + level * lvData.ATKDelta) + "[66ff42](↑" + (level - mainVO.Level) * lvData.ATKDelta + ")[-]";
            bool levelUpped = level < lvData.MaxLv;
            // Experience still missing for the next level: with 0 left over and a cost of 200, the
            // bar sits at 0 and the label reads 200 Exp.
            int stepExp = levelUpExp-exp;
            nextLevel.text = levelUpped ? ("LV." + level) : "Max";
            // At MaxLv there is no next level, so the bar and the missing experience both show 0
            // and the level shows Max.
            progressBar.value = levelUpped ? ((float)exp / levelUpExp) : 0;
            expLabel.text = ((levelUpped ? stepExp : 0) + "  Exp");
            expTipsLabel.text = "距离升到" + (level + 1) + "级:";
            expAddLabel.text = "+ " + materialExp + "Exp";
        } else {
            nextHp.text = "生命：";
            nextATK.text = "攻击：";
            nextLevel.text = "LV.?";
            progressBar.value = 0;
            expLabel.text = "  Exp";
        }
    }

    //清空素材卡
    private void ClearMaterials() {
        // Empties every slot and the three lists and zeroes the total, but does not redraw;
        // callers follow with SetCostMoney or UpgradeModeChange.
        for (int i = 0, iMax = materialCards.Count; i < iMax; i++) {
            materialCards[i].ResetItemVO(null);
        }
        materialVOList.Clear();
        materialIndex.Clear();
        materialID.Clear();
        materialTotalExp = 0;
    }

    //选项改变
    private void UpgradeModeChange() {
        // Reprices for the new mode and replays the tip animation over the new description.
        SetCostMoney();

        tipsTween.Play(true);
    }

    //设置消耗钱
    private void SetCostMoney() {
        // upgradeMode % 3 keeps the description index within three entries.
        modeTips.text = Language.UpgradeModeDetail[upgradeMode % 3];
        Log.Cly(upgradeMode + " -------- " + materialTotalExp, "");
        // Prices by mode: with a material total of 300, mode 0 costs 600 coins, mode 1 costs 1200
        // coins, and mode 2 costs a flat 20 gold and previews floor(1.5 × 300) = 450 experience; a
        // total of 301 previews 451.
        switch (upgradeMode) {
            case 0:
                costCoin.text = (2 * materialTotalExp).ToString();
                costGold.text = "0";
                UpdateAddLevelInfo(materialTotalExp);
                break;
            case 1:
                costCoin.text = (4 * materialTotalExp).ToString();
                costGold.text = "0";
                UpdateAddLevelInfo(materialTotalExp);
                break;
            case 2:
                costCoin.text = "0";
                costGold.text = "20";
                UpdateAddLevelInfo(Mathf.FloorToInt((1.5f * materialTotalExp)));
                break;
        }
    }

    //升级卡牌
    private void UpgradeCard() {
        // Checks, in order, that a main card is chosen, that it is below its MaxLv, that it does
        // not exceed the player's level, that it has an ID and that at least one material is
        // chosen; each failure shows a message and sends nothing.
        if (mainVO == null) {
            UITool.ShowFloatMsg(string.Format("请选择{0}的主卡", "强化"));
            return;
        }
        if (mainVO.Level >= mainVO.lvData[mainVO.CurrQualityIndex].MaxLv) {
            UITool.ShowFloatMsg("已达等级上限");
            return;
        }
        if (UIDataManager.Instance.role.RoleInfo.Level < mainVO.Level) {
            UITool.ShowFloatMsg("卡牌等级不能大于主角等级");
            return;
        }
        
        if (string.IsNullOrEmpty(mainID)) {
            UITool.ShowFloatMsg(string.Format("请选择{0}的主卡", "强化"));
            return;
        }

        if (materialID.Count <= 0) {
            UITool.ShowFloatMsg(string.Format("请选择{0}的材料卡", "强化"));
            return;
        }
        // The loading overlay stays up until the reply; the coin balance before the request and
        // type 53 are stored on StatisticsManager, and LogUserCoin runs after the reward is
        // applied.
        UITool.ShowLoading(true, true);
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.CoinType = 53;
        // Sends the mode as Type together with the main card ID and the material IDs.
        Cmds1.UpgradeCard(new UseCards1() { Type = upgradeMode, MajorCard = mainID, MaterialCards = materialID }, (RewardConfig data) => {
            // Finishing the upgrade during tutorial step 5 advances the tutorial to 6 locally and
            // on the server, swapping in the second guide.
            if (UIDataManager.Instance.localGuideStep == 5) {
                guide.SetActive(false);
                guide2.SetActive(false);
                guide1.SetActive(true);
                IgnoreBox1.SetActive(false);
                UIDataManager.Instance.localGuideStep = 6;
                Cmds1.SetTutorialStep(6, (int step) => {
                    UIDataManager.Instance.role.RoleInfo.TutorialStep = step;
                }, null);
            }

            // Effects play before Reset because PlayFx picks slots by whether they still hold a
            // card, and Reset empties them.
            PlayFx();
            UITool.ShowLoading(false, true);
            for (int i = 0, iMax = materialVOList.Count; i < iMax; i++) {
                // Used materials are removed from the bag by reference before the reward is
                // applied and the main card reloaded.
                UIDataManager.Instance.Bag.Remove(materialVOList[i]);
            }
            UIDataManager.Instance.AddRewardData(data, true, true);
            Reset();

            StatisticsManager.Instance.LogUserCoin();
        }, null);
    }

    #endregion

    #region 进化

    //特效列表

    private List<GameObject> evoluEffetGoList;
    private GameObject evoluEffCard;
    /// <summary>
    /// Index of the last mode tab accepted in OnBtnClicked, starting at the first tab.
    /// </summary>
    private int lastSlectTootle = 0;
    /// <summary>
    /// Turns on the explosion effect of every filled slot, matched by index, plus the main card
    /// effect; they stay on until ResetFx runs in the next Show.
    /// </summary>
    private void PlayFx() {


        for (int i = materialCards.Count - 1; i >= 0; i--) {
            if (materialCards[i].itemVO != null) {
                if (evoluEffetGoList[i])
                    evoluEffetGoList[i].SetActive(true);
                
                 
            }
        }
        evoluEffCard.SetActive(true);
    }
    /// <summary>
    /// Hides every effect so the view opens without the previous upgrade's effects still showing.
    /// </summary>
    private void ResetFx() {
        for (int i = 0, iMax = evoluEffetGoList.Count; i < iMax; i++) {
            GameObject fx = evoluEffetGoList[i];
            if (fx.activeSelf) fx.SetActive(false);
        }
        if (evoluEffCard.activeSelf) {
            evoluEffCard.SetActive(false);
        }
    }

    #endregion



}
