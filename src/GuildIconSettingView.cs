/*
 * Panel that walks the user through three picking steps: icon, then shade, then color. One grid of
 * 16 clickable sprites is redrawn for each step. The current step is held in type. ShowIcon swaps
 * the grid sprites, title and confirm label, and OnIconBtnClicked writes the picked id into the
 * matching slot of ioncId and updates the preview. Confirm advances Icon to Shade to Color, and at
 * Color it submits the emblem string, either creating a guild or modifying the existing one per
 * openType. Back reverses the steps, or from the first step returns to the guild creation tab.
 * setVO seeds the preview and resets the step from an existing emblem string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;

public class GuildIconSettingView : BasePanel
{
    /// <summary>
    /// Assigned by GuildIconSettingMediator to receive button names.
    /// </summary>
    public StringDelegate onClickBtn;

    private GameObject closeBtn;
    private GameObject confirmBtn;
    private GameObject preBtn;
    private UILabel titleLabel;
    private UILabel confirmLabel;
    private UISprite mColor;
    private UISprite Icon;
    private UISprite Shade;
    private List<UISprite> spriteList;
    private List<UISprite> colorList;
    private List<Config> colornum;
    /// <summary>
    /// Current picking step; setVO resets it to Icon through ShowIcon.
    /// </summary>
    private Type type = Type.Icon;
    public OpenType openType;
    /// <summary>
    /// Selected ids in the order icon, shade, color; on submit they are joined with commas, so
    /// {3,7,12} becomes "3,7,12".
    /// </summary>
    public int[] ioncId = new int[3];
    public enum OpenType
    {
        Setting,
        CreatRole
    }

    public enum Type
    {
        Icon,
        Shade,
        Color
    }

    public GuildIconSettingView(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {
        closeBtn = mTrans.Find("Btn_Close").gameObject;
        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        preBtn = mTrans.Find("Btn_pre").gameObject;
        mColor = mTrans.Find("Icon/Color").GetComponent<UISprite>();
        Icon = mTrans.Find("Icon/Icon").GetComponent<UISprite>();
        Shade = mTrans.Find("Icon/Shade").GetComponent<UISprite>();
        titleLabel = mTrans.Find("Label_Title").GetComponent<UILabel>();
        confirmLabel = mTrans.Find("Btn_Confirm/Label").GetComponent<UILabel>();
        spriteList = new List<UISprite>();
        colorList = new List<UISprite>();
        // The 16 grid buttons must be named Btn0 to Btn15 under IconStyle/Btn, because
        // OnIconBtnClicked parses the id back out of the name.
        for (int i = 0; i < 16; i++ )
        {
            spriteList.Add(mTrans.Find("IconStyle/Btn/Btn" + i.ToString()).GetComponent<UISprite>());
        }
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(confirmBtn).onClick = OnBtnConfirmClicked;
        MouseClickEvent.Get(preBtn).onClick = OnBtnPreClicked;
        // Uses the same count as InitStatic, and every grid sprite shares one click handler that
        // branches on the current step.
        for (int i = 0; i < 16; i++)
        {
            MouseClickEvent.Get(spriteList[i].gameObject).onClick = OnIconBtnClicked;
        }
   
    }

    private void OnBtnPreClicked(GameObject source)
    {
        switch(type)
        {
            case Type.Icon:
                // From the first step, back leaves the editor and reopens the guild window on its
                // creation tab; ShowIcon shows this button on the Icon step only in CreatRole
                // mode.
                PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.CreatGuild);
                Show(false);
                break;
            case Type.Shade:
                type = Type.Icon;
                ShowIcon(type);
                break;
            case Type.Color:
                type = Type.Shade;
                ShowIcon(type);
                break;
        }
    }

    private void OnIconBtnClicked(GameObject source)
    {
        // Strips the three-character "Btn" prefix, so "Btn12" gives 12, which serves as the sprite
        // suffix or the color index depending on the step.
        int id = int.Parse(source.name.Substring(3));
        switch (type)
        {
            case Type.Icon:
                Icon.spriteName = "gonghui_icon" + id;
                ioncId[0] = id;
                break;
            case Type.Shade:
                Shade.spriteName = "gonghui_icontext" + id;
                ioncId[1] = id;
                break;
            case Type.Color:
                // In the Color step each grid sprite was tinted with Config.GetColor(i), so
                // copying the clicked sprite's color matches the index stored next.
                mColor.color = spriteList[id].color;
                ioncId[2] = id;
                break;
        }
    }


    private void OnBtnClicked(GameObject source)
    {
        Show(false);
    }
    private void OnBtnConfirmClicked(GameObject source)
    {
        switch(type)
        {
            case Type.Icon:
                type = Type.Shade;
                ShowIcon(type);
                break;
            case Type.Shade:
                type = Type.Color;
                ShowIcon(type);
                break;
            case Type.Color:
                // A step where the user clicked nothing keeps the id that setVO loaded.
                string icon = ioncId[0].ToString() + "," + ioncId[1].ToString() + "," + ioncId[2].ToString();
                switch (openType)
                {
                    case OpenType.CreatRole:
                        CearGuildVO.Instance.creatGuilDIcon = icon;
                        UITool.ShowLoading(true);
                        // The coin balance and a coin type are recorded before the create request,
                        // and LogUserCoin runs in the callback after the role info has been
                        // replaced.
                        StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
                        StatisticsManager.Instance.CoinType = 10;
                        Cmds1.CreateSociaty(CearGuildVO.Instance.creatGuildName,string.Empty,CearGuildVO.Instance.creatGuilDes, CearGuildVO.Instance.creatGuilDIcon,
                                            (obj) =>
                        {
                            Debug.Log("返回创建公会");
                                UITool.ShowLoading(false);
                                UIDataManager.Instance.sociatyConfig = obj.Key;
                                UIDataManager.Instance.role.RoleInfo = obj.Value.roleInfo;
                                PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                                // Hides this panel directly rather than going through the
                                // mediator's CloseView.
                                Show(false);
                                PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
                                StatisticsManager.Instance.LogUserCoin();
                        }, null);
                        break;
                    case OpenType.Setting:
                        UITool.ShowLoading(true);
                        Cmds1.ModifySociatyInfo(string.Empty,UIDataManager.Instance.sociatyConfig.Desc, icon,
                        (obj) =>{
                                UIDataManager.Instance.sociatyConfig = obj;
                                UITool.ShowLoading(false);
                                Show(false);
                                PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_GUID", GuildView.Tab.MyGuild);
                        });
                        break;
                }
                break;
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        { 
        
        }
    }

    public void setVO(SetGuildIconVO value)
    {
        // The open type is set before ShowIcon so that back-button visibility on the Icon step
        // matches the mode.
        openType = value.type;
        ShowIcon(Type.Icon);
        // Expects at least three comma-separated parts (icon, shade, color), for example "3,7,12".
        // The sprite names use the raw text, TryParse leaves 0 for a non-numeric icon or shade
        // part, and the color part goes through int.Parse.
        string[] split = value.iconStr.Split(',');
        Icon.spriteName = "gonghui_icon" + split[0];
        Shade.spriteName = "gonghui_icontext" + split[1];
        int.TryParse(split[0], out ioncId[0]);
        int.TryParse(split[1], out ioncId[1]);
        ioncId[2] = int.Parse(split[2]);
		mColor.color = Config.GetColor(int.Parse(split[2]));
    }

    private void ShowIcon(Type type)
    {
        this.type = type;
        switch(type)
        {
            case Type.Icon:
                // Back appears on the first step only when creating a guild, because from there it
                // returns to the creation tab.
                NGUITools.SetActive(preBtn, openType == OpenType.CreatRole);
                titleLabel.text = "图标选择";
                confirmLabel.text = "下一步";
                for (int i = 0; i < 16;i++ )
                {
                    spriteList[i].spriteName = "gonghui_icon" + i;
                    spriteList[i].color = Color.white;
                }
                break;
            case Type.Shade:
                // The preview sprites Icon, Shade and mColor are not touched when switching steps,
                // so earlier choices stay visible.
                NGUITools.SetActive(preBtn, true);
                titleLabel.text = "底纹选择";
                confirmLabel.text = "下一步";
                for (int i = 0; i < 16; i++)
                {
                    spriteList[i].spriteName = "gonghui_icontext" + i;
                    spriteList[i].color = Color.white;
                }
                break;
            case Type.Color:
                // preBtn is not toggled here and keeps the visible state set in the Shade step,
                // the only step that leads here.
                titleLabel.text = "颜色选择";
                switch (openType)
                {
                    case OpenType.Setting:
                        confirmLabel.text = "确定修改";
                        break;
                    case OpenType.CreatRole:
                        confirmLabel.text = "确定";
                        break;
                }
                // Every cell uses the same texture tinted with palette color i, so a cell's index
                // is its color index.
                for (int i = 0; i < 16; i++)
                {
                    spriteList[i].spriteName = "gonghui_icon_texture";
					spriteList[i].color = Config.GetColor(i);
				}
                break;
        }
    
    }
}
