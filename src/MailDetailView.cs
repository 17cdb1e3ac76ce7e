/*
 * Fills a mail or notice detail panel from a NoticeConfig and forwards its button clicks to a
 * listener by GameObject name. InitStatic must run first. It caches the labels, the two buttons,
 * the message box and exactly seven reward slots, which SetVO then addresses by fixed index. SetVO
 * parses the reward string through UIDataManager, shows one slot for each non-zero reward kind,
 * and registers hover tips on the card and fragment slots. MyMsgBoxShow overlays a two-button
 * prompt, and those buttons report through the same onClickBtn delegate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class MailDetailView :BaseView{
    /// <summary>
    /// Holds the last config passed to SetVO; a null call leaves it unchanged.
    /// </summary>
    public NoticeConfig vo;
    /// <summary>
    /// Receives the clicked object's name, such as Close, GetReward, MsgBoxBtn1 or MsgBoxBtn2, so
    /// renaming those scene objects changes what listeners see.
    /// </summary>
    public StringDelegate onClickBtn;

    private GameObject closeBtn;
    private GameObject getRewardBtn;
    public UILabel getRewardBtnLabel;
    private UILabel titleLabel;
    private UILabel contentLabel;
    private UILabel senderLabel;
    private UIGrid rewardGrid;

    public GameObject MyMsgBox;
    public UILabel MsgBoxLabel;
    public GameObject MsgBoxBtn1;
    public UILabel MsgBoxBtn1Label;
    public GameObject MsgBoxBtn2;
    public UILabel MsgBoxBtn2Label;


    public MyEnum myEnum;
    private List<RewardGrid> rewards;

    public MailDetailView(GameObject go) :base(go) { }

    protected override void InitStatic() {
        titleLabel = mTrans.Find("Title").gameObject.GetComponent<UILabel>();
        contentLabel = mTrans.Find("ClipPanel/Label_Content").gameObject.GetComponent<UILabel>();
        senderLabel = mTrans.Find("ClipPanel/Label_Sender").gameObject.GetComponent<UILabel>();

        closeBtn = mTrans.Find("Btns/Close").gameObject;
        getRewardBtn = mTrans.Find("Btns/GetReward").gameObject;
        getRewardBtnLabel = getRewardBtn.transform.Find("Label").GetComponent<UILabel>();

        MyMsgBox = mTrans.Find("MyMsgBox").gameObject;
        MsgBoxLabel = mTrans.Find("MyMsgBox/MsgBoxLabel").GetComponent<UILabel>();
        MsgBoxBtn1 = mTrans.Find("MyMsgBox/MsgBoxBtn1").gameObject;
        MsgBoxBtn1Label = mTrans.Find("MyMsgBox/MsgBoxBtn1/Label").GetComponent<UILabel>();
        MsgBoxBtn2 = mTrans.Find("MyMsgBox/MsgBoxBtn2").gameObject;
        MsgBoxBtn2Label = mTrans.Find("MyMsgBox/MsgBoxBtn2/Label").GetComponent<UILabel>();


        rewardGrid = mTrans.Find("Rewards").GetComponent<UIGrid>();
        this.rewards = new List<RewardGrid>();
        // Creates slots Good_0 to Good_6; SetVO uses indices 0 to 6 directly, so all seven
        // children must exist.
        for (int i = 0; i < 7; i++) {
            var item = new RewardGrid(mTrans.Find("Rewards/Good_" + i).gameObject);
            rewards.Add(item);
        }
    }

    protected override void AddEvent() {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(getRewardBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(MsgBoxBtn1).onClick = OnBtnClicked;
        MouseClickEvent.Get(MsgBoxBtn2).onClick = OnBtnClicked;
    }

    /// <summary>
    /// Forwards only the object name; with no listener assigned, the click is dropped.
    /// </summary>
    private void OnBtnClicked(GameObject source) {
        if (onClickBtn != null) {
            onClickBtn(source.name);
        }
    }
    /// <summary>
    /// Shows the prompt and records tabMyEnum in myEnum; the prompt stays visible until a listener
    /// hides MyMsgBox.
    /// </summary>
    public void MyMsgBoxShow(string MsgBoxLabel1, string MsgBoxBtn1Label1, string MsgBoxBtn2Label1, MyEnum tabMyEnum) {
        MyMsgBox.SetActive(true);
        MsgBoxBtn1Label.text = MsgBoxBtn1Label1;
        MsgBoxBtn2Label.text = MsgBoxBtn2Label1;
        MsgBoxLabel.text = MsgBoxLabel1;
        this.myEnum = tabMyEnum;
    }

    public void SetVO(NoticeConfig vo) {
        // A null config returns before anything is cleared, so the panel keeps its previous
        // contents.
        if (vo == null) {
            return;
        }
        // Tips from the previous mail are removed from every slot first, because only the card and
        // fragment slots register them again below.
        foreach (var grid in rewards) {
            TipsManger.Instance.RemoveTips(grid.cachedGO);
        }
        this.vo = vo;
        titleLabel.text = vo.Title;
        contentLabel.text = vo.Content;
        senderLabel.text = vo.Name;

        RewardForShow reward = UIDataManager.Instance.GetRewardFromString(vo.GitSt);

        // Each slot follows the same pattern: fill it only when its amount is non-zero, then show
        // or hide it. A zero-coin reward therefore hides slot 0 even if it held coins before.
        bool coin = reward.Coin != 0;
        if (coin) {
            rewards[0].countTip = "金币";
            rewards[0].SetInfo(reward.Coin);
        }
        rewards[0].Show(coin);

        bool diamond = reward.Diamond != 0;
        if (diamond) {
            rewards[1].countTip = "元宝";
            rewards[1].SetInfo(reward.Diamond);
        }
        rewards[1].Show(diamond);

        bool isCard = reward.CardDic.Count != 0;
        if (isCard) {
            // Only the first card entry is used. Its key is split on an ASCII or full-width comma,
            // so a key of the form X,3 yields hero name X and image id 3, which Convert.ToInt32
            // parses.
            var cardInfo = reward.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
            var heroName = cardInfo[0];
            var imageId = System.Convert.ToInt32(cardInfo[1]);

            var heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(heroName);

            // The sprite name joins C, the hero's CardId and the image info for the parsed id.
            string cardName = "C" + heroConfig.CardId + DataSource.GetImageInfo(imageId);

            var num = reward.CardDic.Values.ToList()[0];
            rewards[2].SetInfo(cardName, num);
            TipsManger.Instance.RegisterTips(rewards[2].cachedGO, heroConfig, Vector3.zero, TipsManger.Layer.NORMAL);
        }
        rewards[2].Show(isCard);

        bool fatigue = reward.Fatigue != 0;
        if (fatigue) {
            rewards[3].SetInfo(reward.Fatigue);
        }
        rewards[3].Show(fatigue);

        bool exp = reward.Exp != 0;
        if (exp) {
            rewards[4].SetInfo(reward.Exp);
        }
        rewards[4].Show(exp);

        bool isFrag = reward.FragDic.Count != 0;
        if (isFrag) {
            var heroName = reward.FragDic.Keys.ToList()[0];
            var heroConfig = UIDataManager.Instance.GetHeroBaseConfigByName(heroName);

            // Fragment keys carry no image id, so the hero's first level entry supplies the
            // quality used for the sprite.
            string cardName = "C" + heroConfig.CardId + DataSource.GetImageInfo(heroConfig.lvData[0].Quality);
            rewards[5].SetInfo(cardName, reward.FragDic.Values.ToList()[0]);
            var frags = UIDataManager.Instance.GetFragmentConfigByName(heroName);
            TipsManger.Instance.RegisterTips(rewards[5].cachedGO, frags, Vector3.zero, TipsManger.Layer.NORMAL);
        }
        rewards[5].Show(isFrag);

        bool crusadeCount = reward.WinCount != 0;
        if (crusadeCount) {
            rewards[6].SetInfo(reward.WinCount);
        }
        rewards[6].Show(crusadeCount);

        // Flags the grid to reposition its children after slot visibility has changed.
        rewardGrid.repositionNow = true;

        // A read mail, or one with an empty reward string, gets the same label the mediator sets
        // after a claim; any other mail gets the claim label.
        if (vo.IsRead || string.IsNullOrEmpty(vo.GitSt)) {
            getRewardBtnLabel.text = "关闭";
        } else {
            getRewardBtnLabel.text = "领取";
        }
    }



    public enum MyEnum{
        store,
        bag,
    }
}
