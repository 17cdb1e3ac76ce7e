/*
 * Renders one revenge log entry as a list row and starts a revenge attack from it. UpdateItemVO
 * keeps the entry as a FiefLogConfig in vo. Update fills the name, the loss line, five defend
 * cards and their summed fight power from vo's formation and bag. The button requests the
 * attacker's fief by FromPlayerId and opens the formation screen in revenge mode.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;


public class RevengeItemView : BaseItem
{
    /// <summary>
    /// 复仇按钮
    /// </summary>
    public GameObject RevengeBtn;

    public UILabel nameLabel;

    public UILabel FightLabel;

    public UILabel LoseLabel;

    /// <summary>
    /// Set by an as-cast, so it is null when the item is not a FiefLogConfig; then both Update and
    /// the button do nothing.
    /// </summary>
    private FiefLogConfig vo;

    public List<DefendCardItemView> DefendCards = new List<DefendCardItemView>();

    public RevengeItemView(GameObject go, object itemVO)
        : base(go, itemVO)
    { }

    protected override void InitStatic()
    {
        base.InitStatic();

        RevengeBtn = mTrans.Find("ChangelBtn").gameObject;

        nameLabel = mTrans.Find("Label_Name").GetComponent<UILabel>();
        FightLabel = mTrans.Find("Label_Combat").GetComponent<UILabel>();
        LoseLabel = mTrans.Find("LoseLabel").GetComponent<UILabel>();

        // Five card slots, DefendCardPrefab0 to DefendCardPrefab4, under Cards.
        for (int i = 0; i < 5; i++)
        {
            GameObject goCard = mTrans.Find("Cards/DefendCardPrefab" + i).gameObject;
            DefendCardItemView cardview = new DefendCardItemView(goCard);
            DefendCards.Add(cardview);
        }
    }


    protected override void AddEvent()
    {
        MouseClickEvent.Get(RevengeBtn).onClick = OnBtnClicked;
    }


    private void OnBtnClicked(GameObject source)
    {
        if (vo != null )
        {
            // The reply becomes enemyFiefConfig with isRevenge 1. Setting isChangeZhen 0 and type
            // 0 opens the formation screen as an attack.
            Cmds1.HandleGetOneRoleFief(vo.FromPlayerId , (data) =>
            {
                FengFieldData.Instance.isRevenge = 1;
                FengFieldData.Instance.enemyFiefConfig = data;
                GameManager.GAMEMODE = GameManager.GameMODE.FIELD;
                SceneControl.Instance.battleType = SceneControl.BattleType.FIELD;
                FengFieldData.Instance.isChangeZhen = 0;
                FengFieldData.Instance.type = 0;
                Facade.Instance.SendNotification("OPEN_EMBATTLE");
            }, null);
        }
    }


    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as FiefLogConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            nameLabel.text = vo.Name;
            // Only the first positive loss is shown, checked in the order coin, diamond, animal.
            // If none is positive, LoseLabel keeps its previous text.
            if (vo.RobbedCoin > 0)
            {
                LoseLabel.text = "失败!损失" + vo.RobbedCoin + "金币";
            }
            else if (vo.RobbedDiamond > 0)
            {
                LoseLabel.text = "失败!损失" + vo.RobbedDiamond + "元宝";
            }
            else if (vo.RobbedAnimal > 0)
            {
                LoseLabel.text = "失败!损失" + vo.RobbedAnimal + "个神兽材料";
            }
            List<HeroConfig> cards = new List<HeroConfig>();

            if (vo.DefaultZhen.Heros != null)
            {
                foreach (string id in vo.DefaultZhen.Heros.Values)
                { 
                    // Ids come from DefaultZhen.Heros and are matched against the simple heroes in
                    // vo.Bag.
                    HeroConfig card = vo.Bag.Find(a => a._id == id).GetHeroFromSimple();
                    if (card != null)
                    {
                        cards.Add(card);
                    }
                }
            }

            double fightNum = 0;
            int heroCount = cards.Count;

            // Filled slots are also shown, and empty ones are cleared with an empty sprite and a
            // null hero. Fight power sums HeroFightNum over the filled slots only.
            for (int i = 0; i < DefendCards.Count; i++)
            {
                if (i < heroCount) //当前格子有卡牌
                {
                    HeroConfig heroCard = cards[i];
                    int quality = heroCard.lvData[heroCard.CurrQualityIndex].Quality;
                    if (Config.GetIsFirstCardName(heroCard.Name) && quality == 4)
                    {
                        quality = 5; //新手卡
                    }
                    string headName = "C" + heroCard.CardId + DataSource.GetImageInfo(quality);
                    DefendCards[i].SetDefendCardInfo(headName, heroCard);
                    fightNum += heroCard.HeroFightNum();
                    DefendCards[i].Show(true);
                }
                else //无卡牌
                {
                    DefendCards[i].SetDefendCardInfo(string.Empty, null);
                }
            }

            FightLabel.text = "战斗力:" + fightNum.ToString();
        }
    }




}
