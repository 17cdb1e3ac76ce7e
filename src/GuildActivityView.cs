/*
 * Handles the two join buttons of the guild activity list. Btn_Join asks the server for guild
 * fatigue data and stores the returned Role in UIDataManager. Btn_Join1 sends OPEN_GUID so the
 * guild panel reopens on the GuildActivityContent tab.
 */
using UnityEngine;
using PureMVC.Patterns;

public class GuildActivityView : BaseView
{
	public StringDelegate onClickBtn;

	public GameObject canbaiBtn;

	public GameObject kaiqiBtn;

	public GuildActivityView(GameObject go)
		: base(go)
	{
	}

	protected override void InitStatic()
	{
		canbaiBtn = mTrans.Find("ClipView/Panel/ItemRoot/Item0/Btn_Join").gameObject;
		kaiqiBtn = mTrans.Find("ClipView/Panel/ItemRoot/Item1/Btn_Join1").gameObject;
	}

	protected override void AddEvent()
	{
		MouseClickEvent.Get(canbaiBtn).onClick = OnBtnClicked;
		MouseClickEvent.Get(kaiqiBtn).onClick = OnBtnClicked;
	}

	private void OnBtnClicked(GameObject source)
	{
		switch (source.name)
		{
		case "Btn_Join":
			// Only the success callback hides the loading indicator; the second argument to the
			// command is null.
			UITool.ShowLoading(true);
			Cmds1.GetSociatyFatigue(delegate(Role data)
			{
				UITool.ShowLoading(false);
				UIDataManager.Instance.role = data;
			}, null);
			break;
		case "Btn_Join1":
			Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.GuildActivityContent);
			break;
		}
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
	}
}
