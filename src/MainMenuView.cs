/*
 * Builds the five-item main menu panel from child paths and forwards item clicks as the item's
 * object name through onClickBtn. Each time the panel is shown, it refreshes the red-dot tips, the
 * finished-task notices and the guide bubbles. Tip visibility for items 0..4 reads
 * MainSceneManager.HasNews keys 11..15, and ChangeTips then overwrites item 0's tip.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class MainMenuView : BasePanel
{
    /// <summary>
    /// Receives the clicked object's name, e.g. "Item2"; clicks are dropped while nothing is
    /// subscribed.
    /// </summary>
    public StringDelegate onClickBtn;

    public GameObject tishi;
    public GameObject guide;
    public GameObject guide2;
    public List<UISprite> tipsSprite;


    private List<GameObject> itemsGO;
    private Transform menuRoot;
    private TweenPosition tweenPos;
    private int step;
    private UILabel guideLabel;

    public MainMenuView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        guide2 = mTrans.Find("X_panel/MoveRoot/Guide2").gameObject;
        guideLabel = (UILabel)mTrans.Find("X_panel/MoveRoot/Guide/Sprite/Label").GetComponent<UILabel>();
        guide = mTrans.Find("X_panel/MoveRoot/Guide").gameObject;
        Transform tr = mTrans.Find("Toggle");
        tweenPos = (TweenPosition)mTrans.Find("X_panel/MoveRoot").GetComponent<TweenPosition>();
        menuRoot = mTrans.Find("X_panel/MoveRoot/DiZuo/Menu");
        itemsGO = new List<GameObject>();
        tipsSprite = new List <UISprite>();
        // Items are looked up as Item0..Item4 under menuRoot. The i-th entries of itemsGO and
        // tipsSprite belong to the same item, which Show relies on when it indexes tipsSprite by
        // i.
        for (int i = 0; i < 5; ++i)
        {
            itemsGO.Add(menuRoot.Find("Item" + i).gameObject);
            tipsSprite.Add(( itemsGO[i].transform.Find("Sprite_tips")).GetComponent<UISprite>());
            //button
            MouseClickEvent.Get(itemsGO[i]).onClick =  OnBtnClicked;
        }
 
    }

    protected override void AddEvent()
    {
    }

    /// <summary>
    /// The name passed on is the GameObject's own name, so renaming an item in the scene changes
    /// what subscribers receive.
    /// </summary>
    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

   
   
 

    public override void Show(bool isShow)
    {
        // While the current level is "Fight", the method returns before base.Show, so the panel's
        // visibility is left unchanged.
        if (SceneControl.Instance.currLevel == "Fight")
        {
            return;
        }
        base.Show(isShow);
        if (isShow)
        {      
            for (int i = 0; i < 5; i++)
            {
                UISprite sprite = tipsSprite[i];
                // Key 11+i maps item i to HasNews, so item 0 uses key 11 and item 4 uses key 15; a
                // missing key counts as no news.
                sprite.alpha = (MainSceneManager.HasNews.ContainsKey(11+i) && MainSceneManager.HasNews[ 11 + i]) ? 1 : 0;
                this.SetTaskData(UIDataManager.Instance.role.CurrTasks);      
            }
            step = UIDataManager.Instance.localGuideStep;
            // Only guide steps 5 and 7 show the bubble; any other step hides both guide and
            // guide2.
            if (step == 5)
            {
                guide.SetActive(true);
                guideLabel.text = "\t获得一些强化素材，赶紧去试试看吧";
            }
            else if (step == 7)
            {
                guide.SetActive(true);
                guideLabel.text = "⦁\t卡牌还可以进化的，实力会更强大，赶紧试试吧。";
            }
            else
            {
                guide.SetActive(false);
                guide2.SetActive(false);
            }
            ChangeTips();
        }
    }


    public void ChangeTips()
    {
        // Runs after the HasNews loop in Show, so item 0's tip follows GetHasEvoLeCard and
        // replaces whatever HasNews[11] set.
        tipsSprite[0].alpha = UIDataManager.Instance.GetHasEvoLeCard() ? 1 : 0;
    }


    public void SetTaskData(Dictionary<int, List<TaskTableConfig>> currTasks)
    {
        List<TaskTableConfig> currTaskDic = new List<TaskTableConfig>();

        foreach (KeyValuePair<int, List<TaskTableConfig>> item in currTasks)
        {
            if (currTasks[item.Key] == null)
            {
                continue;
            }

            for (int i = 0; i < currTasks[item.Key].Count; i++)
            {
                // A status of 3 raises a floating message and is set to 1 in role.CurrTasks. When
                // Show passes that same dictionary, the next Show no longer announces it. Null
                // task lists are skipped.
                if (currTasks[item.Key][i].IsFinish == 3)
                {          
                    UITool.ShowFloatMsg(currTasks[item.Key][i].Describe + "任务已完成快去领取奖励吧");

                    UIDataManager.Instance.role.CurrTasks[item.Key][ i].IsFinish = 1;
                }
            }

        }
    }
}
