/*
 * Builds the sign-in reward panel: a ClipView grid of LoginAwardSignInItem cells, eight per line,
 * and a close button reported by name through onClickBtn. On a show while UIDataManager holds no
 * reward list, it hides the grid, shows loading, records coin and diamond balances for statistics
 * and requests the list. The callback numbers the days, caches the list, fills the grid and
 * reveals it. Later shows skip the request because the list is already cached.
 */
using System;
using UnityEngine;

public class LoginAwardView : BasePanel {
    public StringDelegate onClickBtn;
    public GameObject ShowTips;
    public ClipView clipView;
    public GameObject showGO;
    private GameObject closeBtn;
    public GameObject loginShow;
    private bool isLoading = false;
    private int btnNum = 31;
    public int days = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);

    public LoginAwardView(GameObject go) : base(go) {
    }

    protected override void InitStatic() {
        loginShow = mTrans.Find("ClipView").gameObject;
        closeBtn = mTrans.Find("Btn_Close").gameObject;
     
        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        // ClipView calls CreateItem for each element, so each cell becomes a LoginAwardSignInItem
        // that wraps its config object.
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(-4, -2);
        clipView.MaxPerLine = 8;
        ShowTips = mTrans.Find("SignInShowTips/Frame").gameObject;
        showGO = mTrans.Find("SignInShowTips").gameObject;
    }

    private BaseItem CreateItem(GameObject itemGO, object itemVO)
    {
        LoginAwardSignInItem signIn = new LoginAwardSignInItem(itemGO, itemVO);
        return signIn;
    }
    protected override void AddEvent() {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source) {
        if (onClickBtn != null)
            onClickBtn(source.name);
    }

    private void OnClickShowTips(GameObject ob)
    {
        showGO.SetActive(false);
    }
    public override void Show(bool isShow) {
        base.Show(isShow);
              
        if (isShow &&UIDataManager.Instance.dailyLoginRewardsConfigList == null)
        {

            loginShow.SetActive(false);

            UITool.ShowLoading(true, true);
            StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
            StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
            StatisticsManager.Instance.CoinType = 7;
            StatisticsManager.Instance.GoldType = 5;
            Cmds1.GetDailyLoginRewardsList(list =>
            {
                isLoading = false;
                Debug.Log("签到的天数是" + list.Count);
                for (var i = 0; i < list.Count; i++)
                {
                    // Days are 1-based list positions, so the third entry becomes day 3.
                    list[i].day = i + 1;
                }
                UIDataManager.Instance.dailyLoginRewardsConfigList = list;
                // day_num is the position of the first entry whose IsGetReward is 1, plus one. If
                // none matches, FindIndex returns -1 and day_num becomes 0.
                int index = list.FindIndex(a => a.IsGetReward == 1);
                StatisticsManager.Instance.day_num = index + 1;
                clipView.ResetAllItem<DailyLoginRewardsConfig>(list);
                UITool.ShowLoading(false, true);
                loginShow.SetActive(true);
                StatisticsManager.Instance.LogUserCoin();
                StatisticsManager.Instance.LogUserGold();
            }, null);

        }
    }
}
