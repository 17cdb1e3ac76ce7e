/*
 * Shows one row of the boss list: icon, level and name, the finder (highlighted when it is the
 * current role), health bar, escape countdown, and Detail and Fight buttons. UpdateItemVO stores
 * the config, and Update refreshes every widget from it. Detail sends OPEN_BossDetail with vo,
 * which BossMediator passes to the detail view. Fight applies the same three-attack limit as the
 * detail panel. GetLastTime is also polled every second by BossView to remove bosses that have
 * escaped.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class BossItem : BaseItem {
    public EnimyCreateConfig vo;

    UISprite iconSprite;
    UILabel bossLabel;
    UILabel finderLabel;
    UILabel timeLabel;
    UISlider hpBar;

    /// <summary>
    /// A boss escapes two hours after its BirthTime.
    /// </summary>
    TimeSpan tspan = new TimeSpan(2, 0, 0);
    GameObject detailBtn;
    GameObject fightBtn;
    GameObject fightBtnSprite;

    double lastTime;
    public int attackNum;
    public BossItem(GameObject go, object itemVO)
        : base(go, itemVO) {
    }

    protected override void InitStatic() {
        base.InitStatic();

        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        bossLabel = mTrans.Find("Label/Boss").GetComponent<UILabel>();
        finderLabel = mTrans.Find("Label/Finder").GetComponent<UILabel>();
        timeLabel = mTrans.Find("Label/Time").GetComponent<UILabel>();
        hpBar = mTrans.Find("HpBar").GetComponent<UISlider>();
        detailBtn = mTrans.Find("Btns/Detail").gameObject;
        fightBtn = mTrans.Find("Btns/Fight").gameObject;
        fightBtnSprite = mTrans.Find("Btns/Fight/Sprite").gameObject;
    }

    protected override void AddEvent() {
        base.AddEvent();

        MouseClickEvent.Get(detailBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(fightBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source) {
        // Dispatches on the button object's name, which must match the "Detail" and "Fight" nodes
        // found in InitStatic.
        switch (source.name) {
            case "Detail":
                Facade.Instance.SendNotification("OPEN_BossDetail", vo);
                break;
            case "Fight":
                Global.enimyCreateConfig = vo;
                GameManager.GAMEMODE = GameManager.GameMODE.BOSS;
                SceneControl.Instance.battleType = SceneControl.BattleType.Boss;
                int usedAttacks = 0;
                if (vo.Teamer != null)
                {
                    // If the player is missing from Teamer, Find returns null and the count stays 0.
                    var teamer = vo.Teamer.Find(a => a.RoleId == UIDataManager.Instance.role._id);
                    if (teamer != null)
                    {
                        usedAttacks = teamer.AttackNum;
                    }
                }
                Debug.Log("xxxxxxxxxxxxxx" + usedAttacks);
                // With 0 to 2 attacks used, the embattle screen opens; at 3 the message is shown.
                if (usedAttacks < 3)
                {
                    Facade.Instance.SendNotification("OPEN_EMBATTLE");
                }
                else
                {
                    UITool.ShowFloatMsg("一个强敌最大只能攻击3次");
                }
                break;
        }
    }

    protected override void UpdateItemVO(object itemVO) {
        vo = itemVO as EnimyCreateConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update() {
        if (vo != null) {
            // Integer division rounds down here. Quality 3 gives 2, and quality 4 also gives 2.
            int quality = (vo.Enemy.Quality + 1) / 2;
            UITool.SetCardIcon("C" + vo.Enemy.CardID + quality.ToString(), iconSprite);
            bossLabel.text = "Lv." + vo.Enemy.Level + vo.Enemy.Name;
            finderLabel.text = vo.Enemy.FinderName;
            if (vo.Enemy.FinderName  == UIDataManager.Instance.role.Nick)
            {
                finderLabel.color = Color.yellow;
            }
            hpBar.value = (float)vo.Enemy.CurrHealth / (float)vo.Enemy.Health;
            // Also refreshes the countdown label.
            GetLastTime();

            if (vo.Teamer != null)
            {
                var teamer = vo.Teamer.Find(a => a.RoleId == UIDataManager.Instance.role._id);
                // A role that is absent from Teamer counts as 0 attacks.
                attackNum = teamer != null ? teamer.AttackNum : 0;
                if (attackNum == 3)
                {
                    LeanTween.color(fightBtn, Color.gray, 0.1f);
                }
                else
                {
                    LeanTween.color(fightBtn, Color.white, 1);
                }

            }

        }
    }

    public double GetLastTime() {
        // Estimates the current server time as local UTC now plus the offset between the recorded
        // server and local ticks.
        DateTime nowDate = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
        // BirthTime is read as ticks, and the escape time is that plus two hours.
        DateTime finDate = new DateTime(vo.Enemy.BirthTime + tspan.Ticks);
        TimeSpan restDate = finDate - nowDate;
        // Goes negative once the boss has escaped. BossView compares this value against 0.01.
        lastTime = restDate.TotalSeconds;

        // Uses the Hours, Minutes and Seconds components of the span, not its totals.
        timeLabel.text = string.Format("逃跑时间: {0:00}:{1:00}:{2:00}", restDate.Hours, restDate.Minutes, restDate.Seconds);

        return lastTime;
    }
}
