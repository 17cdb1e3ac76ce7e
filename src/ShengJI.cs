/*
 * Plays a level-up panel and, when it is closed, starts the new-feature guides for what the role
 * has unlocked. AnitionGo shows the panel and runs a timed reveal: values first, then arrows, then
 * target labels, then the close button. Closing hides the panel and passes every entry of the
 * role's LimitDic to SetNewGuide. For some features at value 1, SetNewGuide clears the current
 * screens, shows a guide entry and rotates the main map. OnDisable resets the panel so each
 * showing starts from the same hidden state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ShengJI : MonoBehaviour
{

    public GameObject Button;
    public UILabel LabelClv;
    public UILabel LabelTlv;
    public UILabel LabelClead;
    public UILabel LabelTlead;
    public TweenScale TweenScale;
    public GameObject Arrow1;
    public GameObject Arrow2;
    void Awake()
    {
        // The close button is the only way out, and it stays hidden until Go finishes its reveal.
        UIEventListener.Get(Button).onClick = BtnCloseClick;
        transform.localScale = new Vector3(1, 1, 0);
    }

    void OnEnable()
    {

    }

    public void BtnCloseClick(GameObject btn)
    {
        gameObject.SetActive(false);
        // Guides fire in the dictionary's enumeration order, with one call per key whatever its
        // value.
        foreach (LimitIdEum item in UIDataManager.Instance.role.LimitDic.Keys)
        {
            SetNewGuide(item, UIDataManager.Instance.role.LimitDic[item]);
        }
    }

    public void SetNewGuide(LimitIdEum type, int isOpen)
    {
        // Does nothing while MainSceneManager.Instance is null.
        if (MainSceneManager.Instance != null)
            switch (type)
            {
                // The feature cases share one pattern at value 1. Each stops the last view from
                // reopening, hides the level view if the battle screen is open and unregisters
                // displays. It then shows the guide at its own newGuideList index (Jjc 0, Floor 1,
                // LimitStage 2, Talent 3, Sociaty 4) and rotates the map to its angle.
                case LimitIdEum.Jjc:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc] == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        MainSceneManager.Instance.newGuideList[0].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.RotateMap(-58f);
                    }
                    break;
                case LimitIdEum.Floor:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor] == 1)
                    {
                        SceneControl.Instance.openLastView = false;

                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.newGuideList[1].SetActive(true);
                        MainSceneManager.Instance.RotateMap(-60f);
                    }
                    break;
                case LimitIdEum.LimitStage:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage] == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.newGuideList[2].SetActive(true);
                        MainSceneManager.Instance.RotateMap(-32f);
                    }
                    break;
                // Passed on with its value whatever that value is, unlike the cases that check for
                // 1.
                case LimitIdEum.StrongeEnemy:
                    MainUIMediator.Instance.ShowNewGuide(LimitIdEum.StrongeEnemy, UIDataManager.Instance.role.LimitDic[LimitIdEum.StrongeEnemy]);
                    break;
                // These features have no guide here.
                case LimitIdEum.Helper:
                    break;
                case LimitIdEum.DailyTask:
                    break;
                case LimitIdEum.Friend:
                    break;
                case LimitIdEum.GoToEnemy:
                    break;
                case LimitIdEum.Talent:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Talent] == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        MainSceneManager.Instance.newGuideList[3].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.RotateMap(-62f);
                    }
                    break;
                case LimitIdEum.Sociaty:
                    if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty] == 1)
                    {
                        SceneControl.Instance.openLastView = false;
                        if (BattleMediator.Instance.isOpen)
                            BattleMediator.Instance.view.levelView.Show(false);
                        MainSceneManager.Instance.newGuideList[4].SetActive(true);
                        UIManager.Instance.UnRegisterAllDisplay(false);
                        MainSceneManager.Instance.RotateMap(-3f);
                    }
                    break;
            }
    }

    /// <summary>
    /// Activates the object first, since Unity can't start a coroutine on an inactive GameObject.
    /// </summary>
    public void AnitionGo(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0)
    {
        gameObject.SetActive(true);
        StartCoroutine(Go(currentLv, uplv, currentlead, uplead));
    }

    /// <summary>
    /// After the call, the labels are filled at once, the arrows appear at 0.8 s, the target labels
    /// at 1.3 s and the close button at 1.8 s. Deactivating the object stops the coroutine midway,
    /// and OnDisable resets what it had shown.
    /// </summary>
    IEnumerator Go(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0)
    {
        ClearUpGrade();
        SetUpGradeNum(currentLv, uplv, currentlead, uplead);
        yield return new WaitForSeconds(0.8f);
        Arrow1.SetActive(true);
        Arrow2.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        LabelTlead.gameObject.SetActive(true);
        LabelTlv.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Button.SetActive(true);
    }

    /// <summary>
    /// Rewinds the arrow and panel tweens and re-enables them, so they replay from the start when
    /// their objects are shown again.
    /// </summary>
    private void ClearUpGrade()
    {
        Button.SetActive(false);
        Arrow1.SetActive(false);
        TweenAlpha TweenAlpha1 = Arrow1.GetComponent<TweenAlpha>();
        TweenAlpha1.ResetToBeginning();
        TweenAlpha1.enabled = true;
        Arrow2.SetActive(false);
        TweenAlpha TweenAlpha2 = Arrow2.GetComponent<TweenAlpha>();
        TweenAlpha2.ResetToBeginning();
        TweenAlpha2.enabled = true;
        TweenScale.ResetToBeginning();
        TweenScale.enabled = true;
        LabelTlv.gameObject.SetActive(false);
        LabelTlead.gameObject.SetActive(false);
    }

    /// <summary>
    /// The C labels show the current level and lead, and the T labels show the values after the
    /// upgrade; the defaults are 0.
    /// </summary>
    private void SetUpGradeNum(int currentLv = 0, int uplv = 0, int currentlead = 0, int uplead = 0)
    {
        LabelClv.text = currentLv.ToString();
        LabelTlv.text = uplv.ToString();
        LabelClead.text = currentlead.ToString();
        LabelTlead.text = uplead.ToString();
    }

    void OnDisable()
    {
        ClearUpGrade();
    }
}
