/*
 * Runs a god-animal detail panel. InitStatic looks up buttons and labels under the view's
 * transform by fixed child paths, and AddEvent then routes every click to one handler. Only
 * Btn_Huanhua does anything: it sends OPEN_GODANIMAL_VIEW with the Change tab. Btn_Coin,
 * Btn_Animal and Qustion produce no effect. No label text is filled in here.
 */
using System.Collections.Generic;
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GodAnimalDetailview : BaseView
{
	public GameObject Btn_Coin;

	public GameObject Btn_Animal;

	public GameObject Btn_Huanhua;

	public UILabel AnimalNameLab;

	private List<UILabel> proNameLabels;

	private List<UILabel> proValueLabels;

	private List<UILabel> proNextValueLabels;

	private List<UILabel> proUpValueLabels;

	public UILabel SkillLab;

	public UILabel LianxueLab;

	public UILabel MycoinLab;

	public UILabel MyAnmialLab;

	public UILabel CostcoinLab;

	public UILabel CostAnmialLab;

	public GameObject Qustion;

	public GodAnimalDetailview(GameObject go)
		: base(go)
	{
	}

	protected override void InitStatic()
	{
		Btn_Coin = mTrans.Find("Btns/Btn_Coin").gameObject;
		Btn_Animal = mTrans.Find("Btns/Btn_Animal").gameObject;
		Btn_Huanhua = mTrans.Find("Btns/Btn_Huanhua").gameObject;
		AnimalNameLab = mTrans.Find("AnimalModel/name").GetComponent<UILabel>();
		proNameLabels = new List<UILabel>();
		proValueLabels = new List<UILabel>();
		proNextValueLabels = new List<UILabel>();
		proUpValueLabels = new List<UILabel>();
		// Runs i = 1..3 over Info/Property1 to Property3, and each row adds one label to each of
		// the four lists, so index 0 in every list belongs to Property1. A missing child path
		// makes Find return null, and the following GetComponent or gameObject access throws.
		for (int i = 1; i < 4; i++)
		{
			proNameLabels.Add(mTrans.Find("Info/Property" + i + "/name").GetComponent<UILabel>());
			proValueLabels.Add(mTrans.Find("Info/Property" + i + "/Value").GetComponent<UILabel>());
			proNextValueLabels.Add(mTrans.Find("Info/Property" + i + "/NextValue").GetComponent<UILabel>());
			proUpValueLabels.Add(mTrans.Find("Info/Property" + i + "/UpValue").GetComponent<UILabel>());
		}
		SkillLab = mTrans.Find("Info/Skill/Label").GetComponent<UILabel>();
		LianxueLab = mTrans.Find("Info/Lianxue/Label").GetComponent<UILabel>();
		MycoinLab = mTrans.Find("MyCoin/Value").GetComponent<UILabel>();
		MyAnmialLab = mTrans.Find("MyAnimal/Value").GetComponent<UILabel>();
		Qustion = mTrans.Find("MyAnimal/Qustion").gameObject;
		CostcoinLab = mTrans.Find("Btns/Coin/Label").GetComponent<UILabel>();
		CostAnmialLab = mTrans.Find("Btns/Animal/Label").GetComponent<UILabel>();
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(Btn_Coin).onClick = OnBtnClicked;
		MouseClickEvent.Get(Btn_Animal).onClick = OnBtnClicked;
		MouseClickEvent.Get(Btn_Huanhua).onClick = OnBtnClicked;
		// Qustion shares the handler, but its name matches no case in the switch, so its clicks
		// fall through.
		MouseClickEvent.Get(Qustion).onClick = OnBtnClicked;
	}

	private void OnBtnClicked(GameObject source)
	{
		// Dispatch is by GameObject name, so renaming a button in the scene disconnects it from
		// its case without any error.
		switch (source.name)
		{
		case "Btn_Coin":
			break;
		case "Btn_Animal":
			break;
		case "Btn_Huanhua":
			Facade.Instance.SendNotification("OPEN_GODANIMAL_VIEW", GodAnimalView.Tab.Change);
			break;
		}
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
	}
}
