/*
 * Plays the evolve animation as a chain of LeanTween and Invoke callbacks. Setup resets the scene,
 * loads the old hero into both side cards and the new hero into NewCardMan, and starts the side
 * cards sliding to the centre. When the Compeleter card finishes, SartNewCardDis shows the
 * highlight and the cover card. The cover card's delayed call then fades NewCardMask, shows the
 * flash, fades Mask, and in MaskFadeOut swaps in NewCardMan and moves all three cameras forward.
 * FinishJinHua hides the whole effect only after FrameGo has set _FinishJinHua at the end of the
 * camera move.
 */
using UnityEngine;

public class EvolveManager : MonoBehaviour {
	
	//变化之前的内容
	//1.整个进化过程结束的特效
	public GameObject JinHua;

	//右边的卡牌
	public EvolveCard RightCard;

	//左边的卡牌
	public EvolveCard LefttCard;

	//最后出现的卡牌
	public EvolveCard NewCardCover;

	//最终在正中间显示新的卡牌特效
	public GameObject HighLineFaZhen;

	//脚底下的东西//最后消失特效
	public GameObject Ground;

	public GameObject Camera;
	//最后的特效 摄像机
	public GameObject CameraFX;

	public GameObject CameraNewCard;

	//蒙版
	public UITexture Mask;
	public UITexture NewCardMask;

	//最后的大特效法阵
	public GameObject FaZhen;
	
	public AnimationCurve MoveCurve;//两张卡牌过来的那个动作曲线
	public GameObject FlashEffect;//结尾出现的特殊效果
	public AnimationCurve FadeIn;//渐现的动作效果用来让UI变白
	public AnimationCurve FadeOut;//渐消的动作效果用来让UI变白


	//上部的两张牌中间的巨大的牌
	public GameObject NewCardMan;

	public void Setup(HeroConfig oldData , HeroConfig newData)
	{
		Reset();
		RightCard.GetComponent<CardMsLoad>().Setup(oldData , true);
		LefttCard.GetComponent<CardMsLoad>().Setup(oldData , true);
		NewCardMan.GetComponent<CardMsLoad>().Setup(newData , true);
		JinHua.SetActive(true);
		StartMix();
	}

	public void Reset()
	{
		RightCard.GetComponent<CardMsLoad>().Reset();
		LefttCard.GetComponent<CardMsLoad>().Reset();
		NewCardMan.GetComponent<CardMsLoad>().Reset();

		// These are the starting positions: the side cards sit 650 units to each side, and
		// NewCardMan sits at y -2.6 until MaskFadeOut raises it to 0 over three seconds.
		NewCardMan.transform.localPosition = new Vector3(0 , -2.6f , 2.8f);
		LefttCard.transform.localPosition = new Vector3(-650,0,1004);
		RightCard.transform.localPosition = new Vector3(650,0,1004);

		Ground.SetActive(true);
		LefttCard.gameObject.SetActive(true);
		RightCard.gameObject.SetActive(true);
		NewCardMan.gameObject.SetActive(true);

		FlashEffect.SetActive(false);
		HighLineFaZhen.SetActive(false);
		FaZhen.SetActive(true);



		// CameraFX draws at depth 9 during the sequence and drops to 0 in ShowNewCardFinish.
		CameraFX.camera.depth = 9;

		Camera.transform.localPosition = Vector3.zero;
		CameraFX.transform.localPosition = Vector3.zero;
		CameraNewCard.transform.localPosition = Vector3.zero;
	}

	public void StarGo()
	{
		LefttCard.Mix();
		RightCard.Mix();
	}
	//开始进化
	public void StartMix()
	{
		LefttCard.Mix();
		RightCard.Mix();
	}

	public void SartNewCardDis()
	{
		HighLineFaZhen.SetActive(true);
		NewCardCover.NewCardDis();
	}

	//变色
	public void NewCardColorChange()
	{
		// The tween runs on this object, so LeanTween.cancel in FinishJinHua can stop it.
		LeanTween.value(this.gameObject , NewCardMaskValuetween , 0f , 1f , .5f).setEase(FadeIn).setOnComplete(NewCardMaskFadeOut);
	}
	void NewCardMaskValuetween(float val)
	{
		NewCardMask.alpha = val;
	}
	void NewCardMaskFadeOut()
	{

		//闪一下
		FlashEffect.SetActive(true);
		// Invoked by name after 0.25 seconds, so the method name must match the string.
		Invoke("ActivateFlash",0.25f);

	}


	//身后显示发光闪一下
	void ActivateFlash()
	{
		LeanTween.value(this.gameObject , MaskValuetween , 0f , 1f , .5f).setEase(FadeIn).setOnComplete(MaskFadeOut);
	}
	void MaskValuetween(float val)
	{
		Mask.alpha = val;
	}
	void MaskFadeOut()
	{
		FaZhen.SetActive(false);
		Ground.SetActive(true);

		NewCardMan.SetActive(true);
		NewCardCover.gameObject.SetActive(false);

		// Mask fades back from 1 to 0 over 0.3 seconds after a 0.5 second delay, as the camera
		// moves begin.
		LeanTween.value(this.gameObject , MaskValuetween , 1f , 0f , .3f).setEase(LeanTweenType.easeInSine).setDelay(0.5f);
		LeanTween.moveLocalY(NewCardMan , 0f , 3f).setOnComplete(ShowNewCardFinish);
		// Only this camera tween has a completion callback, so FrameGo runs about 5.5 seconds
		// after MaskFadeOut starts; the other two cameras use the same timing.
		LeanTween.moveLocal(Camera , new Vector3(0 , 0 , 400) , 5.0f).setEase(LeanTweenType.easeInSine).setDelay(0.5f).setOnComplete(FrameGo);

		LeanTween.moveLocal(CameraNewCard , new Vector3(0 , 0 , 400) , 5.0f).setEase(LeanTweenType.easeInSine).setDelay(0.5f);
		LeanTween.moveLocal(CameraFX , new Vector3(0 , 0 , 400) , 5.0f).setEase(LeanTweenType.easeInSine).setDelay(0.5f);
	}
	//结束的时候
	public bool _FinishJinHua = false;
	void ShowNewCardFinish()
	{
		HighLineFaZhen.SetActive(false);
		CameraFX.camera.depth = 0;
	}


	void FrameGo()
	{
		// FinishJinHua does nothing until this is set.
		_FinishJinHua = true;
		Ground.SetActive(false);
	}

	public void FinishJinHua()
	{
		if(!_FinishJinHua)
		{
			return;
		}
		// This cancels the tweens whose target is this object, which are the mask value tweens;
		// the camera and card moves target other objects.
		LeanTween.cancel(this.gameObject);
		JinHua.SetActive(false);
	}
}
