/*
 * Level page that builds one NewActivityPakageItemView per Type 2 entry by cloning a hidden
 * template row. The clones are stacked vertically under ItemRoot. SetVOList builds the rows once,
 * and later calls change nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class NewLevelbg:BaseView
{
    public StringDelegate onClickBtn;
    public GameObject soucreItem;
    List<ActivityConfig> packVos = null;
    List<NewActivityPakageItemView> items;
    bool created = false;
    public NewLevelbg(GameObject go) : base(go)
    {

    }

    protected override void InitStatic()
    {
        soucreItem = mTrans.Find("Sprite/Spritebg/Item").gameObject;
        // The template stays hidden so that only the clones appear; each clone is activated
        // explicitly.
        soucreItem.SetActive(false);
    }

    /// <summary>
    /// 关联事件
    /// </summary>
    protected override void AddEvent()
    {
    }

    /// <summary>
    /// 事件响应
    /// </summary>
    /// <param name="source"></param>
    private void OnBtnClicked(string source)
    {
    }



    public void SetVOList(List<ActivityConfig> data)
    {
        // Later calls are ignored even with different data, so rows never refresh after the first
        // build.
        if (created)
        {
            return;
        }
        created = true;
        packVos = new List<ActivityConfig>();
        items = new List<NewActivityPakageItemView>();
        int itemIndex = 0;
        foreach (var item in data)
        {
            if (item.Type == 2)
            {
                packVos.Add(item);
                var go = GameObject.Instantiate(soucreItem) as GameObject;
                NewActivityPakageItemView itemView = new NewActivityPakageItemView(go);
                itemView.VO = item;
                items.Add(itemView);
                UITool.AddChild(itemView.cachedGO, mTrans.Find("Sprite/Spritebg/Panel/ItemRoot").gameObject);
                // Rows start at y -188 and step down 140, so indices 0, 1 and 2 sit at -188, -328
                // and -468.
                itemView.cachedGO.transform.localPosition = new Vector3(180, -itemIndex * 140f - 188, 0f);
                NGUITools.SetActive(itemView.cachedGO, true);
                itemIndex++;
            }
        }
    }
}
