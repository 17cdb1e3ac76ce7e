/*
 * Popup showing one card's details. Show(true) fills the icon, name, leadership, level, job,
 * attack and hp from vo at its current quality level, so vo must be set before it is shown. Any
 * button or mask click forwards the object's name to onClickBtn and then hides the popup.
 */
using Holoville.HOTween;
using UnityEngine;


public class BagSelectMenuView : BaseView
{
	public HeroConfig vo;

	public StringDelegate onClickBtn;

	private GameObject cancelBtn;
	private GameObject selectBtn;
	private GameObject detailBtn;

	private UILabel nameLabel;
	private UILabel leaderShipLabel;
	private UILabel levelLabel;
	private UILabel jobLabel;
	private UILabel attackLabel;
	private UILabel hpLabel;
	private UILabel skillLabel;
	private UISprite iconSprite;

	public BagSelectMenuView(GameObject go) : base(go)
	{
	}

	/// <summary>
	/// Write-only; sets the skill label text directly.
	/// </summary>
	public string skillDetail
	{
		set
		{
			skillLabel.text = value;
		}
	}

	protected override void InitStatic()
	{
		cancelBtn = mTrans.Find("Btn/Cancel").gameObject;
		selectBtn = mTrans.Find("Btn/Select").gameObject;
		detailBtn = mTrans.Find("Btn/Detail").gameObject;

		nameLabel = mTrans.Find("Label/Name").GetComponent<UILabel>();
		leaderShipLabel = mTrans.Find("Label/LeaderShip").GetComponent<UILabel>();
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


	private void OnBtnClicked(GameObject source)
	{
		// The callback runs before the popup hides, so it still sees the popup in its shown state.
		if (onClickBtn != null)
		{
			onClickBtn(source.name);
		}
		Show(false);
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if (isShow)
		{
			HeroLevelData hld = vo.lvData[vo.CurrQualityIndex];
			int quality = hld.Quality;
			// Integer division pairs quality levels: 1 and 2 give 1, 3 and 4 give 2, and 7 gives
			// 4. The result is appended to "C" plus the CardId to form the icon name.
			int iconIndex = (quality + 1) / 2;
			UITool.SetCardIcon("C" + vo.CardId + iconIndex, iconSprite);
			leaderShipLabel.text = "领导力：" + hld.Leadership;
			nameLabel.text = vo.Name;
			levelLabel.text = "LV." + vo.Level;
            // The clamp keeps the Character value inside JobSign's bounds.
            jobLabel.text = "职业：" + Language.JobSign[Mathf.Clamp(vo.Character, 0, Language.JobSign.Length - 1)];
            // The value is base plus level times growth. For example, ATK 100, ATKDelta 5 at level
            // 10 gives 150; hp is computed the same way.
            attackLabel.text = "攻击：" + (hld.ATK + vo.Level * hld.ATKDelta).ToString();
            hpLabel.text = "生命：" + (hld.Hp_Max + vo.Level * hld.Hp_MaxDelta).ToString();
		}
	}
}
