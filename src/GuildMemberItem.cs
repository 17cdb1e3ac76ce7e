/*
 * Draws one member row in the guild member list. UpdateItemVO keeps the given SociatyMemberConfig,
 * and Update writes its level, name, contribution and last login day into labels.
 */
using System;
using UnityEngine;

public class GuildMemberItem : BaseItem
{
    private UILabel rankLabel;
    private UILabel levelLabel;
    private UILabel nameLabel;
    private UILabel devoteLabel;
    private UILabel jobLabel;
    private UILabel lastLoginLabel;
    private UISprite sexSprite;

    private SociatyMemberConfig vo;

    public GuildMemberItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        rankLabel = mGO.transform.Find("Rank/Label").GetComponent<UILabel>();
        levelLabel = mGO.transform.Find("Level/Label").GetComponent<UILabel>();
        nameLabel = mGO.transform.Find("Name/Label").GetComponent<UILabel>();
        devoteLabel = mGO.transform.Find("Devote/Label").GetComponent<UILabel>();
        lastLoginLabel = mGO.transform.Find("LastLogin/Label").GetComponent<UILabel>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // The as cast gives null for any other type, and Update then changes nothing.
        vo =(itemVO as SociatyMemberConfig);
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            levelLabel.text = "LV." + vo.Level;
            nameLabel.text = vo.Name;
            devoteLabel.text = vo.Contribution.ToString();
            // LastLoginTime is read as DateTime ticks; a negative value or one beyond
            // DateTime.MaxValue.Ticks throws ArgumentOutOfRangeException. Day parts are not
            // zero-padded.
            DateTime date = new DateTime(vo.LastLoginTime);
            lastLoginLabel.text = date.Year + "/" + date.Month + "/" + date.Day;
        }
    }
}
