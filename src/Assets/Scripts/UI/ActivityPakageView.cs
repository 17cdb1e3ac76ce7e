/*
 * Builds the level-pack list once from the activity configs, keeping only those with Type 2. Each
 * one becomes an ActivityPakageItemView cloned from a hidden template row and stacked down the
 * item root.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.UI
{
    public class ActivityPakageView : BaseView
    {

        public StringDelegate onClickBtn;
        public GameObject soucreItem;
        List<ActivityConfig> packVos;
        List<ActivityPakageItemView> items;
        /// <summary>
        /// Set by the first SetVOList call; later calls leave the existing rows unchanged.
        /// </summary>
        bool created = false;
        public ActivityPakageView(GameObject go) : base(go)
        {
           
        }

        protected override void InitStatic()
        {
            this.soucreItem = mTrans.Find("Sprite/Item").gameObject;
            // The template stays hidden, and only its clones are shown.
            this.soucreItem.SetActive(false);
        }

        protected override void AddEvent()
        {
           
        }

        private void OnBtnClicked(GameObject source)
        {
            if (onClickBtn != null)
            {
                this.onClickBtn(source.name);
            }
        }
        public void SetVOList(List<ActivityConfig> data)
        {
            if (created)
            {
                return;
            }
            created = true;

            this.packVos = new List<ActivityConfig>();
            this.items = new List<ActivityPakageItemView>();

            int i = 0;
            foreach (var item in data)
            {
                if (item.Type == 2) {
                    packVos.Add(item);
                    ActivityPakageItemView q = new ActivityPakageItemView(GameObject.Instantiate(soucreItem) as GameObject);
                    q.VO = item;
                    items.Add(q);
                    UITool.AddChild(q.cachedGO, mTrans.Find("Sprite/Panel/ItemRoot").gameObject);
                    // Rows are spaced 180 units apart: i = 0 sits at y -170 and i = 1 at y -350.
                    q.cachedGO.transform.localPosition = new Vector3(180, i * -180 - 170, 0);
                    NGUITools.SetActive(q.cachedGO, true);
                    i++;
                }


            }
        }
      
       
    }
}
