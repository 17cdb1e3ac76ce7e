/*
 * Root of the battle panel. It forwards the close button's name to onClickBtn and owns the level
 * view. Each Show(true) first preloads the embattle component if its tagged object exists, then
 * shows the level view.
 */
using UnityEngine;

public class BattleView : BasePanel
{
	public StringDelegate onClickBtn;
	public BattleLevelView levelView;
	GameObject closeBtn;
    public int step = 0;

	public BattleView(GameObject go) : base(go)
	{

	}

	protected override void InitStatic()
	{
		closeBtn = mTrans.Find("Btn_Close").gameObject;
		levelView = new BattleLevelView(mTrans.Find("Level").gameObject);
	}


	protected override void AddEvent()
	{
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
	}

	private void OnBtnClicked(GameObject source)
	{
		if (onClickBtn != null)
		{
			onClickBtn(source.name);
		}
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
		if (isShow)
		{
			// If no object carries the tag, the preload is skipped and the level view is still
			// shown.
			GameObject go=GameObject.FindGameObjectWithTag("UiEmbattal");
			if(go!=null)go.GetComponent<UiEmbattle>().PreLoad();
			levelView.Show(true);
		}
	}
}
