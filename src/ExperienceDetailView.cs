/*
 * Shows the detail popup for one stage: the enemy leader's name, level, stage counter and icon,
 * plus up to five enemy heroes with level, star rating, HP bar and death marker. ExperienceView
 * sets DataSource.CurrentEnemyZhen and DataSource.LilianCardInfoConfig and then calls setInfo,
 * which reads both, so they must be filled first. InitStatic caches every widget into parallel
 * lists whose index 0 to 4 matches Item1 to Item5 in the hierarchy. The Go button closes the popup
 * and sends OPEN_EMBATTLE, but only when the bag has at least two free places.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
public class ExperienceDetailView : BaseView {
    
    /// <summary>
    /// Used only by the stage counter label, which shows the stage as stage/15.
    /// </summary>
    private const int maxStage = 15;
    private GameObject closeBtn;
    private GameObject goBtn;
    public UILabel nameLab;
    public UILabel LvLab;
    public UILabel numLab;
    public UILabel gonghuiLab;
    public UITexture Icon;
	List<UILabel> itemLvLabs;
    List<CardGridItem> gridIcons;
    List<List<UISprite>> ItemStarts;
	List<UISprite> ItemHps;
    List<GameObject> itemGamObject;
    List<GameObject> DieGamObject;
	public  static ZhenConfig curCofing;
    public GameObject dieObj;
    private Texture2D tex;

    public ExperienceDetailView(GameObject go)
        : base(go) {
    }

    protected override void InitStatic() {
        closeBtn = mTrans.Find("Button_Close").gameObject;
        goBtn = mTrans.Find("GoBtn").gameObject;

        nameLab = mTrans.Find("Info/rightInfo/NameLab").GetComponent<UILabel>();
        LvLab = mTrans.Find("Info/rightInfo/LvLab").GetComponent<UILabel>();
        numLab = mTrans.Find("Info/rightInfo/NumLab").GetComponent<UILabel>();
        gonghuiLab = mTrans.Find("Info/rightInfo/ContryLab").GetComponent<UILabel>();
        Icon = mTrans.Find("Info/Icon/FrameIcon/Icon").GetComponent<UITexture>();
		itemLvLabs = new List<UILabel>();
        gridIcons = new List<CardGridItem>();
        ItemStarts = new List<List<UISprite>>();
        itemGamObject = new List<GameObject>();
		ItemHps = new List<UISprite>();
        DieGamObject = new List<GameObject>();
        for (int i = 1; i < 6; i++) {
            itemGamObject.Add(mTrans.Find("Panel/Item" + i).gameObject);
			itemLvLabs.Add(mTrans.Find("Panel/Item" + i + "/LvLab").GetComponent<UILabel>());
            gridIcons.Add(new CardGridItem(mTrans.Find("Panel/Item" + i + "/Icon").gameObject, null));
			ItemHps.Add(mTrans.Find("Panel/Item" + i + "/Hp/Hp").GetComponent<UISprite>());
            DieGamObject.Add(mTrans.Find("Panel/Item" + i + "/Die").gameObject);
            // Each slot also gets five star sprites, Star0 to Star4 under Item2, stored as one
            // inner list per slot in ItemStarts.
            List<UISprite> items = new List<UISprite>();
            for (int j = 0; j < 5; j++) {
                items.Add(mTrans.Find("Panel/Item" + i + "/Item2/Star" + j).GetComponent<UISprite>());
            }
			ItemStarts.Add(items);
        }
    }
    protected override void AddEvent() {
        MouseClickEvent.Get(closeBtn).onClick = btnsHander;
        MouseClickEvent.Get(goBtn).onClick = btnsHander;
      
    }

    /// <summary>
    /// Dispatches on the clicked object's name. When GetBagRemainNum is below 2, Go shows a float
    /// message and returns early, so the popup stays open and no notification is sent.
    /// </summary>
    void btnsHander(GameObject source) {
        switch (source.name) {
            case "Button_Close":
                Show(false);
                break;
            case "GoBtn":
                if (UIDataManager.Instance.GetBagRemainNum() < 2)
                {
                    UITool.ShowFloatMsg("你的武将存放位置不足请强化背武将");
                    return;
                }
                Show(false);
                Facade.Instance.SendNotification("OPEN_EMBATTLE");
                break;
           
        }
    }
    public override void Show(bool isShow) {
        base.Show(isShow);
        if (isShow) { 
        }
        
    }
    public void setInfo(int stage) {
        Show(true);
        // The Go button is active only when stage - 1 equals the role's MaxLiLian; with MaxLiLian
        // 3, only stage 4 shows it.
        NGUITools.SetActive(goBtn, stage - 1 == UIDataManager.Instance.role.RoleInfo.MaxLiLian); 
        ZhenConfig config = DataSource.CurrentEnemyZhen;
        // MoreInfos is read by position: 0 is the name, 1 the level, 3 the text for gonghuiLab,
        // and 2 a Base64 string decoded below.
        nameLab.text = config.MoreInfos[0];
        LvLab.text ="LV."+ config.MoreInfos[1];
        numLab.text =stage+"/"+ maxStage;
        gonghuiLab.text = config.MoreInfos[3];
        // Decodes MoreInfos[2] into a HeroSimpleConfig and expands it to a HeroConfig; its CardId
        // picks the icon, so CardId 12 loads the Resources path FightHeroIcon/C12.
        HeroConfig hero_config = ConvertHelper1.DeserializeFromBase64String<HeroSimpleConfig>(config.MoreInfos[2]).GetHeroFromSimple();
        string iconName = "C" + hero_config.CardId;
        Log.Cly("iconName:" + iconName,"");
        if (tex != null) {
            tex = null;
        }
        tex = Resources.Load("FightHeroIcon/" + iconName) as Texture2D;
        Icon.mainTexture = tex;
        List<HeroConfig> herolist = DataSource.CurrentEnemyZhen.GetListHero();
        // Five slots are always walked; slots past herolist.Count are hidden, and heroes beyond
        // the fifth get no slot.
        for (int i = 0; i < 5; i++) {
              if (i < herolist.Count) {
                NGUITools.SetActive(itemGamObject[i], true);
                itemLvLabs[i].text = herolist[i].Level + "";
                int curQ = herolist[i].lvData[herolist[i].CurrQualityIndex].Quality;
                gridIcons[i].ResetItemVO(herolist[i]);

                // Quality comes from the hero's lvData entry at CurrQualityIndex; the first star
                // is always full and the other four follow the rule below.
                var quality = herolist[i].lvData[herolist[i].CurrQualityIndex].Quality;
                var items = ItemStarts[i];
                // Two quality steps make one star: quality 5 gives 3 full stars, quality 4 gives
                // two full and one half star.
                int curQ1 = (quality + 1) / 2;
                if (items != null) {
                    items[0].spriteName = "star1";
                    items[0].alpha = 1;
                    for (int j = 1; j < 5; j++) {
                        items[j].alpha = 1;
                        if (j < curQ1) {
                            items[j].spriteName = "star1";
                        } else if (j == curQ1 && quality % 2 == 0) {
                            items[j].spriteName = "star0";
                        } else {
                            items[j].spriteName = string.Empty;
                        }
                    }
                }
                // HP data is used only when the dictionary has more than one entry; it is then
                // looked up by the current stage, and each hero is matched by _id. Heroes with no
                // match, or no usable data, get a full bar and no death marker.
                if (DataSource.LilianCardInfoConfig.Count > 1) {
                    var info = DataSource.LilianCardInfoConfig[DataSource.CurrentEnemyZhen.Stage];
                    var x = info.Find(a => a._id == herolist[i]._id);
                    if (x != null) {
                        // Fill is current HP over GetHpData, clamped to 0 for negative HP: HP 300
                        // of 1200 gives 0.25.
                        ItemHps[i].fillAmount = x.HP < 0 ? 0 : x.HP / (float)herolist[i].GetHpData();
                        // The death marker is shown only when HP is zero or below.
                        if (x.HP <= 0) {
                            DieGamObject[i].SetActive(true);
                        } else {
                            DieGamObject[i].SetActive(false);
                        }
                    } else {
                        ItemHps[i].fillAmount = 1;
                        DieGamObject[i].SetActive(false);
                    }
                } else {
                    ItemHps[i].fillAmount = 1;
                    DieGamObject[i].SetActive(false);
                }
            } else {
                NGUITools.SetActive(itemGamObject[i], false);
            }
        }
    }
}
