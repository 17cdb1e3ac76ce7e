/*
 * Shows one team-up skill row: the constructor looks up its labels, and setLianXieSkillItemConfig
 * fills them from a LianXieSkillConfig and the hero it belongs to, putting the skill's values into
 * its description.
 */
using System;
using UnityEngine;
public class CardSkillItem : BaseView
{

    public UILabel nameLab;
    public UILabel getLab;
    public UILabel desLab;
    public UILabel HPLab;
    public UILabel AttackLab;
    string effectStr;
    string openStr;
    int openQuality;
    public CardSkillItem(GameObject go) : base(go)
    {
        nameLab = mTrans.Find("Namelab").GetComponent<UILabel>();
        getLab = mTrans.Find("GetLab").GetComponent<UILabel>();
        desLab = mTrans.Find("GetLab2").GetComponent<UILabel>();
        HPLab = mTrans.Find("HPLab").GetComponent<UILabel>();

        AttackLab = mTrans.Find("AttackLab").GetComponent<UILabel>();
        AttackLab.text = String.Empty;

    }

    protected override void InitStatic()
    {

    }

    protected override void AddEvent()
    {

    }
    public void setLianXieSkillItemConfig(LianXieSkillConfig parama,HeroConfig heroConfig)
    {
       
        // Unlike CardItemView, this index is not clamped, so CurrQualityIndex must lie within
        // lvData.
        HeroLevelData heroLevelData = heroConfig.lvData[heroConfig.CurrQualityIndex];
        var quality = heroLevelData.Quality;
        var showIndex = (quality + 1) / 2;
        openStr = showIndex >= openQuality ? "[32CD32](已解锁)[-]" : "[FF6A6A](未解锁)[-]";
        nameLab.text = parama.SkillName;
        getLab.color = Color.white;
        getLab.text = "[D15FEE]"+heroConfig.Name + this.openQuality.ToString() + "星时解锁" + openStr + "[-]";
        desLab.text = "与武将[FF6A6A]"+parama.TargetHeroNameSt + "[-]同队时,获得";
        this.effectStr = parama.Desc;
        int count = 0;
        // Placeholders are numbered by position in Values: Desc "{0} and {1}" with values 10 and
        // 20 becomes "[32CD32]10[-] and [32CD32]20[-]", the bracket codes being NGUI colour tags.
        foreach (var item in parama.Values)
        {
            this.effectStr = this.effectStr.Replace("{" + count + "}", "[32CD32]" + item + "[-]");
            count++;
        }

        HPLab.text = this.effectStr;
    }
}
