/*
 * Shows one boss's detail panel and starts a boss battle from it. SetVO is the entry point: it
 * stores the config here and in Global.enimyCreateConfig, fills the icon, labels and health bar,
 * resets the team list through clipView, fills up to three reward slots through LimitenShow, and
 * requests the enemy's hero resource. The resource callback, HeroResLoaded, moves that hero's
 * Spine skeleton onto the panel's model. attackNum is shared state, read from the Teamer entry
 * that matches the current role. It drives the "attacks left" label, the fight button tint and the
 * three-attack limit in OnClickFightBtn.
 */
using System;
using System.Collections.Generic;
using Spine;
using UnityEngine;
using System.Linq;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class BossDetailView : BaseView {
    public VoidDelegate onClickCloseBtn;
    public ClipView clipView;
    /// <summary>
    /// The boss config from the last SetVO call, which may be null. OnClickFightBtn reads vo.Teamer
    /// from it directly.
    /// </summary>
    public EnimyCreateConfig vo;
    UISprite iconSprite;
    UILabel bossLabel;
    UILabel hpLabel;
    UISlider hpBar;
    GameObject fightBtn;
    GameObject fightBtnSprite;
    UILabel physicalLab;

    GameObject model;
    public SkeletonAnimation modelAnim;

    /// <summary>
    /// dropFrameList, awardList, frameDropframList and dropFrameGO are parallel lists of three, all
    /// indexed by reward slot. For one index they hold the frame sprite, the reward icon, the
    /// fragment backing and the frame object that tips attach to.
    /// </summary>
    List<UISprite> dropFrameList;
    List<UISprite> awardList;

    //碎片底图
    public List<UISprite> frameDropframList;
    List<GameObject> dropFrameGO;

    public BossPlayerItem item;

    /// <summary>
    /// The number of attacks the current role has already made on vo. It is only reassigned when
    /// vo.Teamer is non-null, so otherwise it keeps its previous value.
    /// </summary>
    public int attackNum;

    public BossDetailView(GameObject go)
        : base(go) {
    }

    protected override void InitStatic() {
        model = mTrans.Find("BossInfo/Model").gameObject;
        modelAnim = model.GetComponent<SkeletonAnimation>();
        iconSprite = mTrans.Find("BossInfo/Icon").GetComponent<UISprite>();
        bossLabel = mTrans.Find("BossInfo/Label/Boss").GetComponent<UILabel>();
        hpLabel = mTrans.Find("BossInfo/Label/HP").GetComponent<UILabel>();
        hpBar = mTrans.Find("BossInfo/HpBar").GetComponent<UISlider>();
        fightBtn = mTrans.Find("BossInfo/Btn_Fight").gameObject;
        fightBtnSprite = mTrans.Find("BossInfo/Btn_Fight/Sprite").gameObject;
        physicalLab = mTrans.Find("BossInfo/Label_Physical").GetComponent<UILabel>();

        // The team list shows one BossPlayerItem per row with 5-pixel padding. Its items are built
        // by CreateItem.
        clipView = new ClipView(mTrans.Find("PlayerList").gameObject);
        clipView.createItem = CreateItem;
        clipView.Padding = new Vector2(5f, 5f);
        clipView.MaxPerLine = 1;

        dropFrameList = new List<UISprite>();
        // The award slots are fixed at Frame0 to Frame2, so LimitenShow can fill at most three.
        for (int i = 0; i < 3; i++) {
            dropFrameList.Add(mTrans.Find("BossInfo/Awards/Frame" + i).GetComponent<UISprite>());
        }

        //添加gameobj
        dropFrameGO = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            dropFrameGO.Add(mTrans.Find("BossInfo/Awards/Frame" + i).gameObject);
        }

        awardList = new List<UISprite>();
        for (int i = 0; i < 3; i++) {
            awardList.Add(mTrans.Find("BossInfo/Awards/Sprite" + i).GetComponent<UISprite>());
        }

        //碎片底图
        frameDropframList = new List<UISprite>();
        for (int i = 0; i < 3; i++)
        {
            frameDropframList.Add(mTrans.Find("BossInfo/Awards/hero" + i).GetComponent<UISprite>());
        }
    }

    /// <summary>
    /// clipView calls this once for each entry. The item field only keeps the row created most
    /// recently.
    /// </summary>
    BaseItem CreateItem(GameObject itemGO, object itemVO) {
        item = new BossPlayerItem(itemGO, itemVO);

       

        return item;
    }

    protected override void AddEvent() {
        MouseClickEvent.Get(fightBtn).onClick = OnClickFightBtn;
    }

    void OnClickFightBtn(GameObject source) {
        // The global config and both battle-mode flags are set before the limit check, so they are
        // already changed even when the attack is refused.
        Global.enimyCreateConfig = vo;
        GameManager.GAMEMODE = GameManager.GameMODE.BOSS;
        SceneControl.Instance.battleType = SceneControl.BattleType.Boss;
        if (vo.Teamer != null)
        {
            // attackNum is 0 when the player is not in Teamer.
            attackNum = vo.Teamer.Where(a => a.RoleId == UIDataManager.Instance.role._id).Select(a => a.AttackNum).FirstOrDefault();
        }
        // Three attacks is the cap. With AttackNum 2 the embattle screen opens; with 3 only the
        // floating message appears.
        if (attackNum < 3)
        {
            Facade.Instance.SendNotification("OPEN_EMBATTLE");
        }
        else
        {
            UITool.ShowFloatMsg("一个强敌最大只能攻击3次");
        }
    }

    public void SetVO(EnimyCreateConfig bossConfig) {
        vo = bossConfig;
        // The global is updated even when bossConfig is null, and the method returns right after.
        Global.enimyCreateConfig = vo;
        if (vo == null) {
            return;
        }

        // Maps the enemy quality to an icon suffix by rounding up. Quality 0 gives ceil(0.5) = 1,
        // quality 3 gives 2, and quality 4 gives ceil(2.5) = 3.
        int quality = (int)Math.Ceiling((vo.Enemy.Quality + 1) / 2.0);
        UITool.SetCardIcon("C" + vo.Enemy.CardID + quality, iconSprite);

        #region 模型加载

        if (vo.Teamer != null)
        {
            // attackNum has to be refreshed here, before restNum is derived from it below.
            attackNum = vo.Teamer.Where(a => a.RoleId == UIDataManager.Instance.role._id).Select(a => a.AttackNum).FirstOrDefault();
        }
        // The model is swapped later in HeroResLoaded, after the labels below are already filled.
        ResManager.Instance.getHeorRes(vo.Enemy.CardID, HeroResLoaded);

        #endregion
        bossLabel.text = "Lv." + vo.Enemy.Level + vo.Enemy.Name;
        hpLabel.text = "剩余血量：" + vo.Enemy.CurrHealth + "/" + vo.Enemy.Health;
        // The bar shows the remaining health fraction. For example, 250 current out of 1000 gives
        // 0.25.
        hpBar.value = (float)vo.Enemy.CurrHealth / (float)vo.Enemy.Health;

        // Example: with one attack used, the label reads "2/3".
        int restNum = 3 - attackNum;

        physicalLab.text = "可攻击的次数:" + restNum + "/3";

        clipView.ResetAllItem(bossConfig.Teamer);

        LimitenShow();


        // Tints the fight button gray over 0.1 s once exactly three attacks are used, and white
        // over 1 s otherwise.
        if (vo.Teamer != null)
        {
            attackNum = vo.Teamer.Where(a => a.RoleId == UIDataManager.Instance.role._id).Select(a => a.AttackNum).FirstOrDefault();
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

    /// <summary>
    /// Fills reward slots in order: card, fragment, stones, coin, experience. Only three slots
    /// exist, so rewards beyond the third are not shown.
    /// </summary>
    void LimitenShow()
    {

        

        // Joins the display strings of the first two Drop entries with ";" and parses them into
        // one reward set. Drop must have at least two entries.
        var rewardForShow = UIDataManager.Instance.GetRewardFromString(vo.Enemy.Drop[0].DropStForShow + ";" + vo.Enemy.Drop[1].DropStForShow);

        // i is the next free slot. Each branch below advances it only after filling a slot.
        int i = 0;

        // The card and fragment branches can use at most slots 0 and 1, so they need no bound
        // check.
        if (rewardForShow.CardDic.Count !=0)
        {
            var cardKeysLis = rewardForShow.CardDic.Keys.ToList();
            // Only the first card key is shown. Its format is "name,quality", split on either an
            // ASCII or a full-width comma.
            var cardItem = cardKeysLis[0];
            var heroData = cardItem.Split(new[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
            var hName = heroData[0];
            var hQuality = Convert.ToInt32(heroData[1]);
            var QHeroData = UIDataManager.Instance.GetHeroBaseConfigByName(hName);
            var imgName = "C" + QHeroData.CardId + DataSource.GetImageInfo(hQuality);

            awardList[i].spriteName = imgName;
            awardList[i].alpha =1;
            dropFrameList[i].alpha = 1;
            // The fragment backing is hidden for a whole card.
            frameDropframList[i].alpha = 0;
            // The hover tip is attached to the slot's frame object and shows the hero config.
            TipsManger.Instance.RegisterTips(dropFrameGO[i], QHeroData, Vector3.zero, TipsManger.Layer.NORMAL);
            i++;
        }

        if (rewardForShow.FragDic.Count != 0)
        {
            var keysList = rewardForShow.FragDic.Keys.ToList();
            var key = keysList[0];
            var HeroData = UIDataManager.Instance.GetHeroBaseConfigByName(key);
            // A fragment has no quality of its own in the key, so it uses the quality of the
            // hero's first lvData entry.
            var imgName = "C" + HeroData.CardId + DataSource.GetImageInfo(HeroData.lvData[0].Quality);

            awardList[i].spriteName = imgName;
            awardList[i].alpha = 1;
            dropFrameList[i].alpha = 1;
            // The fragment backing stays visible here, which tells a fragment apart from a card.
            frameDropframList[i].alpha = 1;
            TipsManger.Instance.RegisterTips(dropFrameGO[i], HeroData, Vector3.zero, TipsManger.Layer.NORMAL);
            i++;
        }
        if (rewardForShow.ZhuLingStoneList.Count !=0)
        {
            
           // Bounded both by the stone count and by the slots left. For example, if a card and a
           // fragment already took slots 0 and 1, only one stone is shown.
           for (int j = 0; j < rewardForShow.ZhuLingStoneList.Count && i < awardList.Count; j++)
            {
                Debug.Log("------------" + j);
                var keysList = rewardForShow.ZhuLingStoneList.Keys.ToList();
                var key = keysList[j];
                var VconfigId = UIDataManager.Instance.GetZhuLingConfig(key);

                //改变魂石底图
                var imgName = "NoteLingSprite" + VconfigId._id;

                awardList[i].spriteName = imgName;
                frameDropframList[i].alpha = 0;
  
                awardList[i].alpha = 1;
                dropFrameList[i].alpha = 1;
                TipsManger.Instance.RegisterTips(dropFrameGO[i], VconfigId, Vector3.zero, TipsManger.Layer.NORMAL);
                i++;

            }
        }
       
        // Unlike the branches above, coin and experience set neither the icon alpha nor a tip.
        // Slots past the last filled one are left as they were.
        if (rewardForShow.Coin != 0 && i < awardList.Count)
        {
            awardList[i].spriteName = "coin";
            dropFrameList[i].alpha = 1;
            frameDropframList[i].alpha = 0;
            i++;
        }

        if (rewardForShow.Exp != 0 && i < awardList.Count)
        {
            awardList[i].spriteName = "Task_Exp";
            dropFrameList[i].alpha = 1;
            frameDropframList[i].alpha = 0;
            i++;
        }
    }

    /// <summary>
    /// Returns without changes on a load error. It also does nothing when the model is already
    /// named for this CardID, so the same skeleton is not set up twice.
    /// </summary>
    void HeroResLoaded(LoadHelper data) {
        if (data.loadError) {
            return;
        }
        if (model.name != "Hero_" + vo.Enemy.CardID) {
            GameObject heroGameObj;
            // A WWW load delivers the prefab as the bundle's main asset; other load types hand
            // over the object directly.
            if (data.resType == LoadHelper.RESTYPE.WWW)
            {
                heroGameObj = (GameObject)data.www.assetBundle.mainAsset;
            }
            else
            {
                heroGameObj = (GameObject) data.gameObj;
            }
            // Fills HeroManager's skeleton reference from the prefab's "Model" child when it is
            // not already set.
            if (heroGameObj.GetComponent<HeroManager>().MySkeletonAnimation == null)
            {
                heroGameObj.GetComponent<HeroManager>().MySkeletonAnimation =
                    heroGameObj.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
            }
            SkeletonDataAsset skAsset = heroGameObj.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
            modelAnim.skeletonDataAsset = skAsset;
            // The data asset is cleared and the animation reset so the component rebuilds from the
            // new skeleton. The mixes below are set after Reset so they apply to the rebuilt
            // state.
            modelAnim.skeletonDataAsset.Clear();
            modelAnim.Reset();
            modelAnim.state.Data.SetMix("Attack", "Idle", 0.5f);
            modelAnim.state.Data.SetMix("Walk", "Idle", 0.5f);
            modelAnim.state.Data.SetMix("Skill", "Idle", 0.35f);
            modelAnim.state.Data.SetMix("Attack", "Walk", 0.2f);
            // Loops Idle on track 0.
            modelAnim.state.SetAnimation(0, "Idle", true);


            // Renaming the model is what lets the check above skip a repeat load for the same
            // card.
            model.name = "Hero_" + vo.Enemy.CardID;

            model.SetActive(true);

        }
    }
}
