/*
 * Draws one guild row in the guild list. Update shows the name with level, the member count out of
 * the maximum, and the description. It adds a marker when the player has already applied or when
 * this is the player's guild. It also assembles the guild emblem from the IcoInfo string.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GuildItem : BaseItem
{
    private UILabel detailLabel;
    private UILabel countLabel;
    private UILabel timeLabel;
    private UISprite guildColor;
    private UISprite guildShade;
    private UISprite iconSprite;
    private UILabel nameLabel;
    private UILabel inviteLabel;
 
    private SociatyConfig vo;

    public GuildItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        
    }

    protected override void InitStatic()
    {
       
        base.InitStatic();
        nameLabel = mTrans.Find("Name").GetComponent<UILabel>();
        detailLabel = mTrans.Find("Detail").GetComponent<UILabel>();
        countLabel = mTrans.Find("Count/Label").GetComponent<UILabel>();
        iconSprite = mTrans.Find("Icon/Icon").GetComponent<UISprite>();
        guildShade = mTrans.Find("Icon/Shade").GetComponent<UISprite>();
        guildColor = mTrans.Find("Icon/Color").GetComponent<UISprite>();
        inviteLabel = mTrans.Find("inviteLabel").GetComponent<UILabel>();
    }

    protected override void UpdateItemVO(object itemVO)
    {
        vo = (itemVO as SociatyConfig);

        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            
            string inviteStr = string.Empty;
            // ApplySociatyList may be null, so it is checked before Contains.
            if (UIDataManager.Instance.role.RoleInfo.ApplySociatyList != null && UIDataManager.Instance.role.RoleInfo.ApplySociatyList.Contains(vo._id))
            {
                Debug.Log("申请长度:" + UIDataManager.Instance.role.RoleInfo.ApplySociatyList.Count);
                inviteStr = "(已申请)";
            }
            // Checked after the applied test, so "(我的公会)" overrides "(已申请)" when both hold.
            if (UIDataManager.Instance.mSociatyMemberConfig!=null && vo._id == UIDataManager.Instance.sociatyConfig._id)
            {
                inviteStr = "(我的公会)";
            }
            

            inviteLabel.text = inviteStr;
            nameLabel.text = vo.Name+"   LV."+vo.Level;
            countLabel.text = vo.HaveMember + "/" + vo.MaxMember;
            string colorIcon = vo.IcoInfo;
            // IcoInfo "2,1,3" gives sprite "gonghui_icon2", shade "gonghui_icontext1" and
            // Config.GetColor(3). Fewer than three parts throws IndexOutOfRangeException, and a
            // non-numeric third part throws FormatException.
            string[] parm=colorIcon.Split(',');
            iconSprite.spriteName = "gonghui_icon" + parm[0];
            guildShade.spriteName = "gonghui_icontext" + parm[1];
            guildColor.color = Config.GetColor(int.Parse(parm[2]));
         
            detailLabel.text = vo.Desc;
        }
    }
}
