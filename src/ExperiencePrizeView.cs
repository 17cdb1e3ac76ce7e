/*
 * Fills the reward popup with up to three reward slots for the stage just played. Show(true) runs
 * setPrize, which hides every slot and then fills them left to right in a fixed order: coin and
 * stage currency from DataSource.CurrentEnemyZhen, then the first card and first fragment from
 * DataSource.RewardForShow. The take button only hides the popup. The constructor stores itself in
 * the static Instace, so it holds the most recently built instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ExperiencePrizeView : BaseView {
    public static ExperiencePrizeView Instace;
    private GameObject takeBtn;
    public UILabel titleLab;
    List<UILabel> rewardLabs;
    List<UISprite> rewardIcons;
    List<GameObject> itemGamObject;
    List<UISprite> rewardBg;
    public static ZhenConfig curCofing;
    public ExperiencePrizeView(GameObject go)
        : base(go) {
        Instace = this;
    }
    protected override void InitStatic() {
        takeBtn = mTrans.Find("Button").gameObject;
        titleLab = mTrans.Find("Gos/Label_Title").GetComponent<UILabel>();
        rewardLabs = new List<UILabel>();
        rewardIcons = new List<UISprite>();
        rewardBg = new List<UISprite>();
        itemGamObject = new List<GameObject>();
        // Slots Good_0 to Good_2 are cached into four parallel lists sharing the same index.
        for (int i = 0; i < 3; i++) {
            itemGamObject.Add(mTrans.Find("Rewards/Good_" + i).gameObject);
            rewardLabs.Add(mTrans.Find("Rewards/Good_" + i + "/Label_Count").GetComponent<UILabel>());
            rewardIcons.Add(mTrans.Find("Rewards/Good_" + i + "/Sprite_Icon").GetComponent<UISprite>());
            rewardBg.Add(mTrans.Find("Rewards/Good_" + i + "/Sprite_BG").GetComponent<UISprite>());

        }
    }
    protected override void AddEvent() {
        MouseClickEvent.Get(takeBtn).onClick = btnsHander;
    }

    void btnsHander(GameObject source) {
        switch (source.name) {
            case "Button":
                Show(false);
                break;
        }
    }
    public override void Show(bool isShow) {
        base.Show(isShow);
        if (isShow) {
           setPrize();
        }

    }
    public void setPrize() {
        for (int i = 0; i < 3; i++) {
            itemGamObject[i].SetActive(false);
        }

        RewardForShow currentRewardDto = DataSource.RewardForShow;
        // index is the next free slot; each reward kind that is present takes it and advances it,
        // so absent kinds leave no gap.
        int index = 0;
        int coin = DataSource.CurrentEnemyZhen.Coin;
        int ExperienceMoney = DataSource.CurrentEnemyZhen.Lilian;
        if (coin > 0) {
            rewardIcons[index].spriteName = "coin1";
            rewardLabs[index].text = "金币X" + coin;
            rewardBg[index].alpha = 0;
            itemGamObject[index].SetActive(true);
            index++;
        }
        if (ExperienceMoney > 0) {
            rewardIcons[index].spriteName = "lilianbi";
            rewardLabs[index].text = "历练币X" + ExperienceMoney;
            rewardBg[index].alpha = 0;
            itemGamObject[index].SetActive(true);
            index++;
        }
        var key1 = currentRewardDto.CardDic.Count != 0;
        if (key1) {
            // Only the first card key is used. It is split on an ASCII or full-width comma into
            // name and level, so "Name,3" gives level 3, which GetImageInfo turns into the sprite
            // suffix after C plus the CardId.
            var cardinfo = currentRewardDto.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
            string cardname = cardinfo[0];
            int lev = System.Convert.ToInt32(cardinfo[1]);
            HeroConfig hero_config = UIDataManager.Instance.GetHeroBaseConfigByName(cardname);
            string str = "C" + hero_config.CardId + DataSource.GetImageInfo(lev);
            rewardIcons[index].spriteName = str;
            rewardBg[index].alpha = 0;
            itemGamObject[index].SetActive(true);
            rewardLabs[index].text = cardname;
            index++;
        }

        var key2 = currentRewardDto.FragDic.Count != 0;
        if (key2 && index < itemGamObject.Count) {
            var fragname = currentRewardDto.FragDic.Keys.ToList()[0];
            HeroConfig hero_config = UIDataManager.Instance.GetHeroBaseConfigByName(fragname);
            // The fragment sprite uses the quality of the hero's first lvData entry, and only this
            // slot keeps a visible background.
            string str = "C" + hero_config.CardId + DataSource.GetImageInfo(hero_config.lvData[0].Quality);
            rewardIcons[index].spriteName = str;
            // Four reward kinds fit three slots; if all are present, the fragment is not shown.
            rewardBg[index].alpha = 1;
            itemGamObject[index].SetActive(true);
            rewardLabs[index].text = fragname + "碎片";
            index++;
            FragmentConfig config = UIDataManager.Instance.GetFragmentConfigByName(fragname);
        }

    }


}
