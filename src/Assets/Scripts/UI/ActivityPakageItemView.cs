/*
 * Shows one level-pack row: a required level, a claim button and up to five reward slots filled
 * from an ActivityConfig. Setting VO fills the label and slots. A click checks the player's level
 * against that label and treats a grey button sprite as already claimed. It then requests the
 * reward and greys the button on success, and that grey colour is what blocks a second claim.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.UI
{
    public class ActivityPakageItemView : BaseView
    {
        private ActivityConfig _vo;

        public UILabel Label_level;

        public GameObject getBtn;
        public UISprite getSprite;
        /// <summary>
        /// Second sprite under the button; it is greyed together with getSprite after a claim.
        /// </summary>
        public UISprite getSprint;
        public List<GameObject> rewardItems;
        public ActivityPakageItemView(GameObject go) : base(go)
        {

        }

        protected override void InitStatic()
        {
            this.Label_level = mTrans.Find("Label_level").GetComponent<UILabel>();
            this.getBtn = mTrans.Find("Button").gameObject;
            this.getSprite = mTrans.Find("Button/Background").GetComponent<UISprite>();
            this.getSprint = mTrans.Find("Button/sprint").GetComponent<UISprite>();
            this.rewardItems = new List<GameObject>();
            // Finds the five slot objects Reward/item1 to Reward/item5.
            for (int i = 1; i < 6; i++)
            {
                this.rewardItems.Add(mTrans.Find("Reward/item" + i).gameObject);
            }
        }

        protected override void AddEvent()
        {
            MouseClickEvent.Get(this.getBtn).onClick = OnBtnClicked;
        }

        private void OnBtnClicked(GameObject source)
        {
           

            int MaxBag = UIDataManager.Instance.role.RoleInfo.MaxBag;
            int bagCount = UIDataManager.Instance.Bag.Count;
            // The loading indicator is shown first, so each early return below must hide it again.
            UITool.ShowLoading(true, true);
            // The label holds only the level number, written there by the VO setter; a label that
            // is not a number makes int.Parse throw.
            if (int.Parse(this.Label_level.text) > UIDataManager.Instance.role.RoleInfo.Level)
            {
                UITool.ShowLoading(false, true);
                UITool.ShowFloatMsg("等级不够");
                return;
            }
            // Grey is set only by the success callback below, so it doubles as the claimed flag
            // for this row.
            if (getSprite.color == Color.gray)
            {
                UITool.ShowLoading(false, true);
                UITool.ShowFloatMsg("奖励已领取");
                return;
            }
           
            
            Cmds1.AcitivtyReward(_vo._id, list =>
            {
                _vo.IsRewardCanGet = 1;
                UITool.ShowLoading(false, true);
                UIDataManager.Instance.AddRewardData(list, false, true);
                UITool.ShowFloatMsg("奖励领取成功");

                getSprite.color = Color.gray;
                getSprint.color = Color.gray;
                LeanTween.color(getBtn, Color.gray, 0.1f);
               
            });
        }

        
        public ActivityConfig VO
        {
            get
            {
                return _vo;
            }
            set
            {
                _vo = value;
                // Removes the surrounding level text and bracket so that only the number stays for
                // the click handler to parse.
                this.Label_level.text = value.GetForStr.Replace("等级（", string.Empty).Replace("）", string.Empty);
                // num is the next free slot, and slots are filled in order: coin, diamond,
                // fragment, card, kill book, then stone.
                int num = 0;
                RewardForShow data = value.GetActivityReward();
                if (data.Coin != 0)
                {
                    rewardItems[num].SetActive(true);
                    rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "new_coin";
                    rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
                    rewardItems[num].transform.Find("Label").GetComponent<UILabel>().text = data.Coin.ToString();
                    num++;
                }
                if (data.Diamond != 0)
                {
                    rewardItems[num].SetActive(true);
                    rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "new_yuanbao";
                    rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
                    rewardItems[num].transform.Find("Label").GetComponent<UILabel>().text = data.Diamond.ToString();
                    num++;
                }
                // Only the first fragment entry is shown, with a fragment badge over the hero card
                // icon.
                if (data.FragDic.Count > 0)
                {
                    rewardItems[num].SetActive(true);
                    rewardItems[num].transform.Find("Type").GetComponent<UISprite>().spriteName = "suipian_icon";
                    rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 1;
                    string name = data.FragDic.Keys.ToList()[0];
                    int count = data.FragDic.Values.ToList()[0];
                    HeroConfig heroBase0 = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                    int q0 = heroBase0.lvData[0].Quality;
                    // For a hero that Config.GetIsFirstCardName accepts, a first-level quality of
                    // 4 is shown as 5.
                    if (Config.GetIsFirstCardName(name) && q0 == 4) { q0 = 5; }
                    rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "C" + heroBase0.CardId + DataSource.GetImageInfo(q0);
                    num++;
                }
                if (data.CardDic.Count > 0)
                {
                    rewardItems[num].SetActive(true);
                    // The card key has the form "name,quality" and may use an ASCII or a
                    // full-width comma.
                    string[] cardData = data.CardDic.Keys.ToList()[0].Split(new string[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries);

                    string name0 = cardData[0];
                    int q = System.Convert.ToInt32(cardData[1]);
                    HeroConfig heroBase = UIDataManager.Instance.GetHeroBaseConfigByName(name0);
                    rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "C" + heroBase.CardId + DataSource.GetImageInfo(q);
                    rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
                    num++;
                }
                if (data.Killbook.Count > 0)
                {
                    rewardItems[num].SetActive(true);
                    rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 0;
                    string name = data.Killbook.Keys.ToList()[0];
                    int count = data.Killbook.Values.ToList()[0];
                    KillBookConfig killBookConfig = UIDataManager.Instance.GetKillBookConfig(name);
                    rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "T" + killBookConfig._id;
                    num++;
                }
                if(data.ZhuLingStoneList.Count > 0)
                {
                    rewardItems[num].SetActive(true);
                    rewardItems[num].transform.Find("Type").GetComponent<UISprite>().spriteName = "wujianglingshi";
                    rewardItems[num].transform.Find("Type").GetComponent<UISprite>().alpha = 1;
                    string name = data.ZhuLingStoneList.Keys.ToList()[0];
                    int count = data.ZhuLingStoneList.Values.ToList()[0];
                    ZhuLingStoneConfig zStone= UIDataManager.Instance.GetZhuLingConfig(name);
                    rewardItems[num].transform.Find("Icon").GetComponent<UISprite>().spriteName = "NoteLingSprite" + zStone._id; ;
                    num++;
                }
                // Hides the slots that were not filled. For example, a coin and diamond reward
                // leaves slots 2 to 4 hidden.
                for (int i = num; i < rewardItems.Count; i++)
                {
                    rewardItems[i].SetActive(false);
                }
            }
        }

    }
}
