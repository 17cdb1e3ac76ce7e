/*
 * Top-10 arena ranking popup and its row item. On show, the view fetches the top list when nothing
 * is cached, when its static refresh flag is set, or when more than 10 minutes of estimated server
 * time have passed; otherwise it reshows the cached rows. Results are flattened into a list sorted
 * by jjcRank and handed to a single-column ClipView, whose CreateItem callback wraps each row
 * object in a ChallengeRankItem. Clicking a row opens the shared detail popup from ChallengeView
 * with no team, so that popup requests the formation itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChallengeRankItem : BaseItem
{
    /// <summary>
    /// Set from the item value; null produces an empty head icon.
    /// </summary>
    public Role role;

	/// <summary>
	/// Index 0 is the rank label and index 1 the name label; SetRankingInfo depends on this order.
	/// </summary>
	public List<UILabel> Labels;

	public UISprite rankSprite;
	private CardGridItem cardGrid;

	public ChallengeRankItem(GameObject go)
		: base(go)
	{
	}
	protected override void InitStatic()
	{
		cachedGO.SetActive(true);

		Labels = new List<UILabel>();
		Labels.Add(mTrans.FindChild("Label_Ranking").GetComponent<UILabel>());
		Labels.Add(mTrans.FindChild("Label_Name").GetComponent<UILabel>());

		rankSprite = mTrans.FindChild("Sprite_123/Sprite").GetComponent<UISprite>();
		cardGrid = new CardGridItem(mTrans.FindChild("Icon").gameObject);
	}
	protected override void UpdateItemVO (object itemVO)
	{
		role = itemVO as Role;
		// The role is stored before the base call, so it is already set if that call redraws the
		// row.
		base.UpdateItemVO(itemVO);
	}

	public override void Update()
	{
        if (role != null)
        {
			// The head card is looked up in the role's own bag by HeadCardId; if conversion yields
			// null, the row keeps whatever labels it showed before.
			var headcard =  role.Bag.Find(o=>o._id == role.RoleInfo.HeadCardId).GetHeroFromSimple();
			if (headcard == null)
				return;

			cardGrid.ResetItemVO(headcard);
			// For a level 12 role this shows "lv.12  " followed by the nickname.
			SetRankingInfo("lv." + role.RoleInfo.Level + "  " + role.Nick, role.jjcRank.ToString());
		}
        else
        {
			cardGrid.ResetItemVO(null);
        }
	}

	void SetRankingInfo(string name,string ranking)
	{
		Labels[0].text = ranking;
		Labels[1].text = name;

		// Ranks 1 to 3 show a medal sprite instead of digits: rank "2" selects sprite "2st" and
		// blanks the rank text.
		if (ranking.Equals("1") || ranking.Equals("2") || ranking.Equals("3"))
		{
			rankSprite.alpha = 1;
			rankSprite.spriteName = ranking + "st";
			Labels[0].text = string.Empty;
		}
		else
		{
			rankSprite.alpha = 0;
		}
	}
}

public class ChallengeRankView : BaseView
{
	/// <summary>
	/// Set through ChallengeMediator.refresh and cleared in the fetch callback; while true, every
	/// show refetches.
	/// </summary>
	public static bool refresh = false;

	public GameObject closeBtn;

	ClipView clipView;

    List<Role> rankRoles;
    Dictionary<int, Role> rankDic;

	/// <summary>
	/// Server time of the last top list fetch.
	/// </summary>
	DateTime dataServerTime;

	public ChallengeRankView(GameObject go)
		: base(go)
	{
		rankRoles = new List<Role>();
	}

	protected override void InitStatic()
	{
		closeBtn = mTrans.FindChild("Button_Close").gameObject;
        clipView = new ClipView(mTrans.FindChild("ClipView").gameObject);
		clipView.createItem = CreateItem;
		clipView.onClickItem = OnClickItem;
		clipView.Padding =new Vector2(5,5);
		// One item per line makes the ClipView a vertical list.
		clipView.MaxPerLine = 1;
        
    }

	BaseItem CreateItem(GameObject itemGO, object itemVO)
	{
		return new ChallengeRankItem(itemGO);
	}

    void OnClickItem(BaseItem source)
    {
		ChallengeRankItem rankItem = source as ChallengeRankItem;
        // The detail view is static on ChallengeView and stays null until that panel's InitStatic
        // runs; passing a null team makes it request the role's formation.
        if (ChallengeView.challengeRoleDetailView != null)
        {
            ChallengeView.challengeRoleDetailView.Show(rankItem.role, null);
       }
    }

    protected override void AddEvent()
    {
		MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

	void OnBtnClicked(GameObject source)
	{
		switch(source.name)
		{
		case "Button_Close":
			Show(false);
			break;
		}
	}

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
			// The list is hidden and scrolled to the top until fresh or cached rows are confirmed.
			clipView.Show(false);
            clipView.ScrollValue = 0;
			if (rankDic == null || refresh)
			{
				GetPvPTop10();
			}
			else
			{
				//系统时间
				DateTime systemTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
				TimeSpan span = systemTime - dataServerTime;

				// Strictly more than 10 minutes; exactly 10 still reuses the cache.
				if (span.TotalMinutes > 10)
				{
					GetPvPTop10();
				}
				else
				{
					clipView.Show(true);
				}
			}
        }
   }

	void GetPvPTop10()
	{
		UITool.ShowLoading(true,true);
		
		Cmds1.GetPvPTop10((data) =>
		                  {
		                      UITool.ShowLoading(false,true);
		                      
		                      rankDic = data;
		                      //保存请求的时间
		                      dataServerTime = new DateTime(UIDataManager.Instance.serverTicks);
		                      // Rebuilds rankRoles before the ClipView is reset with it.
		                      GetRankRoles(data);
		                      clipView.ResetAllItem(rankRoles);
		                      
		                      clipView.Show(true);
		                      
		                      //PVP报名刷新
		                      if (refresh)
		                      {
		                          refresh = false;
		                      }
		                  });
	}

	void GetRankRoles(Dictionary<int, Role> dictionary)
	{
		// An empty result returns without clearing, so the ClipView is reset with the rows from
		// the previous fetch.
		if (dictionary.Count == 0)
		{
			return;
		}

		rankRoles.Clear();

		foreach (KeyValuePair<int, Role> pair in dictionary)
		{
			rankRoles.Add(pair.Value);
		}

		//根据排名排序
		rankRoles.Sort(delegate(Role s1, Role s2)
		               {
		                   // Subtraction comparator sorts ascending: ranks 3 and 7 give -4, so
		                   // rank 3 comes first.
		                   return s1.jjcRank - s2.jjcRank;
		               });
	}
}
