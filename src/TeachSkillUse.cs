/*
 * Runs a tutorial overlay on top of the GameManager, which Awake finds by the object name
 * "_GameManager". Go_XiaoQiao and Go_JiangZiYa show the prompts. Each mask click hides the mask,
 * restores time and moves GameManager.GameShowState on.
 */
using UnityEngine;

public class TeachSkillUse : MonoBehaviour
{
    public GameManager GameManager;
    public GameObject JiangZiYa;        //<姜子牙
    public GameObject XiaoQiao;       //<小乔
    public bool FinishStep1 = false;                  //<完成第一部
    public GameObject Mask;                            //<出现的Mask
    public bool DontReConverTime = false;             //<不再恢复时间

    void Awake()
    {
        GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
    }

    void OnEnable()
    {
        if (JiangZiYa)
        {
            JiangZiYa.SetActive(false);
        }

        if (XiaoQiao)
        {
            XiaoQiao.SetActive(false);
        }
    }

    /// <summary>
    /// DontReConverTime marks the first click: that click closes the XiaoQiao prompt with state
    /// Continue, and every later click closes the JiangZiYa prompt with TeachFinish.
    /// </summary>
    public void OnClick_Mask()
    {
        if (!DontReConverTime)
        {
            DontReConverTime = true;
            Finish_GoXiaoQiao();
        }
        else if (DontReConverTime)
        {
            Finish_GoJiangZiYa();
        }
    }

    void Finish_GoJiangZiYa()
    {
        Mask.SetActive(false);
        JiangZiYa.SetActive(false);
        GameManager.RecoverTime();
        GameManager.GameShowState = GameManager.GameShowstate.TeachFinish;
    }

    void Finish_GoXiaoQiao()
    {
        Mask.SetActive(false);
        XiaoQiao.SetActive(false);
        GameManager.RecoverTime();
        GameManager.GameShowState = GameManager.GameShowstate.Continue;
    }

    public void GoTeach()
    {
        JiangZiYa.SetActive(false);
        XiaoQiao.SetActive(false);
        // FinishStep1 lets only the first call set the state to Continue; later calls just hide
        // both prompts.
        if (!FinishStep1)
        {
            FinishStep1 = true;
            GameManager.GameShowState = GameManager.GameShowstate.Continue;
        }
    }
    public void Go_XiaoQiao()
    {
        XiaoQiao.SetActive(true);
    }

    public void Go_JiangZiYa()
    {
        JiangZiYa.SetActive(true);
    }
}
