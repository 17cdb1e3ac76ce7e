/*
 * Fills a detail panel for a hero card: level, name, job and country signs, attack, attack speed,
 * HP, three skill descriptions and two fragment counters. InitStatic must run before Set, because
 * it resolves every label by a fixed path and each of those paths must exist. Set also updates the
 * static Compound_Num from the fragment config. Because debrisCount's setter reads Compound_Num,
 * assign debrisCount after Set so the shown total matches the card.
 */
using UnityEngine;
using System.Collections.Generic;
public class DebrisCardDetailView : BaseView
{

    /// <summary>
    /// Setting the count reformats debrisLabel with the current Compound_Num. For example, 7 with
    /// Compound_Num 15 shows 7/15 in green.
    /// </summary>
    public int debrisCount
    {
        get { return _debrisCount; }
        set
        {
            _debrisCount = value;
            debrisLabel.text = string.Format("碎片：[32CD32]{0}/{1}[-]", _debrisCount, Compound_Num);
        }
    }

    UILabel nameLabel, jobLabel2, lvLabel, jobLabel, attackLabel, critLabel, attackSpeedLabel, hpLabel, debrisLabel;
    UILabel skillNameLabel, skillDetailLabel0, skillDetailLabel1, skillDetailLabel2, skillDetailLabel3;

    /// <summary>
    ///合成礼包碎片数量
    /// </summary>
    public static int Compound_Num = 15;

    public UILabel suipianLab;
    private int _debrisCount;

    /// <summary>
    /// 更新万能碎片的数量label显示
    /// </summary>
    public void resetSuipianLab()
    {
        // Looks up the named fragment in the role's list. When it is absent, wannengSuipanCount
        // keeps its previous value, which starts at 0.
        var item = UIDataManager.Instance.role.Fragments.Find(a => a.Name == "万能碎片");
        if (item != null)
        {
            wannengSuipanCount = item.Count;
        }


        suipianLab.text = "万能碎片:" +wannengSuipanCount;
    }

    /// <summary>
    /// 万能碎片的数量
    /// </summary>
    public int wannengSuipanCount = 0;

    public DebrisCardDetailView(GameObject go)
        : base(go)
    {

    }

    protected override void InitStatic()
    {
        Transform tran = this.mTrans.Find("ClipView/Panel");
        jobLabel2 = tran.Find("Hero/Name/Job").GetComponent<UILabel>();
        lvLabel = tran.Find("Hero/Name/Lv").GetComponent<UILabel>();
        nameLabel = tran.Find("Hero/Name/Name").GetComponent<UILabel>();


        jobLabel = tran.Find("Hero/Job/Label").GetComponent<UILabel>();
        attackLabel = tran.Find("Hero/Attack/Label").GetComponent<UILabel>();
        attackSpeedLabel = tran.Find("Hero/AttackSpeed/Label").GetComponent<UILabel>();
        hpLabel = tran.Find("Hero/HP/Label").GetComponent<UILabel>();
        debrisLabel = tran.Find("Hero/Debris/Label").GetComponent<UILabel>();

        skillDetailLabel0 = tran.Find("Skill/MajorSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel1 = tran.Find("Skill/LeaderSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel2 = tran.Find("Skill/AssistSkill/Detail/Label").GetComponent<UILabel>();
        skillDetailLabel3 = tran.Find("Skill/TeamSkill/Detail/Label").GetComponent<UILabel>();

        suipianLab = tran.Find("Hero/All-purposeDebris/Label").GetComponent<UILabel>();
    }


    /// <summary>
    /// A null vo leaves every label as it was. Otherwise the labels are refilled from the card's
    /// current quality tier, and the fragment counter is refreshed last.
    /// </summary>
    public void Set(HeroConfig vo)
    {
        if (vo == null) return;
        HeroLevelData data = vo.lvData[vo.CurrQualityIndex];
        // Level 0 is shown as Lv.1.
        string str = vo.Level == 0 ? "1" : vo.Level.ToString();
        lvLabel.text = "Lv." + str;
        nameLabel.text = vo.Name;
        jobLabel2.text = Language.JobSign[Mathf.Clamp(vo.Character, 0, Language.JobSign.Length - 1)];
        jobLabel.text = Language.CountrySign[Mathf.Clamp(vo.Country - 1, 0, Language.CountrySign.Length - 1)];
        attackLabel.text = "攻击：" + vo.GetAtkData().ToString();
        attackSpeedLabel.text = "攻速：" + vo.ATKS + "秒";
        // HP grows linearly with level. For example, Hp_Max 500, Hp_MaxDelta 20 and level 10 give
        // 700.
        hpLabel.text = "生命：" + (data.Hp_Max + vo.Level * data.Hp_MaxDelta).ToString();

        var temp = UIDataManager.Instance.GetFragmentConfigByName(vo.Name);
        // GetFragmentConfigByName must return a config for this name, because CombineCount is read
        // from it without a null check.
        Compound_Num = temp.CombineCount;


        if (vo.SkillKill != null)
        {
            List<int> numbers = vo.GetSkillKillData();
            if (numbers == null) numbers = new List<int>();
            // Each description is formatted with up to three numbers, and missing ones become 0.
            // For example, values [40] fill slot 0 with 40 and slots 1 and 2 with 0.
            skillDetailLabel0.text = string.Format(vo.SkillKill.Desc, numbers.Count > 0 ? numbers[0] : 0,
                numbers.Count > 1 ? numbers[1] : 0,
                numbers.Count > 2 ? numbers[2] : 0);
        }
        else
        {
            skillDetailLabel0.text = string.Empty;
        }
        if (vo.SkillCaptain != null)
        {
            // Captain and vice skill values come from the LevelData entry at the card's quality,
            // so they change with the quality tier, not the level.
            List<int> numbers = (null != vo.SkillCaptain.LevelData[data.Quality]) ? vo.SkillCaptain.LevelData[data.Quality].Values : null;
            if (numbers == null) numbers = new List<int>();
            skillDetailLabel1.text = string.Format(UITool.GetSkillCaptainDesc(vo.Name), numbers.Count > 0 ? numbers[0] : 0,
                numbers.Count > 1 ? numbers[1] : 0,
                numbers.Count > 2 ? numbers[2] : 0);
        }
        else
        {
            skillDetailLabel1.text = string.Empty;
        }
        if (vo.SkillVice != null)
        {
            List<int> numbers = (null != vo.SkillVice.LevelData[data.Quality]) ? vo.SkillVice.LevelData[data.Quality].Values : null;
            if (numbers == null) numbers = new List<int>();
            skillDetailLabel2.text = string.Format(UITool.GetSkillViceDesc(vo.Name), numbers.Count > 0 ? numbers[0] : 0,
               numbers.Count > 1 ? numbers[1] : 0,
               numbers.Count > 2 ? numbers[2] : 0);
        }
        else
        {
            skillDetailLabel2.text = string.Empty;
        }
        resetSuipianLab();
    }
}
