/*
 * Fills one friend row from a FriendInfo: the level as "LV." plus the number (e.g. "LV.12"), the
 * nick, and a CardGridItem icon built from the player's head hero. The rank and guild labels are
 * cleared.
 */
using UnityEngine;

public class FriendMemberItem : BaseItem
{
    UILabel nameLabel;
    UILabel guildlLabel;
    UILabel levelLabel;
    UILabel rankLabel;

    CardGridItem cardGrid;
    public FriendInfo vo = null;

    public FriendMemberItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
    }

    protected override void InitStatic()
    {
        base.InitStatic();

        nameLabel = mTrans.Find("Name/Label").GetComponent<UILabel>();
        guildlLabel = mTrans.Find("Guild/Label").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Level/Label").GetComponent<UILabel>();
        rankLabel = mTrans.Find("Rank/Label").GetComponent<UILabel>();

        // The icon item starts with no data; Update hands it a HeroConfig through ResetItemVO.
        cardGrid = new CardGridItem(mTrans.Find("Icon").gameObject, null);
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // A value that is not a FriendInfo leaves vo null, and Update then leaves the labels as
        // they were.
        vo = itemVO as FriendInfo;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
          
            rankLabel.text = string.Empty; ;
            levelLabel.text = "LV." + vo.Level;
            nameLabel.text = vo.Nick;
            guildlLabel.text = string.Empty;
            HeroConfig hero = vo.HeadHero.GetHeroFromSimple();   
            cardGrid.ResetItemVO(hero);
        }
    }

}
