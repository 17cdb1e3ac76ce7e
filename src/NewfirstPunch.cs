/*
 * Fills four reward slots from an activity's reward string and opens the VIP view when its button
 * is clicked. LimitenShow parses the rewards, then writes the slots in order: card, fragment,
 * every spirit stone, coin, experience, with each step starting where the previous one ended.
 * Slots that receive nothing keep what they showed before. Card, fragment and stone slots get a
 * tooltip on their root object, but coin and experience slots do not.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class NewfirstPunch : BaseView
{
	public StringDelegate onClickBtn;
	public UnityEngine.GameObject btnReceive;
	/// <summary>
	/// Overlay sprites for each slot: hidden for cards, stones, coin and experience, and shown with
	/// suipian_icon for fragments.
	/// </summary>
	private List<UISprite> dropFrameList = null;
	private List<UISprite> awardList = null;
	private List<UILabel> frameLabelList = null;
	
	/// <summary>
	/// Slot root objects, used as tooltip targets.
	/// </summary>
	private List<UnityEngine.GameObject> dropFrameGO;
	
	public NewfirstPunch(UnityEngine.GameObject go) : base(go) { }
	
	protected override void InitStatic ()
	{
		
		btnReceive = mTrans.Find("Button_firstPunch").gameObject;
		
		dropFrameList = new List<UISprite> ();
		for (int i = 1; i < 5; i++) {
			dropFrameList.Add (mTrans.Find ("panel/Sprite"+i+"/tubiao").GetComponent<UISprite>());
		}
		awardList = new List<UISprite> ();
		for (int i = 1; i < 5; i++) {
			awardList.Add (mTrans.Find ("panel/Sprite"+i+"/Icon").GetComponent<UISprite>());
		}
		frameLabelList = new List<UILabel> ();
		for (int i = 1; i < 5; i++) {
			frameLabelList.Add (mTrans.Find ("panel/Sprite"+i+"/name").GetComponent<UILabel>());
		}
		
		dropFrameGO = new List<UnityEngine.GameObject>();
		for(int i=1; i < 5; i++){
			dropFrameGO.Add(mTrans.Find("panel/Sprite" + i).gameObject);
		}
	}
	
	protected override void AddEvent()
	{
		MouseClickEvent.Get(btnReceive).onClick = OnBtnClicked;
	}
	
	/// <summary>
	/// Sends a notification by name to open the VIP view; the clicked object is not read.
	/// </summary>
	void OnBtnClicked (UnityEngine.GameObject source)
	{
		// 充值界面
		PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_VIP_VIEW");
	}
	
	 public void LimitenShow(ActivityConfig vo)
    {
        RewardForShow temp = UIDataManager.Instance.GetRewardFromString(vo.Rewards);
        int num = 0;
        // Shows only the first card entry. The key's second part sets the image quality, while the
        // dictionary value is printed as the count.
        if (temp.CardDic.Count != 0)
        {
            string[] array = temp.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
            int quality = temp.CardDic[temp.CardDic.Keys.ToList()[0]];
            var key = array[0];
            int quality2 = Convert.ToInt32(array[1]);
            HeroConfig heroBase = UIDataManager.Instance.GetHeroBaseConfigByName(key);
            string spriteName = "C" + heroBase.CardId + DataSource.GetImageInfo(quality2);
            this.awardList[num].spriteName = spriteName;
            this.awardList[num].alpha = 1f;
            this.dropFrameList[num].alpha = 0;
            this.frameLabelList[num].text = key + "卡牌x" + quality;
            TipsManger.Instance.RegisterTips(dropFrameGO[num], heroBase, UnityEngine.Vector3.zero, TipsManger.Layer.NORMAL);
            num++;
        }
        // num2 to num5 each carry on from the next free slot index; for example, one card and two
        // stones fill slots 0, 1 and 2, and a coin then goes into slot 3.
        int num2 = num;
        if (temp.FragDic.Count != 0)
        {
            string key = temp.FragDic.Keys.ToList()[0];
            var frag = temp.FragDic.Values.ToList()[0];
            HeroConfig heroBase = UIDataManager.Instance.GetHeroBaseConfigByName(key);
            // Fragment images use the quality of the hero's first level.
            string spriteName = "C" + heroBase.CardId + DataSource.GetImageInfo(heroBase.lvData[0].Quality);
            this.awardList[num2].spriteName = spriteName;
            this.awardList[num2].alpha = 1f;
            this.dropFrameList[num2].alpha = 1;
            this.dropFrameList[num2].spriteName = "suipian_icon";
            this.frameLabelList[num2].text = key + "碎片x" + frag;
            TipsManger.Instance.RegisterTips(dropFrameGO[num2], UIDataManager.Instance.GetFragmentConfigByName(key), UnityEngine.Vector3.zero, TipsManger.Layer.NORMAL);
            num2++;
        }
        int num3 = num2;
        if (temp.ZhuLingStoneList.Count != 0)
        {
            // Unlike the other categories, every spirit stone entry takes its own slot.
            for (int i = 0; i < temp.ZhuLingStoneList.Count; i++)
            {
                UnityEngine.Debug.Log("------------" + i);
                var key = temp.ZhuLingStoneList.Keys.ToList()[i];
                var frag = temp.ZhuLingStoneList.Values.ToList()[i];
                ZhuLingStoneConfig zhulingStone = UIDataManager.Instance.GetZhuLingConfig(key);
                string spriteName2 = "NoteLingSprite" + zhulingStone._id;
                this.awardList[num3].spriteName = spriteName2;
                this.dropFrameList[num3].alpha = 0;
                this.dropFrameList[num3].spriteName = "wujianglingshi";
                this.awardList[num3].alpha = 1f;
                this.frameLabelList[num3].text = key + "灵石x" + frag;
                TipsManger.Instance.RegisterTips(dropFrameGO[num3], zhulingStone, UnityEngine.Vector3.zero, TipsManger.Layer.NORMAL);
                num3++;
            }
        }
        int num4 = num3;
        if (temp.Coin != 0)
        {
            this.awardList[num4].spriteName = "new_coin";
            this.dropFrameList[num4].alpha = 0;
            // From 10000 up, the coin count is shown in units of 10000 using integer division, so
            // 10000 shows 1万 and 25000 shows 2万.
            if(temp.Coin >=10000)
			{
				int num7 = temp.Coin/10000;
				this.frameLabelList[num4].text = "金币x" + num7 + "万";
			}else{
				this.frameLabelList[num4].text = "金币x" + temp.Coin.ToString();
			}           
            num4++;
        }
        int num5 = num4;
        if (temp.Exp != 0)
        {
            this.awardList[num5].spriteName = "Task_Exp";
            this.dropFrameList[num5].alpha = 0;
            this.frameLabelList[num5].text = "经验x" + temp.Exp.ToString();
            num5++;
        }
    }

    /// <summary>
    /// Forwards straight to LimitenShow, which does all the filling.
    /// </summary>
    public void SetVO(ActivityConfig config)
    {
        LimitenShow(config);
    }
}
