/*
 * Panel for buying copper coins with the BuyCoin shop item. InitStatic caches the widgets and the
 * shop config. setinfo shows the daily purchase counter, the price and the base amount per
 * purchase. The buy button calls buyGold, which sends the purchase; on success it adds a log row
 * showing the gained coins and any crit multiplier, then sends UPDATE_BUYGOLD_VIEW so the mediator
 * calls setinfo again. Show(true) destroys the rows left from the previous opening.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

    public class BuyGoldView : BasePanel
    {
        public StringDelegate onClickBtn;
        public GameObject closeBtn;
        public GameObject btn;
        public UILabel availableCoins;
        public UILabel currentLab; // 铜币现价
        public UILabel fornowLab;//现有
        public ShopConfig bagGridProp;
        public UISprite critSprite;
        private BuyGoldItem item;
        public GameObject itemSprite;
        public GameObject light;
        /// <summary>
        /// Base coins per purchase, cut from GitSt by setinfo; buyGold parses it and divides by it
        /// to get the multiplier.
        /// </summary>
        public string value;
        public int jingbi;
        public int iNum;
        public GameObject tab;
        private bool isLoading;
        /// <summary>
        /// Number of rows added since the last Show(true); it sets each new row's vertical
        /// position.
        /// </summary>
        private int Index;
        private List<BuyGoldItem> itemList = new List<BuyGoldItem>();
        public BuyGoldView(GameObject go) : base(go) { }

        protected override void InitStatic()
        {
            closeBtn = mTrans.Find("Btn_Close").gameObject;
            btn = mTrans.Find("Sprite/Button").gameObject;
            availableCoins = mTrans.Find("Sprite/availableCoins").GetComponent<UILabel>();
            currentLab = mTrans.Find("Sprite/Label_Current").GetComponent<UILabel>();
            fornowLab = mTrans.Find("Sprite/Label_Fornow").GetComponent<UILabel>();
            critSprite = mTrans.Find("Sprite/Crit").GetComponent<UISprite>();
            light = mTrans.Find("Sprite/Light").gameObject;
            itemSprite = mTrans.Find("Sprite/Sprite/Item").gameObject;
            // Hidden template; each purchase row is a clone of it.
            itemSprite.SetActive(false);
            tab = mTrans.Find("Sprite/Sprite/Panel/ItemRoot").gameObject;
            critSprite.alpha = 0;
            NGUITools.SetActive(light, false);
            // Indexing the dictionary throws if there is no BuyCoin entry.
            bagGridProp = UIDataManager.Instance.shopConfigDic[BuyShopItemType.BuyCoin.ToString()];
        }

        protected override void AddEvent()
        {
            MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
            MouseClickEvent.Get(btn).onClick = OnClickBtn;
        }

        private void OnBtnClicked(GameObject source)
        {
            if (onClickBtn != null)
            {
                onClickBtn.Invoke(source.name);
            }
        }

        private void OnClickBtn(GameObject source)
        {
            switch (source.name)
            {
                case "Button":
                    buyGold(bagGridProp._id.ToString());
                    break;
            }
        }


        public override void Show(bool isShow)
        {
            base.Show(isShow);
            if (isShow)
            {
                // Destroys the old rows and resets Index, so a new opening starts empty at the
                // top.
                foreach (var v in itemList)
                {
                    GameObject.Destroy(v.cachedGO);
                }
                itemList.Clear();
                Index = 0;
            }
        }

        public void setinfo()
        {
            BuyTimesRecord record = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[BuyShopItemType.BuyCoin];
            // The numbers are wrapped in NGUI colour tags [82e855]…[-].
            availableCoins.text = "(今日可用[82e855]" + record.CurrentTime + "[-][82e855]/" + record.MaxTime + "[-])";
            currentLab.text = bagGridProp.currPrice.ToString();
            // Drops the first three characters and the last one of GitSt, so GitSt must be at
            // least four characters long or Remove throws.
            value = bagGridProp.GitSt.Remove(0, 3);
            value = value.Remove(value.Length - 1, 1);
            fornowLab.text = value;
        }

        //购买金币
        public void buyGold(string lad)
        {
            UITool.ShowLoading(true);
            // Coins are captured before the request, so the gain can be worked out from the new
            // total in the callback.
            int cion = UIDataManager.Instance.role.RoleInfo.Coin;
            StatisticsManager.Instance.remain_Coin = UIDataManager.Instance.role.RoleInfo.Coin;
            StatisticsManager.Instance.CoinType = 9;
            BuyData data = new BuyData() { BuyShopItemType = lad };
            Cmds1.BuyShopItem(data, (RewardConfig param) =>
            {
            UITool.ShowLoading(false);
                UITool.ShowFloatMsg("购买成功");
                item = new BuyGoldItem((GameObject)GameObject.Instantiate(itemSprite) as GameObject);
                itemList.Add(item);
                UITool.AddChild(item.cachedGO, tab);
                // Each row sits 50 units below the one before: Index 0 at y = -20, 1 at -70, 2 at
                // -120.
                item.cachedGO.transform.localPosition = new Vector3(270, -50 * Index - 20, 0);
                item.lab1.text = bagGridProp.currPrice.ToString() + "获得";
                jingbi = param.roleInfo.Coin - cion;
                // Integer division of gain by base amount: base 1000 and gain 5000 give 5, which
                // shows the X5 badge. Multipliers other than 1, 2, 5 and 10 leave the badge as it
                // was.
                iNum = jingbi / int.Parse(value);
                if (iNum == 2)
                {
                    item.lab2.text = jingbi + "暴击X2";
                    critSprite.spriteName = "暴击X2";
                    critSprite.alpha = 1;
                    NGUITools.SetActive(light, true);
                }
                else if (iNum == 5)
                {
                    item.lab2.text = jingbi + "暴击X5";
                    critSprite.spriteName = "暴击X5";
                    critSprite.alpha = 1;
                    NGUITools.SetActive(light, true);
                }
                else if (iNum == 10)
                {
                    item.lab2.text = jingbi + "暴击X10";
                    critSprite.spriteName = "暴击X10";
                    critSprite.alpha = 1;
                    NGUITools.SetActive(light, true);
                }
                else if (iNum == 1)
                {
                    item.lab2.text = jingbi + "";
                    critSprite.alpha = 0;
                    NGUITools.SetActive(light, false);
                }
                Index++;
                StatisticsManager.Instance.LogUserCoin();
                // The reward is recorded before the refresh notification, which makes setinfo
                // redraw the counter and price.
                UIDataManager.Instance.AddRewardData(param);
                Facade.Instance.SendNotification(NotifyDef.UPDATE_BUYGOLD_VIEW);
            }, null);
        }
    }
