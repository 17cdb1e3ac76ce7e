/*
 * Runs the evolve tab of the forge panel. When the main card's item VO changes, OnMainCardChange
 * fills the current and next quality stat, skill and coin labels, and picks one material card from
 * the bag. It also sets mainVO, materialIDs, costCoinNum and currLevelData, which the confirm
 * handler and Show's cost-loading callback read later. The confirm handler checks the main card,
 * the material and the coin balance, then sends the evolve request. Its callback advances tutorial
 * step 7 to 8, updates the bag, shows the evolved card, and closes the forge once the card reaches
 * its top quality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
using UnityEngine;

public class CardEvolveView : BaseView
{
    public CardItemView mainCard;
    public StringDelegate onClickBtn;

    /// <summary>
    /// mainVO is the card in the main slot; effectVO is the same card looked up in the bag after a
    /// successful evolve.
    /// </summary>
    private HeroConfig mainVO,effectVO;
    /// <summary>
    /// materialShowVO is one reused preview object for the material slot; materialVO is the real
    /// bag card that the evolve consumes.
    /// </summary>
    private HeroConfig materialShowVO,materialVO;
    private GameObject confirmBtn;
    private CardGridItem materialCard;
    private CardItemView effectCard;
    private UISprite mask;
    private UILabel confirmBtnLabel;

    private UILabel currHp, nextHp;
    private UILabel currATK, nextATK;
    private UILabel currSkill, nextSkill;
    private UILabel currSkill2, nextSkill2;
    public UILabel skillDetailLabel2;
    private UILabel costCoin;

    private List<int> filterIndex;
    private List<string> filterCardId;
    /// <summary>
    /// Sent as the material list of the evolve request; holds at most one id and is cleared on each
    /// main card change.
    /// </summary>
    private List<string> materialIDs;
    private int mainIndex;
    public GameObject guide,guide1;
    /// <summary>
    /// Coin price of the next evolve; 0 while the cost table is not loaded.
    /// </summary>
    private int costCoinNum;
    /// <summary>
    /// Kept as a field because Show's asynchronous cost-loading callback reads it after the main
    /// card has been set.
    /// </summary>
    HeroLevelData currLevelData;
	private List<HeroConfig> teamCardList;

    /// <summary>
    /// Working copy of the bag without the main card, refilled on every main card change.
    /// </summary>
    private List<HeroConfig> data = new List<HeroConfig>();

    public CardEvolveView(GameObject go) : base(go)
    {
        filterIndex = new List<int>();
        filterCardId = new List<string>();
        materialIDs = new List<string>();
        // Allocated once; OnMainCardChange overwrites its fields, so the material slot always gets
        // this same instance.
        materialShowVO=new HeroConfig();
    }

    protected override void InitStatic()
    {
        guide1 = mTrans.Find("Guide1").gameObject;
        guide = mTrans.Find("Guide").gameObject;
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;

        // 卡牌
        mainCard = new CardItemView(mTrans.Find("Card/Main").gameObject);

        mainCard.onClick = OnMainCardClicked;
        materialCard = new CardGridItem(mTrans.Find("Card/Material").gameObject);
        effectCard = new CardItemView(mTrans.Find("Card/Effect").gameObject);
        // Alpha 1 covers the material slot when no material was found; alpha 0 uncovers it.
        mask = mTrans.Find("Card/Material/Mask").GetComponent<UISprite>();

        // 详细属性
        currHp = mTrans.Find("Detail/CurrLevel/HP/Label").GetComponent<UILabel>();
        nextHp = mTrans.Find("Detail/NextLevel/HP/Label").GetComponent<UILabel>();
        currATK = mTrans.Find("Detail/CurrLevel/ATK/Label").GetComponent<UILabel>();
        nextATK = mTrans.Find("Detail/NextLevel/ATK/Label").GetComponent<UILabel>();
        currSkill = mTrans.Find("Detail/CurrLevel/Skill/Label").GetComponent<UILabel>();
        nextSkill = mTrans.Find("Detail/NextLevel/Skill/Label").GetComponent<UILabel>();
        currSkill2 = mTrans.Find("Detail/CurrLevel/Skill2/Label").GetComponent<UILabel>();
        nextSkill2 = mTrans.Find("Detail/NextLevel/Skill2/Label").GetComponent<UILabel>();
        skillDetailLabel2 = mTrans.Find("Detail/SkillLab").GetComponent<UILabel>();
        costCoin = mTrans.Find("Detail/Coin/Label").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        // 主卡选择改变
        mainCard.onVOChange = OnMainCardChange;
    }

    void OnMainCardChange(BaseItem source)
    {
        // A null source leaves the previous display and state untouched.
        if (source == null) return;

        // 主卡VO
        mainVO = source.itemVO as HeroConfig;
        mainIndex = mainVO != null ? UIDataManager.Instance.GetBagIndex(mainVO) : -1;
        // With no main card the button is hidden, labels keep only their prefixes, and both side
        // slots are cleared.
        if (mainVO == null)
        {
            // 隐藏进化按钮
            confirmBtn.SetActive(false);

            // 置空信息
            currHp.text = "生命：" ;
            currATK.text = "攻击：" ;
            currSkill.text = "特性技：";
            currSkill2.text = "统帅技：";

            nextHp.text = "生命：" ;
            nextATK.text = "攻击：" ;
            nextSkill.text = "特性技：";
            nextSkill2.text = "统帅技：";
            costCoin.text = string.Empty;
            materialCard.ResetItemVO(null);
            effectCard.ResetItemVO(null);
            return;
        }
        else
        {
            confirmBtn.SetActive(true);
        }

        // The preview copies the main card's identity, level and quality, so it shows the main
        // card's level rather than the chosen material's.
        materialShowVO.CardId=mainVO.CardId;
        materialShowVO.Name=mainVO.Name;
        materialShowVO.Level=mainVO.Level;
        materialShowVO.Character=mainVO.Character;
        materialShowVO.Country=mainVO.Country;
        materialShowVO.CurrQualityIndex=mainVO.CurrQualityIndex;
        materialShowVO.lvData=mainVO.lvData;

        materialCard.ResetItemVO(materialShowVO);
        effectCard.ResetItemVO(null);

        // 详细属性
        currLevelData = mainVO.lvData[mainVO.CurrQualityIndex];

        // The cost row is quality minus 1, clamped to the table: with 5 rows, quality 3 uses row
        // 2, quality 0 uses row 0 and quality 9 uses row 4.
        costCoinNum = UIDataManager.Instance.evolveCostList != null ? UIDataManager.Instance.evolveCostList[Mathf.Clamp(currLevelData.Quality - 1, 0, UIDataManager.Instance.evolveCostList.Count - 1)].Coin : 0;
        costCoin.text = costCoinNum.ToString();

        // Stat equals base plus level times delta, e.g. Hp_Max 100, Hp_MaxDelta 5 and level 10
        // give 150.
        currHp.text = "生命：" +( currLevelData.Hp_Max + mainVO.Level * currLevelData.Hp_MaxDelta).ToString();
        currATK.text ="攻击：" + ( currLevelData.ATK + mainVO.Level * currLevelData.ATKDelta ).ToString();
        // Skill levels are indexed by Quality itself, not Quality minus 1; a missing skill leaves
        // the level blank.
        currSkill.text = "特性技： Lv." + (mainVO.SkillVice != null ? mainVO.SkillVice.LevelData[currLevelData.Quality].Level.ToString() : string.Empty);
        currSkill2.text = "统帅技： Lv." + (mainVO.SkillCaptain != null ? mainVO.SkillCaptain.LevelData[currLevelData.Quality].Level.ToString() : string.Empty);

        // The next index is clamped, so at the last quality (index 3 of 4 entries) the next column
        // repeats the current values.
        var nextLevelData = mainVO.lvData[Mathf.Clamp(mainVO.CurrQualityIndex + 1, 0, mainVO.lvData.Count - 1)];
        nextHp.text ="生命：" + (nextLevelData.Hp_Max + mainVO.Level * nextLevelData.Hp_MaxDelta).ToString();
        nextATK.text = "攻击：" + (nextLevelData.ATK + mainVO.Level * nextLevelData.ATKDelta).ToString();
        nextSkill.text = "特性技： Lv." + (mainVO.SkillVice != null ? mainVO.SkillVice.LevelData[nextLevelData.Quality].Level.ToString() : string.Empty);
        nextSkill2.text = "统帅技： Lv." + (mainVO.SkillCaptain != null ? mainVO.SkillCaptain.LevelData[nextLevelData.Quality].Level.ToString() : string.Empty);


        // Clearing the old choice first means a failed search leaves no material to send.
        materialVO=null;
        materialIDs.Clear();
        // 获取材料卡牌
        data.Clear();
        data.AddRange(UIDataManager.Instance.Bag);
        data.Remove(mainVO);

        // Candidates are unlocked, have the same CardId and have the same quality index as the
        // main card.
        var filterAll = data.FindAll(t => !t.Locked && t.CardId == mainVO.CardId && t.CurrQualityIndex == mainVO.CurrQualityIndex);
        DataSort.SortHeroCard(filterAll, HeroCardSortType.Level);

        var teamCardList = UIDataManager.Instance.GetTeamCard();

        HeroConfig card = null;
        // Scanning from the end takes the last card in the sorted order that is neither in the
        // team nor the head card.
        for (int i = filterAll.Count - 1; i >= 0; i--)
        {
            var temp = filterAll[i];
            if (!teamCardList.Contains(temp) && UIDataManager.Instance.HeadCard != temp)
            {
                card = temp;
                break;
            }
        }

        if (card != null)
        {
            materialVO = card;
            mask.alpha = 0;
            materialIDs.Add(card._id);

            // Only a warning; the higher-level card stays selected as material.
            if (materialVO.Level > mainVO.Level)
            {
                UITool.ShowFloatMsg("进化材料等级大于卡牌等级");
            }
        }
        else
        {
            mask.alpha = 1;
        }


        
    }

    void OnBtnClicked(GameObject source)
    {
        // Recomputed so a main card that has left the bag is caught here.
        mainIndex = -1;
        if (mainVO != null)
        {
            mainIndex = UIDataManager.Instance.GetBagIndex(mainVO);
        }
        else
        {
            // With no main card the click only clears the mediator's isOpen flag.
            ForgeMediator.Instance.isOpen = false;
            return;
        }

        if (mainIndex == -1)
        {
            UITool.ShowFloatMsg(string.Format("请选择{0}的主卡", "强化"));
            return;
        }

        if (materialIDs.Count <= 0)
        {
            UITool.ShowFloatMsg(string.Format("缺少{0}的材料卡", "进化"));
            return; 
        }

        // Compares against costCoinNum from the last main change or cost-table load.
        if (UIDataManager.Instance.role.RoleInfo.Coin < costCoinNum)
        {
            UITool.ShowFloatMsg("金币不足");
            return;
        }

        // Hidden again inside the response callback.
        UITool.ShowLoading(true, true);

        // The balance and type are recorded before the request; LogUserCoin in the callback
        // completes the entry.
        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
        StatisticsManager.Instance.CoinType = 52;
        UseCards1 useCards = new UseCards1();
        useCards.MajorCard = mainVO._id;
        useCards.MaterialCards = materialIDs;

        Cmds1.EvolveCard(useCards, data =>
        {
            // Tutorial step 7 swaps the guide objects, clears newguide, reports step 8 to the
            // server and stores the step it returns.
            if (UIDataManager.Instance.localGuideStep == 7)
            {
                guide.SetActive(false);
                guide1.SetActive(true);

                UIDataManager.Instance.localGuideStep = 8;
                DataSource.newguide = false;
                Cmds1.SetTutorialStep(8, step =>
                {
                    UIDataManager.Instance.role.RoleInfo.TutorialStep = step;
                });
            }


            UITool.ShowLoading(false, true);

            // The consumed material is removed locally before the server's reward data is merged
            // into the bag.
            UIDataManager.Instance.Bag.Remove(materialVO);
            UIDataManager.Instance.AddRewardData(data, true, true);

            // The evolved card is found by the main card's _id in the updated bag; this gives null
            // if no entry matches.
            effectVO = UIDataManager.Instance.Bag.FirstOrDefault(t => t._id == mainVO._id);
            UITool.jinHua.Setup(mainVO,effectVO);

            // Both input slots are reset and the effect slot shows the evolved card.
            mainCard.ResetItemVO();
            materialCard.ResetItemVO();
            effectCard.ResetItemVO(effectVO);
			StatisticsManager.Instance.LogUserCoin();

			if(UIDataManager.Instance.GetCardReachMaxQuailty(effectVO))
			{
				// ForgeMediator handles CLOSE_FORGE by closing the panel.
				Facade.Instance.SendNotification("CLOSE_FORGE");
			}
        });


		// This runs right after sending the request, not after the response.
		NewGuildManager.Instance.removeGuild(cachedGO,true);

    }

    void OnMainCardClicked(BaseItem source)
    {

    }

    public void ResetGuide()
    {
        guide.SetActive(false);
        guide1.SetActive(false); 
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            // Both guides are hidden first, then guide is shown only on tutorial step 7.
            ResetGuide();
            if (UIDataManager.Instance.localGuideStep == 7)
            {
                guide.SetActive(true);
                guide1.SetActive(false);
            }
            else
            {
                guide.SetActive(false);
                guide1.SetActive(false); 
            }
            // buffer evolve data
            if (UIDataManager.Instance.evolveCostList == null)
                DataReader.ReadEvolvCostList(data =>
                {
                    UIDataManager.Instance.evolveCostList = data;
                    costCoinNum = UIDataManager.Instance.evolveCostList != null ? UIDataManager.Instance.evolveCostList[Mathf.Clamp(currLevelData.Quality - 1, 0, UIDataManager.Instance.evolveCostList.Count - 1)].Coin : 0;
                    costCoin.text = costCoinNum.ToString();
                });
        }
    }
}
