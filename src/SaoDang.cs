/*
 * Builds the SaoDang result panel. Go starts a coroutine that walks DataSource.sandang and
 * instantiates one PreItem row per entry under PaTransform. Each row's SaoDangItem is filled with
 * exp, coin, a numbered sprite and up to four reward icons with tips. After each row it waits half
 * a second and repositions the grid. The shared list is cleared at the end, so each batch is shown
 * once. get estimates current fatigue from server time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

//结算窗口单个道具的加载
public class SaoDangItem : MonoBehaviour {

    public UISprite[] TenSprites;
    public UISprite[] TenFrames;
    public UISprite[] TenStones;
    public GameObject[] TenItems;
    public UILabel coin, Exp;
    public UILabel Item1Label, Item2Label;
    public UISprite ZhanSprite;
    public int Seat;
    /// <summary>
    /// Seat starts at 0; WaitGo later assigns 1-based seats.
    /// </summary>
    void Awake()
    {
        Seat = 0;
    }
    /// <summary>
    /// Disabling a row destroys it, so closing the panel discards every row and the next Go must
    /// instantiate new ones.
    /// </summary>
    void OnDisable()
    {
        ZhanSprite.spriteName = "0";
        Seat = 0;
        Destroy(gameObject);
    }
    public void SetSprite(int seat)
    {
        // The seat number doubles as the sprite name. MakePixelPerfect resets the native size
        // before the 1.5 scale is applied.
        ZhanSprite.spriteName =seat.ToString();
        ZhanSprite.MakePixelPerfect();
        ZhanSprite.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

    }
}
//扫荡结算的窗口脚本
public class SaoDangManger : MonoBehaviour {


    public UISprite ZhanSprite;
    //关卡的预设
    public GameObject PreItem;
    //my预设
    public GameObject MyItem;
    //父物体的checkPanel中的背景的Transform
    public Transform PaTransform;

    //背景item的预设
    public GameObject OneTimeWin;
    public GameObject TenTimeWin;
 
    void Start()
    {
       
    }

    public long get(long fatigue){
        // Subtracts localTicks from the current UTC ticks and adds serverTicks to estimate server
        // time. One fatigue point is gained per whole 4 minutes since RecordFatigueTime, since the
        // integer division truncates. The total is capped at MaxFatigue. Example: 10 minutes
        // elapsed with fatigue 5 gives 5+2=7.
        long now = System.DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks;
        long serverNow = now + UIDataManager.Instance.serverTicks;
        long recordTime = UIDataManager.Instance.role.RoleInfo.RecordFatigueTime;
        long diffTime = (serverNow - recordTime) / System.TimeSpan.FromMinutes(4).Ticks;
        long currentFatigue = diffTime + fatigue;
        if (currentFatigue >= UIDataManager.Instance.role.RoleInfo.MaxFatigue)
        {
            currentFatigue = UIDataManager.Instance.role.RoleInfo.MaxFatigue;
        }
        return currentFatigue;
    }
    //为面板添加关卡物体
    public void Go()
    {
        StartCoroutine(WaitGo());
    }

    IEnumerator WaitGo()
    {
        //依次添加到奖励面板
        for (int i = 0; i < DataSource.sandang.Count; i++)
        {
            GameObject item = Instantiate(PreItem)as GameObject;
            item.name = i.ToString();
            item.SetActive(true);
            item.transform.parent = PaTransform;
            item.transform.localScale = new Vector3(1, 1, 1);
            SaoDangItem sandangop = item.GetComponent<SaoDangItem>();
            // This links the row to the parent's scroll view, so dragging on a row scrolls the
            // list.
            sandangop.GetComponent<UIDragScrollView>().scrollView = PaTransform.GetComponent<UIScrollView>();
            sandangop.Exp.text = DataSource.sandang[i].Exp + "";
            sandangop.coin.text = DataSource.sandang[i].Coin+"";
            int index = i + 1;
            sandangop.Seat = index;
            sandangop.ZhanSprite.spriteName = index.ToString();
            sandangop.ZhanSprite.MakePixelPerfect();
            List<ShaoDanRewardConfig> reward = DataSource.sandang;
            // At most the first four reward strings of an entry are read.
            int R_length = Mathf.Min(4, reward[i].ResList.Count);
            int itemIndex = 0;
            // A single reward string can fill several slots, one per kind found. itemIndex can
            // therefore move past the entry count; kinds beyond the fourth slot are skipped.
            for (int j = 0; j < R_length; j++)
            {

                string ItemDes = reward[i].ResList[j];
                RewardForShow reward1 = UIDataManager.Instance.GetRewardFromString(ItemDes);

                bool haveHero = !(reward1.CardDic.Count == 0);
                if (haveHero && itemIndex < 4)
                {
                    // The card key is split on ASCII or full-width commas into name and quality,
                    // e.g. "X,3" gives quality 3. A non-numeric quality makes Convert.ToInt32
                    // throw.
                    string[] card = reward1.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);
                    string cardName = card[0];
                    int quality = System.Convert.ToInt32(card[1]);
                    HeroConfig cardhero = UIDataManager.Instance.GetHeroBaseConfigByName(cardName);//获得对应名字的武将 ok

                    //把strDataList中对应的名字传过来,得到对应的Config，利用Config获得对应的Sprite
                    sandangop.TenSprites[itemIndex].spriteName = "C" + cardhero.CardId + DataSource.GetImageInfo(quality);
                    // Card icons hide both the frame and stone overlays, while fragment icons show
                    // the frame, which tells the two kinds apart.
                    sandangop.TenFrames[itemIndex].alpha = 0;
                    sandangop.TenStones[itemIndex].alpha = 0;
                    //把Config传第一个参数，坐标为父物体的坐标+Y轴偏移数据,tips层默认为Normal
                    TipsManger.Instance.RegisterTips(sandangop.TenItems[itemIndex], cardhero, new Vector3(1f, 370f, 0), TipsManger.Layer.NORMAL);
                    sandangop.TenItems[itemIndex].SetActive(true);
                    itemIndex++;

                }
                bool haveFragment = !(reward1.FragDic.Count == 0);
                if (haveFragment && itemIndex < 4)
                {
                    sandangop.TenFrames[itemIndex].alpha = 1;
                    string heroname = reward1.FragDic.Keys.ToList()[0];
                    int num = reward1.FragDic.Values.ToList()[0];
                    HeroConfig hero = UIDataManager.Instance.GetHeroBaseConfigByName(heroname);
                    //把名字里面的数据传给父物体
                    TipsManger.Instance.RegisterTips(sandangop.TenItems[itemIndex], UIDataManager.Instance.GetFragmentConfigByName(heroname), new Vector3(1f, 370f, 0), TipsManger.Layer.NORMAL);
                    // A fragment icon uses the quality of the hero's first level entry.
                    sandangop.TenSprites[itemIndex].spriteName = "C" + hero.CardId + DataSource.GetImageInfo(hero.lvData[0].Quality);
                    sandangop.TenStones[itemIndex].alpha = 0;
                    sandangop.TenItems[itemIndex].SetActive(true);
                    itemIndex++;

                }
                bool haveKillbook = !(reward1.Killbook.Count == 0);
                if (haveKillbook && itemIndex < 4)
                {
                    sandangop.TenFrames[itemIndex].alpha = 0;
                    string bookname = reward1.Killbook.Keys.ToList()[0];
                    int booknum = reward1.Killbook.Values.ToList()[0];
                    KillBookConfig book = UIDataManager.Instance.GetKillBookConfig(bookname);
                    TipsManger.Instance.RegisterTips(sandangop.TenItems[itemIndex], book, new Vector3(1f, 370f, 0), TipsManger.Layer.NORMAL);
                    sandangop.TenSprites[itemIndex].spriteName = "T" + book._id;
                    sandangop.TenStones[itemIndex].alpha = 0;
                    sandangop.TenItems[itemIndex].SetActive(true);
                    itemIndex++;

                }
                bool haveStone = !(reward1.ZhuLingStoneList.Count == 0);
                if (haveStone && itemIndex < 4)
                {
                    sandangop.TenStones[itemIndex].alpha = 0;
                    sandangop.TenFrames[itemIndex].alpha = 0;
                    string stonename = reward1.ZhuLingStoneList.Keys.ToList()[0];
                    int stonenum = reward1.ZhuLingStoneList.Values.ToList()[0];
                    ZhuLingStoneConfig stone = UIDataManager.Instance.GetZhuLingConfig(stonename);
                    TipsManger.Instance.RegisterTips(sandangop.TenItems[itemIndex], stone, new Vector3(1f, 370f, 0), TipsManger.Layer.NORMAL);
                    sandangop.TenSprites[itemIndex].GetComponent<UISprite>().spriteName = "NoteLingSprite" + stone._id;
                    sandangop.TenItems[itemIndex].SetActive(true);
                    itemIndex++;

                }

            }
            // Slots after the last filled one are turned off.
            for (int j = itemIndex; j < 4 ; j++)
            {
                sandangop.TenItems[j].SetActive(false);
            }
            // Waiting before the reposition makes rows appear one at a time.
            yield return new WaitForSeconds(0.5f);
            PaTransform.GetComponent<UIGrid>().repositionNow = true;
        }
        // Clearing the shared list means a second Go call without new data adds no rows.
        DataSource.sandang.Clear();
    }

    public void SetOneTimeWin()
    {
      
    }
    public void SetTenTimeWin()
    {

    }
    public void SetOneTimeDisable()
    {

    }
    public void SetTenTimeDisable()
    {

    }
}
