/*
 * Binds a FiefLogConfig row to three labels: nick, fight number after a text prefix, and coin
 * count. A null item leaves the labels unchanged, and any other type fails the cast.
 */
using UnityEngine;
using Gamer.URL;
public class RevengeItemView : BaseItem
{
	public UILabel NameLab;

	public UILabel FightLab;

	public UILabel numLab;

	public RevengeItemView(GameObject go, object item) : base(go, item)
	{
	}

	protected override void Init()
	{
		this.NameLab = base.mTrans.Find("Label_Name").GetComponent<UILabel>();
		this.FightLab = base.mTrans.Find("Label_Combat").GetComponent<UILabel>();
		this.numLab = base.mTrans.Find("Label_1").GetComponent<UILabel>();
	}

	public override void UpdateData(object item)
	{
		if (item != null)
		{
			FiefLogConfig fiefLogConfig = (FiefLogConfig)item;
			this.NameLab.text = fiefLogConfig.Nick;
			this.FightLab.text = "战斗力" + fiefLogConfig.FightNum.ToString();
			this.numLab.text = fiefLogConfig.coin.ToString();
		}
	}
}
