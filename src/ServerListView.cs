/*
 * Builds the server picker: a recent-server entry, a recommended entry taken from the first listed
 * server, and a grid of the remaining servers. SetOnClickBtn must run before SetData, because
 * SetData copies the current callback into each grid item as it creates it. Each ServerItem shows
 * a name and a state sprite and passes its ServerVO to the callback when clicked.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerListView : BaseView {
	public UIInput account;
	
	private ObjectDelegate onClickBtn;

	private ServerItem resentServer;
	private ServerItem recommendServer;
	private List<ServerItem> newServerList;
	public GameObject panel;
	private GameObject newBtn;
	
	public ServerListView(GameObject go)
    : base(go) { }

    protected override void InitStatic() {
		resentServer = new ServerItem(mTrans.Find("Recent/Btn").gameObject);
		recommendServer = new ServerItem(mTrans.Find("Recommend/Btn").gameObject);
		newBtn = mTrans.Find("New/Btn").gameObject;
		panel = mTrans.Find("New/Panel/ItemRoot").gameObject;
		newServerList = new List<ServerItem>();
	}

    public void SetOnClickBtn(ObjectDelegate onClickBtn) {
		this.onClickBtn = onClickBtn;

        resentServer.onClickBtn = onClickBtn;
        recommendServer.onClickBtn = onClickBtn;
	}
	
	public void SetData(ServerVO resent,List<ServerVO> serverList) {
		resentServer.SetVO(resent);
		// serverList[0] appears only as the recommended entry; the grid starts at index 1.
		recommendServer.SetVO(serverList != null && serverList.Count > 0 ? serverList[0] : null);

		if (serverList != null)
		{
            int len = serverList.Count;
            for (var i = 1; i < len; i++)
            {
                // The template button itself becomes the first grid cell, and clones of it fill
                // the rest.
                GameObject newServer = i == 1 ? newBtn : GameObject.Instantiate(newBtn) as GameObject;
                UITool.AddChild(newServer, panel);

                newServer.transform.localScale = Vector3.one;
                // Three cells per row: i = 1, 2, 3 sit at x -450, -145, 160 with y 0, and i = 4
                // wraps to x -450, y -100.
                newServer.transform.localPosition = new Vector3((int)((i - 1) % 3 * 305 - 450), ((i - 1) / 3) * -100, -1);

                ServerItem item = new ServerItem(newServer);
                item.SetVO(serverList[i]);
                item.onClickBtn = onClickBtn;

                newServerList.Add(item);
            }
        }
    }

    #region Public Function

    public override void Show(bool isShow) {
        base.Show(isShow);

        // With no extra servers, the grid section holding the template button is hidden.
        if (isShow && newServerList.Count == 0) {
            newBtn.transform.parent.gameObject.SetActive(false);
        }
    }

    #endregion

    private class ServerItem : BaseView {
        public ServerVO info;

        UILabel name;
        UISprite state;
        public ObjectDelegate onClickBtn;
        Collider collider;

        public ServerItem(GameObject go)
            : base(go)
        {
        }

        protected override void InitStatic()
        {
			name = mTrans.Find("Label").gameObject.GetComponent<UILabel>();
			state = mTrans.Find("State").gameObject.GetComponent<UISprite>();
			collider = mTrans.collider;
        }

        protected override void AddEvent()
        {
            MouseClickEvent.Get(mGO).onClick = OnBtnClicked;
        }

        void OnBtnClicked(GameObject source)
        {
            if (onClickBtn != null)
            {
				onClickBtn(info);
            }
        }

        /// <summary>
        /// A null VO shows a fixed placeholder name and disables the collider so the empty entry
        /// can't be clicked; the state sprite keeps its previous name.
        /// </summary>
        public void SetVO(ServerVO info) {
            this.info = info;

            if (info != null) {
                name.text = info.name;
                collider.enabled = true;
				state.spriteName = "zhuantai" + info.type;
            }else {
                name.text = "无";
                collider.enabled = false;
            }
        }
    }
}
