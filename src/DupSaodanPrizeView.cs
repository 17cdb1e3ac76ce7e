/*
 * Shows sweep results as report rows, one row per five consecutive sweep configs. InitStatic
 * clones a hidden template into ten rows stacked down the panel. The static showDupPrize stores
 * the config list and sends OPEN_DUP with the SaodanPrize tab, and each Show(true) rebuilds the
 * rows from that list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;

public class DupSaodanPrizeView : BaseView
{
    /// <summary>
    /// Ten rows cover fifty sweep configs at five per row.
    /// </summary>
    private const int totalItemNum = 10;
    GameObject CloseBtn;
    public static List<ShaoDanRewardConfig> saoDanRewardConfig;

    GameObject sourtItem;
    List<GameObject> items;

    public DupSaodanPrizeView(GameObject go) : base(go) { }
    protected override void InitStatic()
    {
        CloseBtn = mTrans.Find( "CloseBtn").gameObject;
        
        sourtItem = mTrans.Find("Panel/Item").gameObject;
        // The template stays hidden; only its clones are displayed.
        sourtItem.SetActive(false);

        //生成多条战报
        items = new List<GameObject>();
        for (int i = 0; i < totalItemNum; i++)
        {
            GameObject obj = GameObject.Instantiate(sourtItem) as GameObject;
            // Each row's RewardAmount sprite is named by its row number, "1" through "10".
            obj.transform.Find("RewardAmount").GetComponent<UISprite>().spriteName = (i + 1).ToString();
            obj.SetActive(true);
            UITool.AddChild(obj, mTrans.Find("Panel").gameObject);
            // Rows are spaced 300 units apart, e.g. row 3 sits at y = -900.
            obj.transform.localPosition = new Vector3(0, -300 * i, 0);
            items.Add(obj);
        }

    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(CloseBtn).onClick = btnsHander;
    }

	void btnsHander(GameObject source)
    {
        switch (source.name)
        {
            case "CloseBtn":
                this.Show(false);
                break;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            setSaodanPrize();
        }
    }

    public void setSaodanPrize()
    {
        foreach (var item in items)
        {
            item.SetActive(false);
        }


        // Integer division drops a partial row, e.g. 12 configs give 2 rows and the last 2 configs
        // are not shown.
        int RewardLogCount = saoDanRewardConfig.Count / 5;
        for (int k = 0; k < RewardLogCount; k++)
        {
            GameObject item = items[k];
            item.SetActive(true);
            // Item2 to Item5 start hidden and are turned on only as rewards fill them; Item1 holds
            // the totals.
            for (int p = 2; p < 6; p++)
            {
                item.transform.Find("Item" + p).gameObject.SetActive(false);
            }

            int totalExp = 0;
            int totalCoin = 0;
            int totalzhanlingScore = 0;
            int itemIndex = 0;

            // Row k reads configs k*5 to k*5+4, e.g. row 1 reads configs 5 to 9.
            for (int i = k * 5; i < k * 5 + 5; i++)
            {
                var ShaoDanReward = saoDanRewardConfig[i];
                totalCoin += ShaoDanReward.Coin;
                totalExp += ShaoDanReward.Exp;

                for (int j = 0; j < ShaoDanReward.ResList.Count; j++)
                {
                    RewardForShow ShowData = UIDataManager.Instance.GetRewardFromString(ShaoDanReward.ResList[j]);

                    // SP values are summed into the third total written to TianFuLab.
                    if (ShowData.SP > 0)
                    {
                        totalzhanlingScore += ShowData.SP;
                    }
                    #region 秘卷

                    // Each reward string is checked for a kill book, card, fragment and stone in
                    // turn, so one string can fill several slots. itemIndex is shared across all
                    // five sweeps of the row.
                    if (ShowData.Killbook.Count > 0 && itemIndex < 4)
                    {
                        // Only the first four shown rewards in five sweeps get a slot
                        // (Item2 to Item5); later ones are not displayed.
                        Transform itemT = item.transform.Find("Item" + (itemIndex + 2));
                        itemT.gameObject.SetActive(true);
                        Transform logo = itemT.Find("Logo"); 
                      KillBookConfig config =   UIDataManager.Instance.GetKillBookConfig(ShowData.Killbook.Keys. ToList()[0]);

                      logo.GetComponent<UISprite>().spriteName = "T" + (config._id); 
                        // Frame alpha 0 hides the frame; only the fragment branch sets it to 1.
                        itemT.transform.Find("Frame").GetComponent<UISprite>().alpha = 0;
                        itemIndex++;
                    }
                    #endregion
                    #region 英雄
                    if (ShowData.CardDic.Count > 0 && itemIndex < 4)
                    {
                        item.transform.Find("Item" + (itemIndex + 2) + "/Frame").GetComponent<UISprite>().alpha = 0;
                        Transform itemT = item.transform.Find("Item" + (itemIndex + 2));
                        itemT.gameObject.SetActive(true);
                        Transform logo = itemT.Find("Logo");

                        // Card keys are split as "name,quality" on an ASCII or full-width comma.
                        // Unlike DupPrizeView, the quality is not raised for first cards.
                        string[] str0 = ShowData.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
                        string name = str0[0];
                        int quality = System.Convert.ToInt32(str0[1]);
                     
                        HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                        logo.GetComponent<UISprite>().spriteName = "C" + config.CardId + DataSource.GetImageInfo(quality);
                        itemIndex++;

                    }
                    #endregion
                    #region 英雄碎片
                    if (ShowData.FragDic.Count > 0 && itemIndex < 4)
                    {
                        item.transform.Find("Item" + (itemIndex + 2) + "/Frame").GetComponent<UISprite>().alpha = 1;
                        Transform itemT = item.transform.Find("Item" + (itemIndex + 2));
                        itemT.gameObject.SetActive(true);
                        Transform logo = itemT.Find("Logo");
                        string name = ShowData.FragDic.Keys.ToList()[0];
                        int count = ShowData.FragDic.Values.ToList()[0];

                        HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                        // Fragments take their quality from the hero's first level entry.
                        logo.GetComponent<UISprite>().spriteName = "C" + config.CardId + DataSource.GetImageInfo(config.lvData[0].Quality);

                        itemIndex++;
                    }
                    #endregion
                    #region
                    if (ShowData.ZhuLingStoneList.Count > 0 && itemIndex < 4)
                    {
                        item.transform.Find("Item" + (itemIndex + 2) + "/Frame").GetComponent<UISprite>().alpha = 0;
                        Transform itemT = item.transform.Find("Item" + (itemIndex + 2));
                        itemT.gameObject.SetActive(true);
                        Transform logo = itemT.Find("Logo");
                        string name = ShowData.ZhuLingStoneList.Keys.ToList()[0];
                        int count = ShowData.ZhuLingStoneList.Values.ToList()[0];

                       ZhuLingStoneConfig config = UIDataManager.Instance.GetZhuLingConfig(name);
                        // The stone icon name is "NoteLingSprite" followed by the config id.
                        logo.GetComponent<UISprite>().spriteName = "NoteLingSprite"+ config._id; 
                        itemIndex++;
                    }
                    #endregion
                }


            }



            // The sums over the row's five sweeps are written into Item1 after all of its configs
            // are read.
            item.transform.Find("Item1/Coin").GetComponent<UILabel>().text = totalCoin.ToString();
            item.transform.Find("Item1/Exp").GetComponent<UILabel>().text = totalExp.ToString();
            item.transform.Find("Item1/TianFuLab").GetComponent<UILabel>().text = totalzhanlingScore.ToString();

           
        }


    }


    #region
    /// <summary>
    /// The SaodanPrize tab makes DupView.ShowTab show this view, which reads the stored list on
    /// Show(true).
    /// </summary>
    public static void showDupPrize(List<ShaoDanRewardConfig> config)
    {
        saoDanRewardConfig = config;

        Facade.Instance.SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.SaodanPrize); 
    } 
    #endregion



}
