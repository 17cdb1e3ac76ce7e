using System;
using static DataSource;
using UnityEngine;

// Token: 0x02000EA3 RID: 3747
public class newBattleWinItem : MonoBehaviour
{
	// Token: 0x06005508 RID: 21768 RVA: 0x00271DD8 File Offset: 0x0026FFD8
	private void Awake()
	{
		this._gameObject         = base.gameObject;
		this._cardGameObject     = this.CardMsLoad.gameObject;
		this._showGameObject     = this.Showtips.gameObject;
		this._tweenAlpha1        = this._cardGameObject.GetComponent<TweenAlpha>();
		this._tweenAlpha2        = this._showGameObject.GetComponent<TweenAlpha>();
		// The cast truncates x before dividing, so slots step by 1650 units. For example, x = 3300
		// gives num 2 and a tip x of 4530 - 2 * 1780 = 970.
		int num                  = (int)base.transform.localPosition.x / 1650;
		this.ShowtipsPos         = new Vector3((float)(4530 - num * 1780), 2900f, 0f);
	}

	// Token: 0x06005509 RID: 21769 RVA: 0x00271E64 File Offset: 0x00270064
	public void CardGo(GameObject go)
	{
		// The card is set up again on every open, so it reflects the current MyHeroConfig.
		this.CardMsLoad.Setup(this.MyHeroConfig, true);
		// The other slots' colliders stay closed while the card shows. Dis is the only place here
		// that reopens them.
		this.NewBattleWin.CloseAllBoxCollider();
		this._cardGameObject.SetActive(true);
		this._tweenAlpha1.Play(true);
		// A click on either the mask or the card closes the card.
		UIEventListener.Get(this.Mask).onClick = new UIEventListener.VoidDelegate(this.Dis);
		UIEventListener.Get(this.CardMsLoad.gameObject).onClick = new UIEventListener.VoidDelegate(this.Dis);
	}

	// Token: 0x0600550A RID: 21770 RVA: 0x00271EF0 File Offset: 0x002700F0
	public void ShowTipsGo(GameObject go, bool show)
	{
		// A false show registers nothing and leaves any earlier tips in place.
		if (show)
		{
			this.SelectType(go);
		}
	}

	// Token: 0x0600550B RID: 21771 RVA: 0x00271F04 File Offset: 0x00270104
	public void CardSetup()
	{
		if (this.MyHeroConfig != null)
		{
			this.CardMsLoad.Setup(this.MyHeroConfig, true);
		}
		else
		{
			Debug.Log("[qxy:c]获取不到卡片信息！！");
		}
	}

	// Token: 0x0600550C RID: 21772 RVA: 0x00271F40 File Offset: 0x00270140
	public void ShowTipsSetUp(DropFightCard.RewaedType type, HeroConfig heroConfig = null, KillBookConfig killBookConfig = null, ZhuLingStoneConfig zhuLingStoneConfig = null)
	{
		// SelectType reads the field matching this.Type, not this argument. Both must name the
		// same reward kind. A null config leaves the previously stored value.
		switch (type)
		{
		case DropFightCard.RewaedType.Frag:
			if (heroConfig != null)
			{
				this._fragmentConfig = UIDataManager.Instance.GetFragmentConfigByName(heroConfig.Name);
			}
			break;
		case DropFightCard.RewaedType.FriendShip:
			this._description = "邀请好友或者陌生人帮助战斗获得，可用于招募武将";
			break;
		case DropFightCard.RewaedType.LiLianbi:
			this._description = "用于在历练商店兑换道具，通过历练密境战斗获得";
			break;
		case DropFightCard.RewaedType.TalentPoint:
			this._description = "可用于学习天赋技能及兑换天赋书，通关爬塔和主角升级后可获得";
			break;
		case DropFightCard.RewaedType.Diamond:
			this._description = "元宝";
			break;
		case DropFightCard.RewaedType.Soul:
			if (zhuLingStoneConfig != null)
			{
				this._zhuLingStoneConfig = zhuLingStoneConfig;
			}
			break;
		case DropFightCard.RewaedType.TalentBook:
			if (killBookConfig != null)
			{
				this._killBookConfig = killBookConfig;
			}
			break;
		}
	}

