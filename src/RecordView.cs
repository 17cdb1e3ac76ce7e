/*
 * Lists revenge records. Show(true) walks each dictionary in the role's jjcInfoList and builds or
 * reuses one RecorItemView row per JjcSaveConfig from a hidden prefab under "Panel/Grid". A row's
 * revenge click reaches AgainBtnDelegate, which treats UiGameInfo.GAME_STATE 5 as busy and looks
 * up the target by id. AgainCallback clears that flag, closes the panel, sets the global challenge
 * role and battle modes, then starts the challenge through ChallengeMediator.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
public class RecordView : BaseView
{

    public UIButton RecordCloseBtn;
    public UIGrid RecordUiGrid;
    public GameObject RecordPrefab;
    public GameObject RecordGO;
    /// <summary>
    /// Rows kept across Show calls and resized to fit each dictionary passed in.
    /// </summary>
    List<RecorItemView> items;

    public RecordView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        items = new List<RecorItemView>();
        RecordGO = mGO;
        RecordCloseBtn = mTrans.Find("Button_Close").gameObject.GetComponent<UIButton>();
        RecordUiGrid = mTrans.Find("Panel/Grid").gameObject.GetComponent<UIGrid>();
        RecordPrefab = mTrans.Find("RecordPrefab").gameObject;
        // The template stays hidden, and each clone activates itself in InitStatic.
        RecordPrefab.SetActive(false);
    }

    protected override void AddEvent()
    {
        EventDelegate.Add(RecordCloseBtn.onClick, ClickRecordClose);
    }

    private void OnBtnClicked(GameObject source)
    {
        switch (source.name)
        {
            case "Btn_Filter":
                break;
            default:
                break;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);

        if (isShow && UIDataManager.Instance.role.jjcInfoList != null)
        {
            // Every dictionary goes through the same rows list, so with several dictionaries the
            // rows end up showing the last non-empty one.
            foreach (var item in UIDataManager.Instance.role.jjcInfoList.Values)
            {
                InstanceRecordPrefab(item);
            }
        }
    }

    private void ClickRecordClose()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        CloseRecordGO();
    }

    public void CloseRecordGO()
    {
        Show(false);
    }

    public void AgainBtnDelegate(Role role)
    {
        Debug.Log("向 " + role.Nick + " 复仇!");
    }

    public void AgainBtnDelegate(JjcSaveConfig jjcSaveConfig)
    {
        // A click made while GAME_STATE is 5 is dropped, so only one lookup is in flight at a
        // time.
        if (UiGameInfo.GAME_STATE == 5)
        {
            Debug.Log("正在连接服务器!");
            return;
        }
        UiGameInfo.GAME_STATE = 5;
        Debug.Log("向 " + jjcSaveConfig.thisRoleID + "发起复仇!");
        Cmds1.SearchRoleById(jjcSaveConfig.thisRoleID, AgainCallback, null);
    }

    private void AgainCallback(Role role)
    {
        // The flag is reset only if it still reads 5, so a state set elsewhere in the meantime is
        // left alone.
        if (UiGameInfo.GAME_STATE == 5)
        {
            UiGameInfo.GAME_STATE = 0;
        }
        // The busy flag is already cleared here, so a failed lookup still allows another try.
        if (role == null)
        {
            Debug.Log("get role from id. role is null!");
            return;
        }
        // The global role and game mode are set before the panel closes and the challenge starts.
        Global.ChallengeRole = role;
        GameManager.GAMEMODE = GameManager.GameMODE.EXPERIENCE;
        CloseRecordGO();
        SceneControl.Instance.battleType = SceneControl.BattleType.Challenge;
        ChallengeMediator.Instance.ChallengeBtn(role);
    }

    private void InstanceRecordPrefab(Dictionary<int, JjcSaveConfig> dictionary)
    {
        if (dictionary == null)
        {
            Debug.Log("JjcSaveConfig dictionary is null");
            return;
        }
        if (dictionary.Count == 0)
        {
            Debug.Log("没有复仇对象!");
            return;
        }
        RecorItemView item = null;
        // On the first fill each entry gets its own row, named by thisRoleID and filled at once.
        if (items.Count == 0)
        {
            foreach (var kvp in dictionary)
            {
                item = new RecorItemView(Object.Instantiate(RecordPrefab) as GameObject);
                item.cachedGO.name = kvp.Value.thisRoleID;
                UITool.AddChild(item.cachedGO, mTrans.Find("Panel/Grid").gameObject);
                item.SetRecordInfo(kvp.Value);
                items.Add(item);
            }
        }
        else
        {
            // With 3 rows and 5 entries this adds rows 3 and 4 without data, and the loop below
            // names and fills them.
            if (items.Count < dictionary.Count)
            {
                for (int i = items.Count; i < dictionary.Count; i++)
                {
                    item = new RecorItemView(Object.Instantiate(RecordPrefab) as GameObject);
                    UITool.AddChild(item.cachedGO, mTrans.Find("Panel/Grid").gameObject);
                    items.Add(item);
                }
            }
            else if (items.Count > dictionary.Count)
            {
                // Trims from the end; with 5 rows and 3 entries it destroys indexes 4 and 3.
                for (int i = items.Count - 1; i >= dictionary.Count; i--)
                {
                    if (items[i] != null)
                    {
                        NGUITools.Destroy(items[i].cachedGO);
                        items.RemoveAt(i);
                    }
                }
            }
            // Rows pair with entries in the dictionary's value order, and the row count now equals
            // the entry count.
            int index = 0;
            foreach (var jjcConfig in dictionary.Values)
            {
                items[index].cachedGO.name = jjcConfig.thisRoleID;
                items[index].SetRecordInfo(jjcConfig);
                index++;
            }
        }
        // Tells the grid to lay the rows out again after they were added, removed or refilled.
        RecordUiGrid.repositionNow = true;
    }
}
