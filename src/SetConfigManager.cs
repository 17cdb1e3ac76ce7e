/*
 * Drives the detail panel for the hero on the embattle screen's current card. Every step reads
 * UiEmbattle.CurrentCard, so that card must be set before the panel is filled or a button is used.
 * Filling the panel shows the hero's stats, sub-hero icon, leader flag and Spine model. Replacing
 * a hero opens a bag selection that leaves out heroes already seated. The chosen hero must pass a
 * leadership check. The current card then takes the new config, keeps its seat and leader state,
 * and loads the new model asynchronously. Removing a hero takes the card off both rows and returns
 * it to its pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SetConfigManager : MonoBehaviour
{
    #region Variable.

    public UiEmbattle UiEmbattle;
    public UILabel Name;
    public UILabel Atk;
    public UILabel Hp;
    public UILabel Character;
    public UILabel LeadValue;
    public UILabel AidTip;
    public UILabel Lv;
    public UISprite FuJiangIcon;
    public HintManager HintManager;
    public GameObject TriggerChangeHero;//换将
    public GameObject TriggerSetFuJiang;//设置辅将
    public GameObject TriggerSetLeader;//设置主将
    public GameObject TriggerSetAttackMode;//设置攻击模式
    public SelectModeManager SelectModeManager;
    public SkeletonAnimation ModelskeAnimation;
    public Vector3 StoreCurrentCardPos;
    public int StoreCurrentCardRender;
    public GameObject CurrentModel;
    public GameObject LeaderFlag;
    /// <summary>
    /// Created on first use and then reused, so every bag selection reports back to
    /// OnSelect_ReplaceHero.
    /// </summary>
    private CardGridItem _heroGridReplace;// 替代上阵武魂.将.
    private CardGridItem _heroGridFuJiang;// 设置辅将.
    #endregion

    #region Unity Methods.
    void Awake()
    {
    }

    #endregion

    #region Common.


    /// <summary>
    /// The preview model is hidden while the bag window is open.
    /// </summary>
    void OnClick_ChangeHero(GameObject ob)
    {
        this.ModelskeAnimation.gameObject.SetActive(false);
        OpenWindow_ReplaceHero();
    }


 
    void OnClick_SetAttackMode(GameObject ob)
    {
        this.ModelskeAnimation.gameObject.SetActive(false);
        OpenWindow_SelectAttackMode();
    }

    void OnClick_SetLeader(GameObject ob)
    {
        SetLeader();
    }
    void OpenWindow_SelectAttackMode()
    {
        SelectModeManager.Open();       
    }
    /// <summary>
    /// Every seated card has its leader state cancelled first, so at most the current card is
    /// marked as leader when UiEmbattle.SetLeader runs.
    /// </summary>
    void SetLeader()
    {
        IEnumerable<CardItem> Cards = GetCurrentCards();
        foreach (var item in Cards)
        {
            item.Leader_Cancel();
        }
        CardItem config = UiEmbattle.CurrentCard.GetComponent<CardItem>();

        UiEmbattle.SetLeader(config);
        Close();
    }
    /// <summary>
    /// Gathers the CardItem of every card in row 1, then row 2.
    /// </summary>
    IEnumerable<CardItem> GetCurrentCards()
    {
        List<CardItem> CardList = new List<CardItem>();
        for (var i = 0; i < UiEmbattle.Row1.List.Count; i++)
        {
            CardItem item = UiEmbattle.Row1.List[i].GetComponent<CardItem>();
            CardList.Add(item);
                      
        }

        for (var i = 0; i < UiEmbattle.Row2.List.Count; i++)
        {
            var item = UiEmbattle.Row2.List[i].GetComponent<CardItem>();
            CardList.Add(item);
        }
        return CardList;
    }

    #region 替换武魂将.

    void OpenWindow_ReplaceHero()
    {
        if (_heroGridReplace == null)
        {
            // The selection callback is attached only here, so it is set just once.
            _heroGridReplace = new CardGridItem(this.gameObject, null);
            _heroGridReplace.onVOChange = OnSelect_ReplaceHero;
        }

        // The ids from GetExitHero_CardId are passed in so heroes already on the field can be told
        // apart from the rest.
        UITool.OpenBagSelect(null, GetExitHero_CardId(), _heroGridReplace, BagSelectMediator.Type.SelectMajor);



    }
    /// <summary>
    /// A null source returns without closing the panel. A source with no itemVO is treated as a
    /// removal. A source that is not a CardGridItem just closes the panel.
    /// </summary>
    void OnSelect_ReplaceHero(BaseItem source)
    {
        if (source == null)
        {
            return;
        }
        if (source.itemVO != null)
        {
            CardGridItem sourceItem = source as CardGridItem;
            if (sourceItem != null)
            {
                BattleConfig config = new BattleConfig();
                config.hero = sourceItem.vo;
                // The old config is read before ReplaceHero overwrites the card, so the leadership
                // change can be computed from old to new.
                BattleConfig before = this.UiEmbattle.CurrentCard.GetComponent<CardItem>().MyHerosMs;
                bool b = TryReplaceHero(config);
                if (b == true)
                {
                    ReplaceHero(config);
                    UiEmbattle.LeaderShipSet_Change(before, config);
                }
                else
                {
                    Close();
                    UiEmbattle.Hint_OverLeadership();
                    return;
                }
            }
            Close();
            return;
        }
        else//删除
        {
            // Hero_Remove clears CurrentCard, so the seat refresh that follows runs without a
            // current card.
            Hero_Remove();
            Close();
            UiEmbattle.SetSeatsEffect();
            UiEmbattle.SetSeatWithMode();
        }
    }

    /// <summary>
    /// 去除将领
    /// </summary>
    void Hero_Remove()
    {

        ClearIconInfo();
        GameObject currentcard = this.UiEmbattle.CurrentCard;
        // The config is read first, because CurrentCard is nulled and the card is unspawned
        // further down.
        BattleConfig config = currentcard.GetComponent<CardItem>().MyHerosMs;
        UiEmbattle.LeaderShipSet_Sub(config);
        // The card is removed from both rows, since the card itself does not record which row
        // holds it.
        this.UiEmbattle.Row1.Remove(currentcard);
        this.UiEmbattle.Row2.Remove(currentcard);
        UiEmbattle.RemoveHero_InStoreTeam(config);
        UiEmbattle.CurrentCard = null;
        Breed.Instance().Get("CardItem").Unspawn(currentcard);


    }
    void ClearIconInfo()
    {
        UiEmbattle.BlankCard.SetActive(true);
    }

    /// <summary>
    /// Each seated main hero adds its CardId, and each sub-hero adds its CardId only when one is
    /// set. A card with a sub-hero therefore adds two entries.
    /// </summary>
    List<string> GetExitHero_CardId()
    {
        List<string> list = new List<string>();
        List<GameObject> Row1List = UiEmbattle.Row1.List;
        List<GameObject> Row2List = UiEmbattle.Row2.List;



        for (int i = 0; i < Row1List.Count; i++)
        {
            BattleConfig item = Row1List[i].GetComponent<CardItem>().MyHerosMs;
            list.Add(item.hero.CardId);
            if (item.subHero != null && !string.IsNullOrEmpty(item.subHero.CardId))
            {
                list.Add(item.subHero.CardId);
            }

        }
        for (int i = 0; i < Row2List.Count; i++)
        {
            BattleConfig item = Row2List[i].GetComponent<CardItem>().MyHerosMs;
            list.Add(item.hero.CardId);
            if (item.subHero != null && !string.IsNullOrEmpty(item.subHero.CardId))
            {
                list.Add(item.subHero.CardId);
            }
        }

        return list;

    }

    private void CheckLeader(BattleConfig config)
    {
        if (config.hero.Type == 1)
        {
            LeaderFlag.SetActive(true);
        }
        else
        {
            LeaderFlag.SetActive(false);
        }
    }

    /// <summary>
    /// Same walk as GetExitHero_CardId, but it collects _id values.
    /// </summary>
    List<string> GetExitHero_id()
    {
        List<string> list = new List<string>();

        List<GameObject> Row1List = UiEmbattle.Row1.List;
        List<GameObject> Row2List = UiEmbattle.Row2.List;



        for (int i = 0; i < Row1List.Count; i++)
        {
            BattleConfig item = Row1List[i].GetComponent<CardItem>().MyHerosMs;
            list.Add(item.hero._id);
            if (item.subHero != null && !string.IsNullOrEmpty(item.subHero._id))
            {
                list.Add(item.subHero._id);
            }

        }

        for (int i = 0; i < Row2List.Count; i++)
        {
            BattleConfig item = Row2List[i].GetComponent<CardItem>().MyHerosMs;
            list.Add(item.hero._id);
            if (item.subHero != null && !string.IsNullOrEmpty(item.subHero._id))
            {
                list.Add(item.subHero._id);
            }
        }

        return list;
    }
    /// <summary>
    /// Any value outside 0 to 2 falls back to the same text as 0.
    /// </summary>
    string GetCharecter(int i)
    {
        switch (i)
        {
            case 0:
                return "战士";
            case 1:
                return "射手";
            case 2:
                return "法师";

        }
        return "战士";
    }

    /// <summary>
    /// 控制Button的显示.
    /// </summary>
    void SetButtonActivate(bool b)
    {
        TriggerChangeHero.gameObject.SetActive(b);
        TriggerSetAttackMode.gameObject.SetActive(b);
        TriggerSetFuJiang.gameObject.SetActive(b);
        TriggerSetLeader.gameObject.SetActive(b);
    }

    /// <summary>
    /// Leadership is taken from the quality level each hero is currently at. For example, with 30
    /// in use, an old hero at 10, a new one at 15 and a limit of 32, the total becomes 30 - 10 + 15
    /// = 35. That is over 32, so the swap is refused. A total equal to the limit is allowed.
    /// </summary>
    bool TryReplaceHero(BattleConfig config)
    {
        BattleConfig before = this.UiEmbattle.CurrentCard.GetComponent<CardItem>().MyHerosMs;
        int oldValue = Convert.ToInt32(before.hero.lvData[before.hero.CurrQualityIndex].Leadership.ToString());
        int newValue = Convert.ToInt32(config.hero.lvData[config.hero.CurrQualityIndex].Leadership.ToString());
        int LeadShipCurrent = UiEmbattle.LeadShipCurrent;
        int LeadShipTotal = UiEmbattle.LeadShipTotal;
        int LeadShipTotalChange = LeadShipCurrent - oldValue + newValue;
        if (LeadShipTotalChange > LeadShipTotal)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The model is only requested here. SetModle applies it later, when LoadRes is called back.
    /// </summary>
    void ReplaceHero(BattleConfig config)
    {
        RestInfo(config);
        HeroSetFuJiangIcon(config);
        ReplaceHeroModel(config);
        FinishClose_SelectHero();

    }
    /// <summary>
    /// The sprite name follows the same rule as HeroSetFuJiangIcon. The sub-hero is written onto
    /// the current card's config only when a card is selected.
    /// </summary>
    void GetFuJiang(BattleConfig config)
    {
        string heroId = config.hero.CardId;
        int num = config.hero.lvData[config.hero.CurrQualityIndex].Quality;
        string name = "C" + heroId + DataSource.GetImageInfo(num);
        this.FuJiangIcon.spriteName = name;

        if (this.UiEmbattle.CurrentCard)
        {
            BattleConfig TargetConfig = this.UiEmbattle.CurrentCard.GetComponent<CardItem>().MyHerosMs;
            TargetConfig.subHero = config.hero;
        }

        FinishClose_SelectFuJiang();
    }



    /// <summary>
    /// 替换将领模型
    /// </summary>
    void ReplaceHeroModel(BattleConfig config)
    {

        ResManager.Instance.GetRes(Config.GetHeroPath(config.hero.CardId), LoadRes);

    }
    /// <summary>
    /// The skeleton data comes from the loaded bundle's HeroManager animation. When that is empty,
    /// it falls back to the animation on its MyModel.
    /// </summary>
    void LoadRes(LoadHelper data)
    {
        GameObject asset = (GameObject)data.www.assetBundle.mainAsset;
        SkeletonDataAsset d = asset.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
        if (!d)
        {
            d = asset.GetComponent<HeroManager>().MyModel.GetComponent<SkeletonAnimation>().skeletonDataAsset;
        }
        SetModle(d);
    }

    /// <summary>
    /// The store team is updated while MyHerosMs still holds the old config. Seat, type and leader
    /// state are read before GetHeroMs(config) and written back after it, so the new hero takes
    /// over the old one's place and role.
    /// </summary>
    void RestInfo(BattleConfig config)
    {
        CardItem item = UiEmbattle.CurrentCard.GetComponent<CardItem>();

        ReplaceInStoreTeam(item.MyHerosMs, config);
        int Seat = item.MyHeroSeat;
        int Type = item.MyHerosMs.hero.Type;
        bool isLeader = item.Isleader;
        item.GetHeroMs(config);
        item.MyHeroSeat = Seat;
        item.MyHerosMs.hero.Type = Type;
        item.Isleader = isLeader;
        item.MyHerosMs.seat = Seat;
    }


    void ReplaceInStoreTeam(BattleConfig source, BattleConfig target)
    {
        this.UiEmbattle.ReplaceHero_InStoreTeam(source, target);
    }

    /// <summary>
    /// 显示替换模型之后的信息
    /// </summary>
    void SetModle(SkeletonDataAsset skeletonDataAsset)
    {

        // CurrentCard is read when the load finishes, not when the load was requested.
        CardItem item = UiEmbattle.CurrentCard.GetComponent<CardItem>();
        GameObject currentmodel = item.MyModle;
        SkeletonAnimation skan = currentmodel.GetComponent<SkeletonAnimation>();
        skan.skeletonDataAsset = skeletonDataAsset;
        // Clear and Reset rebuild the animation from the new data, and Idle then loops on track 0.
        skan.skeletonDataAsset.Clear();
        skan.Reset();
        skan.state.SetAnimation(0, "Idle", true);
    }
    /// <summary>
    /// The panel's own preview animation copies the card model's skeleton data. When that is
    /// missing, it uses the data from the target's HeroManager model.
    /// </summary>
    void ShowSpecialModel(GameObject target)
    {
        target.layer = 11;
        SkeletonDataAsset Asset = target.GetComponent<CardItem>().MyModle.GetComponent<SkeletonAnimation>().skeletonDataAsset;
        if (!Asset)
        {
            Asset = target.GetComponent<HeroManager>().MyModel.GetComponent<SkeletonAnimation>().skeletonDataAsset;
        }
        ModelskeAnimation.skeletonDataAsset = Asset;
        ModelskeAnimation.skeletonDataAsset.Clear();
        ModelskeAnimation.Reset();
        ModelskeAnimation.state.SetAnimation(0, "Idle", true);
        target.layer = 11;
    }
    #endregion
    void SetLabel(BattleConfig config)
    {
        this.Lv.text = config.hero.Level.ToString();
        this.LeadValue.text = config.hero.lvData[config.hero.CurrQualityIndex].Leadership.ToString();
        // Attack and HP both grow linearly with level from the current quality's data. For
        // example, ATK 100 with ATKDelta 4 at level 5 shows 120.
        this.Atk.text = (config.hero.lvData[config.hero.CurrQualityIndex].ATK + config.hero.Level * config.hero.lvData[config.hero.CurrQualityIndex].ATKDelta).ToString();
        this.Hp.text = (config.hero.lvData[config.hero.CurrQualityIndex].Hp_Max + config.hero.Level * config.hero.lvData[config.hero.CurrQualityIndex].Hp_MaxDelta).ToString();
        this.Name.text = config.hero.Name;
        string character = GetCharecter(config.hero.Character);
        this.Character.text = character;

        //辅将
        if (config.hero.Type == -1)
        {
            this.AidTip.gameObject.SetActive(true);
        }
        else
        {
            this.AidTip.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// The icon sprite name is "C", then the sub-hero's CardId, then the image suffix for its
    /// quality. With no sub-hero the sprite name is cleared.
    /// </summary>
    void HeroSetFuJiangIcon(BattleConfig config)
    {
        if (config.subHero != null && !string.IsNullOrEmpty(config.subHero.CardId))
        {

            string heroId = config.subHero.CardId;
            int num = config.subHero.lvData[config.subHero.CurrQualityIndex].Quality;
            string name = "C" + heroId + DataSource.GetImageInfo(num);
            this.FuJiangIcon.spriteName = name;

        }
        else
        {
            this.FuJiangIcon.spriteName = string.Empty;
        }
    }
    #endregion




    #region Public Methods.
    /// <summary>
    /// 响应Close.
    /// </summary>
    public void Close()
    {
        // The embattle hero view is reopened before this panel is hidden, and every close path
        // goes through here.
        this.UiEmbattle.Heros_Open();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Used for seated cards: all four buttons are shown along with the model, sub-hero icon,
    /// leader flag and stats.
    /// </summary>
    public void SetData_SelectCard(BattleConfig config)
    {
        SetButtonActivate(true);
        this.ModelskeAnimation.gameObject.SetActive(true);
        HeroSetFuJiangIcon(config);

        GameObject a = this.UiEmbattle.CurrentCard;
        ShowSpecialModel(a);
        CheckLeader(config);

        SetLabel(config);
    }

    /// <summary>
    ///  显示下阵将领信息
    /// </summary>
    public void ShowAidHero(BattleConfig config)
    {
        SetLabel(config);
        this.ModelskeAnimation.gameObject.SetActive(true);


        GameObject a = this.UiEmbattle.CurrentCard;
        ShowSpecialModel(a);
        SetButtonActivate(false);
        this.TriggerSetAttackMode.gameObject.SetActive(true);
    }
    /// <summary>
    /// 设置上阵将领信息
    /// </summary>
    public void SetData_DefaultCard(BattleConfig config)
    {
        HeroSetFuJiangIcon(config);
    }
    public void FinishClose_SelectAttackMode()
    {
        Close();
    }
    public void FinishClose_SelectHero()
    {

    }
    public void FinishClose_SelectFuJiang()
    {

    }
    #endregion

}
