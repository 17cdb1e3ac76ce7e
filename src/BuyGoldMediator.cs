/*购买铜币*/
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

    public class BuyGoldMediator : BaseMediator
    {
        public const string MEDIATOR_NAME = "BuyGoldMediator";
        /// <summary>
        /// A single shared instance, opened on the Second UI layer through OPEN_BUYGOLD_VIEW.
        /// </summary>
        public static readonly BuyGoldMediator Instance = new BuyGoldMediator();
        private BuyGoldView view;
        /// <summary>
        /// Set true on the first Init and never cleared in this class, so the setinfo call and
        /// loading indicator in Init run only once. Later refreshes come through
        /// UPDATE_BUYGOLD_VIEW.
        /// </summary>
        private bool isLoading = false;
        public BuyGoldMediator() : base(MEDIATOR_NAME)
        {
            _uiLayer = UIManager.Layer.Second;
            mNotify = NotifyDef.OPEN_BUYGOLD_VIEW;
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { NotifyDef.OPEN_BUYGOLD_VIEW, NotifyDef.CLOSE_BUYGOLD_VIEW, NotifyDef.UPDATE_BUYGOLD_VIEW };
        }
        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case NotifyDef.OPEN_BUYGOLD_VIEW:
                    OpenView();
                    // Hides the loading indicator after OpenView returns.
                    UITool.ShowLoading(false);
                    break;
                case NotifyDef.CLOSE_BUYGOLD_VIEW:
                    // Clears the crit badge so the next opening does not show a stale one. This
                    // case and UPDATE need the view that Init creates.
                    view.critSprite.alpha = 0;
                    CloseView();
                    break;
                case NotifyDef.UPDATE_BUYGOLD_VIEW:
                    view.setinfo();
                    break;
                default:
                    break;
            }
        }

        protected override void Init()
        {
            go = UITool.FindUIGameObject("BuyGold", UITool.PanelType.Center);
            // baseView and view refer to the same panel; they are assigned before base.Init runs.
            baseView = view = new BuyGoldView(go);
            base.Init();
            if (isLoading)
                return;
            isLoading = true;
            view.setinfo();
            UITool.ShowLoading(isLoading);
        }
        protected override void AddEvent()
        {
            // The view reports button names through this delegate. Only Btn_Close is handled here;
            // the purchase button is handled inside the view.
            view.onClickBtn = OnClickBtn;
        }

        void OnClickBtn(string btnName)
        {
            switch (btnName)
            {
                case "Btn_Close":
                    view.critSprite.alpha = 0;
                    Close();
                    break;
            }
        }
    }
