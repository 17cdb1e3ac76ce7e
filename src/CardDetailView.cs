/*
 * Displays the detail panel for one HeroConfig card, with its art, its name and one sub-view
 * chosen by Tab. The panel finds child objects by fixed paths and wires their clicks. Every button
 * except the card itself reports only its GameObject name through the onClickBtn string delegate.
 * Set chooses between the high-definition and low-resolution card texture, then fills and shows
 * the bag-card view or the debris view for the tab. HeroCardDetailView fills the hero side: a
 * Spine model loaded asynchronously, a star row, level and experience, and skill texts with their
 * placeholders filled. Its Show reads the level and skill configs on first use and fills the
 * labels that Set had left empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardDetailView : BasePanel
{
    /// <summary>
    /// Receives the name of the clicked button's GameObject, which is the last segment of its Find
    /// path, such as "Btn_Close", "Upgrade" or "Compound"; while null, clicks are ignored.
    /// </summary>
    public StringDelegate onClickBtn;
    private GameObject closeBtn;
    private GameObject collectBtn;
    private GameObject cardPanel;
    private UILabel nameLabel;
    private UILabel debrisCountLabel;
    private UILabel collectBtnLabel;
    private UITexture iconTexHD1;
    private UITexture iconTexHD2;
    private GameObject leftBtn;
    private GameObject rightBtn;

    private CardItemView card;
    public HeroCardDetailView bagCardDetail;
    public DebrisCardDetailView debrisDetail;
    public CardSkillView liancaie;
    public CardAttributeView attributeView;

    /// <summary>
    /// When true, setting collectBtnIsCollect to true also shows a floating message.
    /// </summary>
    public bool ShowCollctTips;
    private Tab currTab;
   
    /// <summary>
    /// Texture key "C" + CardId + quality tier, built in Set; iconTexHD2 is renamed "IconHD_" +
    /// this key once its HD texture is applied, and that name is how later calls tell whether the
    /// HD art is already loaded.
    /// </summary>
    private string texRes;
    public GameObject guide;
    public GameObject guide1;
    public GameObject IgnoreBox;
    public GameObject IgnoreBox2;
    public UILabel ShouzhiLabel;
    public GameObject shouzhi;
    public GameObject shouzhiShow;
    /// <summary>
    /// Copy of UIDataManager.localGuideStep, refreshed on every Show(true).
    /// </summary>
    public int step;
    private GameObject CardTexing;
    private GameObject CardJob;
    public enum Tab { BagCard, BagDebris, Debris, Card, Atlas };

    /// <summary>
    /// Tab passed to the most recent Set call.
    /// </summary>
    private Tab cuTab;

    public string collectBtnText
    {
        set { this.collectBtnLabel.text = value; }
    }

    public bool collectBtnIsCollect
    {
        set {
            // True selects the "card_locked-" sprite and false selects "card_unlocked"; the
            // message appears only on true.
            this.collectBtn.GetComponent<UISprite>().spriteName = value ? "card_locked-" : "card_unlocked";
            if (value && ShowCollctTips) UITool.ShowFloatMsg("锁定成功，无法被出售或被吞噬/解锁成功");
        }
    }


    public CardDetailView(GameObject go)
        : base(go)
    {
    }

    /// <summary>
    /// Resolves every child by a hard-coded path; if a child is renamed or moved, Find returns null
    /// and the chained GetComponent or gameObject access throws. The linked-skill and attribute
    /// views start hidden.
    /// </summary>
    protected override void InitStatic()
    {
        ShouzhiLabel = mTrans.Find("Tab/BagCard/Guide/Sprite/Label").GetComponent<UILabel>();
        shouzhiShow = mTrans.Find("Tab/BagCard/Guide/Sprite").gameObject;
        shouzhi = mTrans.Find("Tab/BagCard/Guide/Sprite/shouzhi").gameObject;
        IgnoreBox2 = mTrans.Find("Tab/BagCard/IgnoreBox2").gameObject;
        IgnoreBox = mTrans.Find("Tab/BagCard/IgnoreBox").gameObject;
        card = new CardItemView(mTrans.Find("Card").gameObject,null);
        guide = mTrans.Find("Tab/BagCard/Guide").gameObject;
        guide1 = mTrans.Find("Tab/BagCard/Guide1").gameObject;
        closeBtn = mTrans.Find("Btn/Btn_Close").gameObject;
        collectBtn = mTrans.Find("Tab/BagCard/Collect").gameObject;
        collectBtnLabel = collectBtn.transform.Find("Label").GetComponent<UILabel>();
        leftBtn = mTrans.Find("Tab/BagCard/LeftBtn").gameObject;
        rightBtn = mTrans.Find("Tab/BagCard/RightBtn").gameObject;

        bagCardDetail = new HeroCardDetailView(mTrans.Find("Tab/BagCard").gameObject);

        debrisDetail = new DebrisCardDetailView(mTrans.Find("Tab/PartCard").gameObject);

        liancaie = new CardSkillView(mTrans.Find("Tab/BagCard/Lianxue").gameObject);
        liancaie.Show(false);
        attributeView = new CardAttributeView(mTrans.Find("Tab/BagCard/Attribute").gameObject);
        attributeView.Show(false);
        cardPanel = mTrans.Find("CardPanel").gameObject;
        this.iconTexHD1 = mTrans.Find("CardPanel/BigCard/Icon").GetComponent<UITexture>();
        this.iconTexHD2 = mTrans.Find("Card/IconHD").GetComponent<UITexture>();
        this.nameLabel = mTrans.Find("CardPanel/BigCard/Name").GetComponent<UILabel>();
        CardTexing = mTrans.Find("Card/Texing").gameObject;
        CardJob = mTrans.Find("Card/Sprite_Job").gameObject;
    }

    /// <summary>
    /// All buttons except the card go to the same handler, so the listener tells them apart only by
    /// GameObject name.
    /// </summary>
    protected override void AddEvent()
    {
        MouseClickEvent.Get(card.cachedGO).onClick = this.OnCardClicked;
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;

        MouseClickEvent.Get(bagCardDetail.upgradeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.upgradeSkillBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.evolveBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(collectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(rightBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(leftBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.LianxieBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(bagCardDetail.ResouceBtn).onClick = OnBtnClicked;
        // The Compound button is looked up here only, so no field keeps a reference to it.
        MouseClickEvent.Get(mTrans.Find("Tab/PartCard/Compound").gameObject).onClick = OnBtnClicked;
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null) onClickBtn(source.name);
    }

    /// <summary>
    /// Asks for the HD texture only if iconTexHD2 has no texture or is tagged with a different key;
    /// clicks after the HD art is applied do nothing.
    /// </summary>
    private void OnCardClicked(GameObject source)
    {
        if (this.iconTexHD2.mainTexture == null || this.iconTexHD2.name != "IconHD_" + this.texRes)
        {
            TextureManager.Instance.cardHD.SetTexture(this.texRes, GetHDTexture);
        }
    }

    /// <summary>
    /// Callback for the HD request. It repeats the tag check, so a texture that arrives after the
    /// tag already matches is dropped; otherwise it puts the texture on both the big and the small
    /// icon and shows the HD object.
    /// </summary>
    private void GetHDTexture(Texture tex)
    {
        if (this.iconTexHD2.mainTexture == null || this.iconTexHD2.name != "IconHD_" + this.texRes)
        {
            this.iconTexHD1.mainTexture = tex;
            this.iconTexHD2.mainTexture = tex;
            NGUITools.SetActive(this.iconTexHD2.gameObject, true);

            // This rename is the marker that Set, OnCardClicked and the check above compare
            // against.
            this.iconTexHD2.name = "IconHD_" + this.texRes;
        }
    }


    /// <summary>
    /// Records the tab and hides the big-card panel before the null check, so a null vo still
    /// leaves cardPanel hidden.
    /// </summary>
    public void Set(HeroConfig vo, Tab tab)
    {
        Log.Cly(tab + " ----------tab", string.Empty);
        cuTab = tab;
        this.cardPanel.SetActive(false);
        if (vo == null) return;
        card.ResetItemVO(vo);

        int q = vo.lvData[vo.CurrQualityIndex].Quality;
        // A first-card name at quality 4 is treated as quality 5 for choosing the art.
        if (Config.GetIsFirstCardName(vo.Name) && q == 4)
        {
            q = 5;
        }
        // Two quality levels share one art tier: q 1 gives (1+1)/2 = 1, q 4 gives 2, q 5 and q 6
        // give 3. With CardId "40125" at tier 3, texRes is "C401253".
        int quality = (q + 1) / 2;
        this.texRes = "C" + vo.CardId + quality;
        // There are three cases. If an HD texture exists for the key and is not yet tagged, it is
        // requested asynchronously while the low-resolution art stays in place. If it is already
        // tagged and has a texture, it is only shown. Otherwise the HD object is hidden and the
        // low-resolution art is loaded into iconTexHD1.
        if (TextureManager.Instance.cardHD.HasTexture(this.texRes) && this.iconTexHD2.name != "IconHD_" + this.texRes)
        {
            //有高清图  且高清图未加载
            //低清视为已加载
            TextureManager.Instance.cardHD.SetTexture(this.texRes, GetHDTexture);
        }
        else if (this.iconTexHD2.mainTexture != null && this.iconTexHD2.name == "IconHD_" + texRes)
        {
            //高清已经加载
            NGUITools.SetActive(this.iconTexHD2.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(this.iconTexHD2.gameObject, false);
            TextureManager.Instance.card.SetTexture(this.texRes, this.iconTexHD1);
        }
        this.nameLabel.text = vo.Name;

        // Both sub-views are hidden first, so only the one the tab picks ends up visible;
        // ShowCard(true) forces card-art mode before the switch.
        bagCardDetail.Show(false);
        debrisDetail.Show(false);
        this.ShowCard(true);

        // The switch's own collectBtn.SetActive calls override whatever ShowCard(true) just set.
        // Tab.Debris has no case, so both sub-views stay hidden for it.
        switch (tab)
        {
            case Tab.BagCard:
                bagCardDetail.Show(true);
                bagCardDetail.btnRoot.SetActive(true);
                collectBtn.SetActive(true);
                bagCardDetail.Set(vo);
                //		"Lianxue":
                liancaie.setLianXieSkillConfig(UIDataManager.Instance.GetLianXieSkillConfig(vo.Name), vo);
                //		"Attribute":
                attributeView.SetVo(vo);

                CardTexing.SetActive(true);
                CardJob.SetActive(true);

                // BagCard is the only tab that shows the upgrade buttons, the collect button and
                // the skill-coin cost.
                bagCardDetail.CoinObj.SetActive(true);

                break;
            case Tab.Atlas:
                bagCardDetail.Show(true);
                bagCardDetail.btnRoot.SetActive(false);
                collectBtn.SetActive(false);
                bagCardDetail.Set(vo);

                attributeView.SetVo(vo);
                liancaie.setLianXieSkillConfig(UIDataManager.Instance.GetLianXieSkillConfig(vo.Name), vo);
                CardTexing.SetActive(true);
                CardJob.SetActive(true);

                bagCardDetail.CoinObj.SetActive(false);
                break;
            // Debris cards hide the trait and job icons on the small card.
            case Tab.BagDebris:
                debrisDetail.Set(vo);
                debrisDetail.Show(true);
                CardTexing.SetActive(false);
                CardJob.SetActive(false);
                break;
            case Tab.Card:
                bagCardDetail.Show(true);
                bagCardDetail.btnRoot.SetActive(false);
                collectBtn.SetActive(false);
                bagCardDetail.Set(vo);
                attributeView.SetVo(vo);
                liancaie.setLianXieSkillConfig(UIDataManager.Instance.GetLianXieSkillConfig(vo.Name), vo);
                CardTexing.SetActive(true);
                CardJob.SetActive(true);

                bagCardDetail.CoinObj.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Hides every guide overlay; Show calls it first, so each opening starts with none of them
    /// visible.
    /// </summary>
    public void RetGuide()
    {
        guide1.SetActive(false);
        guide.SetActive(false);
        IgnoreBox.SetActive(false);
        IgnoreBox2.SetActive(false);
        shouzhiShow.SetActive(false);
    }
    /// <summary>
    /// Guide step 5 shows the first guide and step 7 shows the second; for any other step the else
    /// branch keeps every overlay hidden.
    /// </summary>
    public override void Show(bool isShow)
    {
        TweenPosition shouzhiTPS = shouzhi.GetComponent<TweenPosition>();
        base.Show(isShow);
        if (isShow)
        {
            RetGuide();
            step = UIDataManager.Instance.localGuideStep;
            if (step == 5)
            {
                guide.SetActive(true);
            }
            else if (step == 7)
            {
                guide.SetActive(false);
                guide1.SetActive(true);
            }
            else
            {
                IgnoreBox2.SetActive(false);
                guide.SetActive(false);
                IgnoreBox.SetActive(false);
                shouzhiShow.SetActive(false);
            }
        }

    }

    /// <summary>
    /// With true it always enters card mode. With the default false it flips: card mode if the card
    /// is hidden, otherwise attribute mode. The linked-skill view is hidden in both cases.
    /// </summary>
    public void ShowCard(bool showCard = false)
    {
        liancaie.Show(false);
        if (!(this.card.show) || showCard)
        {
            attributeView.Show(false);
            this.card.Show(true);
            this.rightBtn.SetActive(true);
            this.leftBtn.SetActive(true);
            // The collect button's visibility follows the upgrade button's active flag.
            collectBtn.SetActive(this.bagCardDetail.upgradeBtn.active);
            // The resource button's sprite and width switch between the two modes: "详细信息" at 130
            // wide in card mode and "原画" at 69 wide in attribute mode.
            this.bagCardDetail.resourceBtnSp.spriteName = "详细信息";
            this.bagCardDetail.resourceBtnSp.width = 130;
        }
        else
        {
            this.card.Show(false);
            this.rightBtn.SetActive(false);
            this.leftBtn.SetActive(false);
            attributeView.Show(true);
            collectBtn.SetActive(false);

            //透明边路靠右,显示原画长度增加
            this.bagCardDetail.resourceBtnSp.spriteName = "原画";
            this.bagCardDetail.resourceBtnSp.width = 69;
        }
    }

    /// <summary>
    /// Shows only the linked-skill view. A later ShowCard() finds the card hidden and goes back to
    /// card mode.
    /// </summary>
    public void ShowLianxie()
    {
        liancaie.Show(true);
        attributeView.Show(false);
        this.card.Show(false);
        collectBtn.SetActive(false);
    }
}



/// <summary>
/// Fills the hero tab of the card detail panel from one HeroConfig.
/// </summary>
public class HeroCardDetailView : BaseView
{

    public StringDelegate onClickBtn;

    /// <summary>
    /// The last config passed to Set; the load callbacks in Show and HeroResLoaded read it when
    /// they run.
    /// </summary>
    public HeroConfig vo;

    public GameObject upgradeBtn;
    public GameObject evolveBtn;
    public UISprite evolveTipSp;
    public GameObject upgradeSkillBtn;
    public GameObject LianxieBtn;
    public GameObject ResouceBtn;

    public GameObject btnRoot;

    public GameObject CoinObj;

    private List<UISprite> star;

    private UISlider expSlider;
    private UILabel expLabel;

    private UILabel skillLevelLabel;
    private UILabel skillCoinLabel;

    private UILabel levelLabel;
    private UILabel jobLabel;

    private UILabel attackLabel;
    private UILabel critLabel;
    private UILabel attackSpeedLabel;
    private UILabel hpLabel;
    private UILabel nameLabel;
    private UILabel leadLabel;
    private UILabel fightLabel;

    private UILabel skillNameLabel;
    public UILabel skillTexinglabel;
    public UILabel skillCdlabel;
    public UILabel skillDetailLabel0;
    private UILabel skillDetailLabel1;
    private UILabel skillDetailLabel2;
    private UILabel skillDetailLabel3;

    private GameObject model;
    public SkeletonAnimation modelAnim;

    private UIScrollBar bar;
    public int step;
    public UIScrollBar myScrollBar;
    /// <summary>
    /// Index 0..3 of the animation that was last played on click; it starts at 0.
    /// </summary>
    public int CurrentAniIndex;
    public UILabel talkLab;
    public GameObject taleObj;

    public UISprite resourceBtnSp;
    /// <summary>
    /// Quote lines taken from HeroQuotations in Set; OnClickModel needs Set to have run first.
    /// </summary>
    private string[] heroTalks;

    public HeroCardDetailView(GameObject go)
        : base(go)
    {

    }

    /// <summary>
    /// bar and myScrollBar are found by the same path, so both refer to one scroll bar.
    /// </summary>
    protected override void InitStatic()
    {

        model = mTrans.Find("Hero/Model").gameObject;
        MouseClickEvent.Get(mTrans.Find("Hero/Model/ModelClick").gameObject).onClick = OnClickModel;
        modelAnim = model.GetComponent<SkeletonAnimation>();

        jobLabel = mTrans.Find("Hero/Job/Label").GetComponent<UILabel>();

        attackLabel = mTrans.Find("Hero/Attack/Label").GetComponent<UILabel>();
        attackSpeedLabel = mTrans.Find("Hero/AttackSpeed/Label").GetComponent<UILabel>();
        hpLabel = mTrans.Find("Hero/HP/Label").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Hero/Level").GetComponent<UILabel>();

        nameLabel = mTrans.Find("Hero/NameLab").GetComponent<UILabel>();
        leadLabel = mTrans.Find("Hero/LeadLab").GetComponent<UILabel>();
        fightLabel = mTrans.Find("Hero/FightLab").GetComponent<UILabel>();
        taleObj = mTrans.Find("Hero/Talk").gameObject;
        taleObj.SetActive(false);
        talkLab = mTrans.Find("Hero/Talk/Label").GetComponent<UILabel>();

        bar = mTrans.Find("ClipView/ScrollBar").GetComponent<UIScrollBar>();

        Transform panel = mTrans.Find("ClipView/Panel");

        btnRoot = panel.Find("Hero/Btn").gameObject;
        upgradeBtn = btnRoot.transform.Find("Upgrade").gameObject;
        evolveBtn = btnRoot.transform.Find("Evolve").gameObject;
        evolveTipSp = btnRoot.transform.Find("Evolve/TipSp").GetComponent<UISprite>();
        upgradeSkillBtn = btnRoot.transform.Find("UpgradeSkill").gameObject;

        LianxieBtn = panel.Find("Hero/Showlian").gameObject;

        ResouceBtn = panel.Find("Hero/resourceBtn").gameObject;
        resourceBtnSp = ResouceBtn.transform.Find("Sprite").GetComponent<UISprite>();
        star = new List<UISprite>();
        // Five star sprites named star0..star4; the first one is always "star1".
        for (int i = 0; i < 5; i++)
        {
            star.Add(panel.Find("Hero/Star/star" + i).GetComponent<UISprite>());
        }
        star[0].spriteName = "star1";

        expSlider = panel.Find("Hero/ExpBar").GetComponent<UISlider>();
        expLabel = panel.Find("Hero/ExpBar/Label").GetComponent<UILabel>();

        skillLevelLabel = panel.Find("Hero/Skill/Level").GetComponent<UILabel>();
        skillTexinglabel = panel.Find("Hero/Skill/Panel1/Texing").GetComponent<UILabel>();
        skillCdlabel = panel.Find("Hero/Skill/CD").GetComponent<UILabel>();
        skillCoinLabel = panel.Find("Hero/Skill/Coin").GetComponent<UILabel>();

        skillNameLabel = panel.Find("Skill/MajorSkill/Name").GetComponent<UILabel>();

        skillDetailLabel0 = panel.Find("Skill/MajorSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel1 = panel.Find("Skill/LeaderSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel2 = panel.Find("Skill/AssistSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel3 = panel.Find("Skill/TeamSkill/Detail/Label").GetComponent<UILabel>();
        CoinObj = panel.Find("Hero/Skill/Coin").gameObject;

        myScrollBar = mTrans.Find("ClipView/ScrollBar").GetComponent<UIScrollBar>();
    }

    /// <summary>
    /// Picks an animation index different from the last one and resets the slots to the setup pose.
    /// One-shot animations queue a looping Idle after them, and Walk loops by itself. It then shows
    /// a quote and hides it 3 seconds later.
    /// </summary>
    void OnClickModel(GameObject source)
    {
        CurrentAniIndex = GetRandomValue(CurrentAniIndex);
        modelAnim.skeleton.SetSlotsToSetupPose();
        switch (CurrentAniIndex)
        {
            case 0:
                modelAnim.state.SetAnimation(0, "Attack", false);
                modelAnim.state.AddAnimation(0, "Idle", true, 0f);
                break;
            case 1:
                modelAnim.state.SetAnimation(0, "Skill", false);
                modelAnim.state.AddAnimation(0, "Idle", true, 0f);
                break;
            case 2:
                modelAnim.state.SetAnimation(0, "Walk", true);
                break;
            case 3:
                modelAnim.state.SetAnimation(0, "Win", false);
                modelAnim.state.AddAnimation(0, "Idle", true, 0f);
                break;
        }
        taleObj.SetActive(true);
        // The integer Random.Range excludes its upper bound, so i runs from 0 to Length-2; with a
        // single entry, Range(0,0) returns 0.
        int i = UnityEngine.Random.Range(0, heroTalks.Length - 1);

        talkLab.text = heroTalks[i];
        LeanTween.delayedCall(3, hideTalk);
    }

    void hideTalk()
    {
        taleObj.SetActive(false);
    }

    /// <summary>
    /// Rolls 0..3 and retries recursively until the roll differs from currenIndex. For example, if
    /// the current index is 2, a roll of 2 recurses, and a following 0 is returned.
    /// </summary>
    private int GetRandomValue(int currenIndex)
    {
        int i = UnityEngine.Random.Range(0, 4);
        if (currenIndex == i)
        {
            return GetRandomValue(currenIndex);
        }
        return i;
    }


    /// <summary>
    /// Resets the scroll bar to 0 and moves the model to the "3D UI" layer. The skill-level and
    /// level configs are each read only while their cached value is null, and the callbacks fill
    /// the labels that Set left empty.
    /// </summary>
    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            this.bar.value = 0f;
            if (this.model.layer != LayerMask.NameToLayer("3D UI"))
            {
                this.model.layer = LayerMask.NameToLayer("3D UI");
            }
            if (UIDataManager.Instance.skillLevelConfigList == null)
            {
                DataReader.ReadAllSkillLevel((data) =>
                {
                    UIDataManager.Instance.skillLevelConfigList = data;

                    if (vo != null)
                    {
                        // SkillKill.Level is shown 1-based as Level+1, so Level+2 asks for the
                        // cost of the next shown level: stored level 0 is shown as 1 and costs the
                        // level-2 amount.
                        skillCoinLabel.text = UIDataManager.Instance.GetSkillLevelUpCoin(vo.SkillKill.Level + 2).ToString();
                    }
                });
            }

            if (UIDataManager.Instance.levelDataConfig == null)
            {
                DataReader.ReadLevelData((data) =>
                {
                    UIDataManager.Instance.levelDataConfig = data;

                    if (vo != null)
                    {
                        expLabel.text = "英雄经验：" + vo.Exp + "/" + UIDataManager.Instance.GetLevelUpExp(vo.Level, vo.lvData[vo.CurrQualityIndex].Quality);
                        // The float cast gives a fractional fill, for example 30 experience out of
                        // 120 gives 0.25.
                        expSlider.value = (float)vo.Exp / UIDataManager.Instance.GetLevelUpExp(vo.Level, vo.lvData[vo.CurrQualityIndex].Quality);
                    }

                });
            }
        }
    }
    /// <summary>
    /// Skips on a load error, or when the model is already tagged for this card. The prefab comes
    /// from the asset bundle's mainAsset for WWW loads and from gameObj otherwise, and only its
    /// skeleton data is copied onto the local model.
    /// </summary>
    private void HeroResLoaded(LoadHelper data)
    {
        if (!data.loadError && this.model.name != "Hero_" + vo.CardId)
        {
            GameObject g;
            if (data.resType == LoadHelper.RESTYPE.WWW)
                g = (GameObject)data.www.assetBundle.mainAsset;
            else
                g = data.gameObj;
            if (g.GetComponent<HeroManager>().MySkeletonAnimation == null)
            {
                // If HeroManager has no animation reference, it is filled from the prefab's
                // "Model" child.
                g.GetComponent<HeroManager>().MySkeletonAnimation = g.transform.FindChild("Model").GetComponent<SkeletonAnimation>();
            }
            SkeletonDataAsset sda = g.GetComponent<HeroManager>().MySkeletonAnimation.skeletonDataAsset;
            modelAnim.skeletonDataAsset = sda;
            // The data asset is cleared before Reset so that the skeleton is rebuilt from the
            // newly assigned asset.
            modelAnim.skeletonDataAsset.Clear();
            modelAnim.Reset();
            // Crossfade times in seconds between these pairs of animations; Idle then loops as the
            // resting state.
            modelAnim.state.Data.SetMix("Attack", "Idle", 0.5f);
            modelAnim.state.Data.SetMix("Walk", "Idle", 0.5f);
            modelAnim.state.Data.SetMix("Skill", "Idle", 0.35f);
            modelAnim.state.Data.SetMix("Attack", "Walk", 0.2f);
            modelAnim.state.SetAnimation(0, "Idle", true);

            // This tag lets Set and this callback skip reloading the hero that is already shown.
            model.name = "Hero_" + vo.CardId;

            this.model.SetActive(true);

            // Card 40125 is placed at x 0 and every other card at x 49; y is kept and z is set to
            // 0.
            float x = vo.CardId == "40125" ? 0 : 49;
            this.model.transform.localPosition = new Vector3(x, model.transform.localPosition.y,0);
        }
    }
    /// <summary>
    /// Hides the model and starts loading it when a different hero is shown, then fills the stars,
    /// stats, experience and skill texts. Experience and coin stay empty until Show's config reads
    /// have finished.
    /// </summary>
    public void Set(HeroConfig vo)
    {
        if (vo == null) return;
        this.vo = vo;

        string needTalks = vo.HeroQuotations;
        // Quotes are separated by backslashes; text with no backslash gives a one-element array.
        heroTalks = needTalks.Split('\\');

        if (this.model.name != "Hero_" + vo.CardId)
        {
            this.model.SetActive(false);
            ResManager.Instance.getHeorRes(vo.CardId, HeroResLoaded);
        }
        else
        {
            this.model.SetActive(true);
        }

        var lvData = vo.lvData[vo.CurrQualityIndex];


        int quality = vo.lvData[vo.CurrQualityIndex].Quality;
        // Star example: quality 5 gives quality1 = 3, and a top quality of 8 gives quality2 = 4.
        // Stars 1 and 2 get star1; star 3 gets stardesat, because 5 is odd; star 4 is blank. At
        // quality 6, star 3 gets star0 instead.
        int quality1 = (quality + 1) / 2;
        int quality2 = (vo.lvData[vo.lvData.Count - 1].Quality + 1) / 2;
        star[0].spriteName = "star1";
        for (int i = 1; i < 5; i++)
        {
            if (i < quality1)
            {
                star[i].spriteName = "star1";

            }
            else if (i == quality1 && (quality % 2) == 0)
            {
                star[i].spriteName = "star0";
            }
            else if (i < quality2)
            {
                star[i].spriteName = "stardesat";

            }
            else
            {
                star[i].spriteName = string.Empty;
            }
        }

        this.fightLabel.text = "战斗力:" + vo.HeroFightNum();
        this.leadLabel.text = "领导力:" + vo.lvData[vo.CurrQualityIndex].Leadership.ToString();

        this.nameLabel.text = vo.Name;

        // A level of 0 is rewritten to 1 on the config object itself, not only in the label.
        if (vo.Level == 0) vo.Level = 1;
        this.levelLabel.text = "LV." + vo.Level + "/" + vo.lvData[vo.CurrQualityIndex].MaxLv;

        if (UIDataManager.Instance.levelDataConfig != null)
        {
            expLabel.text = "英雄经验：" + vo.Exp + "/" + UIDataManager.Instance.GetLevelUpExp(vo.Level, vo.lvData[vo.CurrQualityIndex].Quality);
            expSlider.value = (float)vo.Exp / UIDataManager.Instance.GetLevelUpExp(vo.Level, vo.lvData[vo.CurrQualityIndex].Quality);
        }
        else
        {
            this.expLabel.text = string.Empty;
            this.expSlider.value = 0;
        }

        // Shows the skill level 1-based over the hero level.
        this.skillLevelLabel.text = (vo.SkillKill.Level + 1) + "/" + vo.Level.ToString();
        this.skillCdlabel.text = vo.SkillKill.SkillCD.ToString() + "s";

        if (UIDataManager.Instance.skillLevelConfigList != null)
        {
            skillCoinLabel.text = UIDataManager.Instance.GetSkillLevelUpCoin(vo.SkillKill.Level + 2).ToString();
        }
        else
        {
            skillCoinLabel.text = string.Empty;
        }

        // Country is 1-based; the clamp maps any out-of-range value to the first or last
        // CountrySign entry.
        this.jobLabel.text = Language.CountrySign[Mathf.Clamp(vo.Country - 1, 0, Language.CountrySign.Length - 1)];

        attackLabel.text = "攻击：" + vo.GetAtkData().ToString(); ;
        attackSpeedLabel.text = "攻速：" + vo.ATKS + "秒";
        hpLabel.text = "生命：" + vo.GetHpData().ToString();

        // Each {j} placeholder is replaced by value j wrapped in NGUI color tags; for example
        // "deal {0}" with [120] becomes "deal [32CD32]120[-]".
        if (vo.SkillKill != null)
        {
            List<int> vList = vo.GetSkillKillData();

            string desc = vo.SkillKill.Desc;

            var j = 0;
            if (vList == null) vList = new List<int>();
            foreach (var value in vList)
            {
                desc = desc.Replace("{" + j + "}", "[32CD32]" + vList[j] + "[-]");
                j++;
            }

            skillDetailLabel0.text = desc;
        }
        else
        {
            skillDetailLabel0.text = string.Empty;
        }

        // The trait label gets a trimmed copy of the major-skill text.
        this.skillTexinglabel.text = skillDetailLabel0.text.Trim();

        if (vo.SkillCaptain != null)
        {
            // The captain values are taken from LevelData at the raw quality, not the halved tier;
            // a null entry counts as no values.
            List<int> vList = vo.SkillCaptain.LevelData[quality] == null ? null : vo.SkillCaptain.LevelData[quality].Values;
            if (vList == null) vList = new List<int>();
            string desc = vo.SkillCaptain.Desc;

            var j = 0;
            foreach (var value in vList)
            {
                desc = desc.Replace("{" + j + "}", "[32CD32]" + vList[j] + "[-]");
                j++;
            }

            skillDetailLabel1.text = desc;
        }
        else
        {
            skillDetailLabel1.text = string.Empty;
        }

        if (vo.SkillVice != null)
        {
            List<int> vList = vo.SkillVice.LevelData[quality] == null ? null : vo.SkillVice.LevelData[quality].Values;
            if (vList == null) vList = new List<int>();
            // string.Format always gets three arguments, and a missing value is passed as 0.
            skillDetailLabel2.text = string.Format(vo.SkillVice.Desc, vList.Count > 0 ? vList[0] : 0, vList.Count > 1 ? vList[1] : 0, vList.Count > 2 ? vList[2] : 0);
        }
        else
        {
            skillDetailLabel2.text = string.Empty;
        }
        // In the Atlas tab the scroll bar is set to 10 instead of the 0 that Show sets.
        if (CardDetailMediator.Instance.currTab == CardDetailView.Tab.Atlas)
        {
            this.myScrollBar.value = 10;
        }

        // The evolve hint shows when another bag card has the same name, a different _id and the
        // same current quality, that quality is at least 3, and GetCardReachMaxQuailty is false.
        var bh = UIDataManager.Instance.Bag.Find(a => a.Name == vo.Name && a._id != vo._id && a.lvData[a.currqualityIndex].Quality == vo.lvData[vo.currqualityIndex].Quality);
        if (bh != null && vo.lvData[vo.currqualityIndex].Quality >= 3 && !UIDataManager.Instance.GetCardReachMaxQuailty(vo))
            evolveTipSp.alpha = 1;
        else
            this.evolveTipSp.alpha = 0;
    }
}
