/*
 * Confirmation panel for selling cards. Assigning sellList fills two parallel lists, holding the
 * bag index and the _id of each selected card in the same order, and price writes the total into
 * the Money label. Clicks on the sell and cancel buttons reach onClickBtn as the names SellBtn and
 * Cannel.
 */
using System.Collections.Generic;
using UnityEngine;


public class SellCardView : BaseView {

    public StringDelegate onClickBtn;
    public List<int> sellIndexs;
    public List<string> sellIDs;

    List<HeroConfig> _selectList;

    GameObject SellBtn;
    GameObject CancleBtn;//取消

    UILabel priceLabel;//价格

    public SellCardView(GameObject go)
        : base(go) {
            sellIndexs = new List<int>();
            sellIDs = new List<string>();
    }

    public List<HeroConfig> sellList {
        get {
            return _selectList;
        }
        set {
            _selectList = value;
            sellIndexs.Clear();
            sellIDs.Clear();
            // Both lists are rebuilt from scratch on each assignment, so position i in sellIndexs
            // and in sellIDs refers to the same card, and an empty selection leaves both lists
            // empty.
            for (int i = 0, count = _selectList.Count; i < count; i++) {
                sellIndexs.Add(UIDataManager.Instance.GetBagIndex(_selectList[i])) ;
                sellIDs.Add(_selectList[i]._id);
            }
        }
    }
    public int price {
        set {
            priceLabel.text = value.ToString();
        }
    }

    protected override void InitStatic() {
        priceLabel = mTrans.Find("Money").GetComponent<UILabel>();
        SellBtn = mTrans.Find("SellBtn").gameObject;
        CancleBtn = mTrans.Find("Cannel").gameObject;
    }

    protected override void AddEvent() {
        MouseClickEvent.Get(SellBtn).onClick = OnBtnClicked;
        MouseClickEvent.Get(CancleBtn).onClick = OnBtnClicked;
        

    }

    void OnBtnClicked(GameObject source) {
        if (onClickBtn != null) {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow) {
        base.Show(isShow);
        
    }
    
}
