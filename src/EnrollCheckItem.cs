/*
 * Draws one row of the guild join-request list. UpdateItemVO keeps the given SociatyMemberConfig,
 * and Update writes its level, name and last login day into the row's labels.
 */
using System;
using UnityEngine;

public class EnrollCheckItem : BaseItem
{
    private UILabel nameLabel;
    private UILabel timelLabel;
    private UILabel levelLabel;
    private UISprite sexSprite;

    private SociatyMemberConfig vo;

    public EnrollCheckItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        nameLabel = mTrans.Find("Name/Label").GetComponent<UILabel>();
        timelLabel = mTrans.Find("Time/Label").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Level/Label").GetComponent<UILabel>();
        sexSprite = mGO.transform.Find("Sex/Sprite").GetComponent<UISprite>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // The as cast gives null for any other type, and Update then leaves the labels unchanged.
        vo = (itemVO as SociatyMemberConfig);
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            levelLabel.text = "LV." + vo.Level;
            nameLabel.text = vo.Name;
            // LastLoginTime is read as DateTime ticks. Year, month and day are joined without zero
            // padding, so single-digit values stay one digit.
            DateTime date = new DateTime(vo.LastLoginTime);
            timelLabel.text = date.Year + "/" + date.Month + "/" + date.Day;
        }
    }
}
