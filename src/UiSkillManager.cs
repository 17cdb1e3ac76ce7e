/*
 * Drives the battle's row of skill buttons. It lays out the active buttons centred and sets their
 * cooldowns running, paused or resumed on every UISeat. It also fires queued skill presses in
 * order. QueueWaitUseSkill adds a button once and starts the QueueUseSkill coroutine unless
 * QuUseSkill says it already runs. Every 0.1 seconds the coroutine clicks the front button once
 * skills are allowed and that button is in SkillGo. ClearQueueSkill and OnEnable keep QuUseSkill
 * in step with the queue when the coroutine is stopped or the object is re-enabled.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UiSkillManager : MonoBehaviour
{
    #region Fields

    public Color DieColor;
    public GameManager GameManager;
    public float CellWidth;
    public bool QuUseSkill;
    public Queue<UISeat> QueueSkill = new Queue<UISeat>();

    public List<Transform> ActivedTrs;

    public UISeat[] Seats;
    public UISeat StoreSkillButton;

    public UISprite BtnBg;

    /// <summary>
    /// Set by the first StartCd in INFINITI mode. After that, StartCd no longer gives the cooldown
    /// boost of 50.
    /// </summary>
    private bool _bOnce;

    #endregion

    #region Methods

    void Start()
    {

    }

    [ContextMenu("Execute")]
    public void GoGrid()
    {
        gameObject.SetActive(true);
        ActivedTrs = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            var trans = transform.GetChild(i);
            if (!NGUITools.GetActive(trans.gameObject))
            {
                continue;
            }
            ActivedTrs.Add(trans);
        }


        // Example: 3 active buttons with CellWidth 100 give center 1 and start -100, so x is -100,
        // 0 and 100. Each button keeps its z, y is zeroed, and the background is 150 wide per
        // button.
        float center = (ActivedTrs.Count - 1) / 2f;
        float start = -CellWidth * center;
        for (int i = 0; i < ActivedTrs.Count; i++)
        {
            float z = ActivedTrs[i].localPosition.z;
            float x = start + CellWidth * i;
            Vector3 pos = new Vector3(x, 0, z);

            ActivedTrs[i].localPosition = pos;
        }

        BtnBg.gameObject.SetActive(true);
        BtnBg.width = ActivedTrs.Count * 150;
    }

    public void StopCd()
    {
        foreach (var item in Seats)
        {
            item.StopCd();
        }
    }

    public void AutoBtnClick()
    {
        foreach (var item in Seats.Where(x => x.UiState == UISeat.State.CdReady))
        {
            item.UseSkillNow();
        }
    }

    public void StartCd()
    {
        foreach (var item in Seats)
        {
            item.UiState = UISeat.State.CdRun;
        }

        var heroList = GameManager.GameSetup.AllPlayerHeros;
        // Only heroes whose current cooldown is below half the base get 50. For example, base 10
        // and current 4 qualifies.
        foreach (var hero in heroList.Where(x =>
                                          !_bOnce &&
                                          x.RoleData.SkillCd_Current < x.RoleData.SkillCD_Base / 2))
        {
            SkillTool.CdFightUp(hero, 50);
        }


        if (GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
        {
            _bOnce = true;
        }
    }

    public void StartCd(Dictionary<int, int> myCdList)
    {

        foreach (var item in Seats)
        {
            item.UiState = UISeat.State.CdRun;
        }

        List<HeroManager> heros = GameManager.GameSetup.AllPlayerHeros;
        for (int i = 0; i < heros.Count; i++)
        {
            // Same seat-keyed lookup as the team overload: a seat with no entry gets 0.
            SkillTool.CdFightUp(heros[i], myCdList.ContainsKey(heros[i].RoleData.Seat)
                                        ? myCdList[heros[i].RoleData.Seat]
                                        : 0);
        }
    }

    public void ContinueCd()

    {
        foreach (var item in Seats)
        {
            item.Cd_Continue();
        }
    }

    public void GoCanUse1()
    {
        Seats[3].BoxCollider.enabled = true;
    }

    public void GoCanUse2()
    {
        Seats[0].BoxCollider.enabled = true;
    }

    public void GetTeachSkillButton(UISeat uiSeat)
    {
        StoreSkillButton = uiSeat;
    }

    public void OpenSkillButton()
    {
        StoreSkillButton.BoxCollider.enabled = true;
    }

    public void QueueWaitUseSkill(UISeat uiSeat)
    {
        // A button already waiting is ignored, so repeated taps queue it once.
        if (QueueSkill.Contains(uiSeat))
        {
            return;
        }

        QueueSkill.Enqueue(uiSeat);
        if (QuUseSkill)
        {
            return;
        }

        QuUseSkill = true;
        StartCoroutine(QueueUseSkill());
    }

    public void ClearQueueSkill()
    {
        // StopAllCoroutines stops every coroutine on this component. Resetting the flag lets the
        // next enqueue start the loop again.
        StopAllCoroutines();
        QueueSkill.Clear();
        QuUseSkill = false;
    }

    public void CloselSkillTip()
    {
        foreach (var skill in ActivedTrs)
        {
            var c = skill.GetComponent<UISeat>();
            if (c.IsJueXingSkill)
            {
                continue;
            }
            // Awakening skills are skipped. Only buttons in CdReady have their ready effect hidden
            // here or shown by OpenSkillTip, which also plays a sound for each one.
            if (c._uiState == UISeat.State.CdReady)
            {
                c.SkillReadyEffect.SetActive(false);
            }
        }
    }
    public void OpenSkillTip()
    {
        foreach (var skill in ActivedTrs)
        {
            var c = skill.GetComponent<UISeat>();
            if (c.IsJueXingSkill)
            {
                continue;
            }
            if (c._uiState == UISeat.State.CdReady)
            {
                c.SkillReadyEffect.SetActive(true);
                AudioController.Play("cd满了", AudioTool.soundVolume, 0, 0);
            }
        }
    }
    #endregion

    private IEnumerator QueueUseSkill()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            // A front button that is not in SkillGo holds back everything behind it. The loop ends
            // as soon as the queue empties, so Peek is not reached on an empty queue while the
            // loop runs.
            if (GameManager.SkillCanUse && QueueSkill.Peek().UiState == UISeat.State.SkillGo)
            {
                QueueSkill.Peek().MyOnClick();
                QueueSkill.Dequeue();
            }
            if (QueueSkill.Count == 0)
            {
                QuUseSkill = false;
                yield break;
            }
        }
    }

    private void OnEnable()
    {
        // Unity stops a component's coroutines when its object is deactivated, so the loop
        // restarts here if presses are still waiting.
        QuUseSkill = QueueSkill.Count > 0;
        if (QuUseSkill)
        {
            StartCoroutine(QueueUseSkill());
        }
    }

    private void OnDisable()
    {
        BtnBg.gameObject.SetActive(false);
    }
}
