/*
 * Instantiates tutorial prefabs from Resources under this object at 20x scale and forwards
 * tutorial steps to their components. Creat_DialogBox must run before Go_DialogBox2, and
 * Creat_TeachSkillUse must run before Go_XiaoQiao or Go_JiangZiYa. Those methods read the instance
 * that was stored at creation.
 */
using UnityEngine;

public class GuideMananger:MonoBehaviour {

	public GameObject InTeachUseSkill;
	private int _goCount;
	private GameObject _dialogbox;

	public void Creat_DialogBox(){
		_dialogbox = (GameObject)GameObject.Instantiate(Resources.Load("DialogBox"));
		_dialogbox.transform.parent = transform;
		_dialogbox.transform.localScale = new Vector3 (20f, 20f, 1f); 
		// Starts the cutscene right after creation, with no separate call needed.
		_dialogbox.GetComponent<DialogBox>().Go ();
	}

	public void Go_DialogBox2(){
		_dialogbox.GetComponent<DialogBox>().Go2 ();
	}

	public void Creat_TeachSkillUse(){
		InTeachUseSkill = (GameObject)GameObject.Instantiate(Resources.Load("TeachSkill"));
		InTeachUseSkill.transform.parent = transform;
		InTeachUseSkill.transform.localScale = new Vector3 (20f, 20f, 1f); 
	}

	public void Go_XiaoQiao(){
		InTeachUseSkill.GetComponent<TeachSkillUse> ().Go_XiaoQiao ();
	}

	public void Go_JiangZiYa(){
		InTeachUseSkill.GetComponent<TeachSkillUse> ().Go_JiangZiYa ();
	}
}
