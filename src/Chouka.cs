/*
 * Plays a card-draw reveal for one hero: ChouKaAnimationGo fills a reused card instance, shows the
 * scene and starts the face-down mask's alpha tween (on click or automatically after 0.5 s).
 * OnFinishAlp then chains timed steps: RoteCard1 turns the mask edge-on while muting music,
 * RoteCard2 swaps in the card and turns it face-up, and OnFinishRote shows the buttons. The flags
 * HasClick, HasRote and FinishRote and the static _bGuide carry state between these steps. When
 * _bGuide is set, only Btn2 is shown, moved to world x 0. CloseBtn hides everything and restores
 * the music volume that RoteCard1 saved.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chouka : MonoBehaviour
{
	public GameObject Camera;

	public GameObject PreCardMsLoad;

	public GameObject InsCardMsLoad;

	public CardMsLoad CardMsLoad;

	public UITexture Hero;

	public UISprite Charecter;

	public UISprite County;

	public UIGrid StarGrid;

	public UILabel Name;

	public List<GameObject> Stars;

	public GameObject StarOff;

	public GameObject Ef;

	public TweenAlpha CardBMasktTweenAlpha;

	public UITexture CardBMaskt;

	public GameObject Tips;

	public bool HasRote;

	public bool FinishRote;

	public bool HasClick;

	public bool HasClickBtn;

	public SkeletonAnimation ChoukaEf2; //卡牌特效

	public bool BChouka2;

	//按钮
	public GameObject Btn1;
	public GameObject Btn2;

	AgainOneCard _callback;

	Vector3 _btn1Pos;
	Vector3 _btn2Pos;

	float _musicVolume;

	/// <summary>
	/// Set by BGuideDisableAgianBtn and cleared in OnDisable; while true, OnFinishRote shows only
	/// Btn2 instead of both buttons.
	/// </summary>
	static bool	_bGuide = false;
	/// <summary>
	/// Saves the buttons' world positions so Open_Button and OnDisable can put back the position
	/// that GuideStepAgainBtnDisable moves Btn2 away from.
	/// </summary>
	void OnEnable()
	{
		_btn1Pos = Btn1.transform.position;
		_btn2Pos = Btn2.transform.position;
	}

	void OnDisable()
	{
		_bGuide = false;
		if(Btn1 != null)
		{
			Btn1.transform.position = _btn1Pos;
		}

		if(Btn2 != null)
		{
			Btn2.transform.position = _btn2Pos;
		}

		NewGuildManager.Instance.removeGuild(transform.gameObject.transform.Find("UI Root (3D)").gameObject , true);
	}

	static public bool BGuideDisableAgianBtn(int val)
	{
		_bGuide = UIDataManager.Instance.localGuideStep == val;
		return _bGuide;
	}

	/// <summary>
	/// Setup must run before SetupCardInfo because it assigns CardMsLoad; the camera only appears
	/// 0.2 s after activation.
	/// </summary>
	public void ChouKaAnimationGo(HeroConfig config , AgainOneCard callback = null)
	{
		Setup();
		SetupCardInfo(config);
		SetCardEffect(config);
		gameObject.SetActive(true);
		Invoke("Wait",0.2f);

		_callback = callback;
	}

	void Setup()
	{
		// The card instance is created once and reused on later draws.
		if(InsCardMsLoad == null)
		{
			InsCardMsLoad = (GameObject)Instantiate(PreCardMsLoad);
		}
		
		InsCardMsLoad.transform.parent = Camera.transform;
		InsCardMsLoad.transform.localPosition = new Vector3(-5f , 65f,625f);
		InsCardMsLoad.transform.localScale = new Vector3(0.82f,0.82f, 0.82f);
		// Rotate is relative: after a finished reveal the card stands at 0, so this turns it to
		// -90, edge-on, ready for RoteCard2 to turn it back face-up.
		InsCardMsLoad.transform.Rotate(new Vector3(0,-90,0) );
		InsCardMsLoad.SetActive(false);
		
		this.CardMsLoad = InsCardMsLoad.GetComponent<CardMsLoad>();
		
		
		// Reset clears HasClick, so OpenTips below always shows the tips here.
		Reset();
		
		Tips.SetActive(false);
		
		OpenTips();
		
		
		Invoke("MyClick",0.5f);
	}
	
	void Wait()
	{
		Camera.SetActive(true);
	}
	
	
	void OpenTips()
	{
		if(HasClick)
		{
			return;
		}
		
		Tips.SetActive(true);
	}
	
	public void Go_Close()
	{
		gameObject.SetActive(false);
	}
	
	public void MyClick()
	{
		Tips.SetActive(false);
		HasClick = true;
		
		
		// Guards against a second start, since both a real click and the delayed Invoke from Setup
		// reach here.
		if(!HasRote) //转是否已经转动
		{
			Ef.SetActive(true);
			HasRote = true;		
			Go();
		}
		
		
		
	}
	
	void Go()
	{
		CardBMasktTweenAlpha.ResetToBeginning();
		CardBMasktTweenAlpha.PlayForward();
	}
	
	/// <summary>
	/// Waits 0.5 s, then starts the two-stage flip.
	/// </summary>
	public void OnFinishAlp()
	{
		Invoke("RoteCard1",0.5f);
	}
	
	/// <summary>
	/// Saves the current music volume for CloseBtn, mutes music during the draw sound and turns the
	/// mask to 90 degrees over 0.6 s.
	/// </summary>
	void RoteCard1()
	{
		ChoukaEf2.gameObject.SetActive(false);
		_musicVolume = AudioTool.musicVolume;
		AudioTool.musicVolume = 0;
		AudioTool.PlaySound("Chouka2.mp3");
		LeanTween.rotateY(CardBMaskt.gameObject, 90, 0.6f).setOnComplete(RoteCard2);
	}
	
	/// <summary>
	/// The card becomes visible while still at -90, then turns to 0 over 0.5 s.
	/// </summary>
	void RoteCard2()
	{
		if(InsCardMsLoad!=null)
		{
			InsCardMsLoad.SetActive(true);
			CardBMaskt.gameObject.SetActive(false);
			LeanTween.rotateY(InsCardMsLoad.gameObject, 0, 0.5f).setOnComplete(OnFinishRote);
		}
	}
	
	void OnFinishRote()
	{
		FinishRote = true;
		
		if(_bGuide)
		{
			GuideStepAgainBtnDisable();
		}
		else
		{
			Open_Button();
		}

		// Adds a guide highlight only during these two recruit guide steps.
		if(NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step3 || NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step6)
		{
			NewGuildManager.Instance.addGuild(transform.gameObject.transform.Find("UI Root (3D)").gameObject , new UnityEngine.Vector3(82.4f, -34.6f, 0) , 2 , 0.4f, 0, string.Empty);
		}
	}

	void GuideStepAgainBtnDisable()
	{
		if(Btn2 != null)
		{
			UnityEngine.Transform	trans = Btn2.transform;
			Btn2.SetActive(true);
			trans.position = new UnityEngine.Vector3(0, trans.position.y, trans.position.z);
		}
	}
	
	void Open_Button()
	{
		if(BChouka2)
		{
			// RoteCard1 hid the high-quality effect during the flip, so it is shown again here.
			ChoukaEf2.gameObject.SetActive(true);
		}
		
		
		
		if(Btn1 != null)
		{
			Btn1.SetActive(true);
			Btn1.transform.position = _btn1Pos;
		}
		if(Btn2 != null)
		{
			Btn2.SetActive(true);
			Btn2.transform.position = _btn2Pos;
		}
	}
	
	public void CloseButton()
	{
		if(Btn1 != null)
		{
			Btn1.SetActive(false);
		}
		if(Btn2 != null)
		{
			Btn2.SetActive(false);
		}
	}
	
	
	void SetupCardInfo(HeroConfig config) //设置卡牌信息
	{
		this.CardMsLoad.Reset();
		this.CardMsLoad.Setup(config,true);
	}
	
	void SetCardEffect(HeroConfig config)
	{
		//特效2 抽卡飞星
		if(config.lvData[config.lvData.Count - 1].Quality >= 8)
		{
			BChouka2 = true;
			ChoukaEf2.gameObject.SetActive(true);
		}
		else
		{
			Debug.Log("卡牌: " + config.Name + "等级: " + config.lvData[config.lvData.Count - 1].Quality + "是没有特效的!");
			BChouka2 = false;
			ChoukaEf2.gameObject.SetActive(false);
		}
		
	}
	
	void Reset()
	{
		BChouka2 = false;
		ChoukaEf2.gameObject.SetActive(false);
		CardBMasktTweenAlpha.enabled = false;
		CardBMasktTweenAlpha.GetComponent<UITexture>().alpha = 1f;
		HasRote = false;
		FinishRote = false;
		HasClick = false;
		CardBMaskt.transform.rotation = new Quaternion(0,0,0,0);
		InsCardMsLoad.SetActive(false);
		Ef.SetActive(false);
		CardBMaskt.gameObject.SetActive(true);
		CloseButton();
		HasClickBtn = false;
	}
	
	/// <summary>
	/// Passes this panel's GameObject to the callback given to ChouKaAnimationGo; does nothing when
	/// none was given.
	/// </summary>
	public void AgainBtn()
	{
		if(_callback != null)
		{
			_callback(gameObject);
		}
	}
	
	

	public void CloseBtn()
	{
		Go_Close();
		AudioTool.musicVolume = _musicVolume;
	}
	
	public delegate void AgainOneCard(GameObject ob);
}
