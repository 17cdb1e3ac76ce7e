/*
 * Holds the four upgrade buttons of a guild-skill panel and reports each click to onClickBtn by
 * button name. The account, slider_value and level properties only read and write their backing
 * fields.
 */
using UnityEngine;

public class GuildSkillUpgradeView : BaseView {
    public StringDelegate onClickBtn;

    /// <summary>
    /// 人物信息
    /// </summary>
    public object vo;

    /// <summary>
    /// 用户的金钱数
    /// </summary>
    public int Gold;


    /// <summary>
    /// 用户的元宝数
    /// </summary>
    public int Yuan;

    UISlider m_Num;

    
    GameObject Btn_TenGold;
    GameObject Btn_TenYuan;
    GameObject Btn_HundredYuan;
    GameObject Btn_ThousandYuan;

    float _sliderValue;
    int _level;

    public GuildSkillUpgradeView(GameObject go)
        : base(go) {
    }


    /// <summary>
    /// An alias of Gold: reading or writing account reads or writes the same field.
    /// </summary>
    public int account { get { return Gold; } set { Gold = value; } }
    



        public  float slider_value { set { _sliderValue = value; } get { return _sliderValue; } }
    public int level
        
         { set { _level = value;}
            get { return _level;}
    }

	
	protected override void InitStatic()
	{
        // The buttons are named Button1 to Button4, so a listener on onClickBtn receives those
        // names and not the field names.
        Btn_TenGold = mTrans.Find("Btn/Button1").gameObject;
        Btn_TenYuan = mTrans.Find("Btn/Button2").gameObject;
        Btn_HundredYuan = mTrans.Find("Btn/Button3").gameObject;
        Btn_ThousandYuan = mTrans.Find("Btn/Button4").gameObject;
	}
	protected override void AddEvent(){
        MouseClickEvent.Get(Btn_TenGold).onClick = OnBtnClick;
        MouseClickEvent.Get(Btn_TenYuan).onClick = OnBtnClick;
        MouseClickEvent.Get(Btn_HundredYuan).onClick = OnBtnClick;
        MouseClickEvent.Get(Btn_ThousandYuan).onClick = OnBtnClick;
    }
    private void OnBtnClick(GameObject button) {
        if (onClickBtn != null) {
            onClickBtn(button.name);
        }
    }
}
