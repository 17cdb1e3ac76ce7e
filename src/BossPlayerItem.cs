/*
 * Shows one teammate row in a boss panel: role name, attack count, attack HP value and a card
 * icon, plus up to three drop slots built from the current enemy config. InitStatic looks up the
 * child widgets under the item's transform. A TeamerRole arrives either through UpdateItemVO or
 * through SetShow, which stores it in vo and redraws at once. Update writes the labels and icon,
 * then calls LimitenShow. LimitenShow fills the drop slots in a fixed order (card, fragment,
 * stone, coin, exp), and each kind it finds takes the next free slot index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 查看玩家阵型的item。
/// </summary>
public class BossPlayerItem : BaseItem
{
    private UISprite iconSprite;
    private UILabel nameLabel;
    private UILabel atkLabel;
    private UILabel countLabel;

    /// <summary>
    /// Role being drawn; while it is null, Update leaves every widget as it was.
    /// </summary>
    private TeamerRole vo;


    /// <summary>
    /// Slot i of dropFrameList, awardList, frameDropframList and dropFrameGO all belong to the same
    /// award position.
    /// </summary>
    private List<UISprite> dropFrameList;

    private List<UISprite> awardList;
    //卡牌图片框列表
    public List<UISprite> frameDropframList;
    //奖励框列表
    private List<GameObject> dropFrameGO;


    public BossPlayerItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {

    }


    protected override void InitStatic()
    {
        base.InitStatic();


        // Each child path is resolved once; if a path is missing, Find returns null and the
        // GetComponent call throws.
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();

        nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
        atkLabel = mTrans.Find("Label/ATK").GetComponent<UILabel>();
        countLabel = mTrans.Find("Label/Count").GetComponent<UILabel>();

        
        dropFrameList = new List<UISprite>();
        // The three frames come from children Frame0..Frame2. Sprite0..2 and hero0..2 are read in
        // the same index order below.
        for (int i = 0; i < 3; i++)
        {
            dropFrameList.Add(mTrans.Find("Awards/Frame" + i).GetComponent<UISprite>());
        }

        // Looks up the same Frame children as dropFrameList, but keeps the GameObject so it can be
        // handed to RegisterTips.
        dropFrameGO = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            dropFrameGO.Add(mTrans.Find("Awards/Frame" + i).gameObject);
        }

        awardList = new List<UISprite>();
        for (int i = 0; i < 3; i++)
        {
            awardList.Add(mTrans.Find("Awards/Sprite" + i).GetComponent<UISprite>());
        }

        //卡牌图片框列表
        frameDropframList = new List<UISprite>();
        for (int i = 0; i < 3; i++)
        {
            frameDropframList.Add(mTrans.Find("Awards/hero" + i).GetComponent<UISprite>());
        }
    }

    protected override void UpdateItemVO(object itemVO)
    {
        // The `as` cast turns a value that is not a TeamerRole into null, so Update then draws
        // nothing.
        vo = itemVO as TeamerRole;

        base.UpdateItemVO(itemVO);
    }

    public void SetShow(TeamerRole teamerConfig)
    {
        // Sets the role directly and redraws immediately, without going through the base
        // UpdateItemVO.
        vo = teamerConfig;

        Update();
    }

    public override void Update()
    {
        if (vo != null)
        {
            nameLabel.text = vo.RoleName;
            
            countLabel.text = vo.AttackNum.ToString();
            atkLabel.text=vo.AttackHp.ToString();
            
            
            //数据部根据品质、相应的资源名图片名字要对应
            int QualityIndex = (int)Math.Ceiling((vo.QualityIndex + 1) / 2.00f);
            Debug.Log("角色ID:"+vo.RoleId+"头像ID:"+vo.HeadId+"_________" + QualityIndex);
            string iconSpriteName = "C" + vo.HeadId + QualityIndex;
            UITool.SetCardIcon(iconSpriteName, iconSprite);

            // Drop slots are refreshed only when a role is present.
            LimitenShow();
        }
    }



    /// <summary>
    /// 1击杀Boss 奖励
    /// </summary>
    private void LimitenShow()
    {
        
        // Without an enemy config nothing is written, so the slots keep whatever they showed
        // before.
        if (Global.enimyCreateConfig != null)
        {
            // Joins the display strings of the first two Drop entries with a comma and parses them
            // as one reward, so Drop needs at least two entries.
            RewardForShow reward = UIDataManager.Instance.GetRewardFromString(Global.enimyCreateConfig.Enemy.Drop[0].DropStForShow + "," + Global.enimyCreateConfig.Enemy.Drop[1].DropStForShow);
            int index = 0;

            if (reward.CardDic.Count != 0)
            {
                // Only the first card key is used. It is split on either an ASCII or a full-width
                // comma: part 0 is the card name and part 1 the quality, which Convert.ToInt32
                // must be able to parse.
                string[] data = reward.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                string cardname = data[0];
                int quality = Convert.ToInt32(data[1]);
                HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(cardname);
                string spriteName = "C" + config.CardId + DataSource.GetImageInfo(quality);
                
                awardList[index].spriteName = spriteName;
                awardList[index].alpha = 1;
                dropFrameList[index].alpha = 1;
                // A whole card hides the hero overlay (alpha 0), while the fragment branch below
                // shows it (alpha 1).
                frameDropframList[index].alpha = 0;
                TipsManger.Instance.RegisterTips(dropFrameGO[index], config, Vector3.zero, TipsManger.Layer.NORMAL);
                index++;
            }
            if (reward.FragDic.Count != 0)
            {
                string fragName = reward.FragDic.Keys.ToList()[0];
                HeroConfig cardConfig = UIDataManager.Instance.GetHeroBaseConfigByName(fragName);
                // A fragment's icon uses the quality of its card's first level entry, not a
                // quality taken from the drop string.
                string cardIcon = "C" + cardConfig.CardId + DataSource.GetImageInfo(cardConfig.lvData[0].Quality);

                awardList[index].spriteName = cardIcon;
                awardList[index].alpha = 1;
                dropFrameList[index].alpha = 1;
                frameDropframList[index].alpha = 1;
                FragmentConfig config = UIDataManager.Instance.GetFragmentConfigByName(fragName);
                TipsManger.Instance.RegisterTips(dropFrameGO[index], config, Vector3.zero, TipsManger.Layer.NORMAL);
                index++;
            }
            // Only the first stone key is shown; its sprite name is "NoteLingSprite" followed by
            // the stone config's _id.
            if (reward.ZhuLingStoneList.Count != 0)
            {
                string stoneName = reward.ZhuLingStoneList.Keys.ToList()[0];
                ZhuLingStoneConfig config = UIDataManager.Instance.GetZhuLingConfig(stoneName);
                awardList[index].spriteName = "NoteLingSprite" + config._id;
                awardList[index].alpha = 1;
                dropFrameList[index].alpha = 1;
                frameDropframList[index].alpha = 0;
                TipsManger.Instance.RegisterTips(dropFrameGO[index], config, Vector3.zero, TipsManger.Layer.NORMAL);
                index++;
            }
            // The coin and exp slots set the sprite and frame, but they leave the award alpha
            // unchanged and register no tip.
            if (reward.Coin != 0)
            {

                awardList[index].spriteName = "coin";
                dropFrameList[index].alpha = 1;
                frameDropframList[index].alpha = 0;
                index++;
            }
            if (reward.Exp != 0)
            {
                awardList[index].spriteName = "Task_Exp";
                dropFrameList[index].alpha = 1;
                frameDropframList[index].alpha = 0;
                index++;
            }

        }

    }

}
