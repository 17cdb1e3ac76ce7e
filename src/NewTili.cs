/*
 * Shows three timed stamina rewards, each with a time window, a stamina amount and a claim button.
 * SetVO stores the configs, fills the labels and registers checkedGet on a one-second timer.
 * checkedGet compares the estimated server clock with each window and toggles that slot's button,
 * label and name sprite. A click sends the claim for that slot and, on success, hides the button
 * and shows the sprite.
 */
using System;
using System.Collections.Generic;

public class NewTili : BaseView
{
	public StringDelegate onClickBtn;
	
	private List<UISprite> spriteNameList = null;
	
	private List<UILabel> labList = null;
	
	private List<UnityEngine.GameObject> btnList = null;
	
	private List<UILabel> timeList = null;
	
	private List<UILabel> tiliList = null;
	
	/// <summary>
	/// Configs in slot order; OnBtnClicked and checkedGet index into this list, so SetVO must run
	/// first.
	/// </summary>
	private List<ActivityConfig> data = null;
	
	public NewTili(UnityEngine.GameObject go) : base(go) { }
	
	protected override void InitStatic ()
	{
		
		spriteNameList = new List<UISprite> ();
		for (int i = 1; i < 4; i++) {
			spriteNameList.Add (mTrans.Find ("Sprite/Sprite/Sprite"+i+"/Sprite_name").GetComponent<UISprite>());
		}
		labList = new List<UILabel> ();
		for (int i = 1; i < 4; i++) {
			labList.Add (mTrans.Find ("Sprite/Sprite/Sprite"+i+"/Label").GetComponent<UILabel>());
		}
		btnList = new List<UnityEngine.GameObject> ();
		for (int i = 1; i < 4; i++) {
			btnList.Add (mTrans.Find ("Sprite/Sprite/Sprite"+i+"/Button"+i).gameObject);
		}
		timeList = new List<UILabel> ();
		for (int i = 1; i < 4; i++) {
			timeList.Add (mTrans.Find ("Sprite/Sprite/Sprite"+i+"/Label_time").GetComponent<UILabel>());
		}
		tiliList = new List<UILabel> ();
		for (int i = 1; i < 4; i++) {
			tiliList.Add (mTrans.Find ("Sprite/Sprite/Sprite"+i+"/Label_tili").GetComponent<UILabel>());
		}
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(btnList[0]).onClick = OnBtnClicked;
		MouseClickEvent.Get(btnList[1]).onClick = OnBtnClicked;
		MouseClickEvent.Get(btnList[2]).onClick = OnBtnClicked;
	}
	
	void OnBtnClicked (UnityEngine.GameObject source)
	{
		switch (source.name) {
		case "Button1":
            	setInfo(this.data[0],0);
			break;
		case "Button2":
				setInfo(this.data[1],1);
			break;
		case "Button3":
				setInfo(this.data[2],2);
			break;
		
		}
	}
	
    public void setInfo(ActivityConfig config, int id)
    {
		// On success, LastGainRewardTime is set to the synced serverTicks value rather than the
		// current estimated time.
		Cmds1.AcitivtyReward (config._id,(list)=>{
					config.LastGainRewardTime = UIDataManager.Instance.serverTicks;
					UITool.ShowLoading (false, true);
			   		UIDataManager.Instance.AddRewardData (list, false, true);
					UITool.ShowFloatMsg("体力领取成功");
					labList[id].alpha = 0;
					NGUITools.SetActive(btnList[id], false);
					spriteNameList[id].alpha = 1;
				},
				null);
    }
	
	public void SetVO(List<ActivityConfig> configs){
		data = configs;
		// Expects at most three configs, one per slot.
		for(int i = 0; i < configs.Count; i ++){
			ActivityConfig config = configs[i];
			timeList[i].text = config.GetTime;
			// Strips the word 体力 and ASCII or full-width brackets from Rewards to leave the
			// amount; for example, "体力(50)" becomes "50".
			string tiliNum = config.Rewards.Replace("体力",string.Empty).Replace("(",string.Empty).Replace(")",string.Empty).Replace("（",string.Empty).Replace("）",string.Empty);
			tiliList[i].text = tiliNum + "点体力";
		}
		checkedGet();
		TimerMgr.Instance.AddCallBack (checkedGet, TimerMgr.RepeatType.OneSecond);
	}
	
	private void checkedGet()
	{
		// Uses the same server-time estimate as the seven-day panel: local ticks elapsed since the
		// sync point added to serverTicks.
		var date = new DateTime((DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks)+UIDataManager.Instance.serverTicks);
		DateTime serverTimeTo = date.ToLocalTime();
		for(int i = 0; i < data.Count; i ++){
			ActivityConfig config = data[i];
			// GetTime has the form "HH:MM-HH:MM". With the colons removed, both ends compare as
			// HHMM numbers against Hour*100+Minute, and both ends are inclusive. For example,
			// "12:00-14:00" gives 1200 and 1400, and 13:30 gives 1330, which is inside the window.
			string[] time = config.GetTime.Split(new char[]{'-'});
			string startTime = time[0].Replace(":",string.Empty);
			string endTime = time[1].Replace(":",string.Empty);
			int sTime = serverTimeTo.Hour * 100 + serverTimeTo.Minute;
			
			if(int.Parse(startTime) <= sTime && sTime <= int.Parse(endTime)){
				// Inside the window, 2 shows the claim button and 1 shows the sprite, while any
				// other value leaves the slot unchanged. Outside the window, 1 shows the sprite
				// and any other value shows the label.
				if(config.IsRewardCanGet == 2){
					labList[i].alpha = 0;
					NGUITools.SetActive(btnList[i], true);
					spriteNameList[i].alpha = 0;
				}else if(config.IsRewardCanGet == 1){
					labList[i].alpha = 0;
					NGUITools.SetActive(btnList[i], false);
					spriteNameList[i].alpha = 1;
				}
			}else{
				if(config.IsRewardCanGet == 1){
					labList[i].alpha = 0;
					NGUITools.SetActive(btnList[i], false);
					spriteNameList[i].alpha = 1;
				}else{
					labList[i].alpha = 1;
					NGUITools.SetActive(btnList[i], false);
					spriteNameList[i].alpha = 0;
				}
			}
		}
	}
}
