/*
 * Stats subpanel. SetVo writes a hero's stats with NGUI colour tags; base values come from the
 * level entry at the hero's current quality, and bonuses are the gap between that entry and
 * GetHpData or GetAtkData.
 */
using UnityEngine;

    public class CardAttributeView : BaseView
    {
        public UILabel HpLab;
        public UILabel AttackLab;
        public UILabel AttackSpeedLab;
        public UILabel ShanbiLab;
        public UILabel BaojiLab;
        public UILabel BaojiHurtLab;
        public UILabel HpAddLab;
        public UILabel AttackAddLab;


        public CardAttributeView(GameObject go) : base(go) { }

        protected override void InitStatic()
        {
            HpLab = mTrans.Find("Labels/Hp").GetComponent<UILabel>();
            AttackLab = mTrans.Find("Labels/Attack").GetComponent<UILabel>();
            AttackSpeedLab = mTrans.Find("Labels/AttackSpeed").GetComponent<UILabel>();
            ShanbiLab = mTrans.Find("Labels/Shanbi").GetComponent<UILabel>();
            BaojiLab = mTrans.Find("Labels/Baoji").GetComponent<UILabel>();
            BaojiHurtLab = mTrans.Find("Labels/BaojiHurt").GetComponent<UILabel>();
            HpAddLab = mTrans.Find("Labels/HpAdd").GetComponent<UILabel>();
            AttackAddLab = mTrans.Find("Labels/AttackAdd").GetComponent<UILabel>();
        }

        protected override void AddEvent() { }

        public void SetVo(HeroConfig config)
        {
            // Throws if currqualityIndex is outside lvData.
            HeroLevelData data = config.lvData[config.currqualityIndex];
            // With Hp_Max 1000 and GetHpData 1200, the label reads "生命值:1000[32CD32]+200[-]".
            HpLab.text = "生命值:" + data.Hp_Max + "[32CD32]+" + (config.GetHpData() - data.Hp_Max) + "[-]";
            AttackLab.text = "攻击力:" + data.ATK + "[32CD32]+" + (config.GetAtkData() - data.ATK) + "[-]";
            AttackSpeedLab.text = "攻击间隔:[32CD32]" + config.ATKS + "秒[-]";
            BaojiLab.text = "暴击率:[32CD32]" + config.Critical + "%[-]";
            ShanbiLab.text = "闪避率:[32CD32]" + config.Dodge + "%[-]";
            BaojiHurtLab.text = "暴击伤害:[32CD32]" + config.CriticalAdd + "[-]";
            // The growth labels repeat the same differences shown as bonuses on the HP and attack
            // lines.
            AttackAddLab.text = "攻击成长:[32CD32]" + (config.GetAtkData() - data.ATK) + "[-]";
            HpAddLab.text = "生命成长:[32CD32]" + (config.GetHpData() - data.Hp_Max) + "[-]";
        }
    }
