/*
 * Opens and closes the team chooser list. Sort saves the battle config, hides the hero panel,
 * shows the frame, marks the current team, then activates each child ChooseTeam and springs it
 * into a vertical stack. Rest hides the frame, parks every child at the origin inactive and
 * reopens the hero panel. While enabled, Tip bobs in a ping-pong tween.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChooseTeamManager : MonoBehaviour
{

    public GameObject TeamFrame; 

    public float cellHeight = 200f;

    public GameObject Tip;

    public UiEmbattle UiEmbattle;


    public UILabel UILabel;

    public List<GameObject> Selecteds;

    public GameObject TeamSelect;

    [ContextMenu("Execute")]
    public void Sort()
    {
        UIDataManager.Instance.SaveBattleConfig();

        UiEmbattle.Heros_Close();
        

        TeamFrame .SetActive(true);
        TeamSelect.SetActive(false);

        SetSelectedTeam();

        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            t.gameObject.SetActive(true);
            float targetZ = t.localPosition.z;
            // With cellHeight 200, children go to y 0, -200, -400 in child order, keeping each
            // child's z.
            Vector3 targetVector = new Vector3(0, cellHeight * index, targetZ);
            t.GetComponent<ChooseTeam>().StartSpringPos(targetVector, 15f);
            index--;
        }
    }

    public void ChooseNum(int val)
    {
        string GroupNumber = "第" + val + "军团";
        UILabel.text = GroupNumber;
    }

    public void Rest()//复位
    {
        TeamFrame.SetActive(false);
        TeamSelect.SetActive(true);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            t.transform.localPosition = Vector3.zero;  ;
            t.gameObject .SetActive(false);
        }

        UiEmbattle.Heros_Open();

    }

    private void SetSelectedTeam()
    {
        foreach (var select in Selecteds)
        {
            select.SetActive(false);
        }

        // A ChooseTeamNum of 1 or less becomes 1, so Selecteds[0] marks it; 3 marks Selecteds[2].
        if (UiEmbattle.ChooseTeamNum - 1 <= 0)
        {
            UiEmbattle.ChooseTeamNum = 1;
        }

        Selecteds[UiEmbattle.ChooseTeamNum - 1].SetActive(true);

    }

    void OnEnable()
    {
        NGUITools.SetActive(Tip, true);

        Tip.transform.localPosition = new Vector3(0, -35 ,0);
        LeanTween.moveLocalY(Tip, -50, 0.7f).setLoopPingPong();
    }

    void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }
}
