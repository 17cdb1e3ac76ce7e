/*
 * Runs a touch-driven card draw. While idle, the card bobs in a loop and an arrow hint appears
 * after 1.5 seconds. Touches and swipes move this object, which carries a fog-of-war revealer, and
 * the trail to the finger. The first swipe end sets bStartAmin, starts the Spin components and
 * tweens a value from 0 to 255 over four seconds that slows the spins. When that tween ends, CardB
 * turns edge-on, the background shakes and CardMsLoad turns into view. OnEnable subscribes the
 * EasyTouch handlers and starts the bob; OnDisable unsubscribes them and calls Reset so the draw
 * can run again.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakeFire : MonoBehaviour 
{
	public GameObject ChouKa;
	public GameObject CardMsLoad;
	public GameObject CardB;
	public UITexture CardBMask;
	public GameObject CardAnim;
	
	public GameObject Trail;
	public GameObject Camera; 
	
	private Vector3 _deltaPosition = Vector3.zero;
	
	public Light Light;
	public FogOfWarRevealer FogOfWarRevealer;

	
	public int TriggerCount = 0;
	public GameObject Mid;

	public FogOfWar FOV;

	public int nShakeCamera = 3;  //设置震动几次
	private int nCurShakeCamera=0;

	public List<GameObject> Triggers;  //结束后的显示紫蓝色部分

	public GameObject bgr_go;  //  震动物体

	private bool _finish = false;
	public GameObject ShowCardFx;  //卡牌翻转时变为灰暗的翻滚特效

	void Update()  //箭头显示
	{
		if (bStartAmin)
		{
			return;
		}
		// The timer only counts while no draw has started, and both Reset and OnEnable set it back
		// to zero.
		fStayCurTime += Time.deltaTime;  //此方法为一帧执行一次
		if (fStayCurTime >= 1.5f)
		{
			ArrowFx.SetActive(true);

		}

	}
	public GameObject ArrowFx;  //箭头特效
	float fStayCurTime = 0.0f;

	void OnEnable()
	{
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		EasyTouch.On_TouchStart += On_TouchStart;
		fStayCurTime = 0.0f;
		// Starts the idle bob loop, which repeats until bStartAmin is set.
		GoToX_CardAnim();
	}
	
	void On_TouchStart(Gesture gesture)
	{
		this.FogOfWarRevealer.enabled = true;
		Vector3 vec3_pos = gesture.GetTouchToWordlPoint(1.0f);
		transform.position =  vec3_pos ;
		
		if (_finish)
		{
			_finish = false;
		}
	}
	
	
	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
	
	void OnDisable()
	{
		UnsubscribeEvent();
		// Reset puts every object back to its pre-draw state so the next enable starts fresh.
		Reset();
	}
	
	void Reset()  //特效重置
	{
		this.FogOfWarRevealer.enabled = false;  //设置质变处的特效消失
		FOV.ClearAll = true;  //设置黑方处的特效消失
		ArrowFx.SetActive(false);
		CardBMask.gameObject.SetActive(true);
		CardBMask.alpha = 1.0f;
		
		UITexture textureDataEnter = CardB.GetComponent<UITexture>();
		Color red;
		red=new Color();
		red= textureDataEnter.color;
		red.a= 0;
		textureDataEnter.color= red;
		
		
		CardB.SetActive(true);
		CardB.GetComponent<UITexture>().alpha = 1;
		CardB.transform.localRotation = new Quaternion(0 , 0 , 0 , 0);
		if (CardMsLoad == null)
		{
			CardMsLoad = ChouKa.GetComponent<Chouka>().InsCardMsLoad;
		}
		// Leaving CardMsLoad at -89 degrees on Y lets ChangeCard's rotation to 0 swing it into
		// view.
		CardMsLoad.transform.rotation = Quaternion.Euler(0 , -89 , 0);
		CardMsLoad.SetActive(false);
		CardAnim.transform.localPosition = new Vector3(0 , 0 , CardAnim.transform.localPosition.z);
		CardAnim.SetActive(true);
		CardAnim.transform.localRotation = new Quaternion(0 , 0 , 0 , 0);
		
		UISprite spriteDataEnter = CardAnim.GetComponent<UISprite>();
		Color color;
		color=new Color();
		color= spriteDataEnter.color;
		color.a= 255.0f;
		spriteDataEnter.color= color;
		Camera.SetActive(false);
		ShowCardFx.SetActive(false);
		bStartAmin = false;
		nCurShakeCamera=0;
		// Every trigger object is shown again, and the shake counter and timer start from zero.
		TriggerCount = 0;
		fStayCurTime = 0.0f;
		foreach(GameObject go in Triggers)
		{
			go.SetActive(true);
		}
		this.transform.localPosition = new Vector3(0 , 0 , 0              );
		// This matches the 0.2 start value that FinishChouKa grows from.
		Mid.GetComponent<FogOfWarRevealer>().radius = 0.2f;
		Mid.SetActive(false);
	}
	
	void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	//开始触摸 X特效显示
	void On_SwipeStart(Gesture gesture)
	{
		this.FogOfWarRevealer.enabled = true;
		if( gesture.fingerIndex == 0 )
		{
			Vector3 vec3_pos = gesture.GetTouchToWordlPoint(1.0f);
			// A render queue this high draws the trail after most other materials.
			Trail.renderer.sharedMaterial.renderQueue = 5000;
			_deltaPosition = vec3_pos - transform.position ;
		}
	}
	
	void On_Swipe(Gesture gesture)
	{
		if(Trail != null)
		{
			Vector3 vec3_pos = gesture.GetTouchToWordlPoint(1.0f);
			Trail.transform.position = vec3_pos;
			transform.position = vec3_pos;
		}
	}
	
	
	
	//结束触摸之后X 显示
	void On_SwipeEnd(Gesture gesture)
	{
		// Only the first swipe end after a Reset starts the draw; later ones return here.
		if (bStartAmin)
		{
			return ;
		}

		ArrowFx.SetActive(false);  //箭头显示
		bStartAmin = true;
		CardAnim.SetActive(true);
		Spin spin = CardAnim.GetComponent<Spin>();
		spin.enabled = true;

		// The mask over CardB fades from 1 to 0 over the same four seconds as the spin-down tween.
		LeanTween.value(this.gameObject , MaskVal , 1f , 0f , 4.0f).setEase(LeanTweenType.easeInOutQuart);
		
		CardB.SetActive(true);
		Spin spinB = CardB.GetComponent<Spin>();
		spinB.enabled = true;
		LeanTween.value(this.gameObject , CardBAlphaValue , 0f , 255f , 4.0f).setEase(LeanTweenType.easeInOutQuart).setOnComplete(RotationFinish);
	}

	void MaskVal(float val)
	{
		CardBMask.alpha = val;
	}

	//旋转的两张卡牌透明度逐渐增大
	void CardBAlphaValue(float fAlphaValue)
	{
		Spin cardBSippin  = CardB.GetComponent<Spin>();
		Spin cardAnimSpin = CardAnim.GetComponent<Spin>();

		if (CardMsLoad == null)
		{
			CardMsLoad =  ChouKa.GetComponent<Chouka>().InsCardMsLoad;
		}
		Spin cardMsSpin = CardMsLoad.GetComponent<Spin>();


		// With fSpinMaxY at 3, a value of 0 gives 3 rotations per second, 127.5 gives 1.5, and 255
		// gives 0, so all three cards slow to a stop as the tween ends.
		float ratote = fSpinMaxY - ( fSpinMaxY * (fAlphaValue / 255f) );
		cardBSippin.rotationsPerSecond.y = ratote;
		cardAnimSpin.rotationsPerSecond.y = ratote;
		cardMsSpin.rotationsPerSecond.y = ratote;

		if (fAlphaValue > 220)  //修正Card对应的的矩阵值
		{
			if (CardB.transform.rotation.y < 30)
			{
				CardAnim.transform.rotation = new Quaternion(0,0,0,0);
				CardB.transform.rotation = new Quaternion(0,0,0,0);
			}
		}
		
		// Copying CardAnim's pose every step keeps the two spinning sprites on top of each other.
		CardB.transform.position = CardAnim.transform.position;
		CardB.transform.rotation = CardAnim.transform.rotation;
	}

	void RotationFinish()
	{
		Spin spin = CardB.GetComponent<Spin>();
		spin.enabled = false;
		ShowCardFx.SetActive(true);

		CardB.transform.rotation = new Quaternion(0,0,0,0);
		GoToY_bgr();

		// Turning CardB to 90 degrees puts it edge-on, so swapping it for CardMsLoad in ChangeCard
		// is hidden.
		LeanTween.rotateLocal(CardB , new Vector3(0,90,0) , 0.5f).setEase(LeanTweenType.easeInQuad).setOnComplete(ChangeCard);
	}
	
	void ChangeCard()
	{
		CardMsLoad.SetActive(true);
		CardB.SetActive(false);
		LeanTween.rotateLocal(CardMsLoad , new Vector3(0,0,0) , 0.5f).setEase(LeanTweenType.easeInQuad).setOnComplete(Finish);
	}


	void GoToY_bgr()
	{
		// One shake cycle moves bgr_go up 0.9, back, right 0.9, and back, taking 0.1 seconds per
		// step. With nShakeCamera at 3, BackToX_bgr repeats the cycle until three cycles have run,
		// about 1.2 seconds in total.
		LeanTween.moveLocalY(bgr_go,0.9f,0.1f).setOnComplete(BackToY_bgr);
	}
	
	void BackToY_bgr()  
	{
		LeanTween.moveLocalY(bgr_go,0,0.1f).setOnComplete(GoToX_bgr);
	}
	
	void GoToX_bgr()
	{
		LeanTween.moveLocalX(bgr_go,0.9f,0.1f).setOnComplete(BackToX_bgr);
	}
	
	void BackToX_bgr()
	{
		nCurShakeCamera++;
		LeanTween.moveLocalX(bgr_go,0,0.1f);
		if ( nCurShakeCamera < nShakeCamera) 
		{
			GoToY_bgr();
		}
		
	}
	private void GoToY_Card()
	{
		// CardMsLoad drifts through y 5, y -5, x 5 and x -5 at one second per step; the chain runs
		// once and does not loop.
		LeanTween.moveLocalY(CardMsLoad , 5 , 1).setOnComplete(BackToY_Card);
	}

	private void BackToY_Card()
	{
		LeanTween.moveLocalY(CardMsLoad , -5 , 1).setOnComplete(GoToX_Card);
	}


	private void GoToX_Card()
	{
		LeanTween.moveLocalX(CardMsLoad , 5 , 1).setOnComplete(BackToX_Card);
	}
	private void BackToX_Card()
	{
		LeanTween.moveLocalX(CardMsLoad , -5 , 1);
	}



	private void GoToY_CardAnim()
	{
		// Each step checks bStartAmin, so the bob stops within one step once the swipe ends; a
		// full cycle takes four seconds.
		if (bStartAmin)
		{
			return ;
		}

		LeanTween.moveLocalY(CardAnim , 5 , 1).setOnComplete(BackToY_CardAnim);
	}
	
	private void BackToY_CardAnim()
	{
		if (bStartAmin)
		{
			return ;
		}

		LeanTween.moveLocalY(CardAnim , -5 , 1).setOnComplete(GoToX_CardAnim);
	}

	private void GoToX_CardAnim()
	{
		if (bStartAmin)
		{
			return ;
		}

		LeanTween.moveLocalX(CardAnim , 5 , 1).setOnComplete(BackToX_CardAnim);
	}
	private void BackToX_CardAnim()
	{
		if (bStartAmin)
		{
			return ;
		}

		LeanTween.moveLocalX(CardAnim , -5 , 1).setOnComplete(FinishCardAnimShack);
	}

	private void FinishCardAnimShack()
	{
		if (!bStartAmin)
		{
			GoToY_CardAnim();
		}
	}


	bool bStartAmin=false;
	private float fSpinMaxY = 3f;
	private Vector3 axis = new Vector3(0 , 1 , 0);

	void FireFade()
	{
		// Light range and revealer radius shrink from their current values to 0 over 1.5 seconds.
		float range = Light.range;
		float revealerValue = FogOfWarRevealer.radius;
		
		LeanTween.value(this.gameObject , FireFadeValue , range , 0f , 1.5f).setEase(LeanTweenType.easeInOutQuart);
		LeanTween.value(this.gameObject , ReRage , revealerValue , 0f , 1.5f).setEase(LeanTweenType.easeInOutQuart);
	}
	void FireFadeValue(float val)
	{
		Light.range = val;
	}
	void ReRage(float val)
	{
		FogOfWarRevealer.radius = val;
	}
	
	void FinishChouKa()
	{
		Mid.SetActive(true);
		// Mid's revealer radius grows from 0.2 to 2 over one second, then OnFinishMid waits
		// through an empty 0.8 second tween before Finish.
		LeanTween.value(this.gameObject , Value2 , 0.2f , 2f , 1.0f).setOnComplete(OnFinishMid);
	}
	void OnFinishMid()
	{
		LeanTween.value(this.gameObject , Value , 0f , 1f , .8f).setOnComplete(Finish );
	}
	void Value(float val)
	{
	}
	void Value2(float val)
	{
		Mid.GetComponent<FogOfWarRevealer>().radius = val;
	}
	
	void Finish()
	{
		GoToY_Card();
		// The next touch clears this flag again.
		_finish = true;
	}
	void NewCardValue(float fValue)
	{
		// Writes fValue into the sprite colour's alpha while keeping its RGB.
		UISprite cardMS = CardMsLoad.GetComponent<UISprite>();

		Color cardMsAlpha;
		cardMsAlpha= new Color();
		cardMsAlpha = cardMS.color;
		cardMsAlpha.a = fValue;
		cardMS.color = cardMsAlpha;

	}


	
}
