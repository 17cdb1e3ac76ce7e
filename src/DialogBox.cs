/*
 * Runs the tutorial's opening cutscene and first dialog. Go plays skeleton animation 0 and, when
 * it completes, animation 1. When that one completes, it wires the click handlers, shows the
 * dialog panel and sets the portraits. Each dialog click raises a counter that swaps the speaker,
 * and the second click hands control to the GameManager. Go2 chains animations 2 and 3 and then
 * requests a card list, which it forwards as a SHOWSELECT notification. OpenDialog shows either
 * tab1 or tab2 depending on _bMan, and _bShow hides both when it is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class DialogBox:MonoBehaviour {

	public GameObject PassBtn;
	public Transform m_transform;
	public GameObject _xingkong;
	public List<GameObject> StarList;
	public GameObject tab1;
	public UITexture ManTexture;
	public UITexture NpcTexture;
	public GameObject baiguang;
	public UILabel ManName;
	public UILabel NpCName;
	public GameObject tab2;
	public UILabel detial;
	public UILabel detial2;
	public GameObject Dialog;
	private int i;
	public GameManager GM;
	public UISprite dialogFrame;

	public GameObject DuiHua;

	private bool _bShow = true;

	private void Awake()
	{
		m_transform = transform;

		transform.position = Vector3.zero;

		tab1.SetActive (false);
		tab2.SetActive (false);

		// Keeps the NPC portrait's starting local position before any dialog step moves it to
		// (-193, -600).
		_imagePos = NpcTexture.transform.localPosition;

		for(int i=0; i < SkeletonAnimations.Count; i++){
			SkeletonAnimations[i].gameObject.SetActive (false);
		}

		// Only the summon animation that Go plays first runs at double speed.
		SkeletonAnimations [0].timeScale = 2f;
	}


	public float Zhaohuan;
	public float Kaimen;
	public float Shanbai;
	public float Daxiao;
	public float Turanluolei;
	public float Huanhu;

	public void Go(){

		AudioTool.PlayMusic ("FirstFight.mp3");

		SkeletonAnimations [0].gameObject.SetActive (true);
		SkeletonAnimations [0].state.SetAnimation (0, "animation", false);
		AudioController.Play ("召唤", AudioTool.soundVolume, Zhaohuan);
		// Complete handlers are attached with +=, so each call to Go adds another handler to the
		// same animation state.
		SkeletonAnimations [0].state.Complete += (a, b, c) => {
			SkeletonAnimations [0].gameObject.SetActive (false);

			AudioController.Play ("开门", 1, Kaimen);
			AudioController.Play ("闪白", 1, Shanbai);

			SkeletonAnimations [1].gameObject.SetActive (true);
			SkeletonAnimations [1].state.SetAnimation (0, "animation", false);
			SkeletonAnimations [1].state.Complete += (d, e, f) => {
				SkeletonAnimations [1].gameObject.SetActive (false);
				// Reached only after both animations finish, so the dialog cannot be clicked while
				// the cutscene plays.
				gameObject.SetActive (true);
				UIEventListener.Get (PassBtn).onClick = this.OnClickPassBtn;
				UIEventListener.Get (Dialog).onClick = this.OnDialogClick;
				DuiHua.SetActive (true);
				ShowTab2 ();
				ShowDialog ();
				SetManOrWoman ();
				// The volume is multiplied, not set, so each pass lowers it by another 20 percent.
				AudioTool.musicVolume *= 0.8f;
			};
		};
	}

	void ShowTab2(){
		tab2.SetActive (true);
	}

	void ShowDialog(){
		Dialog.SetActive (true);
		detial2.text = "异界之门即将打开！出来吧，我的仆从们！"; 
		NpCName.text = "吕布";
		NpcTexture.mainTexture = Resources.Load<Texture>("Card/C405065");
		_bMan = false;
	}

	private bool _bMan;
	private Vector3 _imagePos;

	/// <summary>
	/// i starts at 0. The first click shows case 1, and the second hides the dialog, clears _bShow
	/// and starts the game. Any later click matches no case and only calls OpenDialog, which keeps
	/// both tabs hidden.
	/// </summary>
	void OnDialogClick(GameObject ob){
		i++;
		switch (i) {
		case 1:
			detial2.text = "智慧开启未来！受死吧！";
			NpCName.text = "钢铁侠";
			NpcTexture.mainTexture = Resources.Load<Texture> ("Card/C500035");
			NpcTexture.transform.localPosition = new Vector3 (-193, -600, 0);
			_bMan = false;
			break;
		case 2:
			Dialog.SetActive (false);
			_bShow = false;
			GameObject.Find ("_GameManager").GetComponent<GameManager> ().SetupShowGame ();
			break;
		}

		OpenDialog ();
	}

	void SendMesAndShowSelect(){

		UITool.ShowLoading (true);
		Cmds1.GetFirstGetNewCardList (
			(x) => {
				UITool.ShowLoading (false);
				Facade.Instance.SendNotification("SHOWSELECT",x);
			}, null);
	}

	/// <summary>
	/// The collider is disabled first so the button cannot fire again while the tutorial-step
	/// request is pending. The local guide step is set without waiting for the callback.
	/// </summary>
	void OnClickPassBtn(GameObject ob){
		PassBtn.GetComponent<BoxCollider> ().enabled = false;
		UITool.ShowLoading (true);
		Cmds1.SetTutorialStep (2, (param) => {

			UIDataManager.Instance.role.RoleInfo.TutorialStep = param;
			UITool.ShowLoading (false);
		}, null);

		UIDataManager.Instance.localGuideStep = 2;
		UITool.selectCharacter.Show ();
	}

	private void OpenDialog(){
		if (_bMan) {
			tab1.SetActive (true);
			tab2.SetActive (false);
		} else {
			tab2.SetActive (true);
			tab1.SetActive (false);
		}
		// This check runs last, so a false _bShow hides both tabs whatever _bMan chose.
		if(!_bShow){
			tab1.SetActive (false);
			tab2.SetActive (false);
		}
	}

	/// <summary>
	/// Entries 0 to 3 are indexed directly, so the list needs at least four entries.
	/// </summary>
	public List<SkeletonAnimation> SkeletonAnimations;

	private IEnumerator StarDialog(){
		// Shows the first three entries of StarList after a two-second wait, so that list needs at
		// least three items.
		yield return new WaitForSeconds (2f);
		baiguang.SetActive (false);
		_bShow = true;
		tab2.SetActive (true);
		Dialog.SetActive (true); 
		_xingkong.gameObject.SetActive (true);
		for(int i=0; i<3 ;i+=1){
			StarList [i].SetActive (true);
		}
		NpcTexture.mainTexture = Resources.Load<Texture>("Card/C500035");
		NpcTexture.transform.localPosition = new Vector3 (-193, -600, 0);
		detial2.text = "卧槽！我到底招谁惹谁了？我还在洗铠甲，怎么莫名其妙的就被一群奇怪的生物给揍了？"; 
		NpCName.text = "钢铁侠";
		_bMan = false;
		OpenDialog ();
	}

	/// <summary>
	/// Plays animation 2, then animation 3 on completion, and only after both finishes does it
	/// request the new-card list.
	/// </summary>
	public void Go2(){

		AudioController.Play ("大笑", AudioTool.soundVolume, Daxiao);
		AudioController.Play ("突然落雷", AudioTool.soundVolume, Turanluolei);
		SkeletonAnimations [2].gameObject.SetActive (true);
		SkeletonAnimations [2].state.SetAnimation (0, "animation", false);
		SkeletonAnimations [2].state.Complete += (a, b, c) => {

			SkeletonAnimations [2].gameObject.SetActive (false);
			AudioController.Play ("欢呼", AudioTool.soundVolume, Huanhu);
			SkeletonAnimations [3].gameObject.SetActive (true);
			SkeletonAnimations [3].state.SetAnimation (0, "animation", false);
			SkeletonAnimations [3].state.Complete += (d, e, f) => {
				SkeletonAnimations [3].gameObject.SetActive (false);
				SendMesAndShowSelect ();
			};
		};
	}

	private void finish(){

		UITool.selectCharacter.Show ();
	}

	public void debug(){
		Debug.Log ("完成最后一关新手步骤" + DataSource.Step);
	}



	private void SetManOrWoman()
	{
		// A false Sex loads the male player portrait, and true loads the female one.
		if (!UIDataManager.Instance.role.Sex) {
			ManTexture.mainTexture = Resources.Load ("ShowCard/player_male") as Texture;
		} else {
			ManTexture.mainTexture = Resources.Load ("ShowCard/player_female") as Texture;
		}
	}
}