	// Token: 0x0600550D RID: 21773 RVA: 0x0027203C File Offset: 0x0027023C
	private void SelectType(GameObject go)
	{
		switch (this.Type)
		{
		case DropFightCard.RewaedType.Frag:
			if (this._fragmentConfig != null)
			{
				TipsManger.Instance.RegisterTips(go, this._fragmentConfig, this.ShowtipsPos, TipsManger.Layer.NORMAL);
			}
			break;
		case DropFightCard.RewaedType.FriendShip:
			if (!string.IsNullOrEmpty(this._description))
			{
				// Text tips sit at y 2800, while config tips use the 2900 from Awake.
				TipsManger.Instance.RegisterTips(go, this._description, new Vector3(this.ShowtipsPos.x, 2800f, 0f), TipsManger.Layer.NORMAL);
			}
			break;
		case DropFightCard.RewaedType.LiLianbi:
			if (!string.IsNullOrEmpty(this._description))
			{
				TipsManger.Instance.RegisterTips(go, this._description, new Vector3(this.ShowtipsPos.x, 2800f, 0f), TipsManger.Layer.NORMAL);
			}
			break;
		case DropFightCard.RewaedType.TalentPoint:
			if (!string.IsNullOrEmpty(this._description))
			{
				TipsManger.Instance.RegisterTips(go, this._description, new Vector3(this.ShowtipsPos.x, 2800f, 0f), TipsManger.Layer.NORMAL);
			}
			break;
		case DropFightCard.RewaedType.Soul:
			if (this._zhuLingStoneConfig != null)
			{
				TipsManger.Instance.RegisterTips(go, this._zhuLingStoneConfig, this.ShowtipsPos, TipsManger.Layer.NORMAL);
			}
			break;
		case DropFightCard.RewaedType.Diamond:
			if (!string.IsNullOrEmpty(this._description))
			{
				TipsManger.Instance.RegisterTips(go, this._description, new Vector3(this.ShowtipsPos.x, 2800f, 0f), TipsManger.Layer.NORMAL);
			}
			break;
		case DropFightCard.RewaedType.TalentBook:
			if (this._killBookConfig != null)
			{
				TipsManger.Instance.RegisterTips(go, this._killBookConfig, this.ShowtipsPos, TipsManger.Layer.NORMAL);
			}
			break;
		}
	}

	// Token: 0x0600550E RID: 21774 RVA: 0x00272258 File Offset: 0x00270458
	public void SetColor(HeroConfig heroConfig)
	{
		if (heroConfig != null)
		{
			// ShowValue indexes MyColors directly, so it must be below MyColors.Length or this
			// throws.
			base.gameObject.GetComponent<UISprite>().color = this.MyColors[heroConfig.ShowValue];
		}
	}

	// Token: 0x0600550F RID: 21775 RVA: 0x0027227F File Offset: 0x0027047F
	private void Dis(GameObject go)
	{
		this.NewBattleWin.OpenAllBoxCollider();
		this._cardGameObject.SetActive(false);
		this._showGameObject.SetActive(false);
		// Resetting both tweens makes the next CardGo fade in from its start.
		this._tweenAlpha1.ResetToBeginning();
		this._tweenAlpha2.ResetToBeginning();
	}

	// Token: 0x04004898 RID: 18584
	public newBattleWin NewBattleWin;

	// Token: 0x04004899 RID: 18585
	public CardMsLoad CardMsLoad;

	// Token: 0x0400489A RID: 18586
	public Transform Showtips;

	// Token: 0x0400489B RID: 18587
	public GameObject Mask;

	// Token: 0x0400489C RID: 18588
	public Color[] MyColors;

	// Token: 0x0400489D RID: 18589
	private GameObject _gameObject;

	// Token: 0x0400489E RID: 18590
	private GameObject _cardGameObject;

	// Token: 0x0400489F RID: 18591
	private GameObject _showGameObject;

	// Token: 0x040048A0 RID: 18592
	private TweenAlpha _tweenAlpha1;

	// Token: 0x040048A1 RID: 18593
	private TweenAlpha _tweenAlpha2;

	// Token: 0x040048A2 RID: 18594
	private ZhuLingStoneConfig _zhuLingStoneConfig;

	// Token: 0x040048A3 RID: 18595
	private FragmentConfig _fragmentConfig;

	// Token: 0x040048A4 RID: 18596
	private KillBookConfig _killBookConfig;

	// Token: 0x040048A5 RID: 18597
	private string _description;

	// Token: 0x040048A6 RID: 18598
	public DropFightCard.RewaedType Type;

	// Token: 0x040048A7 RID: 18599
	public Vector3 ShowtipsPos;

	// Token: 0x040048A8 RID: 18600
	public HeroConfig MyHeroConfig;
}
