/*
 * Fills the player info panel when it is shown: team fight power summed over the battle list,
 * nickname, level, experience, level cap and position count. It also loads the hero model for
 * heroItem's card if the current model does not match. While the panel is shown, timerHander runs
 * once right away and then on the one-second timer to refresh the stamina line with a countdown to
 * full, and hiding the panel removes that callback. The model load finishes asynchronously in
 * HeroResLoaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class HeroMenuView : BaseView {
    /// <summary>
    /// Must be set before Show(true), because its vo.CardId picks which model to load and how the
    /// model is named.
    /// </summary>
    public CardGridItem heroItem;
    public StringDelegate onClickBtn;

    GameObject closeBtn;
    UILabel nameLabel;
    UILabel levelLabel;
    UILabel expLabel;
    UILabel maxLvLabel;
    UILabel zhenLabel;



    UILabel tiliLabel;
    UILabel Idlabel;



    GameObject model;
    SkeletonAnimation modelAnim;

    public int currentExp;
    public int nowExp;
    public string currentExpLba;
    public string nowExpLab;
    public int step;



    public TimeSpan tspan3;
    public HeroMenuView(GameObject go) : base(go) {
    }



    protected override void InitStatic() {
        closeBtn = mTrans.Find("Btn/Close").gameObject;
        model = mTrans.Find("Model").gameObject;
        modelAnim = model.GetComponent<SkeletonAnimation>();
        nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Label/Level").GetComponent<UILabel>();
        expLabel = mTrans.Find("Label/Exp").GetComponent<UILabel>();
        maxLvLabel = mTrans.Find("Label/LevelMax").GetComponent<UILabel>();
        zhenLabel = mTrans.Find("Label/ZhenLab").GetComponent<UILabel>();

        tiliLabel = mTrans.Find("Label/Tili").GetComponent<UILabel>();
        Idlabel = mTrans.Find("Label/Id").GetComponent<UILabel>();
    }

    protected override void AddEvent() {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Btn/Item0").gameObject).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Btn/Item1").gameObject).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Btn/Item2").gameObject).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Btn/Item3").gameObject).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source) {
        

        if (onClickBtn != null) {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow) {
        base.Show(isShow);
        if (isShow) {
            // The model's name records which card's skeleton it holds (Hero_ plus CardId). On a
            // mismatch the model is hidden and the hero resource is requested, and HeroResLoaded
            // shows it again.
            if (model == null || model.name != ("Hero_" + heroItem.vo.CardId)) {
                model.SetActive(false);
                ResManager.Instance.getHeorRes(heroItem.vo.CardId, HeroResLoaded);
            } else {
                model.SetActive(true);
            }
     
            List<BattleConfig> battlist = UIDataManager.Instance.GetBattleConfig((int)BattleConfigType.FightList);
            double sum = 0;
            // Slots without a hero are skipped, so a list with no heroes gives a power of 0.
            for (int i = 0; i < battlist.Count; i++) 
            {
                if (battlist[i].hero == null)
                {
                    continue;
                }
                
                    sum = sum + battlist[i].hero.HeroFightNum();
            }

            Idlabel.text = "战斗力: [32CD32]"+sum+"[-]";
            nameLabel.text = UIDataManager.Instance.role.Nick;
            levelLabel.text = "[32CD32]LV." + UIDataManager.Instance.role.RoleInfo.Level+"[-]";
             // From 1,000,000 upward the value is shown in units of ten thousand, rounded down, so
             // 1,234,567 is shown as 123万.
             if (UIDataManager.Instance.role.RoleInfo.Exp >= 1000 * 1000) {//数值太大换算为万
                 currentExp = (int)Math.Floor(UIDataManager.Instance.role.RoleInfo.Exp / 10000.0f);
                 currentExpLba = currentExp + "万";
             } else {
                 currentExpLba = UIDataManager.Instance.role.RoleInfo.Exp.ToString();
             }
           
             // The level requirement is rounded up instead, so 1,234,567 is shown as 124万.
             if (UIDataManager.Instance.role.RoleInfo.LvExp >= 1000 * 1000) {//数值太大换算为万
               nowExp = (int)Math.Ceiling(UIDataManager.Instance.role.RoleInfo.LvExp / 10000.0f);
               nowExpLab = nowExp + "万";
            } else {
                 nowExpLab = UIDataManager.Instance.role.RoleInfo.LvExp.ToString();
             }

             expLabel.text = "经验值：[32CD32]" + currentExpLba + "/" + nowExpLab + "[-]";
             maxLvLabel.text = "当前武将等级上限:[32CD32] " + UIDataManager.Instance.role.RoleInfo.Level+"[-]";
             zhenLabel.text = "可上阵人数:[32CD32] " + UIDataManager.Instance.role.RoleInfo.MaxPosition.ToString()+"[-]";
            // Called once directly so the stamina line is filled at once and not only after the
            // first timer tick.
            timerHander();
            TimerMgr.Instance.AddCallBack(timerHander, TimerMgr.RepeatType.OneSecond);
        } else {
            TimerMgr.Instance.RemoveCallBack(timerHander, TimerMgr.RepeatType.OneSecond);
        }
    }


    void timerHander() {
        // If the role is gone, the callback removes itself and stops updating.
        if (UIDataManager.Instance.role == null) {
            TimerMgr.Instance.RemoveCallBack(timerHander, TimerMgr.RepeatType.OneSecond);
            return;
        }

        string str = string.Empty;
        int left = UIDataManager.Instance.role.RoleInfo.MaxFatigue - FatigueTimer.GetCurrFatigue();
        if (left <= 0) {
            str += "体力已回满";
        } else {
            int rebackFatigue = getRebackFatigue();
            // Estimated server time is the local UTC ticks minus the local reference plus the
            // server reference, converted to local time in the same way as the record time below.
            DateTime now = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
            // Full time is RecordFatigueTime + (recovered + missing) × 4 minutes. With 3 points
            // recovered since the record and 5 still missing, the bar is full 32 minutes after the
            // record.
            DateTime time1 = new DateTime(UIDataManager.Instance.role.RoleInfo.RecordFatigueTime).ToLocalTime().AddMinutes((rebackFatigue + left) * 4);
            tspan3 = time1 - now;
            // Only the Hours, Minutes and Seconds components are printed, so any whole days in the
            // wait are not shown.
            str += "[32CD32]" + string.Format("{0:00}:{1:00}:{2:00}", tspan3.Hours, tspan3.Minutes, tspan3.Seconds) + "[-]后回满";
        }

        tiliLabel.text = FatigueTimer.GetCurrFatigue().ToString() + "/" + UIDataManager.Instance.role.RoleInfo.MaxFatigue.ToString() + "   " + str;
    }

    private int getRebackFatigue() {
        long tick = DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks;
        long tt = tick + UIDataManager.Instance.serverTicks;
        long recoverTick = UIDataManager.Instance.role.RoleInfo.RecordFatigueTime;
        long deltaTick = tt - recoverTick;
        // Counts whole 4-minute intervals from RecordFatigueTime to the estimated server time.
        // Integer division drops the remainder, so 11 minutes gives 2.
        long deltaQuotient = (long)(deltaTick / TimeSpan.FromMinutes(4).Ticks); // 已经恢复的量
        return (int)deltaQuotient;
    }

    void HeroResLoaded(LoadHelper data) {
        // A failed load leaves the model hidden and its name unchanged, so the next Show requests
        // it again.
        if (data.loadError) {
            return;
        }
        GameObject heroPrefab;
        // For WWW loads the prefab comes from the asset bundle's main asset; other load types hand
        // over the GameObject directly.
        if (data.resType == LoadHelper.RESTYPE.WWW) {
            heroPrefab = (GameObject)data.www.assetBundle.mainAsset;
        } else {
            heroPrefab = data.gameObj;
        }

        SkeletonDataAsset data1 = heroPrefab.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
       modelAnim.skeletonDataAsset = data1;
       // The skeleton data taken from the prefab's HeroManager is cleared and the animation is
       // reset before the looping Idle animation starts on track 0.
       modelAnim.skeletonDataAsset.Clear();
       modelAnim.Reset();
       modelAnim.state.SetAnimation(0, "Idle", true);
       // The new name marks the model as loaded for this card, and the name check in Show compares
       // against it.
       model.name = "Hero_" + heroItem.vo.CardId;
        model.SetActive(true);
    }
}
