/*
 * One side card in the evolve sequence. Mix slides it to local x 0 over two seconds and then hides
 * it; only the card flagged Compeleter triggers the new-card reveal, which turns white 0.8 seconds
 * after it appears.
 */
using UnityEngine;

public class EvolveCard : MonoBehaviour 
{	
	public bool Compeleter = false;
	public bool UseMakeFront = false;
	public EvolveManager EvloEvolveManager; 

	public void Go()
	{
		Mix();
	}

	public void Mix()
	{
		LeanTween.moveLocalX(this.gameObject,0,2.0f).setOnComplete(FinishMix).setEase(LeanTweenType.easeInOutCirc);
	}


	void FinishMix()
	{
		if(Compeleter)
		{
			EvloEvolveManager.SartNewCardDis();
		}
		this.gameObject.SetActive(false);

	}

	//最后出现效果
	public void NewCardDis()
	{
		this.gameObject.SetActive(true);
		Invoke("MakeWhite",0.8f);
	}

	void MakeWhite()//让UI变白的效果
	{
		EvloEvolveManager.NewCardColorChange();
	}
}
