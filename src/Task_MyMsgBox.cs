/*
 * A two-button message box. Button 0 closes it and opens the character bag tab through a PureMVC
 * notification. Button 1 closes it and buys the max-bag shop item, then applies the reward and
 * shows a success message. MyMsgBoxBtn needs at least two entries when Awake runs.
 */
using UnityEngine;

public class Task_MyMsgBox : MonoBehaviour {

    public UIButton[] MyMsgBoxBtn;

    public GameObject MyMsgBox;
    // Use this for initialization

    void Awake()
    {
        EventDelegate.Add(MyMsgBoxBtn[0].onClick, OnClickClear);
        EventDelegate.Add(MyMsgBoxBtn[1].onClick, OnClickBuy);
    }

    void OnClickClear()
    {
        MyMsgBox.SetActive(false);
        PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
    }

    void OnClickBuy()
    {
        MyMsgBox.SetActive(false);
        // The shop config is looked up by the enum member's name as text.
        ShopConfig shopConfig = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyMaxBag.ToString()];
        BuyData buyData = new BuyData()
        {
            BuyShopItemType = shopConfig._id,
        };
        Cmds1.BuyShopItem(buyData,
            delegate(RewardConfig param)
            {
                UIDataManager.Instance.AddRewardData(param);
				UITool.ShowLoading (false); 
				UITool.ShowFloatMsg("购买成功");
            });
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update () {
	
	}
}
