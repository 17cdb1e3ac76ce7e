/*
 * Shows a stone's source popup. InitStatic binds fixed child paths, hides the template entry and
 * clones it into three stacked rows. AddEvent sends every button to OnBtnClicked, which passes the
 * clicked object's name to whatever delegate the owner set. ShowCardChange sets the icon and level
 * text and hides the cloned rows. clickItem reads the stage entry for a clicked row and either
 * opens a battle, when the player has reached that chapter and stage, or shows a floating message.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 灵石来源关卡
/// </summary>
public class NoteLingComeCopy: BaseView
{
    /// <summary>
    /// Chinese numerals for one to fourteen, in order.
    /// </summary>
    string[] chapetStr = {"一","二","三","四","五","六","七","八","九","十","十一","十二","十三","十四"};
    /// <summary>
    /// Set by the owner. It receives the GameObject name of the clicked button, so the scene object
    /// names act as the button identifiers.
    /// </summary>
    public StringDelegate onClickBtn;
    public GameObject closeBtn;
    public GameObject confirmBtn;
    public UISprite boxBg;
    public UISprite boxIcon;
    public UISprite boxCenter;
    public UILabel nameLab;
    public UILabel progressLab;
    public GameObject soucreItem;
    public UILabel soucreLocation;
    public UILabel soucreName;
    public GameObject itemBtn1;
    public GameObject itemBtn2;
    public GameObject itemBtn3;
    public List<GameObject> items;
    List<WhereDropType> drops;

    public NoteLingComeCopy(GameObject go)
        : base(go){
    }

    protected override void InitStatic(){
        closeBtn = mTrans.Find("Sprite/SpriteBg/Spritebg/Button_Close1").gameObject;
        confirmBtn = mTrans.Find("Sprite/SpriteBg/Spritebg/Button_Confirm").gameObject;
        boxBg = mTrans.Find("Sprite/SpriteBg/Spritebg/BoxBg").GetComponent<UISprite>();
        boxIcon = mTrans.Find("Sprite/SpriteBg/Spritebg/BoxBg/Icon").GetComponent<UISprite>();
        boxCenter = mTrans.Find("Sprite/SpriteBg/Spritebg/BoxBg/Center").GetComponent<UISprite>();
        nameLab = mTrans.Find("Sprite/SpriteBg/Spritebg/Label_Name").GetComponent<UILabel>();
        progressLab = mTrans.Find("Sprite/SpriteBg/Spritebg/Label_Progress").GetComponent<UILabel>();
        itemBtn1 = mTrans.Find("Sprite/SpriteBg/Spritebg/Item1/itemButton1").gameObject;
        itemBtn2 = mTrans.Find("Sprite/SpriteBg/Spritebg/Item2/itemButton2").gameObject;
        itemBtn3 = mTrans.Find("Sprite/SpriteBg/Spritebg/Item3/itemButton3").gameObject;
        soucreItem = mTrans.Find("Sprite/SpriteBg/Spritebg/Item").gameObject;
        // The template is hidden before cloning, so the clones are also created inactive and the
        // template itself never shows.
        NGUITools.SetActive(soucreItem, false);
        items = new List<GameObject>();
        for(int i = 0; i < 3; i ++){
            GameObject itemClone = Object.Instantiate(soucreItem) as GameObject;
            UITool.AddChild(itemClone, mTrans.Find("Sprite/SpriteBg/Spritebg/").gameObject);
            // Rows sit 100 units apart from top to bottom: i = 0 gives y = 80, i = 1 gives -20,
            // and i = 2 gives -120.
            itemClone.transform.localPosition = new Vector3(0, 100 * (2-i) - 120, 0);
            items.Add(itemClone);
        }
    }
    protected override void AddEvent(){
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemBtn1).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemBtn2).onClick = OnBtnClicked;
        MouseClickEvent.Get(itemBtn3).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source){
        // With no listener set, clicks are ignored.
        if(onClickBtn != null){
            onClickBtn(source.name);
        }
    }

    /// <summary>
    /// tab is appended to the sprite name prefix, and the integer becomes the level number in the
    /// label text, so 3 reads "3级灵石".
    /// </summary>
    public void ShowCardChange(string tab, int name){
        UITool.SetCardIcon("NoteLingSprite" + tab, boxIcon);
        progressLab.text = name + "级灵石";
        foreach(GameObject go in items)
            NGUITools.SetActive(go, false);
    }
    void clickItem(GameObject source){
        // drops must be in the same order as items. A source that is not one of the clones gives
        // index -1, and the list indexer throws on it.
        int index = items.IndexOf(source);
        WhereDropType item = drops[index];
        // Every earlier chapter is open, the current chapter is open up to HardLastStage, and
        // later chapters are closed. For example, with last chapter 3 and stage 5, entry (2,9)
        // opens, (3,5) opens, (3,6) shows the message and (4,1) shows the message.
        if(item.Chapter < UIDataManager.Instance.role.RoleInfo.HardLastChapter){
            // The chosen chapter and stage go into shared UIDataManager state, and the battle type
            // is set, before OPEN_BATTLE is broadcast through the PureMVC facade.
            UIDataManager.Instance.chapterSelected = item.Chapter;
            UIDataManager.Instance.sectionSelected = item.Stage;
            SceneControl.Instance.battleType = SceneControl.BattleType.Level;
            PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_BATTLE");
        }else if(UIDataManager.Instance.role.RoleInfo.HardLastChapter == item.Chapter){
            if(item.Stage <= UIDataManager.Instance.role.RoleInfo.HardLastStage){
                UIDataManager.Instance.chapterSelected = item.Chapter;
                UIDataManager.Instance.sectionSelected = item.Stage;
                SceneControl.Instance.battleType = SceneControl.BattleType.Level;
                PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_BATTLE");
                return;
            }
            UITool.ShowFloatMsg("您未达到此关卡");
            return;
        }else if(item.Chapter > UIDataManager.Instance.role.RoleInfo.HardLastChapter){
            UITool.ShowFloatMsg("您未达到此关卡");
            return;
        }
    }
}
