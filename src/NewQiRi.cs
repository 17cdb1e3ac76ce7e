/*
 * Shows a seven-day activity panel with seven day buttons, a header for the name, time and rules,
 * and the list of tasks for the chosen day. Each task has up to five reward slots and a claim
 * button. The owner must pass the day configs through setinfoData before any day is selected,
 * because SHowInfo reads dataSeven directly. Selecting a day highlights its button, rewrites the
 * header, destroys the previous day's rows and clones one NewSevenItemView per activity from a
 * hidden template. Each row checks bag space, the days since role creation and the task's finish
 * flag before it asks the server for the reward.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class NewQiRi : BaseView
{
	public StringDelegate onClickBtn;
	/// <summary>
	/// Holds SpriteBtn1 to SpriteBtn7 in order, so index 0 is day 1.
	/// </summary>
	private List<UnityEngine.GameObject> btnList = null;
	/// <summary>
	/// Holds the highlight sprites under each day button, in the same order as btnList; setinfo
	/// makes exactly one of them visible.
	/// </summary>
	private List<UISprite> spriteList = null;
	
	public UILabel labName;
	public UILabel labTime;
	public UILabel labNeirong;
	
	/// <summary>
	/// Holds the rows built for the day currently shown; they are destroyed and rebuilt on every
	/// day switch.
	/// </summary>
	private List<NewSevenItemView> items; // 物品
	private List<SevenActivity> packVos; // 资讯
	public UnityEngine.GameObject soucreItem;
	
	private bool created = false;
	/// <summary>
	/// Holds the day configs stored by setinfoData, searched by CreateDay; it stays null until that
	/// call.
	/// </summary>
	private List<SevenActivityListConfig> dataSeven = null;
	
	public NewQiRi(UnityEngine.GameObject go) : base(go) { }
	
	/// <summary>
	/// Looks up children by fixed hierarchy paths, and both loops run i = 1 to 7, so each list
	/// holds seven entries. The item template is hidden so that only its clones appear.
	/// </summary>
	protected override void InitStatic ()
	{
		
		btnList = new List<UnityEngine.GameObject> ();
		for (int i = 1; i < 8; i++) {
			btnList.Add (mTrans.Find ("Sprite/SpriteBtn"+i).gameObject);
		}
		
		spriteList = new List<UISprite> ();
		for (int i = 1; i < 8; i++) {
			spriteList.Add (mTrans.Find ("Sprite/SpriteBtn"+i+"/Sprite").GetComponent<UISprite>());
		}
		
		soucreItem = mTrans.Find ("Sprite_task/Item").gameObject;
		soucreItem.SetActive(false);
		labName = mTrans.Find("Sprite_name/Label_name").GetComponent<UILabel>();
		labTime = mTrans.Find("Sprite_name/Label_time").GetComponent<UILabel>();
		labNeirong = mTrans.Find("Sprite_name/Label_neirong").GetComponent<UILabel>();
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(btnList[0]).onClick = OnBtnClicked;
		MouseClickEvent.Get(btnList [1]).onClick = OnBtnClicked;
		MouseClickEvent.Get(btnList [2]).onClick = OnBtnClicked;
		MouseClickEvent.Get(btnList [3]).onClick = OnBtnClicked;
		MouseClickEvent.Get(btnList [4]).onClick = OnBtnClicked;
		MouseClickEvent.Get(btnList [5]).onClick = OnBtnClicked;
		MouseClickEvent.Get(btnList [6]).onClick = OnBtnClicked;
	}
	
	/// <summary>
	/// Maps the clicked object's name to a day number; any name outside SpriteBtn1 to SpriteBtn7
	/// does nothing.
	/// </summary>
	void OnBtnClicked (UnityEngine.GameObject source)
	{
		switch (source.name) {
		case "SpriteBtn1":
            	setinfo(1);
			break;
		case "SpriteBtn2":
				setinfo(2);
			break;
		case "SpriteBtn3":
				setinfo(3);
			break;
		case "SpriteBtn4":
				setinfo(4);
			break;
		case "SpriteBtn5":
				setinfo(5);
			break;
		case "SpriteBtn6":
				setinfo(6);
			break;
		case "SpriteBtn7":
				setinfo(7);
			break;
		}
	}
	
	// 切换 创建第几天的活动  1-7
	public void setinfo(int id) 
	{
		// Sets the chosen day's highlight alpha to 1 and the other six to 0, then fills the panel;
		// ids outside 1 to 7 change nothing.
		if(id == 1){
			spriteList[0].alpha = 1;
			spriteList[1].alpha = 0;
			spriteList[2].alpha = 0;
			spriteList[3].alpha = 0;
			spriteList[4].alpha = 0;
			spriteList[5].alpha = 0;
			spriteList[6].alpha = 0;
			SHowInfo(1);
		}else if(id == 2){
			spriteList[0].alpha = 0;
			spriteList[1].alpha = 1;
			spriteList[2].alpha = 0;
			spriteList[3].alpha = 0;
			spriteList[4].alpha = 0;
			spriteList[5].alpha = 0;
			spriteList[6].alpha = 0;
			SHowInfo(2);
		}else if(id == 3){
			spriteList[0].alpha = 0;
			spriteList[1].alpha = 0;
			spriteList[2].alpha = 1;
			spriteList[3].alpha = 0;
			spriteList[4].alpha = 0;
			spriteList[5].alpha = 0;
			spriteList[6].alpha = 0;
			SHowInfo(3);
		}else if(id == 4){
			spriteList[0].alpha = 0;
			spriteList[1].alpha = 0;
			spriteList[2].alpha = 0;
			spriteList[3].alpha = 1;
			spriteList[4].alpha = 0;
			spriteList[5].alpha = 0;
			spriteList[6].alpha = 0;
			SHowInfo(4);
		}else if(id == 5){
			spriteList[0].alpha = 0;
			spriteList[1].alpha = 0;
			spriteList[2].alpha = 0;
			spriteList[3].alpha = 0;
			spriteList[4].alpha = 1;
			spriteList[5].alpha = 0;
			spriteList[6].alpha = 0;
			SHowInfo(5);
		}else if(id == 6){
			spriteList[0].alpha = 0;
			spriteList[1].alpha = 0;
			spriteList[2].alpha = 0;
			spriteList[3].alpha = 0;
			spriteList[4].alpha = 0;
			spriteList[5].alpha = 1;
			spriteList[6].alpha = 0;
			SHowInfo(6);
		}else if(id == 7){
			spriteList[0].alpha = 0;
			spriteList[1].alpha = 0;
			spriteList[2].alpha = 0;
			spriteList[3].alpha = 0;
			spriteList[4].alpha = 0;
			spriteList[5].alpha = 0;
			spriteList[6].alpha = 1;
			SHowInfo(7);
		}
	}
	
	public void setinfoData(List<SevenActivityListConfig> data){
		// A null argument keeps the list that was stored before.
		if(data != null){
			this.dataSeven = data;
		}
	}
	
	/// <summary>
	/// Expects dataSeven to hold an entry whose CreateDay equals Index.
	/// </summary>
	private void SHowInfo(int Index){
		// 当前天数详细
		var info = dataSeven.Find(c => c.CreateDay == Index);
		labName.text = "活动名称：" + info.Name;
		
		// 活动时间
		labTime.text = "活动时间：角色建立后第" + info.CreateDay + "天";
		// Estimates the current server time by adding the ticks elapsed locally since the sync
		// point (UtcNow minus localTicks) to the server's ticks at that point. The new DateTime
		// has an unspecified kind, so ToLocalTime treats it as UTC.
		var date = new DateTime((DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks) + UIDataManager.Instance.serverTicks);
		DateTime serverTimeTo = date.ToLocalTime();
		
		DateTime createGameTo = new DateTime(UIDataManager.Instance.role.CreateDate).ToLocalTime();
		// ts.Days counts whole days since role creation, so day N is the current day while ts.Days
		// equals N - 1.
		TimeSpan ts = serverTimeTo - createGameTo;
		
		var indexTime = Index - 1;
		// A day counts as expired once its zero-based index is below the whole days elapsed. For
		// example, 2 days 5 hours after creation ts.Days is 2: day 3 (index 2) and later days show
		// plain, while day 2 (index 1) gets the red expired note.
		if(indexTime >= int.Parse(ts.Days.ToString())){
			labTime.text = "活动时间：角色建立后第" + info.CreateDay + "天";
		}else{
			labTime.text = "活动时间：角色建立后第" + info.CreateDay + "天" + "   [ff0033](该活动已过期)[-]";
		}
		
		// 活动规则
		labNeirong.text = "活动规则：" + info.Desc;
		
		// k is the row number used to stack the clones vertically.
		int k = 0;
		// Destroys the old clones before new ones are made, so switching days leaves no stale rows
		// under ItemRoot.
		if (items != null) {
			foreach (NewSevenItemView item in items) {
				UnityEngine.Object.Destroy (item.cachedGO);
			}
			items.Clear ();
		}		
		items = new List<NewSevenItemView> (); // task
		packVos = new List<SevenActivity> ();
		// task ddata
		foreach(SevenActivity mode in info.ActivityList){
			packVos.Add(mode);
			var item = new NewSevenItemView(UnityEngine.Object.Instantiate (soucreItem) as UnityEngine.GameObject);
			// day and _id are stored for the row's click handler, which uses them to check timing
			// and build its task id; assigning VO fills the title and reward slots.
			item.day = Index;
			item.VO = mode;
			item._id = info._id;
			items.Add (item);
			int i = info.ActivityList.IndexOf(mode);
			
			// Task entries in CurrTasks[3] are matched by "day,activityIndex"; for example, day 2
			// activity 3 gives "2,3".
			string id = Index + "," + mode.Index;
			
			TaskTableConfig config = UIDataManager.Instance.role.CurrTasks[3].Find(c => c._id == id);
			// With no matching task entry, the row hides its claim button and shows yiSprite
			// instead.
			if(config == null){
				NGUITools.SetActive(item.getBtn, false);
				item.yiSprite.alpha = 1;
			}
			UITool.AddChild (item.cachedGO, mTrans.Find ("Sprite_task/Panel/ItemRoot").gameObject);
			//物品位置
			item.cachedGO.transform.localPosition = new UnityEngine.Vector3 (360, k * -160 - 210, 0);
			NGUITools.SetActive (item.cachedGO, true);
			k++;
		}
	}
}

/// <summary>
/// One task row, holding its title, five reward slots and a claim button, all found by path under
/// the cloned template.
/// </summary>
public class NewSevenItemView : BaseView {
	/// <summary>
	/// Backing field for VO; the click handler reads its Index to build the task id.
	/// </summary>
	private SevenActivity _vo;
	public string _id;
	public UILabel Label_level;
	public UnityEngine.GameObject getBtn;
	public UISprite yiSprite;
	public List<UnityEngine.GameObject> rewardItems;
	/// <summary>
	/// Day number (1 to 7) this row belongs to, compared with the days since role creation when
	/// claiming.
	/// </summary>
	public int day;
	
	/// <summary>
	/// Background objects of the five reward slots, used as tooltip targets in the same order as
	/// rewardItems.
	/// </summary>
	private List<UnityEngine.GameObject> dropFrameGO;
	//构造函数
	public NewSevenItemView(UnityEngine.GameObject go) : base(go){}
	
	protected override void InitStatic ()
	{
		Label_level = mTrans.Find ("Label").GetComponent<UILabel>();
		getBtn = mTrans.Find ("Button").gameObject;
		yiSprite = mTrans.Find ("sp_yijing").GetComponent<UISprite>();
		
		
		rewardItems = new List<UnityEngine.GameObject> ();
		for (int i = 1; i < 6; i++) {
			rewardItems.Add(mTrans.Find ("Reward/item"+i).gameObject);
		}
		
		dropFrameGO = new List<UnityEngine.GameObject>();
		for(int i=1; i < 6; i++){
			dropFrameGO.Add(mTrans.Find("Reward/item" + i + "/Sprite_bg").gameObject);
		}
		
		
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(getBtn).onClick = OnBtnClicked;
	}
	
	/// <summary>
	/// Runs a chain of checks: bag space, claim day, task presence and finish flag. Each failure
	/// hides the loading indicator and returns, and only when every check passes is the reward
	/// request sent.
	/// </summary>
	void OnBtnClicked (UnityEngine.GameObject source)
	{
		int bagMax = UIDataManager.Instance.role.RoleInfo.MaxBag;
        int bagCount = UIDataManager.Instance.Bag.Count;
		UITool.ShowLoading (true, true);
        // Requires at least two free bag slots. For example, with MaxBag 100 and 99 items, 101 >
        // 100 and the claim is refused; with 98 items it passes.
        if (bagCount + 2 > bagMax)
        {
            UITool.ShowLoading(false, true);
            UITool.ShowFloatMsg("背包位置不足");
            return;
        }
		
		DateTime serverTimeTo = new DateTime ((DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks) + UIDataManager.Instance.serverTicks).ToLocalTime ();
		DateTime createGameTo = new DateTime (UIDataManager.Instance.role.CreateDate).ToLocalTime ();
		TimeSpan ts = serverTimeTo - createGameTo;
		
		// Only the day equal to ts.Days + 1 can be claimed. For example, when ts.Days is 2, day 3
		// passes, day 2 is expired and day 4 is not open yet.
		if(day < ts.Days + 1){
			UITool.ShowLoading (false, true);
			UITool.ShowFloatMsg("任务已过期");
			return;
		}else{
			if(day > ts.Days + 1){
				UITool.ShowLoading (false, true);
				UITool.ShowFloatMsg("未到领取时间");
				return;
			}
		}
		
		string id = _id + "," + _vo.Index;
		TaskTableConfig config = UIDataManager.Instance.role.CurrTasks[3].Find(c => c._id == id);
		// A missing task entry is handled the same way as in SHowInfo: the button is hidden and
		// yiSprite is shown.
		if(config == null){
			UITool.ShowLoading (false, true);
			NGUITools.SetActive(getBtn, false);
			yiSprite.alpha = 1;
			return;
		}
		// IsFinish 0 means the task is not done; any other value lets the claim go ahead.
		if(config.IsFinish == 0){
			UITool.ShowLoading (false, true);
			UITool.ShowFloatMsg("任务未完成");
			return;
		}
		
		// Stores the diamond balance before the request; LogUserGold runs only in the success
		// callback, after the rewards are added.
		StatisticsManager.Instance.remain_Gold = UIDataManager.Instance.role.RoleInfo.Diamond;
		StatisticsManager.Instance.GoldType = 6;
		// On success the rewards are added locally, a message is shown, the button is hidden and
		// yiSprite is shown, so the row cannot be claimed again.
		Cmds1.GetSevenAcitivtyReward(_id,_vo.Index.ToString(),(list)=>{
			UITool.ShowLoading (false, true);
			//领取奖励
			UIDataManager.Instance.AddRewardData(list, false, true);
			UITool.ShowFloatMsg("奖励领取成功");
			NGUITools.SetActive(getBtn, false);
			yiSprite.alpha = 1;
			StatisticsManager.Instance.LogUserGold();
		   },
		   null);
	}
	
	public SevenActivity VO{
		get{
			return _vo;
		}
		// Fills reward slots in a fixed order: coin, diamond, fragment, card, kill book, spirit
		// stone. Each category present takes the next slot, and only the first entry of each
		// dictionary is shown. Every slot after the last one used is hidden; for example, coin
		// plus fragments use slots 0 and 1 and hide slots 2 to 4.
		set{
			_vo = value;
			Label_level.text = value.Title;
			
			int num = 0;
			
			RewardForShow temp = value.GetActivityReward();
			if (temp.Coin!=0)
            {
                rewardItems[num].SetActive(true);
                rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "new_coin";
				rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
				// Above 10000, the count is shown in units of 10000 using integer division, so
				// 25000 shows 2万, while exactly 10000 shows the full number.
				if(temp.Coin>10000)
				{
					int coin = temp.Coin/10000;
               		rewardItems[num].transform.Find("Label").GetComponent<UILabel>().text = "金币x" + coin.ToString() + "万";
				}else{
					rewardItems[num].transform.Find("Label").GetComponent<UILabel>().text = "金币x" + temp.Coin.ToString();
				}
                num++;
            }
			if (temp.Diamond != 0) {
				
                rewardItems[num].SetActive(true);
                rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "new_yuanbao";
				rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
				rewardItems[num].transform.Find("Label").GetComponent<UILabel>().text = temp.Diamond.ToString();
				if(temp.Diamond>10000)
				{
					int yuanbao = temp.Diamond/10000;
               		rewardItems[num].transform.Find("Label").GetComponent<UILabel>().text = "元宝x" + yuanbao.ToString() + "万";
				}else{
					rewardItems[num].transform.Find("Label").GetComponent<UILabel>().text = "元宝x" + temp.Diamond.ToString();
				}
                num++;
            }
            if (temp.FragDic.Count > 0)
            {
                rewardItems[num].SetActive(true);
                rewardItems[num].transform.Find("Type").GetComponent<UISprite>().spriteName = "suipian_icon";
				rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 1;
                var key = temp.FragDic.Keys.ToList()[0];
                var frag = temp.FragDic.Values.ToList()[0];
                rewardItems[num].transform.Find("Label").GetComponent<UILabel>().text = key + "碎片x" + frag.ToString();
                HeroConfig heroBase = UIDataManager.Instance.GetHeroBaseConfigByName(key);
                int quality = heroBase.lvData[0].Quality;
                // A first card name at quality 4 is displayed with the quality 5 image.
                if (Config.GetIsFirstCardName(key) && quality == 4)
                {
                    quality = 5;
                }
                rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "C" + heroBase.CardId +
                    DataSource.GetImageInfo(quality);
                TipsManger.Instance.RegisterTips(dropFrameGO[num], UIDataManager.Instance.GetFragmentConfigByName(key), UnityEngine.Vector3.zero, TipsManger.Layer.NORMAL);
                num++;
            }
            if (temp.CardDic.Count > 0)
            {
                rewardItems[num].SetActive(true);
                // Card keys hold "name,quality" split on an ASCII or full-width comma; the name
                // selects the hero config and the quality selects the image suffix.
                string[] array = temp.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                var key = array[0];
                int quality = Convert.ToInt32(array[1]);
                HeroConfig heroBase = UIDataManager.Instance.GetHeroBaseConfigByName(key);
                var card = temp.CardDic.Values.ToList()[0];
                rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "C" + heroBase.CardId +
                   DataSource.GetImageInfo(quality);
				rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
                rewardItems[num].transform.Find("Label").GetComponent<UILabel>().text = key + "卡牌x1";
                TipsManger.Instance.RegisterTips(dropFrameGO[num], heroBase, UnityEngine.Vector3.zero, TipsManger.Layer.NORMAL);
				num++;
            }
            if (temp.Killbook.Count > 0)
            {
                rewardItems[num].SetActive(true);
				rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
                var key = temp.Killbook.Keys.ToList()[0];
                var frag = temp.Killbook.Values.ToList()[0];
                KillBookConfig killBook = UIDataManager.Instance.GetKillBookConfig(key);
                rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "T" + killBook._id;

                rewardItems[num].transform.Find("Label").GetComponent<UILabel>().text = key + "x" + frag.ToString();
                TipsManger.Instance.RegisterTips(dropFrameGO[num], killBook, UnityEngine.Vector3.zero, TipsManger.Layer.NORMAL);
				
				num++;
            }
			if (temp.ZhuLingStoneList.Count > 0)
            {
                rewardItems[num].SetActive(true);
                rewardItems[num].transform.Find("Type").GetComponent<UISprite>().spriteName = "wujianglingshi";
				rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 1;
                var key = temp.ZhuLingStoneList.Keys.ToList()[0];
                var frag = temp.ZhuLingStoneList.Values.ToList()[0];
                ZhuLingStoneConfig zhulingStone = UIDataManager.Instance.GetZhuLingConfig(key);
                rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "NoteLingSprite" + zhulingStone._id;

                rewardItems[num].transform.Find("Label").GetComponent<UILabel>().text = key + "灵石x" + frag.ToString();
                TipsManger.Instance.RegisterTips(dropFrameGO[num], zhulingStone, UnityEngine.Vector3.zero, TipsManger.Layer.NORMAL);
                num++;
            }
			for (int i = num; i < rewardItems.Count; i++)
            {
                rewardItems[i].SetActive(false);
            }
		}
	}
}
