/*
 * A list item bound to a SociatyConfig; it caches the Name label and Icon sprite of its
 * GameObject. GodAnimalChangeview creates one of these for each entry in its clip view.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AnimalChangItem : BaseItem
{
    UILabel NameLab;
    UISprite Icon;
    SociatyConfig vo;

    public AnimalChangItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {

    }

    protected override void InitStatic()
    {
        base.InitStatic();
        NameLab = mTrans.Find("Name").GetComponent<UILabel>();
        Icon = mTrans.Find("Icon").GetComponent<UISprite>();

    }


    protected override void UpdateItemVO(object itemVO)
    {
        // vo is set before the base call, so it already holds the new value while the base method
        // runs.
        vo = itemVO as SociatyConfig;
        base.UpdateItemVO(itemVO);
    }
    public override void Update()
    {
        if (vo != null)
        {

        }
    }

}
