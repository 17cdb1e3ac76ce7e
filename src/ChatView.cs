/*
 * Wraps the chat panel's scene objects. InitStatic finds the child objects and the ChatRom
 * component by path. AddEvent routes four button clicks, as object names, through onClickBtn, and
 * the world and guild toggles switch the channel that ChatRom shows. InitShow puts the panel in
 * its hidden layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatView : BasePanel
{
    /// <summary>
    /// The values double as channel indexes into ChatRom.channels: world is 0 and guild is 1.
    /// </summary>
    public enum Tab
    {
        world,
        guild
    }

    /// <summary>
    /// Set by the mediator. It receives the clicked object's name, so scene object names must match
    /// the mediator's switch cases.
    /// </summary>
    public StringDelegate onClickBtn;
    public GameObject sprite_Bg;
    public UIInput inp;
    public UILabel input;
    public UILabel label_Content;

    public UIToggle worldBtn;
    public UIToggle guildBtn;
    public GameObject sendBtn;

    public ChatRom chatRom;
    public Tab currTab { get; set; }
    public Dictionary<Tab, UIToggle> tabToggle;
    public GameObject sprite;
    public GameObject hideBtn;
    public GameObject showBtn;
    public GameObject occlusionBtn;

    public ChatView(GameObject go) : base(go)
    {
        cachedGO.transform.localPosition = new Vector3(-217f, 2f, 13f);
    }

    protected override void InitStatic()
    {
        chatRom = mGO.GetComponent<ChatRom>();

        sprite_Bg = mTrans.Find("Sprite_Bg").gameObject;
        inp = mTrans.Find("Sprite_Bg/Input").GetComponent<UIInput>();
        input = mTrans.Find("Sprite_Bg/Input/Label").GetComponent<UILabel>();
        tabToggle = new Dictionary<Tab, UIToggle>()
        {
            {Tab.world, mTrans.Find("Sprite_Bg/TabBtns/world").GetComponent<UIToggle>()},
            {Tab.guild, mTrans.Find("Sprite_Bg/TabBtns/Guild").GetComponent<UIToggle>()}
        };
        sendBtn = mTrans.Find("Sprite_Bg/Send").gameObject;
        occlusionBtn = mTrans.Find("Sprite_Bg/Button_Occlusion").gameObject;
        label_Content = mTrans.Find("Sprite_Bg/Panel/ItemRoot/Label_Content").GetComponent<UILabel>();
        sprite = mTrans.Find("Sprite").gameObject;
        hideBtn = mTrans.Find("Sprite/Button_Hide").gameObject;
        showBtn = mTrans.Find("Sprite/Button_Show").gameObject;
        // The guild button starts visible when no guild config is cached.
        if (UIDataManager.Instance.sociatyConfig == null)
        {
            NGUITools.SetActive(occlusionBtn,true);
        }
        else
        {
            NGUITools.SetActive(occlusionBtn, false);
        }
    }

    protected override void AddEvent()
    {
        // Each button passes its own GameObject to OnBtnClicked, and its name (Send, Button_Hide,
        // Button_Show, Button_Occlusion) selects the action.
        MouseClickEvent.Get(sendBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(hideBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(showBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(occlusionBtn).onClick = OnBtnClicked;
        UIChangeEvent.Add(tabToggle[Tab.world], ToggleTab, Tab.world);
        UIChangeEvent.Add(tabToggle[Tab.guild], ToggleTab, Tab.guild);
        Debug.Log("AddEvent");
    }

    private void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public void InitShow()
    {
        NGUITools.SetActive(hideBtn, false);
        NGUITools.SetActive(showBtn, true);
        // These are the same off-screen x values that showChat(false) in the mediator tweens to.
        sprite_Bg.transform.localPosition = new Vector3(-844f, 0f, 0f);
        sprite.transform.localPosition = new Vector3(-330f, 0f, 0f);
    }

    void ToggleTab(object tab)
    {
        Tab tabToggles = (Tab)tab;
        // The change is acted on only for the toggle now switched on, so the toggle being switched
        // off changes nothing.
        if (tabToggle[tabToggles].value == true)
        {
            currTab = tabToggles;
            ShowTab(currTab);
        }

    }

    public void ShowTab(Tab tab)
    {
        currTab = tab;
        switch (tab)
        {
            case Tab.world:
                break;
            case Tab.guild:
                break;
        }
        // The tab's int value picks channels[0] or channels[1].
        chatRom.setChangele((int)tab);
    }
}
