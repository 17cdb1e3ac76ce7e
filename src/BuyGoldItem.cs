/*
 * Wraps one purchase-log row: the constructor activates the cloned GameObject, and InitStatic
 * exposes its two labels.
 */
using UnityEngine;

public class BuyGoldItem : BaseView
    {
        public UILabel lab1;
        public UILabel lab2;
        public BuyGoldItem(GameObject go) : base(go)
        {
            go.SetActive(true);
        }

        protected override void InitStatic()
        {
            lab1 = mTrans.Find("Label_Gold1").GetComponent<UILabel>();
            lab2 = mTrans.Find("Label_Gold3").GetComponent<UILabel>();
        }
    }
