/*
 * Clickable card thumbnail. A click looks up the hero config by the displayed name and opens the
 * card detail view on the atlas tab at the last quality level.
 */
using UnityEngine;


public class SpecialCardItem : MonoBehaviour
{
    public Transform m_Transform;

    //武将头像（UISprite控件）
    public UISprite Logo;
    //国家背景(UISprite控件)
    public UISprite Country;
    //武将名字(Label控件)
    public UILabel CardName;
    //武将边框(UISprite控件)
    public UISprite CardFrame;

    public int quality;
    void Awake()
    {
        m_Transform = transform;
    }
	// Use this for initialization
	void Start () {
        Log.Cly(CardName.text + "   CardName.text","");
        MouseClickEvent.Get(this.gameObject).onClick = ClickHander;
	}

    private void ClickHander(GameObject source) {

        Log.Cly(CardName.text + "  qualt:"+quality+"   CardName.text", "");
        HeroConfig config = UIDataManager.Instance.GetHeroBaseConfigByName(CardName.text);
        // lvData.Count - 1 selects the last entry in lvData, for example 4 when there are five
        // entries.
        config.CurrQualityIndex = config.lvData.Count - 1;
        UITool.ShowCardDetail(config, CardDetailView.Tab.Atlas);
    }
}
