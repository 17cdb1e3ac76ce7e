/*
 * Plays a cutscene dialog before a stage (Setup_Start) or after a win (Setup_Win). Lines come from
 * a dictionary keyed by chapter × 1000 + stage × 10, plus one for the win dialog. Both setups copy
 * the lines into _mDialogConfig, reset _step and refresh the portraits, text, name and speaking
 * side. DialogOnClick advances _step; on the last line it hands control back to GameManager
 * through SetupNormalContinue or GameWinNormalContinue, depending on Start. A Cardid of zhujue
 * marks the player's lines, which slide the player frame in and move the NPC frame far off to the
 * side.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunDialogBox : MonoBehaviour
{

    /// <summary>
    /// 我的头像
    /// </summary>
    public UITexture ManImange;
    /// <summary>
    /// npc的头像
    /// </summary>
    public UITexture NpcImage;
    /// <summary>
    /// 我的头像背景框
    /// </summary>
    public GameObject ManBg;
    /// <summary>
    /// npc头像背景框
    /// </summary>
    public GameObject NpcBg;
    /// <summary>
    /// 我的头像背景框位置
    /// </summary>
    public Transform ManPos;
    public Transform NpcPos;
    public Transform ManMesPos;
    public Transform NpcMesPos;
    public GameObject DialogMessage;
    public GameObject DialogBox;
    //manager.
    public GameManager GameManager;
    public GameObject DialogName;
    public GameObject DialogMesName;
    /// <summary>
    /// 当前步数
    /// </summary>
    int _step;
    /// <summary>
    /// 对话总条数
    /// </summary>
    int _listLength;
    /// <summary>
    /// Message label; it stays null unless DialogMessage, DialogName and NpcImage are all set in
    /// Awake.
    /// </summary>
    UILabel _dialogLabel;
    UILabel _dialognameLabel;


    public Dictionary<string, NpcDialogConfig> DiaList = new Dictionary<string, NpcDialogConfig>();
    
    /// <summary>
    /// Start and Win record which setup ran last; DialogOnClick reads Start to choose how to hand
    /// control back.
    /// </summary>
    public bool Start = false;
    public bool Win = false;
    public Vector3 DialogMesNamePosNpc;
    public Vector3 DialogMesNamePosMan;
    public Vector3 DialogBoxPosNpc;
    public Vector3 DialogBoxPosMan;
    /// <summary>
    /// The current dialog's lines, copied from DiaList by each setup.
    /// </summary>
    private List<DialogConfig> _mDialogConfig = new List<DialogConfig>();


    void Awake()
    {
        if (DialogMessage && DialogName && NpcImage != null)
        {
            _dialogLabel = DialogMessage.GetComponent<UILabel>();
        }
        _dialognameLabel = DialogName.GetComponent<UILabel>();
        // Replaces any GameManager set in the inspector with the one on the object named
        // _GameManager, which must exist when this object wakes.
        GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
    }
    /// <summary>
    /// Logs the message of every line of every level to the console.
    /// </summary>
    void PrintInfo(Dictionary<string,NpcDialogConfig> list)
    {
        foreach (var items in list)
        {
            foreach(var item in items.Value.DialogList)
            {
               print(item.Message);
            }
        }
    }

    public bool CheckRunDialog()
    {
        int chapter = DataSource.CurrentEnemyZhen.Chapter;//章
        int stage = DataSource.CurrentEnemyZhen.Stage;//小节
        // Example: chapter 2 stage 3 gives 2000 + 30 = 2030; Setup_Win looks up 2031. DiaList here
        // is whatever the last setup or the inspector assigned.
        int level = chapter * 1000 + stage * 10;
        if (DiaList.ContainsKey(level.ToString()))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
   
    /// <summary>
    /// 给一个datalist，开始播放
    /// </summary>
    /// <param name="dialist"></param>
    public void Setup_Start(Dictionary<string,NpcDialogConfig> dialist)
    {
        _step = 0;
        Start = true;
        Win = false;
        DiaList = dialist;
        // Clears the previous run's lines so they aren't appended to.
        _mDialogConfig.Clear();
        int chapter = DataSource.CurrentEnemyZhen.Chapter;//章
        int stage = DataSource.CurrentEnemyZhen.Stage;//小节
        int level = chapter * 1000 + stage * 10;
       
        if (DiaList.ContainsKey(level.ToString()))
        {
            NpcDialogConfig mNpcDia = DiaList[level.ToString()];
            foreach (var dia in mNpcDia.DialogList)
            {
                _mDialogConfig.Add(dia);
            }
           
        }
        // With no entry for the key, _listLength is 0, the refresh calls below change no text, and
        // the box still opens; DialogOnClick's empty-list branch closes it.
        _listLength = _mDialogConfig.Count;
        SetupDialog();
        SetManOrWoman();     
        SetDialogMessage();
        SetDialogName();
        SetDialogPics();
        ManOrNpc();
        gameObject.SetActive(true);
    }


    /// <summary>
    /// 给一个datalist,胜利后播放
    /// </summary>
    /// <param name="dialist"></param>
    public void Setup_Win(Dictionary<string, NpcDialogConfig> dialist)
    {
        _step = 0;
        Start = false;
        Win = true;
        DiaList = dialist;
        _mDialogConfig.Clear();
        int chapter = DataSource.CurrentEnemyZhen.Chapter;//章
        int stage = DataSource.CurrentEnemyZhen.Stage;//小节
        int level = chapter * 1000 + stage * 10;
        // The win dialog uses the stage key plus one.
        level++;
        if (DiaList.ContainsKey(level.ToString()))
        {
            NpcDialogConfig mNpcDia = DiaList[level.ToString()];
            foreach (var dia in mNpcDia.DialogList)
            {
                _mDialogConfig.Add(dia);
            }
            gameObject.SetActive(true);
        }
        else
        {
                // With no win dialog, the win flow continues at once and the box stays hidden, so
                // none of the refresh calls below run.
                GameManager.GameWinNormalContinue();
                gameObject.SetActive(false);
            
            return;
        }
        _listLength = _mDialogConfig.Count;
        SetupDialog();
        SetManOrWoman();
        SetDialogMessage();
        SetDialogName();
        SetDialogPics();
        ManOrNpc();
    }

    /// <summary>
    /// Sets the message and name labels directly, skipping either one that wasn't cached.
    /// </summary>
    public void SetMyMesName(string mes,string npcname)
    {
        if (_dialogLabel != null)
        {
            _dialogLabel.text = mes;
        }
        if (_dialognameLabel != null)
        {
            _dialognameLabel.text = npcname;
        }
    }
    /// <summary>
    /// 设置左右图
    /// </summary>
    void SetupDialog()
    {
        // Slides the speaking side's frame toward its anchor for the current line.
        if (_step < _listLength)
        {
            if (_mDialogConfig[_step].Cardid != null)
            {
                if (_mDialogConfig[_step].Cardid == "zhujue")
                {
                    LeanTween.moveLocalX(ManBg, ManPos.position.x, 0.3f);
                }
                else
                {
                    LeanTween.moveLocalX(NpcBg, NpcPos.position.x, 0.3f);
                }
            }
        }

    }

    void SetDialogPics()
    {
        if (_step >= _listLength)
        {
            return;
        }
        string s = _mDialogConfig[_step].Cardid;
        // When the player speaks after someone else, the NPC portrait keeps the previous line's
        // card. A player line at step 0 falls to the else branch and loads Card/zhujue.
        if (s == "zhujue" && _step > 0)
        {
            string s1 = _mDialogConfig[_step - 1].Cardid;
            NpcImage.mainTexture = (Texture)Resources.Load("Card/" + s1);
        }
        else
        {
            NpcImage.mainTexture = (Texture)Resources.Load("Card/" + s);
            // This one card id gets its own vertical offset; all others share -779.
            if (s == "C403224")
            {
                NpcImage.transform.localPosition = new Vector3(192f, -2010f, 0f);
            }
            else
            {
                NpcImage.transform.localPosition = new Vector3(192f, -779f, 0f);
            }
        }
    }
    void DialogOnClick()
    {
       
        // A click on the last line ends the dialog: Start set leads to SetupNormalContinue,
        // otherwise to GameWinNormalContinue, and the box is hidden.
        if (_step == _listLength - 1)
        {
            if (Start)
            {
                GameManager.SetupNormalContinue();             
            }
            else {
                GameManager.GameWinNormalContinue();
            }
            gameObject.SetActive(false);
        }
        // With 3 lines, clicks at steps 0 and 1 advance here, and the click at step 2 takes the
        // branch above.
        if (_step < _listLength - 1)
        {
           
            Debug.Log("过场对话中，现在是第 "+_step+" 步");
            _step++;
            SetDialogPics();
            SetDialogMessage();
            SetDialogName();
            ManOrNpc();
            
        }
        // An empty list matches neither branch above, because _listLength − 1 is −1. Only when
        // Start is set does GameManager get notified here.
        if (_listLength == 0)
        {

            if (Start)
            {
                GameManager.SetupNormalContinue();
            }
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置对话信息
    /// </summary>
    void SetDialogMessage()
    {
        // A null message leaves the previous text on the label.
        if (_step < _listLength && _mDialogConfig[_step].Message != null)
        {
            _dialogLabel.text = _mDialogConfig[_step].Message;
        }
    }
    /// <summary>
    /// 设置人物名字
    /// </summary>
    void SetDialogName()
    {
        if (_step < _listLength)
        {
            if (_mDialogConfig[_step].Name != null)
            {
                _dialognameLabel.text = _mDialogConfig[_step].Name;
            }

            // For 主角 the player's nick overrides the configured name set just above.
            if (_mDialogConfig[_step].Name == "主角")
            {
                _dialognameLabel.text = UIDataManager.Instance.role.Nick;
            }
        }
    }
    /// <summary>
    /// 判断 为主角or伙伴说话
    /// </summary>
    void ManOrNpc()
    {
        // Moves the name tag to the speaker's side, the speaker's frame to its anchor and the
        // other frame to ±20000; a null Cardid leaves everything where it is.
        if (_mDialogConfig.Count > _step)
        {
            if (_mDialogConfig[_step].Cardid != null)
            {
                if (_mDialogConfig[_step].Cardid == "zhujue")
                {
                    LeanTween.moveLocalX(DialogMesName, DialogMesNamePosMan.x, 0.3f);
                    LeanTween.moveLocalX(ManBg, ManPos.localPosition.x, 0.3f);
                    LeanTween.moveLocalX(NpcBg, 20000, 0.3f);
                }
                else if (_mDialogConfig[_step].Cardid != "zhujue")
                {
                    LeanTween.moveLocalX(DialogMesName, DialogMesNamePosNpc.x, 0.3f);
                    LeanTween.moveLocalX(ManBg, -20000, 0.3f);
                    LeanTween.moveLocalX(NpcBg, NpcPos.localPosition.x, 0.3f);
                }
            }
        }
    }
    /// <summary>
    /// 设置性别
    /// </summary>
    void SetManOrWoman()
    {
        // Sex false selects the male player portrait.
        if (UIDataManager.Instance.role.Sex == false)
        {
            ManImange.mainTexture = Resources.Load("ShowCard/player_male") as Texture;
        }
        else
        {
            ManImange.mainTexture = Resources.Load("ShowCard/player_female") as Texture;
        }
    }

}
