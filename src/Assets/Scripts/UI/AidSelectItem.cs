/*
 * Wraps the activation-code panel, holding its input label and receive button and forwarding the
 * button's name through onClickBtn. ActivityMediator reads input.text when that name is "Button".
 */
using UnityEngine;

namespace Assets.Scripts.UI
{
    public class AidSelectItem : BaseView
    {
		public StringDelegate onClickBtn;
		public GameObject Receivebtn;
        public UILabel input;
        private Transform[] gifTransforms = new Transform[6];
		public AidSelectItem(GameObject go) : base(go)
        {

        }

        protected override void InitStatic()
        {
			this.Receivebtn = mTrans.Find("Button").gameObject ;
			// The text shown under Input is read directly as the activation code.
			input = mTrans.Find("Input/Label").GetComponent<UILabel>();
        }

        protected override void AddEvent()
        {
			MouseClickEvent.Get(this.Receivebtn).onClick = OnClickBtn;
        }

		private void OnClickBtn(GameObject source)
        {
            if (onClickBtn != null)
            {
                this.onClickBtn(source.name);
            }
        }
      

       
    }

}
