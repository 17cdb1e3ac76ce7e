/*
 * Shows a tower dungeon as ten floor items of five stages each. Beside them it shows coin and
 * diamond totals and up to four clear-reward icons for the selected item. Show loads the stage
 * list once into the static pataAllData, sets each stage's LastNum from the clear record, slices
 * the list into the items with showItem and scrolls to the player's record with MoveToRecord.
 * Selecting an item through itemClik refreshes the prize labels and reward slots. The reset and
 * sweep buttons confirm a price through MsgBox and, on success, update LastNum in pataAllData and
 * redraw; the arrow buttons scroll the panel in 900-unit steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;

// ReSharper disable ArrangeThisQualifier
// ReSharper disable once CheckNamespace

public class NewPataDupView : BaseView
{
    /// <summary>
    /// Static, so the loaded list is shared by every instance and survives closing the view; the
    /// read runs only while it is null.
    /// </summary>
    public static List<ZhenConfig> pataAllData;
    private GameObject saodanBtn;
    private GameObject chongzhiBtn;
    private GameObject leftBtn;
    private GameObject rightBtn;

    public GameObject panel;

    private List<PataRewardItem> rewardItems;
    public UILabel coinLab;
    public UILabel tianfuLab;
    private List<NewPataDupItemView> items;
    private NewPataDupItemView lastItem;

    private const int TotalItem = 10;

    public NewPataDupView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        coinLab = mTrans.Find("DropItems/Sprite1/Label").GetComponent<UILabel>();
        tianfuLab = mTrans.Find("DropItems/Sprite2/Label").GetComponent<UILabel>();
        saodanBtn = mTrans.Find("Btns/saodanBtn").gameObject;
        chongzhiBtn = mTrans.Find("Btns/ChongzhiBtn").gameObject;
        leftBtn = mTrans.Find("Button_left").gameObject;
        rightBtn = mTrans.Find("Button_right").gameObject;
        panel = mTrans.Find("Panel").gameObject;
        rewardItems = new List<PataRewardItem>();
        GameObject firstItem = mTrans.Find("RewardItems/Items/Item").gameObject;
        var oldV3 = firstItem.transform.localPosition;
        PataRewardItem temp = new PataRewardItem(firstItem);
        temp.Show(false);
        rewardItems.Add(temp);
        // Three clones of the template are placed 80 units apart to its right, giving four reward
        // slots in all; showClearStagePrize stops filling once these are used.
        for (int i = 1; i < 4; i++)
        {
            GameObject obj = Object.Instantiate(firstItem) as GameObject;
            UITool.AddChild(obj, firstItem.transform.parent.gameObject);
            obj.transform.localPosition = oldV3 + new Vector3(i * 80, 0);
            temp = new PataRewardItem(obj);
            temp.Show(false);
            rewardItems.Add(temp);
        }

        items = new List<NewPataDupItemView>();
        // Floor items come from the children Panel/item1 to Panel/item10 and are stored at indexes
        // 0 to 9.
        for (int i = 1; i < 11; i++)
        {
            NewPataDupItemView item =
                new NewPataDupItemView(mTrans.Find("Panel/item" + i).gameObject) { onClick = itemClik };
            items.Add(item);
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(saodanBtn).onClick = btnsHander;
        MouseClickEvent.Get(chongzhiBtn).onClick = btnsHander;
        MouseClickEvent.Get(leftBtn).onClick = btnsHander;
        MouseClickEvent.Get(rightBtn).onClick = btnsHander;
    }

    void btnsHander(GameObject source)
    {
        switch (source.name)
        {
            case "ChongzhiBtn":
                // The reset dialog opens only when the first stage of the first item has LastNum
                // 0; otherwise a message is shown instead.
                if (items[0].VO[0].LastNum != 0)
                {
                    UITool.ShowFloatMsg("您还未挑战任意关卡");
                    break;
                }
                // The dictionary indexer throws if no shop entry exists for this key.
                ShopConfig chonzhiCfg = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyFloorNum.ToString()];
                    MsgBox.Instance.Show(chongzhiHander, string.Empty, "确定花费" + chonzhiCfg.currPrice + "元宝重置所有已通关关卡", "确定", "取消");
                break;
            case "saodanBtn":
                // Integer division: any MaxFloorNum from 0 to 4 gives 0 and shows the message
                // instead of the dialog.
                if (UIDataManager.Instance.role.RoleInfo.MaxFloorNum / 5 == 0)
                {
                    UITool.ShowFloatMsg("请先通关任意关卡");
                    break;
                }
                // If any item is in FINISH state, a message is shown and no dialog opens.
                NewPataDupItemView clearItem = items.Find(aa=>aa.state == NewPataDupItemView.ChannelTab.FINISH);
                if (clearItem != null)
                {
                    UITool.ShowFloatMsg("没有可扫荡的关卡");
                    break;
                }
                ShopConfig sweepCfg = UIDataManager.Instance.shopConfigDic[BuyShopItemType.WinPata.ToString()];
                MsgBox.Instance.Show(saodanghander, string.Empty, "确定花费" + sweepCfg.currPrice + "元宝扫荡所有已通关关卡", "确定", "取消");
                break;
            case "Button_right":
                {
                    // The panel moves 900 units left but never past -1370.7: from 1.58124, one
                    // press gives -898.42, and a second press would give -1798.42, which is
                    // clamped to -1370.7. The clip offset tweens to the negated position over the
                    // same 0.4 seconds, so the clipped region follows the moved content.
                    var x1 = panel.transform.localPosition.x - 900 < -1370.7f ? -1370.7f : panel.transform.localPosition.x - 900;
                    LeanTween.moveLocalX(panel, x1, 0.4f);
                    LeanTween.value(panel, value, panel.GetComponent<UIPanel>().clipOffset.x, -x1, 0.4f);
                }
                break;
            case "Button_left":
                {
                    // This mirrors the right button: the panel moves 900 units right, capped at
                    // 1.58124, the leftmost scroll position.
                    var x = panel.transform.localPosition.x + 900 > 1.58124f ? 1.58124f : panel.transform.localPosition.x + 900;
                    LeanTween.moveLocalX(panel, x, 0.4f);
                    LeanTween.value(panel, value, panel.GetComponent<UIPanel>().clipOffset.x, -x, 0.4f);
                }
                break;
            default:
                break;
        }
    }

    void value(float val)
    {
        // LeanTween calls this each frame with the interpolated X; Y stays fixed at 10.
        panel.GetComponent<UIPanel>().clipOffset = new Vector2(val, 10);
    }

    void chongzhiHander(bool value)
    {
        if (value)
        {
            Cmds1.ReStartFloor(data =>
                {
                    UIDataManager.Instance.AddRewardData(data, false, true);
                    foreach (var record in pataAllData)
                    {
                        // After a reset, every stage gets its full AllNum count back.
                        record.LastNum = record.AllNum;
                    }
                    showItem(pataAllData);
                });

        }
    }
    void saodanghander(bool value)
    {
        if (value)
        {

            Cmds1.ClearFloor(data =>
            {
                UIDataManager.Instance.AddRewardData(data.Rewards, false, true);
                DupSaodanPrizeView.showDupPrize(data.rewadlist);
                foreach (var record in pataAllData)
                {
                    // A sweep takes one attempt from every stage that has any left; stages at 0
                    // stay at 0.
                    if (record.LastNum>0)
                    {
                        record.LastNum--;
                    }
                }
                showItem(pataAllData);
            });
        }
    }

    void itemClik(NewPataDupItemView value)
    {
        // The prize labels show totals over the item's five stages, and the reward slots show its
        // last stage's clear reward. An empty VO list would throw at the last-stage index.
        if (value.VO!=null)
        {
            showPrize(value.VO);
            showClearStagePrize(value.VO[value.VO.Count - 1]);
        }


        // Selection moves even to a NOT item; the message appears only after the highlight has
        // changed.
        if (lastItem != null)
            lastItem.select = false;
        lastItem = value;
        value.select = true;

        if (value.state == NewPataDupItemView.ChannelTab.NOT)
        {
            UITool.ShowFloatMsg("请先通关前置关卡");
            return;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {

            // A loading indicator stays up until the read callback fills pataAllData.
            if (pataAllData == null)
            {
                UITool.ShowLoading();
                DataReader.ReadPataStageInfoList(list =>
                    {
                        UITool.ShowLoading(false);
                        pataAllData = list;
                        foreach (var record in pataAllData)
                        {
                            record.LastNum = UIDataManager.Instance.stageClearRecord.GetTimesByCS(record.Chapter, record.Stage);
                        }
                        showItem(pataAllData);
                        // showItem first selects item 0, and MoveToRecord then selects the record
                        // item.
                        MoveToRecord();
                    });

            }
            else
            {
                showItem(pataAllData);
                MoveToRecord();
            }
        }
    }

    //移动到记录位置
    void MoveToRecord()
    {
        // Each item covers five floors. MaxFloorNum 23 gives item 4 and an X of 1.58124 - 800 =
        // -798.42. MaxFloorNum 40 gives item 8, whose -1598.42 is clamped to -1370.7. Values of 50
        // or more are capped at item 9.
        int oldCoord = UIDataManager.Instance.role.RoleInfo.MaxFloorNum / 5;
        if (oldCoord >= items.Count) oldCoord = items.Count -1;
        itemClik(items[oldCoord]);
        var x = 1.58124f - 200 * oldCoord;
        x = x < -1370.7f ? -1370.7f : x;
        LeanTween.moveLocalX(panel, x, 0.4f);
        LeanTween.value(panel, value, panel.GetComponent<UIPanel>().clipOffset.x, -x, 0.4f);
    }

    void showItem(List<ZhenConfig> value)
    {
        int count = value.Count;
        // Groups of five are taken in order, and a tail shorter than five is ignored: 23 entries
        // fill items 0 to 3 and leave out the last three. Items beyond the last group keep their
        // previous VO. With 55 or more entries, the method returns from inside the loop before
        // selecting item 0.
        for (int i = 0; i < count / 5; i++)
        {
            if (i > 9)
                return;
            // This local list hides the items field, which is why the next line uses this.items.
            List<ZhenConfig> items = value.GetRange(i * 5, 5);
            this.items[i].VO = items;
        }
        itemClik(items[0]);
    }

    void showPrize(List<ZhenConfig> value)
    {
        int cion = 0;
        int diamond = 0;
        int exp = 0;
        foreach (var config in value)
        {
            // A stage with a null Drop is skipped entirely, so its Coin is not added either.
            if (config.Drop == null)
                continue;
            RewardForShow show = UIDataManager.Instance.GetRewardFromString(config.Drop.DropStForShow);
            diamond +=show.Diamond;
            cion += config.Coin;
        }
        if (diamond > 0)
        {
            tianfuLab.text = diamond.ToString();
        }
        else
        {
            tianfuLab.text = "0";
        }

        // The coin label is only written when the total is positive; a zero total leaves the
        // label's previous text.
        if (cion > 0)
        {
            this.coinLab.text = cion.ToString();
        }
    }

    void showClearStagePrize(ZhenConfig config)
    {
        // All four slots are hidden first, so a null AllDropStr leaves them all hidden.
        foreach (var rewardItem in this.rewardItems)
        {
            rewardItem.Show(false);
        }
        if (config.AllDropStr == null)
        {
            return;
        }
        RewardForShow reward = UIDataManager.Instance.GetRewardFromString(config.AllDropStr.DropStForShow);
        int i = 0;
        // Slots fill in order: cards first, then fragments, then kill books, until all four slots
        // are used.
        if (reward.CardDic.Count != 0)
        {
            var a = 0;
            foreach (var card in reward.CardDic.Keys)
            {
                // Each key is split on an ASCII or full-width comma into a name and a quality
                // number. The index a walks Keys in the same order as the foreach, so temp always
                // belongs to the current key.
                var temp = reward.CardDic.Keys.ToList()[a++].Split(new[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                var name = temp[0];
                var quality = Convert.ToInt32(temp[1]);
                HeroConfig cardInfo = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                string quaStr = "C" + cardInfo.CardId + DataSource.GetImageInfo(quality);

                if (i > rewardItems.Count - 1)
                    return;
                PataRewardItem cardItem = rewardItems[i];
                cardItem.Show(true);
                cardItem.debris.SetActive(false);
                cardItem.iconSprite.spriteName = quaStr;
                cardItem.iconBg.spriteName = "kuang" + (cardInfo.ShowValue + 1);
                TipsManger.Instance.RegisterTips(cardItem.iconSprite.cachedGameObject, cardInfo, new Vector3(1, 300, 0), TipsManger.Layer.NORMAL);
                i++;
            }

        }
        if (reward.FragDic.Count != 0)
        {
            foreach (var fragment in reward.FragDic.Keys)
            {
                var fragmentName = fragment;
                HeroConfig cardInfo = UIDataManager.Instance.GetHeroBaseConfigByName(fragmentName);
                // A fragment with no hero config is logged and skipped without using a slot.
                if (cardInfo == null)
                {
                    Log.Wsy("无此碎片数据：" + fragmentName);
                    continue;

                }
                int quality2 = cardInfo.lvData[0].Quality;
                // When Config.GetIsFirstCardName holds for the fragment, a base quality of 4 is
                // shown as 5.
                if (Config.GetIsFirstCardName(fragmentName) && quality2 == 4) quality2 = 5;
                string quaStr = "C" + cardInfo.CardId + DataSource.GetImageInfo(quality2);
                if (i > rewardItems.Count - 1)
                    return;
                PataRewardItem cardItem = rewardItems[i];
                cardItem.Show(true);
                cardItem.debris.SetActive(true);

                cardItem.iconSprite.spriteName = quaStr;

                cardItem.iconBg.spriteName = "kuang" + (cardInfo.ShowValue + 1);
                FragmentConfig fragConfig = UIDataManager.Instance.GetFragmentConfigByName(fragmentName);
                TipsManger.Instance.RegisterTips(cardItem.iconSprite.cachedGameObject, fragConfig, new Vector3(1, 300, 0), TipsManger.Layer.NORMAL);
                i++;
            }
        }

        if (reward.Killbook.Count != 0)
        {
            foreach (var item in reward.Killbook.Keys)
            {
                var killBook = UIDataManager.Instance.GetKillBookConfig(item);
                // Each loop checks that a slot is free; display stops once all four slots
                // are used.
                if (i > rewardItems.Count - 1)
                    return;

                PataRewardItem rewardItem = rewardItems[i];
                rewardItem.Show( true);
                rewardItem.debris.SetActive(false);
                // Kill books take their icon name from _id and always use the kuang1 background.
                rewardItem.iconSprite.spriteName = "T" + killBook._id;
                rewardItem.iconBg.spriteName = "kuang1";
                TipsManger.Instance.RegisterTips(rewardItem.iconSprite.cachedGameObject, killBook, new Vector3(1, 300, 0), TipsManger.Layer.NORMAL);
                i++;
            }


        }

    }

}

/// <summary>
/// Holds one reward slot's icon, frame background and Debris marker, each found by child name;
/// showClearStagePrize turns Debris on only for fragments.
/// </summary>
public class PataRewardItem : BaseView
{
    public UISprite iconSprite;
    public UISprite iconBg;
    public GameObject debris;

    public PataRewardItem(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
        iconBg = mTrans.Find("IconBg").GetComponent<UISprite>();
        debris = mTrans.Find("Debris").gameObject;
    }
}
