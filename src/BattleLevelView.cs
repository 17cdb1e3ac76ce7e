/*
 * Drives the battle level-select screen, which has 12 chapter pages of 8 stages each, in a normal
 * mode and a hard mode. Stored progress (last chapter and last stage, read per mode) decides which
 * stages are enabled or greyed out, which chapter maps are visible and where the panel is
 * centered. Hard chapters are stored as 51 to 62 and mapped onto the same 12 chapter views by
 * subtracting 50 or 51. The visible chapter is worked out from the panel's scroll offset, and
 * every refresh after a move starts from the centering callback. Show rebuilds the whole view in a
 * fixed order: reward badge, tips, buttons, mode toggles, progress, guide and task jump.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class BattleLevelView : BaseView
{
    /// <summary>
    /// Stage count per chapter; a stored last stage equal to this means the chapter is fully
    /// cleared.
    /// </summary>
    public const int sectionMax = 8;//关卡最大值
    /// <summary>
    /// Number of chapter views built in InitStatic; hard chapters reuse the same 12 views.
    /// </summary>
    public const int chapterMax = 12;//章节最大值
    private GameObject JYBG;
    private GameObject PTBG;
    /// <summary>
    /// Set in the constructor so ShowPassReward and other callers can reach the live view through
    /// the class.
    /// </summary>
    public static BattleLevelView instace;
    private LimitConfig limitConfig;
    public List<string> RewardStrList;
    public List<string> RewardSpList;
    public StarPasssConfig StarPasssConfig;
    public BattlePassReward PassReward;
    public GameObject PassRewardBtn, NormalBtn, HardBtn;

    public UILabel StarGetAmount;
    public GameObject IgnoreBox1;
    /// <summary>
    /// Target chapter taken from the task data on Show; a value above 50 is treated as a hard
    /// chapter, e.g. 53 targets hard view index 2.
    /// </summary>
    public int Chapter = 0;
    private bool firstOpen = true;
    /// <summary>
    /// Chapter seen at the end of the last centering callback; starting at -1 ensures the first
    /// callback always refreshes.
    /// </summary>
    private int mychapter = -1;
    public GameObject shouzhi;
    public GameObject IgnorgeBox;
    public List<int> star;
    public int step = 0;
    public int taskToBattle;
    public ClipView clipView;
    public List<newChapterView> chapterList;
    /// <summary>
    /// One-based chapter currently under the view, derived from how far the panel has scrolled from
    /// startPos at 990 units per page. Example: an offset of 1980 gives 1980/990+1 = 3, and an
    /// offset of 1500 gives 2.515, truncated to 2.
    /// </summary>
    public int chapter
    {
        get
        {
            return (int)(Mathf.Abs(panelTrans.localPosition.x - startPos) / 990 + 1);
        }
    }
    private List<UIToggle> itemToggle;
    private List<UISprite> itemBackground;
    private List<GameObject> itemBtns;
    private List<GameObject> chapterMaps;
    private Transform panelTrans;
    //关卡列表的初始位置
    public float startPos;
    private GameObject BtnLeft;
    private GameObject BtnRight;
    public GameObject guide0;
    public GameObject guide1;
    private GameObject currSelect;
    public UISprite title;
    private List<GameObject> starlist;
    private int selectItemIndex;
    /// <summary>
    /// Chapter and stage to select next, as (chapter, stage), both one-based.
    /// </summary>
    private Vector2 selectLevel;
    private bool isLoading;
    /// <summary>
    /// Looks up every child once and builds the 12 chapter views and 8 section items. It must run
    /// before AddEvent and Show, which use these references without null checks.
    /// </summary>
    protected override void InitStatic()
    {
        PTBG = mTrans.Find("Title/PTBG").gameObject;
        JYBG = mTrans.Find("Title/JYBG").gameObject;

        PassReward = mTrans.Find("PassReward").GetComponent<BattlePassReward>();
        PassRewardBtn = mTrans.Find("ModeBtn/Reword/RewardSprite").gameObject;
        NormalBtn = mTrans.Find("ModeBtn/NormalBtn").gameObject;
        HardBtn = mTrans.Find("ModeBtn/HardBtn").gameObject;

        StarGetAmount = mTrans.Find("ModeBtn/Reword/StarAmount").GetComponent<UILabel>();
        IgnoreBox1 = mTrans.Find("IgnoreBox1").gameObject;

        shouzhi = mTrans.Find("Guide0/Sprite").gameObject;
        IgnorgeBox = mTrans.Find("IgnoreBox").gameObject;
        title = mTrans.Find("Title/Title").GetComponent<UISprite>();

        BtnLeft = mTrans.Find("Title/BtnShow/Btn_Left").gameObject;
        BtnRight = mTrans.Find("Title/BtnShow/Btn_Right").gameObject;

        guide0 = mTrans.Find("Guide0").gameObject;
        guide1 = mTrans.Find("Guide1").gameObject;
        chapterList = new List<newChapterView>();
        panelTrans = this.mTrans.Find("ClipView/Panel");
        startPos = panelTrans.localPosition.x;
        // Shared static reference so every newChapterView can center itself on the same panel.
        newChapterView.centerOnChild = panelTrans.GetComponent<UICenterOnChild>();
        chapterMaps = new List<GameObject>();
        for (int i = 0; i < chapterMax; i++)
        {
            chapterMaps.Add(panelTrans.Find("Chapter" + i).gameObject);
            // Chapter views take one-based numbers, so view i has number i+1, and code indexes
            // chapterList with number-1.
            chapterList.Add(new newChapterView(chapterMaps[i], i + 1));
        }

        itemBackground = new List<UISprite>();
        itemBtns = new List<GameObject>();
        itemToggle = new List<UIToggle>();
        for (int i = 0; i < 8; i++)
        {
            itemBtns.Add(mTrans.Find("ClipView/SectionPanel/Sections/item" + i).gameObject);
            itemBackground.Add(itemBtns[i].GetComponent<UISprite>());
            itemToggle.Add(itemBtns[i].GetComponent<UIToggle>());
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(BtnLeft).onClick = OnClickBtnLeft;
        MouseClickEvent.Get(BtnRight).onClick = OnClickBtnRight;
        MouseClickEvent.Get(NormalBtn).onClick = OnClickNormalBtn;
        MouseClickEvent.Get(HardBtn).onClick = OnClickHardBtn;
        MouseClickEvent.Get(PassRewardBtn).onClick = OnClickPassRewardBtn;

        // Fires after each centering animation, whether it came from a drag or from ShowCenter,
        // and is the single place where buttons, title, stars and reward badge follow the new
        // chapter.
        panelTrans.GetComponent<UICenterOnChild>().onFinished += OnDragFinished1;
    }
    /// <summary>
    /// 点击章节查看宝箱
    /// </summary>
    /// <param name="ob"></param>
    private void OnClickPassRewardBtn(GameObject ob)
    {
        // Reward configs key hard chapters by the view number plus 50. Viewing chapter 3 in hard
        // mode opens config chapter 53.
        switch (UIDataManager.Instance.Battle_Type)
        {
            case UIDataManager.BattleType.Normal:
                ShowPassReward(chapter);
                break;
            case UIDataManager.BattleType.Hard:
                ShowPassReward(chapter + 50);
                break;
        }
    }
    /// <summary>
    /// 展示星级宝箱奖励
    /// </summary>
    /// <param name="Pass_chapter"></param>
    public void ShowPassReward(int Pass_chapter)
    {
        // Fills at most three reward slots in a fixed order: coin, diamond, fatigue. Any zero
        // amount is skipped, so for a reward with coin and fatigue only, slot 0 gets coin, slot 1
        // gets fatigue and slot 2 is cleared.
        RewardStrList = new List<string>();
        RewardSpList = new List<string>();
        StarPasssConfig = UIDataManager.Instance.StarPasssConfigs.Find(c => c.Chapter == Pass_chapter);
        RewardForShow reward = UIDataManager.Instance.GetRewardFromString(StarPasssConfig.Goods);
        if (reward.Coin != 0)
        {
            RewardStrList.Add("金币:   " + reward.Coin);
            RewardSpList.Add("coin");
        }
        if (reward.Diamond != 0)
        {
            RewardStrList.Add("元宝:   " + reward.Diamond);
            RewardSpList.Add("gold");
        }
        if (reward.Fatigue != 0)
        {
            RewardStrList.Add("体力:   " + reward.Fatigue);
            RewardSpList.Add("tili");
        }
        for (int i = 0; i < RewardStrList.Count; i++)
        {
            PassReward.ItemLabels[i].text = RewardStrList[i];
            PassReward.ItemSprite[i].spriteName = RewardSpList[i];
        }
        // Clears the slots left over after the filled ones, up to the panel's three slots, so
        // entries from a previously shown chapter do not linger.
        for (int i = RewardStrList.Count; i < 3; i++)
        {
            PassReward.ItemLabels[i].text = string.Empty;
            PassReward.ItemSprite[i].spriteName = "null";
        }
        PassReward.RewardLabel.text = "达到 " + StarPasssConfig.Condition + "        可以领取";
        int starAmount=0;
        switch (UIDataManager.Instance.Battle_Type)
        {
            case UIDataManager.BattleType.Normal:
                // Pass_chapter is the config id here. Normal ids map to index id-1, hard ids to
                // id-51 (53 gives index 2), and the full id is passed so the view counts stars for
                // the right mode.
                starAmount= chapterList[Pass_chapter - 1].GetStarAmount(Pass_chapter);
                break;
            case UIDataManager.BattleType.Hard:
                starAmount = chapterList[Pass_chapter - 51].GetStarAmount(Pass_chapter);
                break;
        }
        // The panel receives the condition and current star count before it is shown, so it has
        // both values when the get button is pressed.
        PassReward.Condition = StarPasssConfig.Condition;
        PassReward.starAmount = starAmount;
        // Three outcomes: too few stars shows the panel, a chapter already claimed hides it and
        // shows a float message, and otherwise the panel is shown with its get button.
        if (starAmount < StarPasssConfig.Condition || UIDataManager.Instance.role.RoleInfo.RewardChapterList.Contains(Pass_chapter))
        {
            //星级不足或已经领取过
            if (starAmount < StarPasssConfig.Condition)
            {
                //不能领取
                PassReward.GetButton.gameObject.SetActive(true);
                PassReward.gameObject.SetActive(true);
            }
            else if (UIDataManager.Instance.role.RoleInfo.RewardChapterList.Contains(Pass_chapter))
            {
                PassReward.gameObject.SetActive(false);

                UITool.ShowFloatMsg("奖励已经领取");
            }
            else
            {
            }
        }
        else
        {
            //未领取
            PassReward.GetButton.gameObject.SetActive(true);
            PassReward.gameObject.SetActive(true);
        }
        PassReward.m_chapter = Pass_chapter;
        // Called on every path, including the already-claimed one, so opening a chest always
        // clears the guide step tied to this view.
        NewGuildManager.Instance.removeGuild(BattleLevelView.instace.cachedGO, true);
    }
    /// <summary>
    /// 设置宝箱展示情况
    /// </summary>
    /// <param name="m_chapter"></param>
    public void SetRewardStarShow(int m_chapter)
    {
        // Takes a one-based view chapter, not a config id. Hard mode adds 50 for the config, the
        // star count and the claimed check, but still uses view index m_chapter-1.
        switch (UIDataManager.Instance.Battle_Type)
        {
            case UIDataManager.BattleType.Normal:
                StarPasssConfig = UIDataManager.Instance.StarPasssConfigs.Find(c => c.Chapter == m_chapter);
                RewardForShow reward1 = UIDataManager.Instance.GetRewardFromString(StarPasssConfig.Goods);
                // Label reads stars/condition; for example, 15 stars against a condition of 24
                // shows "15/24" with the first chest sprite.
                StarGetAmount.text = string.Format("{0}/{1}", chapterList[m_chapter - 1].GetStarAmount(m_chapter), StarPasssConfig.Condition);
                // Badge sprite follows three states: condition not met, met and already claimed,
                // or met and still claimable.
                if (StarPasssConfig.Condition > chapterList[m_chapter - 1].GetStarAmount(m_chapter))
                {
                    PassRewardBtn.GetComponent<UISprite>().spriteName = "1_0001_gold1";
                }
                else
                {
                    PassRewardBtn.GetComponent<UISprite>().spriteName = UIDataManager.Instance.role.RoleInfo.RewardChapterList.Contains(m_chapter) ? "1_0002_gold3" : "1_0004_gold2";
                }
                break;
            case UIDataManager.BattleType.Hard:
                StarPasssConfig = UIDataManager.Instance.StarPasssConfigs.Find(c => c.Chapter == m_chapter +50);
                RewardForShow reward = UIDataManager.Instance.GetRewardFromString(StarPasssConfig.Goods);
                StarGetAmount.text = string.Format("{0}/{1}", chapterList[m_chapter - 1].GetStarAmount(m_chapter + 50), StarPasssConfig.Condition);
                if (StarPasssConfig.Condition > chapterList[m_chapter - 1].GetStarAmount(m_chapter + 50))
                {
                    PassRewardBtn.GetComponent<UISprite>().spriteName = "1_0001_gold1";
                }
                else
                {
                    PassRewardBtn.GetComponent<UISprite>().spriteName = UIDataManager.Instance.role.RoleInfo.RewardChapterList.Contains(m_chapter + 50) ? "1_0002_gold3" : "1_0004_gold2";
                }
                break;
        }
    }
    /// <summary>
    ///判断是否开启勇将通道
    /// </summary>
    public void OpenHard()
    {
        // The hard-mode button appears only while the role's limit dictionary holds the hard-stage
        // key.
        if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.HardStage))
        {
            HardBtn.SetActive(true);
        }
        else
        {
            HardBtn.SetActive(false);
        }
    }
    /// <summary>
    /// 点击普通关卡按钮
    /// </summary>
    /// <param name="ob"></param>
    private void OnClickNormalBtn(GameObject ob)
    {
        // The mode must be set first, because UpdateProgress and SetRewardStarShow both branch on
        // Battle_Type.
        UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
        UpdateProgress();
        SetRewardStarShow(chapter);
        PTBG.SetActive(true);
        JYBG.SetActive(false);
    }
    /// <summary>
    /// 点击勇将通道按钮
    /// </summary>
    /// <param name="ob"></param>
    private void OnClickHardBtn(GameObject ob)
    {
        UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Hard;
        UpdateProgress();
        SetRewardStarShow(chapter);
        PTBG.SetActive(false);
        JYBG.SetActive(true);
    }
    /// <summary>
    /// 点击按钮向左移动
    /// </summary>
    /// <param name="ob"></param>
    private void OnClickBtnLeft(GameObject ob)
    {
        //移动按钮失效
        BtnLeft.GetComponent<BoxCollider>().enabled = false;
        Debug.Log("向左移动");
        // chapter-2 is the zero-based index of the previous chapter: viewing 3 centers index 1,
        // which is chapter 2. On chapter 1 the index would be -1, so nothing moves.
        if (chapter - 2 >= 0)
        {
            chapterList[chapter - 2].ShowCenter();
        }
    }
    /// <summary>
    /// 点击按钮向右移动
    /// </summary>
    /// <param name="ob"></param>
    private void OnClickBtnRight(GameObject ob)
    {
        // Disabled to block repeated clicks while the panel moves; ShowBtN re-enables it from the
        // centering callback.
        BtnRight.GetComponent<BoxCollider>().enabled = false;
        Debug.Log("向右移动");
        // chapter as an index is the next chapter, so viewing 3 centers index 3 (chapter 4). The
        // move happens only while that chapter exists and the viewed chapter is not past the
        // stored normal last chapter.
        if (chapter < chapterMax)
        {
            if (chapter <= UIDataManager.Instance.role.RoleInfo.LastChapter)
                chapterList[chapter].ShowCenter();
        }
    }

    /// <summary>
    /// 新手引导指引
    /// </summary>
    private void NewGuideShow()
    {
        //根据引导步骤显示对应的引导提示
        int step = UIDataManager.Instance.localGuideStep;
        // Hides every guide element and resets guide0 to its default spot, so each step starts
        // from a known state.
        guide0.SetActive(false);
        guide1.SetActive(false);
        shouzhi.SetActive(false);
        guide0.transform.localPosition = new Vector3(-358f, 56f, 0f);


        // Steps 4 and 6 leave IgnorgeBox as it was; only steps 5 and 7 turn it on and the other
        // steps turn it off.
        if (step == 4)
        {
            guide0.SetActive(true);
            shouzhi.SetActive(true);
        }

        else if (step == 5)
        {
            guide0.SetActive(true);
            IgnorgeBox.SetActive(true);
            guide0.transform.localPosition = new Vector3(510f, 265, 0f);
            shouzhi.SetActive(false);
        }
        else if (step == 6)
        {
            guide0.SetActive(false);
            guide1.SetActive(true);
        }
        else if (step == 7)
        {
            guide1.SetActive(false);
            guide0.SetActive(true);
            IgnorgeBox.SetActive(true);
            guide0.transform.localPosition = new Vector3(534f, 252, 0f);
            shouzhi.SetActive(false);
        }
        else
        {
            guide0.SetActive(false);
            IgnorgeBox.SetActive(false);
            guide1.SetActive(false);
        }
    }

    public BattleLevelView(GameObject go)
        : base(go)
    {
        // Each construction replaces the static reference, so it points at the most recent view.
        instace = this;
    }
    public override void Show(bool isShow)
    {
        // Read before base.Show so that ToBattle, reached later in this call, sees the current
        // task target.
        Chapter = UIDataManager.Instance.TaskChapter;
        base.Show(isShow);

        // This branch runs only while the flag is false and sets it at once, so it runs once until
        // other code clears the flag. It runs whether the view is being shown or hidden.
        if (!UIDataManager.Instance.MoveToLastChapter)
        {
            UIDataManager.Instance.MoveToLastChapter = true;
            //保存当前难度最大章节和关卡
            switch (UIDataManager.Instance.Battle_Type)
            {
                case UIDataManager.BattleType.Normal:
                    int LastChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
                    int LastStage = UIDataManager.Instance.role.RoleInfo.LastStage;
                    //解锁章节
                    UnlockSection(LastChapter, LastStage);
                    LastChapter = LastChapter == 0 ? 1 : LastChapter;
                    //初始化关卡上面的星级
                    chapterList[LastChapter - 1].ReSetStar(0);
                    // The argument is the currently scrolled chapter, which may differ from
                    // LastChapter when the panel is not yet centered.
                    chapterList[LastChapter - 1].ShowStar(chapter);
                    break;
                case UIDataManager.BattleType.Hard:
                    int HardLastChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
                    int HardLastStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
                    // HardLastChapter - 51 is the zero-based index, matching the -1 used for
                    // normal mode; an unstarted hard chapter of 50 maps to the first view.
                    chapterList[Mathf.Max(HardLastChapter - 51, 0)].ReSetStar(0);
                    chapterList[Mathf.Max(HardLastChapter - 51, 0)].ShowStar(chapter + 50);
                    break;
            }
        }
        else
        {
            // Full refresh. UpdateProgress later hides maps, re-greys sections and re-centers, so
            // later steps build on its result, and ToBattle runs last so a task jump overrides the
            // default centering.
            if (isShow)
            {
                //判断所有章节开启的关卡和章节,显示最新解锁章节的中心位置
                SetRewardStarShow(chapter);
                int lastchapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
                int laststage = UIDataManager.Instance.role.RoleInfo.LastStage;
                int hardlastchapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
                int hardlaststage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
                switch (UIDataManager.Instance.Battle_Type)
                {
                    case UIDataManager.BattleType.Normal:
                        TipShow(lastchapter, laststage);
                        ShowBtN(lastchapter, laststage);
                        break;
                    case UIDataManager.BattleType.Hard:
                        // Subtracting 50 turns stored hard progress into a one-based view chapter,
                        // e.g. 53 becomes 3.
                        TipShow(hardlastchapter - 50, hardlaststage);
                        ShowBtN(hardlastchapter - 50, hardlaststage);
                        break;
                }
                BattleType();
                OpenHard();
                UpdateProgress();
                NewGuideShow();
                ToBattle();
                //首次打开且不是从任务跳转时，延迟移动到上次的章节
                if (firstOpen && !UIDataManager.Instance.isTask)
                {
                    TimerMgr.Instance.AddCallBack(InitBtlleLeveView, TimerMgr.RepeatType.OneTenthSecond);
                }
                firstOpen = false;
                // Cleared after ToBattle has consumed it, so later shows behave as normal opens.
                UIDataManager.Instance.isTask = false;
            }

        }

    }
    //根据上次章节来先进行一次章节的移动，防止中途出现突兀场面
    private void InitBtlleLeveView()
    {
        // Unregisters itself first so the one-tenth-second timer fires it only once.
        TimerMgr.Instance.RemoveCallBack(InitBtlleLeveView, TimerMgr.RepeatType.OneTenthSecond);
        int lastchapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
        int laststage = UIDataManager.Instance.role.RoleInfo.LastStage;
        // Chapter 1 fully cleared stays on chapter 1, matching the special case in ToBattle and
        // UpdateProgress.
        if (lastchapter == 1 && laststage == 8)
        {
            return;
        }
        // Zero-based target: (3,5) centers index 2, and (3,8) moves on to index 3. (12,8) stays on
        // index 11 and a fresh profile (0,0) goes to index 0. Normal-mode progress is used in both
        // modes.
        int move = 0;
        if (lastchapter > 0)
            move = lastchapter - 1;
        if (laststage == sectionMax && lastchapter != chapterMax)
            move = lastchapter;
        chapterList[move].ShowCenter();
        chapterMaps[move].SetActive(true);
    }
    //这一函数根据任务章节来处理对应关卡的情况
    private void ToBattle()
    {
        int lastchapter = 0;
        int stage = 0;
        switch (UIDataManager.Instance.Battle_Type)
        {
            case UIDataManager.BattleType.Normal:
                lastchapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
                stage = UIDataManager.Instance.role.RoleInfo.LastStage;
                break;
            case UIDataManager.BattleType.Hard:
                // Hard progress is converted to a one-based view chapter so the indexing below
                // works the same as in normal mode.
                lastchapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter - 50;
                stage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
                break;
        }
        if (UIDataManager.Instance.isTask)
        {
            if (UIDataManager.Instance.Battle_Type == UIDataManager.BattleType.Hard)
            {
                // A task target more than one chapter past the stored last chapter is refused with
                // a float message and nothing moves.
                if (Chapter - 1 > UIDataManager.Instance.role.RoleInfo.HardLastChapter)
                {
                    UITool.ShowFloatMsg("关卡尚未开启");
                    return;
                }
            }
            else
            {
                if (Chapter - 1 > UIDataManager.Instance.role.RoleInfo.LastChapter)
                {
                    UITool.ShowFloatMsg("关卡尚未开启");
                    return;
                }
            }
              
            // The task chapter number itself carries the mode: above 50 switches to hard and uses
            // view index Chapter-51, otherwise normal with index Chapter-1.
            if (Chapter>50)
            {
                UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Hard;
                PTBG.SetActive(false);
                JYBG.SetActive(true);
                UpdateProgress();
                chapterList[Chapter - 51].ShowCenter();
                SetRewardStarShow(chapter);
                // The toggle is set by hand because the mode was changed in code rather than by
                // clicking the button.
                HardBtn.GetComponent<UIToggle>().value = true;
            }
            else
            {
                UIDataManager.Instance.Battle_Type = UIDataManager.BattleType.Normal;
                PTBG.SetActive(true);
                JYBG.SetActive(false);
                UpdateProgress();
                chapterList[Chapter - 1].ShowCenter();
                SetRewardStarShow(chapter);
                NormalBtn.GetComponent<UIToggle>().value = true;
            }
        }
        else
        {
            if (DataSource.Map_isShowCenter)
            {
                // A cleared chapter (stage 8 or more) or a fresh profile moves on to the next
                // chapter if one exists. For example, (4,8) centers index 4 and selects (5,1).
                if ((stage >=8 || (lastchapter == 0 && stage == 0)) && lastchapter < chapterMax)
                {
                    //移动到下一章
                    chapterList[lastchapter].ShowCenter();
                    selectLevel = new Vector2(lastchapter + 1, 1);
                }
                //添加打爆最后一个关卡后显示的章节
                else if (DataSource.Map_isShowCenter && lastchapter == chapterMax)
                {
                    //移动到最后一章
                    chapterList[lastchapter - 1].ShowCenter();
                    selectLevel = new Vector2(lastchapter + 1, 1);
                }
                else
                {
                    // Otherwise the stored stage is the zero-based index of the next stage to
                    // play, and the panel centers on the current chapter.
                    selectItemIndex = stage;
                    //移动到关卡所在的章节
                    chapterList[lastchapter - 1].ShowCenter();
                }
                // Stars, unlocks, tips and the reward badge are rebuilt per mode after centering;
                // hard mode again converts stored chapters by 50 for the one-based helpers.
                switch (UIDataManager.Instance.Battle_Type)
                {
                    case UIDataManager.BattleType.Normal:
                        int lastchapter2 = UIDataManager.Instance.role.RoleInfo.LastChapter;
                        int laststage2 = UIDataManager.Instance.role.RoleInfo.LastStage;
                        SetStar(lastchapter2, laststage2);
                        //解锁章节
                        UnlockSection(lastchapter2, laststage2);
                        TipShow(lastchapter2, laststage2);
                        SetRewardStarShow(chapter);
                        break;
                    case UIDataManager.BattleType.Hard:
                        int HardLastChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
                        int HardLastStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
                        chapterList[Mathf.Max(HardLastChapter - 51, 0)].ReSetStar(0);
                        chapterList[Mathf.Max(HardLastChapter - 51, 0)].ShowStar(chapter + 50);
                        UnlockSection(HardLastChapter - 50, HardLastStage);
                        TipShow(HardLastChapter - 50, HardLastStage);
                        SetRewardStarShow(chapter);
                        break;
                }
            }
            else
            {
                //移动到关卡所在的章节
                if (stage >= 8 || (lastchapter == 0 && stage == 0))
                {
                    //移动到下一章
                    selectLevel = new Vector2(lastchapter + 1, 1);
                }
                //添加打爆最后一个关卡后显示的章节
                else if (DataSource.Map_isShowCenter && lastchapter == chapterMax)
                {
                    selectLevel = new Vector2(lastchapter + 1, 1);
                }
                else
                {
                    selectItemIndex = stage;
                    // Selects the stage after the last cleared one: (3,5) gives (3,6).
                    selectLevel = new Vector2(lastchapter, stage + 1);
                }
            }
            // Chapter 1 fully cleared is pinned to chapter 1 with its stars, tip and badge
            // refreshed, overriding the move to chapter 2 chosen above.
            if (lastchapter == 1 && stage == 8)
            {
                chapterList[0].ShowCenter();
                SetStar(1, 8);
                TipShow(1, 8);
                SetRewardStarShow(1);
            }
            // Makes sure the current chapter's map is visible; a fresh profile (lastchapter 0)
            // uses map 0.
            int _chapter = lastchapter > 0 ? lastchapter - 1 : 0;
            chapterMaps[_chapter].SetActive(true);
        }
    }
    /// <summary>
    /// 章节星星的设置
    /// </summary>
    private void SetStar(int lastChapter, int lastStage)
    {
        // Clears stars on every chapter view before showing the one for the current progress.
        for (int i = 0; i < chapterMax; i++)
        {
            chapterList[i].ReSetStar(i);
        }
        // With stage 0 the index is lastChapter itself, so a fresh profile (0,0) shows chapter 1
        // at index 0.
        if (lastStage == 0)
        {
            chapterList[lastChapter].ShowStar(lastChapter);
        }
        else
        {
            chapterList[lastChapter - 1].ShowStar(lastChapter);
        }
    }
    public void TipShow(int lastChapter, int lastStage)
    {
        // Hides every tip on all 12 chapters first, so at most one tip is visible after this call.
        for (int i = 0; i < sectionMax; i++)
        {
            for (int j = 0; j < chapterMax; j++)
            {
                chapterList[j].TipsList[i].SetActive(false);
            }
        }
        // While a guide with a following step is running, every tip stays hidden so it does not
        // compete with the guide marker.
        if (NewGuildManager.isGuilding && NewGuildManager.Instance.CurGuildConfig!=null&& NewGuildManager.Instance.CurGuildConfig.NextGuide != string.Empty)
        {
            return;
        }
        // The tip marks the next stage to play. Stage 0 points at chapter 1 stage 1, and a cleared
        // chapter points at the first stage of the next chapter. With all 12 chapters cleared, no
        // tip is shown.
        if (lastStage == 0)
        {
            chapterList[0].TipsList[0].SetActive(true);
        }
        else if (lastStage == 8 && lastChapter < chapterMax)
        {
            chapterList[lastChapter].TipsList[0].SetActive(true);
        }
        else if (lastStage == 8 && lastChapter == chapterMax)
        {
            chapterList[lastChapter - 1].TipsList[7].SetActive(false);
        }
        else
        {
            // For stages 1 to 7, tip index lastStage is the next unplayed stage: (3,5) lights tip
            // 5 of chapter 3.
            chapterList[lastChapter - 1].TipsList[lastStage].SetActive(true);
        }
    }
    /// <summary>
    /// 显示当前难度模式
    /// </summary>
    public void BattleType()
    {
        // Keeps the mode toggles and the two title backgrounds in line with Battle_Type when it
        // was changed elsewhere.
        switch (UIDataManager.Instance.Battle_Type)
        {
            case UIDataManager.BattleType.Normal:
                NormalBtn.GetComponent<UIToggle>().value = true;
                HardBtn.GetComponent<UIToggle>().value = false;
                PTBG.SetActive(true);
                JYBG.SetActive(false);
                break;
            case UIDataManager.BattleType.Hard:
                NormalBtn.GetComponent<UIToggle>().value = false;
                HardBtn.GetComponent<UIToggle>().value = true;
                PTBG.SetActive(false);
                JYBG.SetActive(true);
                break;
        }
    }
    //显示关卡解锁情况
    public void UpdateProgress()
    {
        // Hides every map and greys every stage, then unlocks, centers and re-shows maps from the
        // stored progress of the current mode.
        int lastStage = 0;
        int lastChapter = 0;
        for (int i = 0; i < chapterMax; i++)
        {
            //隐藏章节
            chapterMaps[i].SetActive(false);
            for (int n = 0; n < sectionMax; n++)
            {
                //默认关卡不可触发，并且按钮变成灰色
                chapterList[i].sectionList[n].GetComponent<BoxCollider>().enabled = false;
                chapterList[i].sectionList[n].GetComponent<UISprite>().color = new Color32(122, 122, 122, 255);
            }
        }
        switch (UIDataManager.Instance.Battle_Type)
        {
            case UIDataManager.BattleType.Normal:
                lastChapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
                lastStage = UIDataManager.Instance.role.RoleInfo.LastStage;
                // Stars follow the chapter being viewed, not the stored last chapter.
                chapterList[chapter - 1].ShowStar(chapter);
                UnlockSection(lastChapter, lastStage);
                // Centers the next chapter when the stored stage is 0 or a chapter below 12 (other
                // than chapter 1) is cleared. (5,8) centers index 5, while (1,8) stays on index 0.
                if (lastStage == 0 || (lastStage == 8 && lastChapter != 1 && lastChapter < chapterMax))
                {
                    chapterList[lastChapter].ShowCenter();
                }
                else
                {
                    chapterList[lastChapter - 1].ShowCenter();
                }
                TipShow(lastChapter, lastStage);
                ShowBtN(lastChapter, lastStage);
                break;
            case UIDataManager.BattleType.Hard:
                int HardLastChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
                int HardLastStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
                chapterList[chapter - 1].ReSetStar(0);
                chapterList[chapter - 1].ShowStar(chapter + 50);
                // Hard progress is converted to view numbers here so the map-visibility block
                // below can treat both modes the same way.
                lastStage = HardLastStage;
                lastChapter = HardLastChapter - 50;
                UnlockSection(HardLastChapter - 50, HardLastStage);
                // Hard mode centers on index HardLastChapter - 50 only at 0; otherwise it centers
                // on the current chapter's view.
                if (HardLastChapter - 50 == 0)
                {
                    chapterList[HardLastChapter - 50].ShowCenter();
                }
                else
                {
                    chapterList[HardLastChapter - 50 - 1].ShowCenter();
                }
                TipShow(HardLastChapter - 50, HardLastStage);
                ShowBtN(HardLastChapter - 50, HardLastStage);
                break;
        }
        //解锁章节
        if (lastStage == 8)
        {
            //判断当前的关卡是不是打爆了最后一个章节
            if (lastChapter < chapterMax)
            {
                for (int i = 0; i < lastChapter + 1; i++)
                {

                    chapterMaps[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < lastChapter; i++)
                {
                    chapterMaps[i].SetActive(true);
                }
            }

        }
        else if (lastChapter == 0 && lastStage == 0)
        {
            chapterMaps[0].SetActive(true);
            //防止出现没有数据时没有关卡显示的bug
            chapterList[0].sectionList[0].gameObject.GetComponent<BoxCollider>().enabled = true;
            chapterList[0].sectionList[0].GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            // Partway through a chapter, maps up to and including it are shown: (3,5) shows maps
            // 0, 1 and 2.
            for (int i = 0; i < lastChapter; i++)
            {
                chapterMaps[i].SetActive(true);
            }
        }

    }
    //关卡解锁
    private void UnlockSection(int lastChapter, int lastStage)
    {
        //默认所有关卡不可触发，并且按钮变成灰色
        for (int n = 0; n < chapterMax; n++)
        {
            //关卡
            for (int m = 0; m < sectionMax; m++)
            {
                chapterList[n].sectionList[m].GetComponent<BoxCollider>().enabled = false;
                chapterList[n].sectionList[m].GetComponent<UISprite>().color = new Color32(122, 122, 122, 255);
            }
        }
        // Stage 0 enables only the first stage of chapter 1, whatever chapter is passed.
        if (lastStage == 0)
        {
            chapterList[0].sectionList[0].gameObject.GetComponent<BoxCollider>().enabled = true;
            chapterList[0].sectionList[0].GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);

        }
        else if (lastStage < 8)
        {
            for (int n = 0; n < lastChapter - 1; n++)
            {
                for (int m = 0; m < sectionMax; m++)
                {
                    chapterList[n].sectionList[m].GetComponent<BoxCollider>().enabled = true;
                    chapterList[n].sectionList[m].GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                }
            }
            for (int m = 0; m < lastStage + 1; m++)
            {
                chapterList[lastChapter - 1].sectionList[m].GetComponent<BoxCollider>().enabled = true;
                chapterList[lastChapter - 1].sectionList[m].GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            }
        }
        else if (lastStage == 8)
        {
            for (int i = 0; i < lastChapter; i++)
            {
                chapterMaps[i].SetActive(true);
            }
            for (int n = 0; n < lastChapter; n++)
            {
                //关卡
                for (int m = 0; m < sectionMax; m++)
                {
                    chapterList[n].sectionList[m].GetComponent<BoxCollider>().enabled = true;
                    chapterList[n].sectionList[m].GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                }
            }
            if (lastChapter == chapterMax)
            {
                Debug.Log("打爆啦");
            }
            else
            {
                chapterList[lastChapter].sectionList[0].GetComponent<BoxCollider>().enabled = true;
                chapterList[lastChapter].sectionList[0].GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            }
        }
        Debug.Log("玩家上次通关的章和关分别是" + lastChapter + lastStage);
    }
    /// <summary>
    /// 切换按钮可用性
    /// </summary>
    /// <param name="lastChapter"></param>
    /// <param name="lastStage"></param>
    private void ShowBtN(int lastChapter, int lastStage)
    {
        //设置按钮
        BtnLeft.SetActive(false);
        BtnRight.SetActive(false);
        int _chapter = chapter;
        //左移按钮的可用性展示
        if (_chapter != 1)
        {
            BtnLeft.SetActive(true);
            BtnLeft.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            BtnLeft.SetActive(false);
        }
        //右移按钮的可用性展示
        if (_chapter < lastChapter || (lastStage == 8 && _chapter == lastChapter))
        {
            BtnRight.SetActive(true);
            BtnRight.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            BtnRight.SetActive(false);
        }
    }
    public void OnDragFinished1()
    {
        // Skips the refresh when centering ends on the same chapter as before, such as a small
        // drag that springs back.
        if (mychapter == chapter)
        {
            return;
        }
        switch (UIDataManager.Instance.Battle_Type)
        {
            case UIDataManager.BattleType.Normal:
                int lastchapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
                int laststage = UIDataManager.Instance.role.RoleInfo.LastStage;
                ShowBtN(lastchapter, laststage);
                break;
            case UIDataManager.BattleType.Hard:
                int HardLastChapter = UIDataManager.Instance.role.RoleInfo.HardLastChapter;
                int HardLastStage = UIDataManager.Instance.role.RoleInfo.HardLastStage;
                ShowBtN(HardLastChapter - 50, HardLastStage);
                break;
        }
        ShowTitle();
        switch (UIDataManager.Instance.Battle_Type)
        {
            case UIDataManager.BattleType.Normal:
                chapterList[chapter - 1].ShowStar(chapter);
                break;
            case UIDataManager.BattleType.Hard:
                chapterList[chapter - 1].ShowStar(chapter + 50);
                break;
        }
        SetRewardStarShow(chapter);
        SpringPanel panel = panelTrans.GetComponent<SpringPanel>();

        // The spring target is not allowed to go further left than 50 - 1050 * LastChapter (for
        // LastChapter 3, x = -3100), so the panel cannot settle beyond the unlocked chapters.
        if (panel.target.x <= 50 - 1050 * UIDataManager.Instance.role.RoleInfo.LastChapter)
        {
            panel.target.x = 50 - 1050 * UIDataManager.Instance.role.RoleInfo.LastChapter;
        }
        mychapter = chapter;
    }

    private void ShowTitle()
    {
        // Chooses the title sprite by the one-based viewed chapter; any value outside 1 to 12
        // leaves the current title unchanged.
        switch (chapter)
        {
            case 1:
                title.spriteName = "第1章-初到乱世";
                break;
            case 2:
                title.spriteName = "第2章-董卓讨伐";
                break;
            case 3:
                title.spriteName = "第3章-下邳之战";
                break;
            case 4:
                title.spriteName = "第4章-官渡之战";
                break;
            case 5:
                title.spriteName = "第5章-火烧新野";
                break;
            case 6:
                title.spriteName = "第6章-长坂坡之战";
                break;
            case 7:
                title.spriteName = "第7章-赤壁之战1";
                break;
            case 8:
                title.spriteName = "第8章-赤壁之战2";
                break;
            case 9:
                title.spriteName = "第9章-合肥之战";
                break;
            case 10:
                title.spriteName = "第10章-潼关之战";
                break;
            case 11:
                title.spriteName = "第11章-汉中之战";
                break;
            case 12:
                title.spriteName = "第12章-樊之战";
                break;
        }
    }
}
