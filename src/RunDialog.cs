/*
 * Steps through one level's dialog lines, one line per click on Box. Each line shows either the
 * player's side, for speakers named 主角, or an NPC side with name, text and portrait. Lines come
 * from DataSource.DiaList, keyed by Level as text. ListCount is refreshed only inside GetDialog,
 * so SetDialog must run before the first click. After ListCount clicks the object hides itself and
 * invokes Gametype; OnDisable then zeroes the counters, so the next activation starts from the
 * first line.
 */
using UnityEngine;
using System;

public class RunDialog : MonoBehaviour
{
   
    public GameObject Box;
    public GameObject Man;
    public GameObject Npc;

   

    public UILabel NpcName;
    public UILabel ManName;
    public UILabel NpcDialog;
    public UILabel ManDialog;
    public UITexture NpcTexture;
    public UITexture ManTexture;

    /// <summary>
    /// Number of lines for the level, refreshed on each GetDialog call.
    /// </summary>
    public int ListCount;
    /// <summary>
    /// Index of the line on show.
    /// </summary>
    public int DiaCount;
    /// <summary>
    /// Clicks so far; reaching ListCount closes the dialog.
    /// </summary>
    public int ClickCount;
    public int Level;

    public Action Gametype;

    Func<int, string> _getInfo;
  
    void Awake()
    {
        // Registers the NGUI click handler on the box.
        UIEventListener.Get(Box).onClick = ClickBox;
    }
    /// <summary>
    /// Each lambda ignores its argument and reads the line at DiaCount, so count has no effect on
    /// which line is returned.
    /// </summary>
    private string GetInfo(InfoType type, int count)
    {
        switch (type)
        {
            case InfoType.Cardid:
               _getInfo = (int z) =>
                {
                    return GetDialog(DiaCount).Cardid;
                };
                break ;
            case InfoType.Message:
                _getInfo = (int x) =>
                {
                    return GetDialog(DiaCount).Message;
                };
                break ;
            case InfoType.Name:
                _getInfo = (int y) =>
                {
                    return GetDialog(DiaCount).Name;
                };
                break ;
        }

        return _getInfo(count);
    }
    /// <summary>
    /// When Level has no dialog, ListCount is set to 1 so a single click closes the box.
    /// </summary>
    private DialogConfig GetDialog(int i)
    {
        NpcDialogConfig mNpcDia = null;
        if (DataSource.DiaList.ContainsKey(Level.ToString()))
            mNpcDia = DataSource.DiaList[Level.ToString()];

        if (mNpcDia != null)
        {
           ListCount = mNpcDia.DialogList.Count;
           return mNpcDia.DialogList[i];
        }
        else
        {
            ListCount = 1;
            return null;
        }
       
    }
    void ClickBox(GameObject go)
    {

        // Advances only while another line exists: with 3 lines DiaCount goes 0→1→2 on the first
        // two clicks.
        if (DiaCount < ListCount - 1)
        {
          
            DiaCount++;
            SetDialog();
        }

        if (ClickCount < ListCount)
        {
            ClickCount++;
        }

        // With 3 lines the third click hides the box and fires Gametype.
        if (ClickCount == ListCount)
        {
            gameObject.SetActive(false);
            if (Gametype != null)
            {
                Gametype();
            }
        }
    
    }

    public void SetDialog()
    {
        string name = GetInfo(InfoType.Name, DiaCount);
        string message = GetInfo(InfoType.Message, DiaCount);
        string cardid = GetInfo(InfoType.Cardid, DiaCount);

        OpenDialog(name);
        // For a 主角 line the player's nick and sex-based portrait replace the configured name and
        // card image.
        if (name == "主角")
        {
            ManName.text = UIDataManager.Instance.role.Nick;
            ManDialog.text = message;

            if (UIDataManager.Instance.role.Sex == false)
            {
                ManTexture.mainTexture = Resources.Load("ShowCard/player_male") as Texture;
            }
            else
            {
                ManTexture.mainTexture = Resources.Load("ShowCard/player_female") as Texture;
            }
        }
        else
        {
            NpcName.text = name;
            NpcDialog.text = message;
            // NPC portraits load from the Card folder by card id.
            NpcTexture.mainTexture = Resources.Load("Card/" + cardid) as Texture;
        }
    }
    void OpenDialog(string na)
    {
        if (na == "主角")
        {
            Man.SetActive(true);
            Npc.SetActive(false);

        }
        else
        {
            Npc.SetActive(true);
            Man.SetActive(false);
        }
       

    }

   
    /// <summary>
    /// Resets progress so that reopening starts at the first line.
    /// </summary>
    void OnDisable()
    {
        DiaCount = 0;
        ClickCount = 0;
    }
  
    enum InfoType
    {
        Name,
        Message,
        Cardid
    }

}
