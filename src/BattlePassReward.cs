/*
 * Shows a chapter's star reward and lets the player claim it. Awake wires both buttons. The get
 * button checks starAmount against Condition, hides the panel, stores the current coin and diamond
 * totals, and calls Cmds1.GetStarPass. Its callback applies the reward and records the chapter.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlePassReward : MonoBehaviour
{
	/*
	*奖励数据
	*/
	public int m_chapter;
    public int starAmount;
    public int Condition;

    public Transform m_transform;
    public UIButton GetButton;
    public UIButton CloseButton;
    public List<UISprite> ItemSprite;
    public List<UILabel> ItemLabels;
    public UILabel RewardLabel;
    public UISprite BoxSp;
    

    

	//初始化界面
	void Awake()
	{
        m_transform = this.transform;
        EventDelegate.Add(GetButton.onClick, OnClickGetBtn);
        EventDelegate.Add(CloseButton.onClick, OnClickCloseBtn);

    }
    void OnClickGetBtn()
    {
        // Too few stars shows a float message and leaves the panel open; for example, 2 stars with
        // Condition 3 blocks the claim.
        if (starAmount < Condition)
        {
            UITool.ShowFloatMsg("通关星数达到"+ Condition + "可领取");
            return;
        }

        m_transform.gameObject.SetActive(false);
        // The totals are stored before the request, so they are set when the callback's
        // LogUserCoin and LogUserGold run.
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
        StatisticsManager.Instance.CoinType = 2;
        StatisticsManager.Instance.GoldType = 2;
        Cmds1.GetStarPass(m_chapter, reward =>
        {
            UIDataManager.Instance.AddRewardData(reward, false, true);
            // The chapter is added to RewardChapterList only when the callback runs.
            UIDataManager.Instance.role.RoleInfo.RewardChapterList.Add(m_chapter);
            UITool.ShowFloatMsg("领取成功");
            BoxSp.spriteName = "1_0002_gold3";
            StatisticsManager.Instance.LogUserCoin();
            StatisticsManager.Instance.LogUserGold();
        }, null);

        // This runs as soon as the request is sent, without waiting for the callback.
        NewGuildManager.Instance.removeGuild(BattleLevelView.instace.cachedGO, true);

    }

    void OnClickCloseBtn()
    {
        m_transform.gameObject.SetActive(false);
    }

    void Start()
    {
    }
}
