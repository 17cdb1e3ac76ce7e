/*
 * Runs one card in a UI panel. Setup creates the front face once from LianChou's prefab and loads
 * hero data into it. StartRot turns the card to 90 degrees while its back shows, and RotHaft swaps
 * to the front face at that halfway point before rotating on. The view steps slide the card one
 * cell to the left, then move it to the camera's "_CardView" child with panel depth 20, and
 * ViewOffStep1 brings it back. Tween callbacks are named by string, so renaming RotHaft,
 * ViewOnStep1 or the other callbacks silently breaks the chain.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardAnimaControl : MonoBehaviour 
{

	public GameObject Front;
	public GameObject Back;
	public LianChou LianChou;

	public bool State = false;

	public static List<CardAnimaControl> CardList = new List<CardAnimaControl>();

	private int _myDepth;
	/// <summary>
	/// The setter writes to the panel found in OnEnable, so it must not be used before the object
	/// has been enabled.
	/// </summary>
	public int MyDepth
	{
		get
		{
			return _myDepth;
		}
		set
		{
			_myDepth = value;
			_myUIPanel.depth = _myDepth;

		}
	}

	public void Setup(HeroConfig heroConfig)  //配置卡牌
	{
		if(null == Front)
		{
			// The face is created only on the first call; later calls reuse it and only reload the
			// data.
			Front = (GameObject)GameObject.Instantiate(LianChou.PreCardMsLoad);
			Front.transform.parent = transform ;
			Front.transform.localPosition = Vector3.zero;
			Front.transform.Rotate(new Vector3(0.0f , 0.0f , 0.0f),Space.Self);
			Front.transform.localScale = new Vector3(0.82f , 0.82f , 0.82f);
			Front.SetActive(false);
		} 
		if(Front.GetComponent<CardMsLoad>() != null)
		{
			Front.GetComponent<CardMsLoad>().Setup(heroConfig , true);   //加载卡牌属性
		}
	}

	private float _cellWidth;
	private UIPanel _myUIPanel;
	private Vector3 _myPrePostion;
	private Vector3 _drawOutPoint;
	void OnEnable()
	{
		if(LianChou == null)
		{
			LianChou = NGUITools.FindInParents<LianChou>(this.gameObject);
		}
		
		_myUIPanel = gameObject.GetComponent<UIPanel>();
	}
	
	void OnDisable()
	{
		Clear();
	}
	
	public void Clear()
	{
		this.transform.localPosition = Vector3.zero;
		// A Y angle of 179 turns the card so its back faces the viewer, which is where StartRot
		// begins its flip.
		this.transform.localEulerAngles = new Vector3(0,179,0);
		if(null != Back)
			{
				Back.SetActive(true);
				Back.transform.localPosition = Vector3.zero;
			}
		if(null != Front && Front.active)
			{
				Front.SetActive(false);
			}
	}

	private GameObject _cam;
	public void StartRot(float cellWidth , GameObject cameRa)
	{
		_cellWidth = cellWidth; 
		_myPrePostion = this.transform.localPosition;
		_cam = cameRa;
		// This point is one cell to the left of the start position. For example, with x at 300 and
		// cellWidth at 120 it is 180, and ViewOffStep1 returns the card to 180 + 120 = 300.
		_drawOutPoint = new Vector3(this.transform.localPosition.x - _cellWidth , this.transform.localPosition.y , this.transform.localPosition.z);
		Front.SetActive(false);
		Back.SetActive(true);
		LeanTween.rotateLocal(this.gameObject , new Vector3(0,90,0) , 0.2f , new object[]{"ease" , LeanTweenType.linear , "onCompleteTarget" , this.gameObject , "onComplete" , "RotHaft"});
	}

	void RotHaft()
	{
		Front.SetActive(true);
		Back.SetActive(false);
		// This is a world-space rotate, not the local one used for the first half of the flip.
		LeanTween.rotate(this.gameObject , new Vector3(0,1,0) , 0.2f , new object[]{"ease" , LeanTweenType.linear , "onCompleteTarget" , this.gameObject , "onComplete" , "RotFinish"});
	}

	void RotFinish()
	{
	}
	
	public void MyOnClick()
	{
	}
	
	private void ViewOn()
	{
		LeanTween.moveLocalX(this.gameObject , _drawOutPoint.x , 0.5f , new object[]{"ease" , LeanTweenType.easeInOutQuint , "onCompleteTarget" , this.gameObject , "onComplete" , "ViewOnStep1"});

	}
	private void ViewOnStep1()
	{
		// Depth 20 lifts the panel above the other cards while it is shown at the camera.
		_myUIPanel.depth = 20;
		Vector3 pos = _cam.transform.FindChild("_CardView").transform.position;
		LeanTween.move(this.gameObject, pos , 0.3f , new object[]{"ease" , LeanTweenType.linear , "onCompleteTarget" , this.gameObject , "onComplete" , "ViewOnFinish"});


	}

	private void ViewOffStep1()
	{
		// Writing the stored value back through the setter puts the panel depth back from 20 to
		// its own depth.
		MyDepth = _myDepth;
		LeanTween.moveLocalX(this.gameObject , _drawOutPoint.x + _cellWidth , 0.2f , new object[]{"ease" , LeanTweenType.easeInOutQuint , "onCompleteTarget" , this.gameObject , "onComplete" , "ViewOffFinish"});
	}
	
}
