/*
 * Builds the main screen panel from its child transforms, caching the three right-side buttons
 * with their tip markers, the gold, coin and fatigue labels, and the fatigue timer. Clicks on the
 * buttons and on the three resource areas go through one handler. That handler passes the clicked
 * object's name to onClickBtn, which MainUIMediator assigns. SetData fills the labels and starts
 * the fatigue timer when fatigue is below its cap. Show restores the tip markers from
 * MainSceneManager.HasNews.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 主界面界面
/// </summary>
public class MainUIView : BasePanel
{
    /// <summary>
    /// 点击按钮事件
    /// </summary>
    public StringDelegate onClickBtn;
    /// <summary>
    /// InitStatic fixes the order: 0 Recharge, 1 SignIn, 2 Boss. Show and MainUIMediator index into
    /// this list and depend on that order.
    /// </summary>
    public List<UISprite> tipsSprite;
    public GameObject bossBtn;
    private GameObject rechargeBtn;
    private GameObject siginInBtn;
    private GameObject goldGO;
    private GameObject coinGO;
    private GameObject strengthGO;
    private UILabel goldLabel;
    private UILabel coinLabel;
    private UILabel strengthLabel;
    private GameObject strengthTipsIcon;
    private FatigueTimer fatigueTimer;
    
    public MainUIView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        tipsSprite = new List<UISprite>();
        rechargeBtn = mTrans.Find("Btns_Right/Recharge").gameObject;
        tipsSprite.Add(rechargeBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
        siginInBtn = mTrans.Find("Btns_Right/SignIn").gameObject;
        tipsSprite.Add(siginInBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
        bossBtn = mTrans.Find("Btns_Right/Boss").gameObject;
        tipsSprite.Add(bossBtn.transform.Find("Sprite_tips").GetComponent<UISprite>());
        goldLabel = mTrans.Find("Data/Gold/Label").GetComponent<UILabel>();
        coinLabel = mTrans.Find("Data/Coin/Label").GetComponent<UILabel>();
        strengthLabel = mTrans.Find("Data/Strength/Label").GetComponent<UILabel>();
        strengthTipsIcon = mTrans.Find("Data/Strength/tipsIcon").gameObject;
        // The FatigueTimer sits on the fatigue label's object and stays disabled until SetData
        // sees fatigue below the maximum.
        fatigueTimer = strengthLabel.cachedGameObject.GetComponent<FatigueTimer>();
        fatigueTimer.enabled = false;

        strengthGO = mTrans.Find("Data/Strength").gameObject;
        goldGO = mTrans.Find("Data/Gold").gameObject;
        coinGO = mTrans.Find("Data/Coin").gameObject;
        // StrengthTime.get adds the component to the tips icon if it is missing, so the recovery
        // countdown tip is set up on it.
        StrengthTime.get(strengthTipsIcon).enabled = true;
    }

    protected override void AddEvent()
    {
        // Each handler is bound to the GameObject itself. The hierarchy names Recharge, SignIn,
        // Boss, Coin, Gold and Strength are therefore the strings the mediator receives.
        MouseClickEvent.Get(rechargeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(siginInBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bossBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(coinGO).onClick = OnBtnClicked;
        MouseClickEvent.Get(goldGO).onClick = OnBtnClicked;
        MouseClickEvent.Get(strengthGO).onClick = OnBtnClicked;
    }


    private void OnPressStrength(object ob)
    {
        TipsBoxView.Instance.ShowTab(TipsBoxView.Tab.strength, strengthGO.transform.localPosition);
    }

    private void OnPressGold(object ob)
    {
        TipsBoxView.Instance.ShowTab(TipsBoxView.Tab.gold, goldGO.transform.localPosition);
    }

    private void OnPressCoin(object ob)
    {
        TipsBoxView.Instance.ShowTab(TipsBoxView.Tab.coin, coinGO.transform.localPosition);
    }
    private void OnBtnClicked(GameObject source)
    {
        // Clicks are dropped while no listener is set, which lasts until the mediator's AddEvent
        // assigns one.
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="coin">游戏币</param>
    /// <param name="gold">宝石</param>
    /// <param name="strength">体力</param>
    /// <param name="strengthMax">体力上限</param>
    /// <returns>void</returns>
    public void SetData(int coin, int gold, int strength, int strengthMax)
    {
        goldLabel.text = gold.ToString();
        coinLabel.text = coin.ToString();
        strengthLabel.text = strength + "/" + strengthMax;
        // The timer is only switched on here, never off. For example, 30/60 enables it, while
        // 60/60 leaves it as it was.
        if (strength < strengthMax)
        {
            fatigueTimer.enabled = true;
        }
    }

    /// <summary>
    /// 显示控制
    /// </summary>
    /// <param name="isShow"></param>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            for (int i = 0, len = 3; i < len; i++)
            {
                // Sprite i reads HasNews key 16 + i, so Recharge uses 16, SignIn 17 and Boss 18. A
                // missing key counts as no news and hides the marker.
                tipsSprite[i].alpha =((MainSceneManager.HasNews.ContainsKey(16 + i) && MainSceneManager.HasNews[16 + i]) ? 1 : 0);
            }
        }
    }
}
