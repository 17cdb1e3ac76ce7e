/*
 * Shows one arena opponent as a list row with a name, a rank, a combat-power total, a head-card
 * icon and a challenge button. UpdateItemVO stores the Role. Update then fills the icon and labels
 * and asks for the opponent's formation. The formation callback refills teamConfigs and the power
 * label, and clicking the icon passes that list to the detail view.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChallengeRoleItem : BaseItem
{
    public Role role;

    public List<UILabel> Labels;

    public UIButton ChallegenBtn;

    CardGridItem cardGrid;

    /// <summary>
    /// Holds the first-wave heroes from the most recent formation reply, so it stays empty until
    /// GetRoleZhenCallback runs.
    /// </summary>
    public List<HeroConfig> teamConfigs;

    public ChallengeRoleItem(GameObject go)
        : base(go, null)
    {
        teamConfigs = new List<HeroConfig>();
    }

    protected override void InitStatic()
    {
        // The label indexes are fixed by insertion order: 0 is the name, 1 the ranking and 2 the
        // power, and both SetChallengeRoleInfo and GetRoleZhenCallback write by these indexes.
        Labels = new List<UILabel>();
        Labels.Add(mTrans.Find("Label_Name").gameObject.GetComponent<UILabel>());
        Labels[0].text = string.Empty;
        Labels.Add(mTrans.Find("Label_Ranking").gameObject.GetComponent<UILabel>());
        Labels[1].text = string.Empty;
        Labels.Add(mTrans.Find("Label_fight").gameObject.GetComponent<UILabel>());
        Labels[2].text = string.Empty;
        ChallegenBtn = mTrans.Find("Button_Challenge").gameObject.GetComponent<UIButton>();
        cardGrid = new CardGridItem(mTrans.Find("Icon").gameObject, null);
    }

    protected override void AddEvent()
    {
        EventDelegate.Add(ChallegenBtn.onClick, ClickChallengeBtn);

        MouseClickEvent.Get(cardGrid.cachedGO).onClick = ClickIcon;
    }

    private void ClickIcon(GameObject go)
    {
        ChallengeView.challengeRoleDetailView.Show(role, teamConfigs);
    }

    private void ClickChallengeBtn()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        if (role == null)
        {
            Debug.Log("role is null");
            return;
        }
        ChallengeMediator.Instance.ChallengeBtn(role);
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // The `as` cast yields null for anything that is not a Role, and Update treats a null role
        // as an empty row.
        role = itemVO as Role;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (role != null)
        {
            // Finds the bag entry whose _id matches the role's HeadCardId and expands that simple
            // config into a full HeroConfig for the icon.
            HeroConfig heroConfig = role.Bag.Find((HeroSimpleConfig o) => o._id == role.RoleInfo.HeadCardId).GetHeroFromSimple();
            cardGrid.ResetItemVO(heroConfig);
            SetChallengeRoleInfo(role.Nick, role.jjcRank.ToString());
            // The reply arrives through a callback, so the power label is set later, and each
            // Update call sends a new request.
            Cmds1.GetRoleZhen(role._id, GetRoleZhenCallback, null);
        }
        else
        {
            cardGrid.ResetItemVO(null);
            SetChallengeRoleInfo(string.Empty, string.Empty);
        }

    }

    private void GetRoleZhenCallback(ZhenConfig zhenConfig)
    {
        // Clearing first keeps repeated replies from stacking heroes twice.
        teamConfigs.Clear();
        double fight = 0;
        // Only wave 0 counts; for example, heroes at 1200 and 800 make the label read 2000.
        foreach (var item in zhenConfig.Waves[0].Heros.Values)
        {
            teamConfigs.Add(item);
            fight += item.HeroFightNum();
        }
        Labels[2].text = "战斗力:" + fight.ToString();
    }
    public void SetChallengeRoleInfo(string roleName, string roleRanking)
    {
        Labels[0].text = roleName;
        Labels[1].text = "排名: " + roleRanking;
    }
}
