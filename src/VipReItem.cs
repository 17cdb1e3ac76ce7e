/*
 * Draws one charge option in the recharge list. It finds the icon, name, two labels and four digit
 * sprites under Spritebg. UpdateItemVO stores the item as a ChargeConfig. Update then writes the
 * name, info text and icon. It also spells money divided by ten, one digit per sprite.
 */
using UnityEngine;

public class VipReItem : BaseItem
{
    public StringDelegate onClickBtn;
    public ChargeConfig vo;
    private UISprite iconSprite;
    private UILabel name;
    private UILabel content1;
    private UILabel content2;
    private UISprite sprite1;
    private UISprite sprite2;
    private UISprite sprite3;
    private UISprite sprite4;
    private bool isLoading;

    /// <summary>
    /// nub holds vo.money / 10 and num holds the single digit being drawn; both are overwritten on
    /// each Update.
    /// </summary>
    int nub;
    string num = string.Empty;
    public VipReItem(GameObject go, object itemVO) : base(go, itemVO)
    {
        // Cells of this type are built with their toggle turned off.
        toggleEnabled = false;
    }

    protected override void InitStatic()
    {
        base.InitStatic();
        Transform tempTransform = mTrans.Find("Spritebg/Icon");
        if (tempTransform != null)
        {
            iconSprite = tempTransform.GetComponent<UISprite>();
        }

        tempTransform = mTrans.Find("Spritebg/Sprite/Label_name");
        if (tempTransform != null)
        {
            name = tempTransform.GetComponent<UILabel>();
        }
        tempTransform = mTrans.Find("Spritebg/Sprite/Label1");
        if (tempTransform != null)
        {
            content1 = tempTransform.GetComponent<UILabel>();
        }
        tempTransform = mTrans.Find("Spritebg/Sprite/Label2");
        if (tempTransform != null)
        {
            content2 = tempTransform.GetComponent<UILabel>();
        }
        tempTransform = mTrans.Find("Spritebg/Sprite1");
        if (tempTransform != null)
        {
            sprite1 = tempTransform.GetComponent<UISprite>();
        }
        tempTransform = mTrans.Find("Spritebg/Sprite2");
        if (tempTransform != null)
        {
            sprite2 = tempTransform.GetComponent<UISprite>();
        }
        tempTransform = mTrans.Find("Spritebg/Sprite3");
        if (tempTransform != null)
        {
            sprite3 = tempTransform.GetComponent<UISprite>();
        }
        tempTransform = mTrans.Find("Spritebg/Sprite4");
        if (tempTransform != null)
        {
            sprite4 = tempTransform.GetComponent<UISprite>();
        }

    }

    protected override void UpdateItemVO(object itemVO)
    {

        // The as cast yields null for anything but a ChargeConfig, and Update then draws nothing.
        vo = itemVO as ChargeConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        if (vo != null)
        {
            // name and content1 are optional, but iconSprite and sprite1–4 are used unchecked, so
            // those children must exist.
            if (name != null)
            {
                name.text = vo.Name;
            }

            if (content1 != null)
            {
                content1.text = vo.ItemInfo;
            }
            // The icon sprite name is "C" followed by ItemIco.
            UITool.SetCardIcon("C" + vo.ItemIco, iconSprite);

            // All four digit sprites start hidden, so money of 10000 or more leaves them all
            // hidden.
            sprite1.alpha = 0;
            sprite2.alpha = 0;
            sprite4.alpha = 0;
            sprite3.alpha = 0;
            // Money 0–99 gives a one-digit nub written to sprite3, e.g. money 60 → nub 6 → sprite3
            // "6".
            if (vo.money < 100)
            {
                nub = vo.money / 10;
                sprite4.alpha = 1;
                sprite3.alpha = 1;
                for (int i = 0; i < nub.ToString().Length; i++)
                {
                    // Substring(i, 1) takes the i-th decimal character of nub, counted from the
                    // left.
                    num = nub.ToString().Substring(i, 1);
                    if (i == 0)
                    {
                        sprite3.spriteName = num.ToString();
                    }
                    else
                    {
                        sprite4.spriteName = num.ToString();
                    }
                }
            }
            else if (vo.money >= 100 && vo.money < 1000)
            {
                nub = vo.money / 10;
                sprite4.alpha = 1;
                sprite3.alpha = 1;
                sprite2.alpha = 1;
                for (int i = 0; i < nub.ToString().Length; i++)
                {
                    num = nub.ToString().Substring(i, 1);
                    if (i == 0)
                    {
                        sprite2.spriteName = num.ToString();
                    }
                    else if (i == 1)
                    {
                        sprite3.spriteName = num.ToString();
                    }
                    else if (i == 2)
                    {
                        sprite4.spriteName = num.ToString();
                    }
                }

            }
            else if (vo.money >= 1000 && vo.money < 10000)
            {
                nub = vo.money / 10;
                sprite4.alpha = 1;
                sprite3.alpha = 1;
                sprite2.alpha = 1;
                sprite1.alpha = 1;
                for (int i = 0; i < nub.ToString().Length; i++)
                {
                    num = nub.ToString().Substring(i, 1);
                    if (i == 0)
                    {
                        sprite1.spriteName = num.ToString();
                    }
                    else if (i == 1)
                    {
                        sprite2.spriteName = num.ToString();
                    }
                    else if (i == 2)
                    {
                        sprite3.spriteName = num.ToString();
                    }
                    else if (i == 3)
                    {
                        sprite4.spriteName = num.ToString();
                    }
                }

            }


        }

    }

}
