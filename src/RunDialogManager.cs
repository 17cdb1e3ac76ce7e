/*
 * Shows optional NPC dialog before a battle and after a win, looked up by a number derived from
 * the current level, and otherwise moves the game straight on. Creat_RunDialogBox must run first:
 * it builds the hidden dialog box under this object and sets _info, which both Go_ methods read.
 * Each Go_ method looks the key up in DataSource.DiaList. When a dialog list is found, the
 * RunDialog component is given the level and the GameManager continuation to run later, and the
 * box is shown; otherwise that continuation is called at once.
 */
using UnityEngine;

public class RunDialogManager : MonoBehaviour {

	public GameObject RunDialogBox;
	public GameObject IRunDialogBox;
	/// <summary>
	/// Dialog key: chapter*1000 + stage*10 in normal mode, so chapter 2 stage 3 gives 2030, or the
	/// boss card ID in boss mode.
	/// </summary>
	private int _info;

	public void Creat_RunDialogBox(){
		IRunDialogBox = (GameObject)Instantiate (RunDialogBox);
		IRunDialogBox.SetActive (false);
		IRunDialogBox.transform.parent = this.transform;
		IRunDialogBox.transform.localPosition = Vector3.zero;
		IRunDialogBox.transform.localScale = new Vector3 (1f, 1f, 1f);

		if (GameManager.GAMEMODE == GameManager.GameMODE.NORMAL) {
						int c = DataSource.CurrentEnemyZhen.Chapter;
						int s = DataSource.CurrentEnemyZhen.Stage;
						_info = c * 1000 + s * 10;
				} else if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS) {
						_info = System.Convert.ToInt32 (Global.enimyCreateConfig.Enemy.CardID);
				}

	}

	public void Go_StartDialog(){

		if(DataSource.DiaList.ContainsKey (_info.ToString())){

			NpcDialogConfig _dialogList = (NpcDialogConfig)(DataSource.DiaList[_info.ToString()]);
	
			if(_dialogList.DialogList != null){
				RunDialog _dialog = IRunDialogBox.GetComponent<RunDialog>();
				_dialog.Level = _info;

				if(GameManager.GAMEMODE == GameManager.GameMODE.NORMAL){
				_dialog.Gametype = DataSource.GameManager.SetupNormalContinue;
				}else if(GameManager.GAMEMODE == GameManager.GameMODE.BOSS){
					_dialog.Gametype = DataSource.GameManager.SetupBossContinue;
				}

				_dialog.SetDialog();
				IRunDialogBox.SetActive(true);
			}else{
				if(GameManager.GAMEMODE == GameManager.GameMODE.NORMAL){
					DataSource.GameManager.SetupNormalContinue ();
				}else if(GameManager.GAMEMODE == GameManager.GameMODE.BOSS){
					DataSource.GameManager.SetupBossContinue();
				}
				}

		}else{
			if(GameManager.GAMEMODE == GameManager.GameMODE.NORMAL){
				DataSource.GameManager.SetupNormalContinue ();
			}else if(GameManager.GAMEMODE == GameManager.GameMODE.BOSS){
				DataSource.GameManager.SetupBossContinue();
			}
		}
	}

	public void Go_WinDialog(){
		
		// Win dialogs use the start key plus one, so 2030 becomes 2031; the field itself is
		// changed, so each further call raises the key again.
		_info = _info+1;
		
		if(DataSource.DiaList.ContainsKey (_info.ToString())){
			
			NpcDialogConfig _dialogList = (NpcDialogConfig)(DataSource.DiaList[_info.ToString()]);
			
			if(_dialogList.DialogList != null){
				RunDialog _dialog = IRunDialogBox.GetComponent<RunDialog>();
				_dialog.Level = _info;
				_dialog.Gametype = DataSource.GameManager.GameWinNormalContinue;
				_dialog.SetDialog();
				IRunDialogBox.SetActive(true);
			} else{
				DataSource.GameManager.GameWinNormalContinue();
			}
		} else {
			DataSource.GameManager.GameWinNormalContinue();
		}
		
	}
}
