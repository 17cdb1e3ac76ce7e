/*
 * Draws the activity centre panel: one tab button per activity type with six tabs per page, plus
 * three content areas chosen by the selected activity's Type. These are the activation-code panel,
 * the level-pack list and a detail view with title, text and reward slots. Button clicks are
 * forwarded by object name through onClickBtn to the mediator. Selecting a tab records the
 * activity in page and activeData, which the mediator reads when claiming. creatActivity rebuilds
 * the tabs, and showPage lays out the current page and selects its first tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Assets.Scripts.UI
{
    public class ActivityView : BasePanel
    {

        public enum ActivityType
        {
            Nnull,
            ONE,
            TWO
        }
        public enum MyEnum
        {
            store,
            bag
        }

        private GameObject closeBtn;
        private GameObject leftBtn;
        private GameObject rightBtn;
        public UILabel pageLabel;
        public StringDelegate onClickBtn;
        public GameObject soucreTabBtn;
        List<GameObject> btns;
        private int maxPage;
        /// <summary>
        /// One-based current page index.
        /// </summary>
        private int curPage = 1;
        /// <summary>
        /// Tab buttons per page; showPage also uses a literal 6 for the page end.
        /// </summary>
        private int onePage = 6;
        private UILabel titleLab;
        private UILabel conentLab;
        private GameObject takebtn2;
        private GameObject gotobtn;

        private List<ActivityConfig> data;


        private UIGrid rewardGrid;
        public GameObject btn00;
        public UIScrollBar scrollBar;
        private Dictionary<string, UISprite> icons = new Dictionary<string, UISprite>();
        private Dictionary<string, UILabel> numlabs = new Dictionary<string, UILabel>();
        private List<RewardGrid> rewards;
        /// <summary>
        /// _id of the activity whose tab was last selected.
        /// </summary>
        public string page;



        public GameObject MyMsgBox;
        public UILabel MsgBoxLabel;
        public GameObject MsgBoxBtn1;
        public UILabel MsgBoxBtn1Label;
        public GameObject MsgBoxBtn2;
        public UILabel MsgBoxBtn2Label;


        /// <summary>
        /// Records which action the message box was last shown for.
        /// </summary>
        public MyEnum myEnum = MyEnum.store;
        public GameObject excitingActivities;


      
        public GameObject activationPackage;

      
        public ActivityPakageView levelPacksView;
       
        /// <summary>
        /// Activities that got a tab, kept parallel to btns so that a button's index finds its
        /// config.
        /// </summary>
        List<ActivityConfig> _data;
        public ActivityConfig activeData;

        public ActivityView(GameObject go)
            : base(go)
        {

        }

        protected override void InitStatic()
        {
            this.closeBtn = mTrans.Find("Btn_Close").gameObject;
            this.soucreTabBtn = mTrans.Find("Tab/Tab_1").gameObject;
            this.activationPackage = mTrans.Find("Tab/ActivationPackage").gameObject;
            this.excitingActivities = mTrans.Find("Tab/ExcitingActivities").gameObject;
            this.levelPacksView = new ActivityPakageView(mTrans.Find("Tab/LevelPacks").gameObject);


            // The tab template is hidden, and only its clones are shown.
            NGUITools.SetActive(this.soucreTabBtn, false);


            this.rightBtn = mTrans.Find("Tab/Button_Left").gameObject; ;
            this.leftBtn = mTrans.Find("Tab/Button_right").gameObject;
            this.pageLabel = mTrans.Find("Tab/Label_page").GetComponent<UILabel>();
            this.MyMsgBox = mTrans.Find("MyMsgBox").gameObject;
            this.MsgBoxLabel = mTrans.Find("MyMsgBox/MsgBoxLabel").GetComponent<UILabel>();
            this.MsgBoxBtn1 = mTrans.Find("MyMsgBox/MsgBoxBtn1").gameObject;
            this.MsgBoxBtn1Label = mTrans.Find("MyMsgBox/MsgBoxBtn1/Label").GetComponent<UILabel>();
            this.MsgBoxBtn2 = mTrans.Find("MyMsgBox/MsgBoxBtn2").gameObject;
            this.MsgBoxBtn2Label = mTrans.Find("MyMsgBox/MsgBoxBtn2/Label").GetComponent<UILabel>();

            this.titleLab = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Label_Name").GetComponent<UILabel>();
            this.conentLab = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Panel/ItemRoot/Label_content").GetComponent<UILabel>();
            this.takebtn2 = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Button_Receive2").gameObject;
            this.gotobtn = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Button_Nowgo").gameObject;
            this.scrollBar = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/ScrollBar").GetComponent<UIScrollBar>();
            this.rewardGrid = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Rewards").GetComponent<UIGrid>();
            this.rewards = new List<RewardGrid>();
            // Six fixed slots: 0 coin, 1 diamond, 2 card, 3 fatigue, 4 experience and 5 fragment,
            // as SetRewardVO fills them.
            for (int i = 0; i < 6; i++)
            {
                RewardGrid vo = new RewardGrid(mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Rewards/Good_" + i.ToString()).gameObject);
                vo.Show(false);
                this.rewards.Add(vo);
            }
        }

        protected override void AddEvent()
        {
            MouseClickEvent.Get(this.closeBtn).onClick = OnBtnClicked;
            MouseClickEvent.Get(this.rightBtn).onClick = OnBtnClicked;
            MouseClickEvent.Get(this.leftBtn).onClick = OnBtnClicked;
            MouseClickEvent.Get(this.takebtn2).onClick = OnBtnClicked;
            MouseClickEvent.Get(this.gotobtn).onClick = OnBtnClicked;
            MouseClickEvent.Get(MsgBoxBtn1).onClick = OnBtnClicked;
            MouseClickEvent.Get(MsgBoxBtn2).onClick = OnBtnClicked;

        }


      

        /// <summary>
        /// Forwards the clicked object's name, which the mediator uses as its switch key.
        /// </summary>
        private void OnBtnClicked(GameObject source)
        {
            if (onClickBtn != null)
            {
                this.onClickBtn(source.name);
            }
        }

        public void creatActivity(List<ActivityConfig> value = null)
        {
            // Destroys the tabs from the previous call before rebuilding.
            if (this.btns != null)
            {
                foreach (GameObject child in this.btns)
                {
                    GameObject.Destroy(child);
                }
            }
            this._data = new List<ActivityConfig> ();
            this.btns = new List<GameObject>();
            if (value == null)
            {
                return;
            }
            List<int> types = new List<int>();
            for (int index = 0; index < value.Count; index++)
            {
                ActivityConfig item = value[index];
                // Only the first activity of each Type gets a tab, following the order of the list
                // passed in.
                if (types.Contains(item.Type))
                {
                    continue;
                }
                this._data.Add(item);
                types.Add(item.Type);
                GameObject child = GameObject.Instantiate(this.soucreTabBtn) as GameObject;
                UITool.AddChild(child, mTrans.Find("Tab").gameObject);
                // Fills the detail area for each new tab; the first tab on the page is then
                // selected again by showPage.
                showActivityContent(item);
                child.transform.Find("Label").GetComponent<UILabel>().text = value[index].Name;
                MouseClickEvent.Get(child).onClick = OnBtnActClicked;
                UIToggle toggle = child.GetComponent<UIToggle>();

                this.btns.Add(child);
            }

            // Has an effect only on the first call, because ActivityPakageView builds its rows
            // once.
            this.levelPacksView.SetVOList(value);

            // Integer division plus one. For example, 8 tabs give 8 / 6 = 1, so there are 2 pages.
            this.maxPage = ((int)Mathf.Floor(((float)((btns.Count / onePage)))) + 1);
            showPage();
        }

        public void OnBtnActClicked(GameObject source)
        {

           
            // The index in btns matches the index in _data because both lists are filled together.
            int index = btns.IndexOf(source);
            string cardStr = _data[index]._id;
            ActivityConfig ac =_data[index];
            page = cardStr;
            activeData = ac;
            Debug.Log(ac.Title + " " + ac.Type + " " + index);
            // Type 1 shows the activation-code panel, Type 2 shows the level packs, and any other
            // type shows the detail content.
            if (ac.Type == 1)
            {
                NGUITools.SetActive(this.activationPackage, true);
                NGUITools.SetActive(this.excitingActivities, false);
                this.levelPacksView.Show(false);
            }
            else if (ac.Type == 2)
            {
                NGUITools.SetActive(this.activationPackage, false);
                NGUITools.SetActive(this.excitingActivities, false);
                this.levelPacksView.Show(true);
            }
            else
            {
                NGUITools.SetActive(this.excitingActivities, true);
                NGUITools.SetActive(this.activationPackage, false);
                this.levelPacksView.Show(false);
                showActivityContent(ac);
            }
            // Resets the content scroll to the top for each new selection.
            scrollBar.value = 0;
        }

        private void showPage()
        {
            this.pageLabel.text = curPage + "/" + maxPage;
            // Hides every tab first, then shows only the current page's range.
            for (int i = 0; i < btns.Count; i++)
            {
                GameObject target = this.btns[i];
                NGUITools.SetActive(target, false);
            }

            int index = 0;

            int start = (curPage - 1) * onePage;
            int total = btns.Count;
            // Clamps the page end to the tab count. For example, page 2 of 8 tabs shows indexes 6
            // to 7.
            int end = (((start + 6)) > total) ? total : (start + 6);
            for (int i = start; i < end; i++)
            {
                GameObject target = this.btns[i];
                // Stacks the visible tabs 80 units apart, starting at y 176.
                target.transform.localPosition= new Vector3(-405f,  (176 - index * 80), -1);
                NGUITools.SetActive(target, true);
                if (index == 0)
                {

                    // Auto-selects the first visible tab so the content matches the new page.
                    OnBtnActClicked(target);
                }
                index++;
            }
        }

        public void prePage()
        {
            if (curPage > 1 && curPage != 1)
            {
                curPage = (curPage - 1);
                showPage();
            }
        }

        public void nextPage()
        {
            if (curPage < maxPage)
            {
                curPage = (curPage + 1);
                showPage();
            }
        }

        /// <summary>
        /// Registers a goods icon and its count label under parentName; Dictionary.Add throws if
        /// that name is already present.
        /// </summary>
        private void addIcon(string parentName)
        {
            UISprite icon = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Goods/" + parentName + "/Sprite_Icon").GetComponent<UISprite>();
            this.icons.Add(parentName, icon);
            UILabel label = mTrans.Find("Tab/ExcitingActivities/Label_Content/Gos/Goods/" + parentName + "/Label_Count").GetComponent<UILabel>();
            this.numlabs.Add(parentName, label);

        }
        private void showActivityContent(ActivityConfig value)
        {         
            NGUITools.SetActive(this.takebtn2, false);
            NGUITools.SetActive(this.gotobtn, false);
            this.titleLab.text = value.Title;
            this.conentLab.text = value.Content;
            // UiType 1 shows the receive button, UiType 2 shows the go button, and 0 or any other
            // value shows neither.
            switch (value.UiType)
            {
                case 0:
                    break ;
                case 1:
                    NGUITools.SetActive(this.takebtn2, true);
                    break;
                case 2:
                    NGUITools.SetActive(this.gotobtn, true);
                    break;
                default:
                    break;
            }
                RewardForShow reward = value.GetActivityReward();
           
            SetRewardVO(reward);
        }

        public void SetRewardVO(RewardForShow vo)
        {
            if (vo == null)
            {
                return;
            }
            // Clears old tooltips, since the card and fragment slots register new ones below.
            foreach (RewardGrid o in this.rewards)
            {
                TipsManger.Instance.RemoveTips(o.cachedGO);
            }
            RewardForShow od = vo;
            bool flag = od.Coin != 0;
            if (flag)
            {
                this.rewards[0].SetInfo(od.Coin);
            }
            this.rewards[0].Show(flag);
            bool flag2 = od.Diamond != 0;
            if (flag2)
            {
                this.rewards[1].SetInfo(od.Diamond);
            }
            this.rewards[1].Show(flag2);
            bool flag3 = od.CardDic.Count != 0;
            if (flag3)
            {
                // The card key has the form "name,quality" and may use an ASCII or a full-width
                // comma; only the first entry is shown.
                string[] cardData = od.CardDic.Keys.ToList<string>()[0].Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                string name = cardData[0];
                int q = Convert.ToInt32(cardData[1]);
                HeroConfig heroBase = UIDataManager.Instance.GetHeroBaseConfigByName(name);
                string icon = "C" + heroBase.CardId + DataSource.GetImageInfo(q);
                int num = od.CardDic.Values.ToList<int>()[0];
                this.rewards[2].SetInfo(icon, num);
                TipsManger.Instance.RegisterTips(this.rewards[2].cachedGO, heroBase, Vector3.zero, TipsManger.Layer.NORMAL);
            }
            this.rewards[2].Show(flag3);
            bool flag4 = od.Fatigue != 0;
            if (flag4)
            {
                this.rewards[3].SetInfo(od.Fatigue);
            }
            this.rewards[3].Show(flag4);
            bool flag5 = od.Exp != 0;
            if (flag5)
            {
                this.rewards[4].SetInfo(od.Exp);
            }
            this.rewards[4].Show(flag5);
            bool flag6 = od.FragDic.Count != 0;
            if (flag6)
            {
                string text = od.FragDic.Keys.ToList<string>()[0];
                HeroConfig heroBase2 = UIDataManager.Instance.GetHeroBaseConfigByName(text);
                // The fragment icon uses the hero's first-level quality rather than a quality from
                // the key.
                string icon2 = "C" + heroBase2.CardId + DataSource.GetImageInfo(heroBase2.lvData[0].Quality);
                this.rewards[5].SetInfo(icon2, od.FragDic.Values.ToList<int>()[0]);
                TipsManger.Instance.RegisterTips(this.rewards[5].cachedGO, heroBase2, Vector3.zero, TipsManger.Layer.NORMAL);
            }
            this.rewards[5].Show(flag6);

            // Asks the grid to re-lay out its slots after the show and hide changes.
            this.rewardGrid.repositionNow = true;
        }

        /// <summary>
        /// Shows the bag-full box with the given message and button captions and records the action
        /// kind.
        /// </summary>
        public void MyMsgBoxShow(string MsgBoxLabel1, string MsgBoxBtn1Label1, string MsgBoxBtn2Label1, MyEnum tabMyEnum)
        {
            MyMsgBox.SetActive(true);
            MsgBoxBtn1Label.text = MsgBoxBtn1Label1;
            MsgBoxBtn2Label.text = MsgBoxBtn2Label1;
            MsgBoxLabel.text = MsgBoxLabel1;
            this.myEnum = tabMyEnum;
        
        }
    }
}
