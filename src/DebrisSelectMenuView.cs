/*
 * A popup that describes the hero a fragment config points to. Show(true) reads vo.TargetHeroId
 * and vo.TargetQualityIndex to fill the icon, name, job, attack, HP and skill text. Clicking any
 * of the three buttons or the mask passes the clicked object's name to onClickBtn and then hides
 * the popup. vo must be assigned before the popup is shown.
 */
using UnityEngine;
public class DebrisSelectMenuView : BaseView
{

    /// <summary>
    /// Read only in Show(true); a null value there throws before any label is filled.
    /// </summary>
    public FragmentConfig vo;

    /// <summary>
    /// Receives the clicked object's own name, such as "Cancel", "Select", "Detail" or "Mask", not
    /// the full find path.
    /// </summary>
    public StringDelegate onClickBtn;

    GameObject cancelBtn;
    GameObject selectBtn;
    GameObject detailBtn;
    UILabel nameLabel;
    UILabel levelLabel;
    UILabel jobLabel;
    UILabel attackLabel;
    UILabel hpLabel;
    UILabel skillLabel;
    UISprite iconSprite;

    public DebrisSelectMenuView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {

        cancelBtn = mTrans.Find("Btn/Cancel").gameObject;
        selectBtn = mTrans.Find("Btn/Select").gameObject;
        detailBtn = mTrans.Find("Btn/Detail").gameObject;
        nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
        levelLabel = mTrans.Find("Label/Level").GetComponent<UILabel>();
        jobLabel = mTrans.Find("Label/Job").GetComponent<UILabel>();
        attackLabel = mTrans.Find("Label/Attack").GetComponent<UILabel>();
        hpLabel = mTrans.Find("Label/Hp").GetComponent<UILabel>();
        skillLabel = mTrans.Find("Label/Skill").GetComponent<UILabel>();
        iconSprite = mTrans.Find("Icon").GetComponent<UISprite>();
    }
    protected override void AddEvent()
    {
        MouseClickEvent.Get(cancelBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(selectBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(detailBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(mTrans.Find("Mask").gameObject).onClick = OnBtnClicked;
    }
    /// <summary>
    /// The callback runs before the popup hides itself, so a handler that shows this popup again is
    /// undone by the Show(false) that follows.
    /// </summary>
    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }

        this.Show(false);
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow)
        {
            HeroConfig heroConfig = UIDataManager.Instance.GetHeroBaseConfigByID(vo.TargetHeroId);
            HeroLevelData levelData = heroConfig.lvData[vo.TargetQualityIndex];
            int Quality = levelData.Quality;
            // Integer division folds two quality steps into one icon grade: 1 or 2 gives 1, 3 or 4
            // gives 2, 5 gives 3.
            int realQuality = (Quality + 1) / 2;
            // The sprite name joins card id and grade, e.g. CardId 12 and grade 2 give "C122".
            UITool.SetCardIcon("C" + heroConfig.CardId + realQuality, iconSprite);
            nameLabel.text = heroConfig.Name;
            // The popup always shows level 1, and the stats below are computed for that level:
            // base plus one delta, e.g. ATK 100 and ATKDelta 8 show 108.
            levelLabel.text = "LV." + 1; 
            // Clamp keeps the lookup in range, so an out-of-range Character shows the first or
            // last job name instead of throwing.
            jobLabel.text = "职业：" + Language.JobSign[Mathf.Clamp(heroConfig.Character, 0, Language.JobSign.Length - 1)];
            attackLabel.text =  "攻击：" + ( levelData.ATK + 1 * levelData.ATKDelta).ToString();
            hpLabel.text = "生命：" + (levelData.Hp_Max + 1 * levelData.Hp_MaxDelta).ToString();

            skillLabel.text = "必杀技：" + heroConfig.SkillKill.Desc;

        }


    }

}
