/*
 * Main stage map panel: ten stage items on one scrollable chapter, each with a reward box, plus
 * the rule panel and the detail, reward and reward-tip popups it creates in InitStatic. Button
 * clicks are passed by name through onClickBtn to the mediator, while item and box clicks are
 * handled here. setStage, driven by the role's progress, unlocks items, sets fog and box sprites
 * and places a floating tip; setTips moves that tip to a finished stage's box and marks it pending
 * in showTipsStage until showRewad plays its opening animation. Stage data is fetched on first
 * Show and replaced on restart through setData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class ExperienceView : BasePanel {
    private const int taotalStage = 10;
    private const int mapTotal = 1;
    public StringDelegate onClickBtn;
    private GameObject closeBtn;
    public GameObject Rule;
    public GameObject ruleBtn;
    public GameObject reStartbtn;
    public GameObject ruleCloseBtn;
    public GameObject changeBtn;
    public UILabel experienceNumLab;
    public UILabel experienceMoneyLab;
    public GameObject tips;
    public List<GameObject> items = new List<GameObject>();
    public List<GameObject> rewardBoxs = new List<GameObject>();
    public List<UILabel> rewardLabs = new List<UILabel>();
    private ExperiencePrizeView experiencePrizeView;
    private ExperienceDetailView experienceDetailView;
    private ExperienceRewardlTipsView experienceRewardlTipsView;

    /// <summary>
    /// Ten x,y local positions read with float.Parse: postionArr is indexed by stage - 1 for a
    /// pending reward tip, stagePostionArr by stage for the next-stage tip.
    /// </summary>
    private string[] postionArr = new string[] { "-339.5,95.5", "-150.1,199.6", "41.4,2.8", "252.9,75.8", "455.3,90.5", "687.6,12", "843,161.3", "1088.7,208.7", "1253.5,65.6", "984,-44.4" };
    private string[] stagePostionArr = new string[] { "-233,-14.8", "-339.5,206", "-61.4,102.2", "207.5,2.8", "350.8,204.3", "553.5,48.9", "775.6,110.1", "953.14,208.7", "1253.5,190.8", "1137.2,2" };

    private List<ZhenConfig> data;
    private List<GameObject> mapObjects;
    private bool showRewardtips = false;
    /// <summary>
    /// 1-based stage whose box is waiting to be opened, or -1 when none is.
    /// </summary>
    private int showTipsStage = -1;
    private int onePage = 10;
    /// <summary>
    /// Stage numbers whose reward boxes use the gold sprites; all others use silver.
    /// </summary>
    private int[] numArr = new int[] { 3, 6, 10 };
    public UIPanel drawPanel;
    public List<GameObject> miwu;
    private Vector3 targetPos;
    private Vector3 targetClipOffset;
    private int curStage = 0;
    public ExperienceView(GameObject go)
        : base(go) {
    }
    protected override void InitStatic() {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        Rule = mTrans.Find("Rule").gameObject;
        reStartbtn = mTrans.Find("Level/Reword/Button_Restart").gameObject;
        ruleBtn = mTrans.Find("Level/Reword/Button_Rule").gameObject;
        ruleCloseBtn = mTrans.Find("Rule/Button_Close").gameObject;
        changeBtn = mTrans.Find("Level/Reword/Button_Change").gameObject;
        experienceMoneyLab = mTrans.Find("Level/Reword/ExperienceCoin/value").GetComponent<UILabel>();
        experienceNumLab = mTrans.Find("Level/Reword/ExperienceNum/value").GetComponent<UILabel>();
        mapObjects = new List<GameObject>();
        for (int i = 1; i < mapTotal + 1; i++) {
            mapObjects.Add(mTrans.Find("Level/ClipView/Panel/Chapter" + i).gameObject);
        }
        for (int i = 0; i < taotalStage; i++) {
            // With onePage 10 and ten stages, index is always 1 and index2 equals i, so stage i
            // maps to Chapter1/Sections/item{i}; i = 7 gives item7. Each item's Sprite0 child is
            // its reward box and opens showRewad.
            int index = i / onePage + 1;
            int index2 = i - (index - 1) * 8;

            items.Add(mTrans.Find("Level/ClipView/Panel/Chapter" + index + "/Sections/item" + (index2)).gameObject);

            rewardBoxs.Add(mTrans.Find("Level/ClipView/Panel/Chapter" + index + "/Sections/item" + (index2) + "/Sprite0").gameObject);
            MouseClickEvent.Get(mTrans.Find("Level/ClipView/Panel/Chapter" + index + "/Sections/item" + (index2) + "/Sprite0").gameObject).onClick = showRewad;
        }

        tips = mTrans.Find("Level/ClipView/Panel/Tips").gameObject;
        NGUITools.SetActive(tips, false);
        experiencePrizeView = new ExperiencePrizeView(mTrans.Find("Reward").gameObject);
        experienceDetailView = new ExperienceDetailView(mTrans.Find("Detail").gameObject);
        experienceDetailView.Show(false);
        experienceRewardlTipsView = new ExperienceRewardlTipsView(mTrans.Find("RewardTips").gameObject);
        experienceRewardlTipsView.Show(false);
        drawPanel = mTrans.Find("Level/ClipView/Panel").GetComponent<UIPanel>();

        miwu = new List<GameObject>();
        for (int i = 1; i < 3; i++) {
            miwu.Add(mTrans.Find("Level/ClipView/Panel/Miwu/Miwu" + i).gameObject);
        }
        // The starting scroll position and clip offset are saved so ResetPanelPos can scroll back
        // after a restart.
        targetPos = drawPanel.cachedTransform.localPosition;
        targetClipOffset = drawPanel.clipOffset;
    }
    protected override void AddEvent() {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(reStartbtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(ruleBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(ruleCloseBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(changeBtn).onClick = OnBtnClicked;
        foreach (var t1 in items)
        {
            MouseClickEvent.Get(t1).onClick = OnItemClicked;
        }
        
    }

    void OnBtnClicked(GameObject source) {
        if (onClickBtn != null) {
            onClickBtn(source.name);
        }
    }
    /// <summary>
    /// The clicked item's position in items picks the ZhenConfig and the 1-based stage sent to the
    /// server. CurrentEnemyZhen and the battle mode are set first because
    /// ExperienceDetailView.setInfo reads CurrentEnemyZhen inside the callback. A click while the
    /// detail popup is shown sends no request.
    /// </summary>
    void OnItemClicked(GameObject source) {
        int index = items.IndexOf(source);
        DataSource.CurrentEnemyZhen = data[index];
        GameManager.GAMEMODE = GameManager.GameMODE.EXPERIENCE;
        SceneControl.Instance.battleType = SceneControl.BattleType.Experience;
        if (!experienceDetailView.show) {
            UITool.ShowLoading();
            Cmds1.GetLiLianCardsInfo(index + 1, delegate(Dictionary<int, List<LiLianCardInfoConfig>> list) {
                UITool.ShowLoading(false);
                DataSource.LilianCardInfoConfig = list;
                experienceDetailView.setInfo(index + 1);
                return;
            }
                 );

        }

    }
    public override void Show(bool isShow) {
        base.Show(isShow);
        if (isShow) {
            // Stage data is fetched only once; later opens reuse it until setData replaces it.
            if (data == null) {
                Cmds1.GetAllLiLianList(delegate(List<ZhenConfig> list) {
                    UITool.ShowLoading(false);
                    setData = list;
                    return;
                }
                     );
            }
            // A box still pending from a win is opened as soon as the panel shows, since showRewad
            // on the pending box plays the animation and clears it.
            if (showTipsStage != -1) {
                showRewad(rewardBoxs[showTipsStage - 1]);
            }

        } else {
         
        }

    }

    public List<ZhenConfig> setData
    {
        get { return data; }
        // Every assigned config gets the same Name and Describest text.
        set {
            data = value;
            foreach (var t1 in data)
            {
                t1.Name = "历练";
                t1.Describest = "历练可以获取更多的历练币哦";
            }
        }
    }
    public void setStage(int stage) {
        curStage = stage;
        setStageTips(stage);
        // maxPage is (stage + 1) / 10 + 1, so stage 4 gives 1; with one chapter, Chapter1 stays
        // active for any stage of 0 or more.
        int maxPage = (stage +1)/ onePage + 1;
        for (int i = 0; i < mapTotal; i++) {
            mapObjects[i].SetActive((i + 1) <= maxPage ? true : false);
        }

        for (int i = 0; i < taotalStage; i++) {
            // Items 0 through stage are clickable and white, later ones grey with their collider
            // off; stage 3 unlocks the first four.
            if (i < stage + 1) {
                items[i].GetComponent<BoxCollider>().enabled = true;
                items[i].GetComponent<UISprite>().color = Color.white;
            } else {
                items[i].GetComponent<BoxCollider>().enabled = false;
                items[i].GetComponent<UISprite>().color = Color.gray;
            }

        }
        foreach (GameObject t in miwu)
        {
            t.SetActive(false);
        }
        // Fog: Miwu1 below stage 3, Miwu2 for stages 3 to 5, and none from 6 on.
        if (stage < 3) {
            miwu[0].SetActive(true);
        } else if (stage >= 3 && stage < 6) {
            miwu[1].SetActive(true);
        }
        setBoxtakeStation(stage);
    }

    public void showRule(bool value) {
        NGUITools.SetActive(Rule, value);
    }

   

    public void setExperienceCoin(int value) {
        experienceMoneyLab.text = value + "";
    }

    public void setExperienceNum(int value) {
        experienceNumLab.text = value + "";
    }
    public void setTips(int stage) {
        // Setting this flag makes setStageTips return early, so the tip stays on the reward box
        // until showRewad clears it.
        showRewardtips = true;
        NGUITools.SetActive(tips, true);
        // stage is 1-based and must be 1 to 10, since it indexes postionArr and rewardBoxs at
        // stage - 1. The tip tweens down from 30 units above the parsed position.
        string[] str = postionArr[stage-1].Split(new char[] { ',' });
        Vector3 temp = new Vector3(float.Parse(str[0]), float.Parse(str[1]),0);
        tips.transform.localPosition = temp;
        tips.GetComponent<TweenPosition>().from =new Vector3(temp.x,temp.y+30,0);
        tips.GetComponent<TweenPosition>().to = temp;

        rewardBoxs[stage - 1].GetComponent<UISprite>().spriteName = numArr.Contains(stage) ? "1_0004_gold2" : "1_0005_silver2";
        showTipsStage = stage;
    }
    public void setStageTips(int stage) {
        if (showRewardtips) {
            return;
        }
        // When stage equals the array length, ten, no next stage exists and the tip is left as it
        // is.
        if (stage == stagePostionArr.Length) {
            return;
        }
        NGUITools.SetActive(tips, true);
        Log.Cly("stage:" + stage,"");
        string[] str = stagePostionArr[stage].Split(new char[] { ',' });
        Vector3 temp = new Vector3(float.Parse(str[0]), float.Parse(str[1]), 0);
        tips.transform.localPosition = temp;
        tips.GetComponent<TweenPosition>().from = new Vector3(temp.x, temp.y + 30, 0);
        tips.GetComponent<TweenPosition>().to = temp;
    }


    public void ResetPanelPos() {
        drawPanel.cachedTransform.localPosition = targetPos;
        drawPanel.clipOffset = targetClipOffset;
    }

   private void setBoxtakeStation(int stage) {
        Log.Cly(stage,"");
        // Boxes before stage get the suffix-3 sprite and the rest the suffix-1 sprite, gold or
        // silver by numArr. The pending box is set to its suffix-2 sprite after the loop, so it
        // overrides the plain one.
        for (int i = 0, imax = rewardBoxs.Count; i < imax; i++) {
            if (i < stage) {
                rewardBoxs[i].GetComponent<UISprite>().spriteName = numArr.Contains(i + 1) ? "1_0002_gold3" : "1_0003_silver3";
            } else {
                rewardBoxs[i].GetComponent<UISprite>().spriteName = numArr.Contains(i + 1) ? "1_0001_gold1" : "1_0000_silver1";
            }

        }
        if (showTipsStage != -1) {
            rewardBoxs[showTipsStage - 1].GetComponent<UISprite>().spriteName = numArr.Contains(showTipsStage) ? "1_0004_gold2" : "1_0005_silver2";
        }
    }

    void showRewad(GameObject source) {
        int index = rewardBoxs.IndexOf(source);

        // Clicking any box other than the pending one only informs: with curStage 4, box 2 (index
        // 1) gives a float message, while box 6 opens the coin tip for that stage's config.
        if (showTipsStage!=(index+1))
        {
            if (curStage >index ) {
                UITool.ShowFloatMsg("已经领取");
            } else {
                experienceRewardlTipsView.showTips(setData[index]);
            }
            return;
        }
     
        // Opening the pending box plays its animation, clears the pending state and the tip, then
        // shows the next-stage tip for curStage, which now runs because showRewardtips is false.
        source.GetComponent<BoxMoveAnimator>().startRatoion();
        showRewardtips = false;
        NGUITools.SetActive(tips, false);
        showTipsStage=-1;
        setStageTips(curStage);
    }



}
