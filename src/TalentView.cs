/*
 * Drives a talent panel of four talent lines and a detail area. Each line has a main skill button
 * and four sub-talent icons, and the detail area shows the cost and the learn or upgrade state of
 * the selected node. InitStatic caches the widgets and per-line lists. SetTalentLevel works out
 * each line's progress from the configs in UIDataManager, and SetTalentInfo paints the grid from
 * that progress. The click handlers fill the detail area: OnSkillBtnClicked directly, and
 * OnIconBtnClicked through SetTalentGridInfo. The public fields talentLine, needPoint, bookPoint,
 * xZhu and yZhu are left holding the current selection's line and costs, and initView needs
 * InitStatic to have run so the lists and talentLevel exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalentView : BaseView
{
    /// <summary>
    /// Invoked by OnBtnClicked with the confirm button's GameObject name; while it is null, confirm
    /// clicks do nothing.
    /// </summary>
    public StringDelegate onClickBtn;
    public ClipView clipView;
    private GameObject current;//当前的技能

    public int talentLine;
    public GameObject confirmBtn;

    private UILabel confirmLab;
    private UILabel nameLabel;
    private UILabel pointLabel;
    private UILabel talentBook;
    private GameObject taBook;
    private UILabel currentLevelLab;
    private UILabel currentSkill;
    private UILabel nextLevelLabel;
    private UILabel effectLabel;
    private GameObject arrowSprite;
    private GameObject talentPoint;
    private GameObject effect;
    private UISprite nameLab;

    /// <summary>
    /// These four lists are indexed [line][slot]. Slots 0 to 3 hold the Icon0 to Icon3 widgets and
    /// slot 4 holds the line's main Skill button, so each inner list has five entries after
    /// InitStatic.
    /// </summary>
    private List<List<UILabel>> skillLevelList;
    private List<List<UISprite>> skillIconList;
    private List<List<GameObject>> skillObjList;
    private List<List<UISprite>> skillSprintList;
    /// <summary>
    /// One entry per talent line, set by GetSubTalentsLevel. x is the sub-talent index reached (-1
    /// if the line is not active, 4 when every effect is learned) and y is the learned effect count
    /// within that sub-talent.
    /// </summary>
    private List<Vector2> talentLevel;

    public int needPoint = 0;
    public int bookPoint;
    public int costPoint;
    /// <summary>
    /// xZhu is the owned count of the KillBook matching the selection and yZhu the count required;
    /// both are reset whenever a node's costs are recomputed.
    /// </summary>
    public int xZhu;
    public int yZhu;
    /// <summary>
    /// Records which handler last filled the detail area, 1 for the main skill and 2 for a
    /// sub-talent icon, so BtnPaye can replay it; Num holds the clicked source.
    /// </summary>
    public int NumObj;
    public GameObject Num;
    /// <summary>
    /// Level label text of the last clicked icon as painted by SetTalentInfo; SetTalentGridInfo
    /// compares it to "Max".
    /// </summary>
    private string newName;
    private GameObject sprite_1;
    private GameObject sprite_2;
    private GameObject sprite_3;
    private GameObject sprite_4;
    public GameObject PromptT;
    public UISprite sprite;
    /// <summary>
    /// Sub-talent slot index parsed from the last clicked icon's name.
    /// </summary>
    public int tad;
    public UISprite sprint;
    /// <summary>
    /// Cloned preview of the selected node, parented under TalentDetail; it is destroyed and
    /// replaced on each click so only one preview exists at a time.
    /// </summary>
    private GameObject mygameobj;

    public TalentView(GameObject go) : base(go)
    {
    }

    protected override void InitStatic()
    {
        sprite_1 = mTrans.Find("Sprite_1").gameObject;
        sprite_2 = mTrans.Find("Sprite_2").gameObject;
        sprite_3 = mTrans.Find("Sprite_3").gameObject;
        sprite_4 = mTrans.Find("Sprite_4").gameObject;
        nameLab = mTrans.Find("TalentDetail/Name").gameObject.GetComponent<UISprite>();
        confirmBtn = mTrans.Find("TalentDetail/ConfirmBtn").gameObject;
        confirmLab = mTrans.Find("TalentDetail/ConfirmBtn/Label").GetComponent<UILabel>();
        sprite = mTrans.Find("TalentDetail/ConfirmBtn/Sprite").GetComponent<UISprite>();
        nameLabel = mTrans.Find("TalentDetail/Name/Label").GetComponent<UILabel>();
        pointLabel = mTrans.Find("TalentDetail/TalentPoint/Label").GetComponent<UILabel>();
        current = mTrans.Find("TalentDetail/CurrentSkill").gameObject;
        currentSkill = mTrans.Find("TalentDetail/CurrentSkill/Label").GetComponent<UILabel>();
        currentLevelLab = mTrans.Find("TalentDetail/CurrentSkill/tips").GetComponent<UILabel>();
        effectLabel = mTrans.Find("TalentDetail/Effect/Label").GetComponent<UILabel>();
        nextLevelLabel = mTrans.Find("TalentDetail/Effect/tips").GetComponent<UILabel>();
        arrowSprite = mTrans.Find("TalentDetail/Sprite").gameObject;
        effect = mTrans.Find("TalentDetail/Effect").gameObject;
        talentPoint = mTrans.Find("TalentDetail/TalentPoint").gameObject;
        taBook = mTrans.Find("TalentDetail/TalentBook").gameObject;
        talentBook = mTrans.Find("TalentDetail/TalentBook/talentBook").GetComponent<UILabel>();
        PromptT = mTrans.Find("TalentDetail/PromptLab").gameObject;

        skillLevelList = new List<List<UILabel>>();
        skillIconList = new List<List<UISprite>>();
        skillObjList = new List<List<GameObject>>();
        skillSprintList = new List<List<UISprite>>();
        // Builds four lines of widgets from TalentIcon/Panel/Skill0 to Skill3; every label starts
        // with the inactive text until SetTalentInfo repaints it.
        for (int i = 0, len = 4; i < len; i++)
        {	
            List<UILabel> levels = new List<UILabel>();
            List<UISprite> icons = new List<UISprite>();
            List<GameObject> greys = new List<GameObject>();
            List<UISprite> sprintss = new List<UISprite>();
            Transform skillGroup = mTrans.Find("TalentIcon/Panel/Skill" + i);
            // The group's main Skill button is routed to OnSkillBtnClicked and each IconN below it
            // to OnIconBtnClicked.
            MouseClickEvent.Get(skillGroup.Find("Skill").gameObject).onClick = OnSkillBtnClicked;
            for (int j = 0, len1 = 4; j < len1; j++)
            {		
                Transform iconTran = skillGroup.Find("Icon" + j);
                MouseClickEvent.Get(iconTran.gameObject).onClick = OnIconBtnClicked;
                levels.Add(iconTran.Find("Level").GetComponent<UILabel>());
                levels[j].text = "未激活";
                icons.Add(iconTran.Find("Icon").GetComponent<UISprite>());
                greys.Add(iconTran.Find("Icon_grey").gameObject);
                // The icon's own UISprite is its frame, which SetTalentInfo switches between the
                // fr1 and fr1desat sprites.
                sprint = mTrans.Find("TalentIcon/Panel/Skill" + i +"/Icon"+ j).GetComponent<UISprite>();
                sprintss.Add(sprint);

            }		
            // The main skill widgets are appended after the four icons, so they land at index 4 of
            // every inner list.
            levels.Add(skillGroup.Find("Skill/Level").GetComponent<UILabel>());
            levels[4].text = "未激活";
            icons.Add(skillGroup.Find("Skill/Icon").GetComponent<UISprite>());
            greys.Add(skillGroup.Find("Skill/Icon_grey").gameObject);
            sprintss.Add(skillGroup.Find("Skill").GetComponent<UISprite>());
            skillLevelList.Add(levels);
            skillIconList.Add(icons);
            skillObjList.Add(greys);
            skillSprintList.Add(sprintss);
        }
        // Four placeholders, one per line. SetTalentLevel assigns into them by index, so it
        // expects at most four talent configs.
        talentLevel = new List<Vector2>();	
        talentLevel.Add(Vector2.zero);
        talentLevel.Add(Vector2.zero);
        talentLevel.Add(Vector2.zero);
        talentLevel.Add(Vector2.zero);
    }

    public void initView()
    {
        if (Num!=null)
        {
            Num.transform.Find("CheckMark").gameObject.GetComponent<UISprite>().alpha = 0;
        }

            // Order matters: talentLevel must be recomputed before SetTalentInfo paints the grid
            // from it.
            SetTalentLevel();
            SetTalentInfo();
            talentLine = 0;

            TalentConfig ta= UIDataManager.Instance.Talents[talentLine];
            int num = UIDataManager.Instance.role.Talents[talentLine].UpNum; 

            nameLabel.text = ta.Name;
            needPoint = Mathf.Abs(ta.SP) * num;
            bookPoint = Mathf.Abs(ta.SkillBook) * num;
            pointLabel.text = needPoint + "";
            currentSkill.text = ta.Desc;
            effectLabel.text = ta.Desc;
            // The owned count comes from the first KillBook whose ForTalent equals the talent
            // name; with no book list or no match, the owned count is 0.
            if (UIDataManager.Instance.role.KillBooks == null || UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == ta.Name) == null)
            {
                talentBook.text = ta.Name + "天赋珠" + "：" + 0 + "/" + bookPoint;
                xZhu = 0;
                yZhu = bookPoint;

            }
            else
            {
                talentBook.text = ta.Name + "天赋珠" + "：" + UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == ta.Name).Count + "/" + bookPoint;
                xZhu = UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == ta.Name).Count;
                yZhu = bookPoint;
            }

            OnSkillBtnClicked(mTrans.Find("TalentIcon/Panel/Skill0/Skill").gameObject);

    }


    protected override void AddEvent()
    {
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
    }

    /// <summary>
    /// Forwards the confirm click to onClickBtn with the button's name.
    /// </summary>
    void OnBtnClicked(GameObject source)
    {	
        if(onClickBtn != null)
        {

            onClickBtn(source.name);
        }
    }

    /// <summary>
    /// Shows a main skill in the detail area. It clones the button as a preview, derives the cost
    /// multiplier, fills the point and book counts, and uses talentLevel to switch between the
    /// learn layout and the Max layout.
    /// </summary>
    public void OnSkillBtnClicked(GameObject source)
    {
        NGUITools.SetActive(taBook, false);
        if (mygameobj != null)
        {
            UnityEngine.Object.Destroy(mygameobj);
        }
        mygameobj = UnityEngine.Object.Instantiate(source) as GameObject;
        // Only the clone is altered: it loses its UIToggle component, and its Arrow, Level and
        // CheckMark children are hidden.
        UnityEngine.Object.Destroy(mygameobj.transform.GetComponent<UIToggle>());
        UITool.AddChild(mygameobj, mTrans.Find("TalentDetail").gameObject);
        NGUITools.SetActive(mygameobj.transform.Find("Arrow").gameObject, false);
        NGUITools.SetActive(mygameobj.transform.Find("Level").gameObject, false);
        NGUITools.SetActive(mygameobj.transform.Find("CheckMark").gameObject, false);
        mygameobj.transform.localPosition = new Vector3(-90, 151, 0);
        // The parent is named SkillN, so Substring(5) yields the line number; for example, Skill2
        // gives 2.
        int talent_id = int.Parse(source.transform.parent.name.Substring(5));
        talentLine = talent_id;
        // Only ids 0 to 3 set a title sprite; any other id leaves the previous one in place.
        if (talent_id == 0)
        {
            nameLab.spriteName = "gonghui_skillName0";
        }
        else if (talent_id == 1)
        {
            nameLab.spriteName = "gonghui_skillName1";

        }
        else if (talent_id == 2)
        {
            nameLab.spriteName = "gonghui_skillName2";
        }
        else if (talent_id == 3)
        {
            nameLab.spriteName = "gonghui_skillName3";

        }

        talentLine = int.Parse(source.transform.parent.name.Substring(5));

        TalentConfig talent = UIDataManager.Instance.Talents[talentLine];
        // By default the multiplier is the highest UpNum across all of the role's talents.
        int num = GetMaxNum(UIDataManager.Instance.role.Talents);
        // For a line not yet upgraded, the multiplier is 1 when no line has been upgraded,
        // otherwise 2 raised to the number of upgraded lines. For example, two upgraded lines give
        // 4, so a talent with SP -10 needs 40 points.
        if (UIDataManager.Instance.role.Talents[talentLine].UpNum == 0)
        {
            bool flag = UIDataManager.Instance.role.Talents.FindAll(c => c.UpNum == 0).Count >= UIDataManager.Instance.role.Talents.Count ? true : false;
            var upNum = UIDataManager.Instance.role.Talents.FindAll(c => c.UpNum != 0).Count;
            if (flag)
            {
                num = 1;
            }
            else
            {
                num = (int)Mathf.Pow(2, upNum);
            }
        }
        nameLabel.text = "";
        needPoint = Mathf.Abs(talent.SP) * num;
        bookPoint = Mathf.Abs(talent.SkillBook) * num;
        pointLabel.text = needPoint + "";

        currentSkill.text = talent.Desc;
        effectLabel.text = talent.Desc;
        if (UIDataManager.Instance.role.KillBooks == null || UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == talent.Name) == null)
        {
            talentBook.text = talent.Name + "天赋珠" + "：" + 0 + "/" + bookPoint;
            xZhu = 0;
            yZhu = bookPoint;

        }
        else
        {
            talentBook.text = talent.Name + "天赋珠" + "：" + UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == talent.Name).Count + "/" + bookPoint;
            xZhu = UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == talent.Name).Count;
            yZhu = bookPoint;
        }

        // An x of 0 or more means the talent's SP is negative, which GetSubTalentsLevel counts as
        // learned, so the confirm controls are hidden and Max is shown.
        if (talentLevel[talentLine].x >= 0)
        {
            NGUITools.SetActive(confirmBtn, false);
            NGUITools.SetActive(arrowSprite, false);
            NGUITools.SetActive(talentPoint, false);
            NGUITools.SetActive(effect, false);
            NGUITools.SetActive(PromptT, false);
            currentLevelLab.text = "Max";
            currentSkill.text = talent.Desc;
        }
        else
        {
            NGUITools.SetActive(confirmBtn, true);
            NGUITools.SetActive(arrowSprite, true);
            NGUITools.SetActive(talentPoint, true);
            NGUITools.SetActive(effect, true);
            NGUITools.SetActive(PromptT, false);
            currentLevelLab.text = "Lv.0";
            currentSkill.text = "未学习";
            nextLevelLabel.text = "Lv.1";
            effectLabel.text = talent.Desc;
            confirmLab.text = "学习";
            sprite.spriteName = "xuexi";
        }
        // Marks the main skill as the last selection for BtnPaye.
        NumObj = 1;
        Num = source;

    }

    /// <summary>
    /// Returns the highest UpNum in the list with a linear scan, keeping the first entry on ties;
    /// it expects a non-empty list.
    /// </summary>
    int GetMaxNum(List<TalentSimpleConfig> t)
    {
        TalentSimpleConfig max = null;
        foreach (var item in t)
        {
            if (max ==null)
            {
                max = item;
            }
            else
            {
                if (max.UpNum<item.UpNum)
                {
                    max = item;
                }
            }

        }
        return max.UpNum;
    }


    /// <summary>
    /// Re-runs, on the given object, whichever handler last filled the detail area; when NumObj is
    /// neither 1 nor 2 it does nothing.
    /// </summary>
    public void BtnPaye(GameObject obj)
    {
        if (NumObj == 1)
        {
            OnSkillBtnClicked(obj);
        }
        else if (NumObj == 2)
        {
            OnIconBtnClicked(obj);
        }
    }

    /// <summary>
    /// Shows a sub-talent. It reveals the book row, clears the title sprite, clones the icon as a
    /// preview and hands the slot index to SetTalentGridInfo.
    /// </summary>
    public void OnIconBtnClicked(GameObject source)
    {
        NGUITools.SetActive(taBook, true);
        nameLab.spriteName = "";
        if (mygameobj != null)
        {
            UnityEngine.Object.Destroy(mygameobj);
        }
        mygameobj = UnityEngine.Object.Instantiate(source) as GameObject;
        UITool.AddChild(mygameobj, mTrans.Find("TalentDetail").gameObject);
        // Only Icon3's clone keeps its Arrow child visible.
        if (source.name != "Icon3")
        {
            NGUITools.SetActive(mygameobj.transform.Find("Arrow").gameObject, false);
        }
        NGUITools.SetActive(mygameobj.transform.Find("Level").gameObject, false);
        NGUITools.SetActive(mygameobj.transform.Find("CheckMark").gameObject, false);
        mygameobj.transform.localPosition = new Vector3(-90, 151, 0);
        // The parent SkillN gives the line and the icon name IconN gives the slot; for example,
        // Icon1 yields 1 via Substring(4).
        int talent_id = int.Parse(source.transform.parent.name.Substring(5));
        talentLine = talent_id;
        int sub_talent_id = int.Parse(source.name.Substring(4));

        tad = sub_talent_id;
        // Captured before SetTalentGridInfo runs, because that method reads it to decide whether
        // to show Max.
        newName = source.transform.Find("Level").gameObject.GetComponent<UILabel>().text;


        SetTalentGridInfo(sub_talent_id);
        NumObj = 2;
        Num = source;
    }

    /// <summary>
    /// Fills the detail area for slot index of the current line. Unlike the main skill, the
    /// multiplier is simply that line's UpNum, and the costs come from the effect at the current
    /// level.
    /// </summary>
    public void SetTalentGridInfo(int index)
    {
        SubTalentConfig subTalent = UIDataManager.Instance.Talents[talentLine].SubTalents[index];

        int num = UIDataManager.Instance.role.Talents[talentLine].UpNum;
        int curLevel = GetTalentLevel(subTalent);	
        nameLabel.text = subTalent.Name;
  
        // GetTalentLevel never returns more than Effects.Count - 1, so Effects[curLevel] is in
        // range whenever Effects is non-empty.
        needPoint = Mathf.Abs(subTalent.Effects[curLevel].SP) * num;
        bookPoint = Mathf.Abs(subTalent.Effects[curLevel].SkillBook) * num;
        pointLabel.text = needPoint + "";
        if (UIDataManager.Instance.role.KillBooks == null || UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == subTalent.Name) == null)
        {
            talentBook.text = subTalent.Name + "天赋珠" + "：" + 0 + "/" + bookPoint;
            xZhu = 0;
            yZhu = bookPoint;
        }
        else
        {
            talentBook.text = subTalent.Name + "天赋珠" + "：" + UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == subTalent.Name).Count + "/" + bookPoint;
            xZhu = UIDataManager.Instance.role.KillBooks.Find(k => k.ForTalent == subTalent.Name).Count;
            yZhu = bookPoint;
        }

        // Upgrade controls are hidden only when the level is 4 and the grid already showed this
        // icon as Max.
        if (curLevel == 4 && newName == "Max")
        {

            NGUITools.SetActive(confirmBtn, false);
            NGUITools.SetActive(arrowSprite, false);
            NGUITools.SetActive(talentPoint, false);
            NGUITools.SetActive(effect, false);
            currentLevelLab.text = "Max";
        }
        else
        {
            NGUITools.SetActive(confirmBtn, true);
            NGUITools.SetActive(arrowSprite, true);
            NGUITools.SetActive(talentPoint, true);
            NGUITools.SetActive(effect, true);
        }

        // level.x is the furthest sub-talent reached on this line; any slot beyond it is locked.
        Vector2 level = talentLevel[talentLine];
        if (curLevel == 0)
        {

            currentSkill.text = "未学习";
            NGUITools.SetActive(PromptT, false);
           
            effectLabel.text = subTalent.Effects[curLevel].Desc;
            // A slot past the reached one shows the locked text and the prompt and hides confirm.
            // For example, with level.x 1, index 2 is locked; an inactive line, with x of -1,
            // locks every slot.
            if (index > level.x)
            {
                currentSkill.text = "未激活";
                NGUITools.SetActive(PromptT, true);
                currentLevelLab.text = "Lv.无";
                NGUITools.SetActive(confirmBtn, false);
            }
            else
            {
                confirmLab.text = "学习";
                sprite.spriteName = "xuexi";
            }
        }
        else
        {
            // At level n the current text is effect n-1 and the next is effect n; for example,
            // level 2 shows Effects[1] now and Effects[2] next.
            currentSkill.text = subTalent.Effects[curLevel - 1].Desc;
            effectLabel.text = subTalent.Effects[curLevel].Desc;
            NGUITools.SetActive(PromptT, false);
            if (talentLevel[talentLine].x < 0)
            {
                confirmLab.text = "未激活";
            }
            else
            {
                confirmLab.text = "升级";
                sprite.spriteName = "levelName";
            }
        }


        // Because of the cap in GetTalentLevel, this branch runs whenever there are at most five
        // effects. The checks inside then override the level text for locked or Max slots.
        if (curLevel < 5)
        {

            currentLevelLab.text = "Lv." + curLevel;
            nextLevelLabel.text = "Lv." + (curLevel + 1);
            if (index > level.x)
            {
                currentLevelLab.text = "Lv.无";
            }
            if (newName == "Max")
            {
                currentLevelLab.text = "Max";
                currentSkill.text = subTalent.Effects[curLevel].Desc;
                NGUITools.SetActive(PromptT, false);
            }
        }
        else
        {
            currentLevelLab.text = "Max";
            currentSkill.text = subTalent.Effects[curLevel].Desc;
            NGUITools.SetActive(PromptT, false);
        }
    }

    //升级所需要的点数

    Vector2 GetSubTalentsLevel(TalentConfig talentConfig)
    {
        // Walks a talent's effects in order, adding negative SP values to costPoint, and the first
        // non-negative effect gives the result (sub-talent i, effect j). Example: line SP -5, sub
        // 0 effects all negative, and sub 1 effects -2 then 3 give (1, 1). A fully spent line
        // returns (4, 5), and a line with non-negative SP returns (-1, 0) without touching
        // costPoint.
        List<SubTalentConfig> subTalents = talentConfig.SubTalents;
        if (talentConfig.SP < 0)
        {
            // costPoint is only ever added to here, which is why SetTalentLevel zeroes it before
            // looping over the talents.
            costPoint += talentConfig.SP;
            for (int i = 0, len = subTalents.Count; i < len; i++)
            {	
                for (int j = 0, len1 = subTalents[i].Effects.Count; j < len1; j++)
                {
                    if (subTalents[i].Effects[j].SP < 0)
                    {
                        costPoint += subTalents[i].Effects[j].SP;
                    }
                    else
                    {
                        return new Vector2(i, j);
                    }
                }
            }
            return new Vector2(4, 5);
        }
        return new Vector2(-1, 0);
    }

    /// <summary>
    /// Counts the leading effects whose SP is not positive and caps the count at the last index. SP
    /// values [-2, -3, 5] give 2, and five non-positive effects give 4.
    /// </summary>
    int GetTalentLevel(SubTalentConfig subTalent)
    {
        int index = 0;
        for (int len = subTalent.Effects.Count; index < len; index++)
        {
            if (subTalent.Effects[index].SP > 0)
            {
                break;
            }
        }
        return Mathf.Min(index, subTalent.Effects.Count - 1);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);	
    }

    /// <summary>
    /// Recomputes costPoint and every line's talentLevel entry; run it before SetTalentInfo or a
    /// detail handler so they read fresh values.
    /// </summary>
    public void SetTalentLevel()
    {
        costPoint = 0;	
        List<TalentConfig> talents = UIDataManager.Instance.Talents;
        for (int i = 0, len = talents.Count; i < len; i++)
        {
            talentLevel[i] = GetSubTalentsLevel(talents[i]);

        }
    }

    /// <summary>
    /// Paints the four lines from talentLevel. Slots before x show Max and slot x shows Lv.y, while
    /// later slots and every slot of an inactive line are greyed with the desaturated frame.
    /// </summary>
    public void SetTalentInfo()
    {		
        for (int i = 0, len = 4; i < len; i++)	
        {
            List<UILabel> labels = skillLevelList[i];
            List<UISprite> icons = skillIconList[i];
            List<GameObject> greys = skillObjList[i];
            List<UISprite> sprintss = skillSprintList[i];
            Vector2 level = talentLevel[i];
            for (int j = 0, len1 = 4; j < len1; j++)
            {

                if (level.x >= 0)
                {
                    if (j < level.x)
                    {
                        labels[j].text = "Max";
                        currentLevelLab.text = "Max";
                        icons[j].color = Color.white;
                        NGUITools.SetActive(greys[j], false);
                        sprintss[j].spriteName = "fr1";
                    }
                    else if (j == talentLevel[i].x)
                    {
                        labels[j].text = "Lv." + level.y;
                        currentLevelLab.text = "Lv." + level.y;
                        icons[j].color = Color.white;
                        NGUITools.SetActive(greys[j], false);
                        sprintss[j].spriteName = "fr1";
                    }
                    else
                    {
                        labels[j].text = "未激活";
                        currentLevelLab.text = "Lv.0";
                        icons[j].color = Color.grey;
                        NGUITools.SetActive(greys[j], true);
                        sprintss[j].spriteName = "fr1desat";
                    }
                }
                else
                {
                    labels[j].text = "未激活";
                    currentLevelLab.text = "Lv.0";
                    icons[j].color = Color.grey;
                    NGUITools.SetActive(greys[j], true);
                    sprintss[j].spriteName = "fr1desat";
                }
            }
            // The main skill in slot 4 is lit whenever the line is active, regardless of its
            // sub-talent progress.
            if (level.x >= 0)
            {
                labels[4].text = "已激活";
                icons[4].color = Color.white;
                NGUITools.SetActive(greys[4], false);
                sprintss[4].spriteName = "fr1";
            }
            else
            {
                labels[4].text = "未激活";
                icons[4].color = Color.grey;
                NGUITools.SetActive(greys[4], true);
                sprintss[4].spriteName = "fr1desat";
            }
        }
    }
}
