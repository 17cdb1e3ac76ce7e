/*
 * Popup showing one rival's name, level, rank, head icon, up to five team cards and summed fight
 * power. Callers can pass the team directly; when they pass null, the role's formation is
 * requested and the heroes of its first wave are used. SetDetail fills the slots and only then
 * shows the popup, so on the request path it appears after the data arrives. Both the close button
 * and the background mask hide it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Surface info.
/// </summary>
public class ChallengeRoleDetailView : BaseView
{

    public List<UILabel> SurfaceLabels;

	public CardGridItem roleIcon;

	/// <summary>
	/// Five card slots built in InitStatic and filled in SetDetail.
	/// </summary>
	public List<CardGridItem> roleTeam;

	public GameObject SurfaceCloseGO; //点击屏幕关闭查看阵容页面

    /// <summary>
    /// view详细阵容数据源
    /// </summary>
	List<HeroConfig> heroConfigs;

    public GameObject closeBtn;

    public ChallengeRoleDetailView(GameObject go) : base(go)
    {
		 heroConfigs = new List<HeroConfig>();
    }
	
	protected override void InitStatic()
	{
		SurfaceCloseGO = mTrans.FindChild("Sprite_Mask").gameObject;
		closeBtn = mTrans.FindChild("Button_Close").gameObject;
		
		SurfaceLabels = new List<UILabel>();
		SurfaceLabels.Add(mTrans.FindChild("Name/Label_Name").gameObject.GetComponent<UILabel>());
		SurfaceLabels.Add(mTrans.FindChild("Name/Label_Level").gameObject.GetComponent<UILabel>());
		SurfaceLabels.Add(mTrans.FindChild("Label_Ranking").gameObject.GetComponent<UILabel>());
		SurfaceLabels.Add(mTrans.FindChild("Label_WinNum").gameObject.GetComponent<UILabel>());
		
		roleIcon = new CardGridItem(mTrans.FindChild("Icon").gameObject);
		
		//team
		roleTeam = new List<CardGridItem>();
		GameObject obj = mTrans.FindChild("Roles/Item").gameObject;
		Vector3 firstPos = obj.transform.localPosition;
		CardGridItem card = new CardGridItem(obj);
		roleTeam.Add(card);
		// Clones the template four times, 128 units apart, so slot 4 sits 512 units right of slot
		// 0.
		for (int i = 1; i < 5; i++)
		{
			GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
			UITool.AddChild(go, obj.transform.parent.gameObject);
			go.transform.localPosition = firstPos + new Vector3(128 * (i), 0, 0);
			card = new CardGridItem(go);
			roleTeam.Add(card);
		}
	}

	protected override void AddEvent()
    {
		MouseClickEvent.Get(closeBtn).onClick = ClickSurfaceClose;
		// Clicking the mask behind the popup closes it as well.
		MouseClickEvent.Get(SurfaceCloseGO).onClick = ClickSurfaceClose;
    }

    void ClickSurfaceClose(GameObject go)
    {
            Show(false);

    }


    /// <summary>
    /// 查看详情.
    /// </summary>
    /// <param name="role">Role.</param>
    public void Show(Role role, List<HeroConfig> teamConfigs)
    {
        // A null role is logged and the popup stays in its current state.
        if (role == null)
        {
            Debug.Log("SurfaceInfo: role is null!");
            return;
        }

        SurfaceLabels[0].text = role.Nick;
		SurfaceLabels[1].text = "Lv:" + role.RoleInfo.Level;
		// The fourth label is filled with fight power in SetDetail.
		SurfaceLabels[2].text = "排名:" + role.jjcRank;

		var heroConfig = role.Bag.Find(o=>o._id == role.RoleInfo.HeadCardId).GetHeroFromSimple();
		roleIcon.ResetItemVO(heroConfig);
        if (teamConfigs != null)
        {
			heroConfigs.Clear();
			heroConfigs.AddRange(teamConfigs);
			SetDetail();
        }
        else
        {
            UITool.ShowLoading(true,true);

			// The overlay is hidden in GetRoleZhenCallback, which then fills and shows the popup.
			Cmds1.GetRoleZhen(role._id, GetRoleZhenCallback);
        }
    }

	void GetRoleZhenCallback(ZhenConfig zhenConfig)
	{
		UITool.ShowLoading(false,true);
		
		heroConfigs.Clear();
		// Only heroes of the first wave are used, in the dictionary's value order.
		foreach (HeroConfig hero in zhenConfig.Waves[0].Heros.Values)
		{
			heroConfigs.Add(hero);
		}
		SetDetail();
	}

	void SetDetail()
	{
			Log.Wsy("team Num:" + heroConfigs.Count);

			//计算战斗力
			double fight = 0;
			int i = 0;
			int teamCount = heroConfigs.Count;
			// Always walks five slots: with three heroes, slots 0 to 2 are filled and counted
			// toward fight power, and slots 3 and 4 are cleared; heroes past the fifth are
			// ignored.
			for (;i < 5; i ++)
			{
				if (i < teamCount)
				{
					HeroConfig h =heroConfigs[i];
					roleTeam[i].ResetItemVO(h);
					fight += h.HeroFightNum();
				}
				else
				{
					roleTeam[i].ResetItemVO(null);
				}
			}

			SurfaceLabels[3].text = "战斗力:" + fight;

			// Showing at the end means the popup opens with its cards already set.
			Show(true);
	}
}
