/*
 * One team entry. Select switches UiEmbattle to TeamNum, saves it to PlayerPrefs, reruns Setup and
 * collapses the manager; StartSpringPos arms Update's per-frame spring toward a local target.
 */
using UnityEngine;

public class ChooseTeam : MonoBehaviour{


	public UiEmbattle UiEmbattle;

	public int TeamNum;

	public UILabel UILabel;
    public ChooseTeamManager ChooseTeamManager;

    private Vector3 _targetVector3;
    private float _strength;
    private bool _flag;

    public void Select()
    {
        UiEmbattle.Heros_Open();
        UiEmbattle.ChooseTeamNum = TeamNum;
        PlayerPrefs.SetInt("TeamNum", TeamNum);
        UiEmbattle.HasSetup = false;
        UiEmbattle.Setup(TeamNum);
        ChooseTeamManager.ChooseNum(TeamNum);
        ChooseTeamManager.Rest();
    }

    void Update()
    {
        if (_flag)
        {
               //计算进度
            float progress = (_targetVector3 - transform.position).magnitude * 0.001f;   
            // The stop threshold is a thousandth of the distance measured before this step; within
            // it, the entry snaps to the target and stops.
            transform.localPosition = NGUIMath.SpringLerp(transform.localPosition, _targetVector3, _strength, Time.deltaTime);
             //进度阈值，当小于此阈值就认为已经到达进度
            if (progress >= (_targetVector3 - transform.localPosition).magnitude)
            {
                transform.localPosition = _targetVector3;
                _flag = false;
            }
        }
    }

    public void StartSpringPos(Vector3 pos,float strength)
    {
        this._targetVector3 = pos;
        this._strength = strength;
        this._flag = true;
    }
}
