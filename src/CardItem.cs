/*
 * Drives one hero card on the lineup screen. Each Setup_ method stores the hero's BattleConfig
 * through GetHeroMs, which also computes FightValue, hides the tag sprite, then asks ResManager
 * for the hero's asset with a path-specific callback. Every callback takes the SkeletonDataAsset
 * from the loaded object, puts it on this card's SkeletonAnimation and, except on the select path,
 * reports back to UiEmbattle. The static CList holds the enabled cards, and the State setter
 * forwards each change to UiEmbattle, so selecting one card means assigning State on all of them.
 * Leader marks are kept both in Isleader and in hero.Type.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;


public class CardItem : MonoBehaviour
{
    public GameObject MyLoadHero;
    public GameObject MyModle;
    public SkeletonAnimation SkeletonAnimation;

    public GameObject Leader;

    public int FightValue;

    public GameObject Warning;

    /// <summary>
    /// Set by SetWarning together with the Warning object's visibility.
    /// </summary>
    public bool IsWaring;

    public BattleConfig MyHerosMs;
    public BoxCollider BoxCollider;
    public string MyHeroName;

    public string MyHeroId;

    public string MySystemId;

    public bool Isleader;

    /// <summary>
    /// When true, CloseUi and Leader_Cancel leave the tag sprite as it is.
    /// </summary>
    public bool IsAidHeros = false;

    public int MyHeroSeat;

    /// <summary>
    /// Cached owner screen; the first Setup_ call or the State setter fills it, and later Setup_
    /// calls keep the existing one.
    /// </summary>
    private UiEmbattle _uiEmbattle;

    /// <summary>
    /// Shared by all cards: OnEnable adds and OnDisable removes, so it lists the cards currently
    /// enabled, in enable order.
    /// </summary>
    public static List<CardItem> CList = new List<CardItem>();

    /// <summary>
    /// Backing field of State; it is public, so writing it directly skips the UiEmbattle
    /// notification the property sends.
    /// </summary>
    public bool _state = false;
    public GameObject guide;

    private void Awake()
    {
        // Press events go to MyOnPress; if a SpringPosition sits on this object, its finish
        // adjusts the collider via OnFinish_Pos.
        SpringPosition springPosition = GetComponent<SpringPosition>();
        UIEventListener.Get(this.gameObject).onPress = MyOnPress;
        if (springPosition) springPosition.onFinished += OnFinish_Pos;
    }

    public bool State
    {
        get { return _state; }
        set
        {
            _state = value;
            // Lazy lookup from the parent chain, for cards whose State is set before any Setup_
            // call supplied the screen.
            if (_uiEmbattle == null)
            {
                _uiEmbattle = NGUITools.FindInParents<UiEmbattle>(transform.parent);
            }

            // Every assignment notifies, even when the value does not change: true makes this the
            // current card, false closes this hero's animation.
            if (_state)
            {
                _uiEmbattle.SerCurrentCard(gameObject);
            }
            else
            {
                _uiEmbattle.CloseAnimation(MyHerosMs);
            }
        }
    }
    void OnDisable()
    {
        CList.Remove(this);
    }
    void OnEnable()
    {
        CList.Add(this);
    }

    /// <summary>
    /// otherisnull only picks the load callback, which decides whether UiEmbattle's
    /// CheckAidHerosRes or CheckAidHerosResOhterIsNull hears about the finished load.
    /// </summary>
    public void Setup_AidHero(BattleConfig ms, UiEmbattle uiEmbattle, bool otherisnull = false)
    {
        if (_uiEmbattle == null)
        {
            _uiEmbattle = uiEmbattle;
        }
        // GetHeroMs must run before the resource request, since MyHeroId is the key passed to
        // ResManager.
        GetHeroMs(ms);
        CloseUi();

        if (otherisnull)
        {
            SetupPerson_LoadAidHeroOtherIsNull();
        }
        else
        {
            SetupPerson_LoadAidHero();
        }
    }

    /// <summary>
    /// Load path: when the asset arrives, LoadRes_Load registers it with UiEmbattle and calls
    /// CheckResoure.
    /// </summary>
    public void Setup_Load(BattleConfig ms, UiEmbattle uiEmbattle)
    {
        if (_uiEmbattle == null)
        {
            _uiEmbattle = uiEmbattle;
        }
        GetHeroMs(ms);
        CloseUi();
        SetupPerson_Load();
        

    }

    /// <summary>
    /// Select path: same data setup, but LoadRes_Select only applies the model and reports nothing
    /// back.
    /// </summary>
    public void Setup_Selecet(BattleConfig ms, UiEmbattle uiEmbattle)
    {
        if (_uiEmbattle == null)
        {
            _uiEmbattle = uiEmbattle;
        }
        GetHeroMs(ms);

        CloseUi();
        SetupPerson_Select();
    }

    /// <summary>
    /// Turns off only cards that are on, so CloseAnimation runs once per selected card rather than
    /// for every card.
    /// </summary>
    public static void SetOff()
    {
        foreach (var item in CList)
        {
            if (item.State)
            {
                item.State = false;
            }
        }
    }
    public BattleConfig GetMySeat(int row, int column)
    {
        // Seats run row by row, three per row: row 2, column 3 gives 3 + 1 * 3 = 6. The seat is
        // written into the stored config, which is returned; MyHeroSeat is not updated.
        MyHerosMs.seat = column + (row - 1) * 3;
        return MyHerosMs;
    }

    public void SeleceThis()
    {
        // Every card is assigned, so each other card triggers CloseAnimation and this one
        // SerCurrentCard, before the info panel opens.
        foreach (var item in CList)
        {
            item.State = (item == this);
        }

        ShowCradInfo();
    }

    /// <summary>
    /// Same exclusive selection as SeleceThis, without opening the card info through SelectCard.
    /// </summary>
    public void SelectThisAsDefault()
    {
        foreach (var item in CList)
        {
            item.State = (item == this);
        }
    }

    public void Leader_Cancel()
    {
        Isleader = false;
        // Aid cards keep their tag and hero.Type; only the flag is cleared.
        if (IsAidHeros)
        {
            return;
        }

        // A Type of -1 is left as it is; any other value is reset to 0 and the tag hidden.
        if (MyHerosMs.hero.Type != -1)
        {
            MyHerosMs.hero.Type = 0;
            Leader.SetActive(false);
        }

    }

    /// <summary>
    /// The leader mark goes into the config too (Type 1), so a later GetHeroMs on the same config
    /// restores Isleader.
    /// </summary>
    public void Leader_Set()
    {
        Isleader = true;
        MyHerosMs.hero.Type = 1;
        Leader.GetComponent<UISprite>().spriteName = "tongshuai_tag";
        Leader.SetActive(true);

    }

    /// <summary>
    /// Unlike Aider_Set, this also clears Isleader; neither method changes hero.Type.
    /// </summary>
    public void SetAid()
    {
        Isleader = false;
        IsAidHeros = true;
        Leader.GetComponent<UISprite>().spriteName = "buzhen_yuanzhutag";
        Leader.SetActive(true);
    }

    /// <summary>
    /// 单独获取数据并赋值
    /// </summary>
    /// <param name="ms"></param>
    public void GetHeroMs(BattleConfig ms)
    {
        MyHerosMs = ms;
        MySystemId = ms.hero._id;
        MyHeroId = ms.hero.CardId;
        MyHeroName = MyHerosMs.hero.Name;
        MyHeroSeat = ms.seat;

        // Leader state is derived from the config: Type 1 means leader, any other value means not.
        Isleader = ms.hero.Type == 1;

        CalculateFightValue();
    }

    public void Aider_Set()
    {
        IsAidHeros = true;
        Leader.GetComponent<UISprite>().spriteName = "buzhen_yuanzhutag";
        Leader.SetActive(true);
    }

    public void Rest()
    {
        // Returns the object to the pool named CardItem, then clears per-hero flags, warning,
        // fight value and seat; MyHerosMs and State are left unchanged.
        Breed.Instance().Get("CardItem").Unspawn(gameObject);
        if (GetComponent<MyDragDrop>())
        {
            GetComponent<MyDragDrop>().enabled = true;
        }
        Isleader = false;
        IsAidHeros = false;
        Warning.SetActive(false);
        FightValue = 0;
        MyHeroSeat = 0;
        // Needs _uiEmbattle to be set already; the card goes back under the Bag object.
        transform.parent =_uiEmbattle.Bag.transform;
    }

    /// <summary>
    /// Shows the warning only when a config exists, its Character is 0 and MyHeroSeat is neither 1
    /// nor 4, which under GetMySeat's numbering are column 1 of rows 1 and 2. Example: Character 0
    /// at seat 2 warns, at seat 4 it does not.
    /// </summary>
    public void SetWarning()
    {
        Warning.SetActive(false);
        IsWaring = false;
        if (MyHerosMs == null) return;
        if (MyHerosMs.hero.Character != 0) return;
        if (MyHeroSeat == 1 || MyHeroSeat == 4) return;
        IsWaring = true;
        Warning.SetActive(true);
    }

    /// <summary>
    /// Only logs press and release; no card state changes here.
    /// </summary>
    private void MyOnPress(GameObject ob, bool isPressed)
    {
        if (isPressed)
        {
            print("按下");
        }
        else
        {
            print("放起");
        }
    }

    private void CreatHeroModel(BattleConfig config)
    {
    }

    /// <summary>
    /// 战力公式
    /// </summary>
    private void CalculateFightValue()
    {
        HeroConfig hero = MyHerosMs.hero;

        // Attack interval, floored at 0.5 so the later division never uses less than 0.5.
        float atkS = Mathf.Max((float)hero.ATKS, 0.5f);
        // Base plus level times per-level growth, both from the current quality's lvData entry;
        // Hp_Max 1000, Hp_MaxDelta 10 at level 10 gives 1100.
        int nowHp = hero.lvData[hero.CurrQualityIndex].Hp_Max + hero.Level * hero.lvData[hero.CurrQualityIndex].Hp_MaxDelta;// 当前血量
        int nowAtk = hero.lvData[hero.CurrQualityIndex].ATK + hero.Level * hero.lvData[hero.CurrQualityIndex].ATKDelta;
        int skillLvl = hero.SkillKill.Level + 1;// 技能等级

        // Expected damage per hit divided by the attack interval, with Critical and CriticalAdd as
        // percentages: ATK 150, Critical 20, CriticalAdd 150, ATKS 1.1 gives (150 * 0.8 + 150 *
        // 0.2 * 1.5) / 1.1 = 165 / 1.1 = 150.
        float mySumAtk = (nowAtk * (1 - hero.Critical * 0.01f) + nowAtk * hero.Critical * 0.01f * hero.CriticalAdd * 0.01f) / atkS;

        // Effective health: HP scaled up by the Defense and Dodge percentages, plus 10 per DF
        // point; 1100 HP with Defense 20, Dodge 0, DF 0 gives 1100 / 0.8 = 1375.
        float mySumHp = nowHp / (1 - (hero.Defense * 0.01f)) / (1 - (hero.Dodge * 0.01f)) + hero.DF * 10;


        // Each skill level adds 1%; SkillKill.Level 0 gives skillLvl 1 and a factor of 1.01.
        float mySink = 1 + skillLvl * 0.01f;

        float equationMultiply = mySumAtk * mySumHp * mySink;
        // Geometric mean of the three factors: with the numbers above, 150 * 1375 * 1.01 =
        // 208312.5, whose square root 456.4 truncates to a FightValue of 456.
        float result = Mathf.Pow(equationMultiply, 0.5f);
        FightValue = (int)result;
    }

    private void CloseUi()
    {
        // Aid cards keep their tag visible across setups.
        if (IsAidHeros)
            return;
        Leader.SetActive(false);
    }

    #region 点击卡牌后的行为
    private void ShowCradInfo()
    {
        _uiEmbattle.SelectCard(this, true);
    }
    #endregion

    #region 加载卡牌三维模型

    private void SetupPerson_LoadAidHero()
    {
        // Asynchronous: the model is applied only when LoadRes_LoadAidHeros runs.
        ResManager.Instance.getHeorRes( MyHeroId, LoadRes_LoadAidHeros);
        
    }

    private void SetupPerson_LoadAidHeroOtherIsNull()
    {
        ResManager.Instance.getHeorRes(MyHeroId, LoadRes_LoadAidHerosOhterIsNull);

    }

    private void SetupPerson_Load()
    {

        var b = ResManager.Instance.getHeorRes(MyHeroId, LoadRes_Load);

    }

    private void SetupPerson_Select()
    {
        ResManager.Instance.getHeorRes(MyHeroId, LoadRes_Select);
    }

    /// <summary>
    /// Type 1 gets the leader tag sprite and Type -1 the aid tag sprite that SetAid uses; other
    /// types leave the tag as it is.
    /// </summary>
    private void SetLeaderAndAid(BattleConfig ms)
    {
        if (ms.hero.Type == 1)
        {
            Leader.SetActive(true);
            Leader.GetComponent<UISprite>().spriteName = "buzhen_zhujiangtag";
        }

        if (ms.hero.Type == -1)
        {
            Leader.SetActive(true);
            Leader.GetComponent<UISprite>().spriteName = "buzhen_yuanzhutag";
        }
    }

    private void LoadRes_LoadAidHeros(LoadHelper data)
    {

        GameObject assetOb;
        // Local loads hand over the object directly; otherwise the main asset of the downloaded
        // bundle is used.
        if (data.resType == LoadResType.local)
        {
            assetOb = data.gameObj;
        }
        else
        {
            assetOb = data.www.assetBundle.mainAsset as GameObject;
        }

        // A missing asset stops here, so CheckAidHerosRes is not called for this card.
        if (assetOb == null) return;
        SaveAidHero(assetOb);
        // Fills HeroManager's reference from the Model child when empty; this writes into the
        // loaded object itself.
        if (assetOb.GetComponent<HeroManager>().MySkeletonAnimation == null)
        {
            assetOb.GetComponent<HeroManager>().MySkeletonAnimation = assetOb.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
        }
        SkeletonDataAsset skeletonDataAsset = assetOb.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
        // If that animation has no data asset, the one on HeroManager.MyModel is used instead.
        if (!skeletonDataAsset)
        {
            skeletonDataAsset = assetOb.GetComponent<HeroManager>().MyModel.GetComponent<SkeletonAnimation>().skeletonDataAsset;
        }
        SetModle(skeletonDataAsset);
        _uiEmbattle.CheckAidHerosRes(this);
    }

    /// <summary>
    /// Same steps as LoadRes_LoadAidHeros, ending in CheckAidHerosResOhterIsNull instead.
    /// </summary>
    private void LoadRes_LoadAidHerosOhterIsNull(LoadHelper data)
    {

        GameObject assetOb;
        if (data.resType == LoadResType.local)
        {
            assetOb = data.gameObj;
        }
        else
        {
            assetOb = data.www.assetBundle.mainAsset as GameObject;
        }

        SaveAidHero(assetOb);
        if (assetOb.GetComponent<HeroManager>().MySkeletonAnimation == null)
        {
            assetOb.GetComponent<HeroManager>().MySkeletonAnimation = assetOb.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
        }
        SkeletonDataAsset skeletonDataAsset = assetOb.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
        if (!skeletonDataAsset)
        {
            skeletonDataAsset = assetOb.GetComponent<HeroManager>().MyModel.GetComponent<SkeletonAnimation>().skeletonDataAsset;
        }
        SetModle(skeletonDataAsset);
        _uiEmbattle.CheckAidHerosResOhterIsNull( this);
    }

    private void LoadRes_Load(LoadHelper data)
    {

        GameObject assetOb;
        if (data.resType == LoadResType.local)
        {
            assetOb = data.gameObj;
        }
        else
        {
            assetOb = data.www.assetBundle.mainAsset as GameObject;
        }

        // LoadHeros is keyed by the hero's _id; SaveHero runs only for heroes not yet in it.
        if (!_uiEmbattle.LoadHeros.ContainsKey(MyHerosMs.hero._id))
        {
            SaveHero(assetOb);
        }
        if (assetOb.GetComponent<HeroManager>().MySkeletonAnimation == null)
        {
            assetOb.GetComponent<HeroManager>().MySkeletonAnimation = assetOb.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
        }
        SkeletonDataAsset skeletonDataAsset = assetOb.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;

        if (!skeletonDataAsset)
        {
            skeletonDataAsset = assetOb.GetComponent<HeroManager>().MyModel.GetComponent<SkeletonAnimation>().skeletonDataAsset;
        }
        SetModle(skeletonDataAsset);

        _uiEmbattle.CheckResoure( this);

    }

    private void LoadRes_Select(LoadHelper data)
    {

        GameObject assetOb;
        if (data.resType == LoadResType.local)
        {
            assetOb = data.gameObj;
        }
        else
        {
            assetOb = data.www.assetBundle.mainAsset as GameObject;
        }

        // Unlike LoadRes_Load, SaveHero runs here with no LoadHeros check.
        SaveHero(assetOb);
        if (assetOb.GetComponent<HeroManager>().MySkeletonAnimation == null)
        {
            assetOb.GetComponent<HeroManager>().MySkeletonAnimation = assetOb.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
        }
        SkeletonDataAsset skeletonDataAsset = assetOb.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
        if (!skeletonDataAsset)
        {
            skeletonDataAsset = assetOb.GetComponent<HeroManager>().MyModel.GetComponent<SkeletonAnimation>().skeletonDataAsset;
        }
        SetModle(skeletonDataAsset);
  
    }

    /// <summary>
    /// Every load path ends here: the data asset is swapped in, cleared and the skeleton Reset so
    /// it rebuilds from the new data, then Idle loops on track 0 before the object is shown and its
    /// layer forced.
    /// </summary>
    private void SetModle(SkeletonDataAsset skeletonDataAsset)
    {
        SkeletonAnimation.skeletonDataAsset = skeletonDataAsset;//asset注入
        SkeletonAnimation.skeletonDataAsset.Clear();
        SkeletonAnimation.Reset();
        SkeletonAnimation.state.SetAnimation(0, "Idle", true);
        SkeletonAnimation.gameObject.SetActive(true);
        SetLayer();
    }

    private void SetLayer()
    {
        // Two timers: a 0.1 s one that stops once the layer is confirmed, and a 4 s one that keeps
        // restoring layer 11; nothing in this class cancels the second.
        InvokeRepeating("SetLayerRepeat", 0, 0.1f);
        InvokeRepeating("SetLayerEnsure", 0, 4);
    }

    private void SetLayerRepeat()
    {
        // The first tick sets layer 11 and the next tick sees it and cancels this timer, so it
        // runs at least twice.
        if (MyModle.layer != 11)
        {
            MyModle.layer = 11;
        }
        else
        {
            CancelInvoke("SetLayerRepeat");
        }
    }

    private void SetLayerEnsure()
    {
        if (MyModle.layer != 11)
        {
            MyModle.layer = 11;
        }
    }


    void OnFinish_Pos()
    {
        // Once the spring motion ends, the collider, cached on first use, is centred at z = -2.
        if (!BoxCollider)
        {
            BoxCollider = GetComponent<BoxCollider>();
        }
        BoxCollider.center = new Vector3(0, 0, -2);
    }

    /// <summary>
    /// 加载完成后关闭引导
    /// </summary>
    private void SetGuideFalse()
    {
        // Requires _uiEmbattle to be set.
        _uiEmbattle.Guide.SetActive(false);
    }
    #endregion

    private GameObject SaveHero(GameObject assetOb)
    {
        return null;
    }

    private void SaveAidHero(GameObject assetOb)
    {
    }

    public void RemoveHero()
    {
    }
}
