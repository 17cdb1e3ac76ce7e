/*
 * Mediator for the card collection screen. The collection is fetched into
 * UIDataManager.cardCollectConfig only when the screen opens while that dictionary is empty, and
 * later opens reuse it. UPDATE_BAG only sets a flag, and the next open marks each collection entry
 * named like a bag hero as CardSeen 2. Both paths end in CheckDataInBag, which copies the
 * dictionary values into a new list, sets dataChange and assigns it to the view's dataSource,
 * rebuilding the current tab.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class AtlasMediator : BaseMediator
{
    public const string MEDIATOR_NAME = "AtlasMediator";
    public static readonly AtlasMediator Instance = new AtlasMediator();
    private AtlasView view;
    bool isLoading = false;
    bool needCheckBag = false;
    public AtlasMediator() : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Second;
        mNotify = "OPEN_ATLAS_VIEW";
    }


    #region implement from INotificationInterested

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>{ 
            "OPEN_ATLAS_VIEW",
            "CLOSE_ATLAS_VIEW",
            "UPDATE_BAG"
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_ATLAS_VIEW":
                if (!string.IsNullOrEmpty(notification.Type))
                { lastNotify = notification.Type; }               
                OpenView();
                // With data present and the bag changed, bag cards are marked and the list is
                // rebuilt. With no data, a fetch runs, and its callback rebuilds without checking
                // the bag. With data present and no bag change, nothing runs and the view keeps
                // its last list.
                if ((UIDataManager.Instance.cardCollectConfig.Count != 0) && needCheckBag)
                {
                    CheckDataInBag(true);
                }
                else if(UIDataManager.Instance.cardCollectConfig.Count == 0)
                {
                    needCheckBag = false;
                    Getdata();
                }
                break;

            case "CLOSE_ATLAS_VIEW":
                CloseView();
                break;

			case "UPDATE_BAG":
				needCheckBag = true;
                Debug.Log("atlas update bag");
				break;
        }
    }

    #endregion

    protected override void Init()
    {

        go = UITool.FindUIGameObject("Atlas", UITool.PanelType.Center);
        view = new AtlasView(go);
        baseView = view;
        recordLast = false;//just close
        base.Init();
    }
    private void Getdata()
    {
        UITool.ShowLoading(true);
        Debug.Log("请求图鉴列表..........................");
        Cmds1.GetCardCollection(
            (CardCollectionConfig data) =>
            {
                Debug.Log("返回图鉴列表.........................." + data.Cards.Count);
                UITool.ShowLoading(false);

                foreach(CardItemConfig config in data.Cards)
                {
                    // Dictionary.Add throws on a duplicate name, which stops the loop before
                    // CheckDataInBag runs.
                    UIDataManager.Instance.cardCollectConfig.Add(config.Name, config);
                }
                CheckDataInBag();            
            });

    }
    protected override void AddEvent()
    {
        view.onClickBtn = new StringDelegate(OnClickBtn);      
    }

    void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Close();
                break;
        }
    }
    private void CheckDataInBag(bool checkedBag = false)
    {
        // The flag is cleared first, so a bag update arriving later sets it again for the next
        // open.
        needCheckBag = false;
        
        if(checkedBag)
        {
            // Only the name match decides the mark. CardSeen becomes 2 whatever the bag hero's
            // quality is.
            foreach(HeroConfig config in UIDataManager.Instance.Bag)
            {
                    HeroLevelData data = config.lvData[config.CurrQualityIndex];
                    int quality = config.CurrQualityIndex;
                    if (quality % 2 == 1) { quality--; }
                    if (UIDataManager.Instance.cardCollectConfig.ContainsKey(config.Name))
                    {
                        UIDataManager.Instance.cardCollectConfig[config.Name].CardSeen = 2;
                    }
            }
        }

        List<CardItemConfig> dataList = new List<CardItemConfig>();
        foreach(CardItemConfig config in UIDataManager.Instance.cardCollectConfig.Values)
        {
            dataList.Add(config);
        }
        // dataChange makes the next ShowTab rebuild even on the same tab. The dataSource setter
        // already rebuilds the current tab right away.
        view.dataChange = true;
        view.dataSource = dataList;
    }
}
