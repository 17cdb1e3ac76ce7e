/*
 * Drives one chapter page of eight section buttons, each with three star sprites and a tip object.
 * InitStatic finds item0 to item7 and their stars, and makes each section drag its scroll view.
 * ShowStar fetches the per-section star counts asynchronously, lights the earned stars and sums
 * them into StarAmount. Clicking a section works out the chapter (plus 50 in Hard mode) and the
 * section from the object name, then fetches stage info. If the role's level meets the stage limit
 * it sends OPEN_MAP_MESSAGE; otherwise it shows the required level. The level view's IgnoreBox1 is
 * raised during the request and lowered on both outcomes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class newChapterView : BaseView
{
    public const int sectionMax = 8;
    /// <summary>
    /// InitStatic and ReSetStar use the constant, and AddEvent uses this field. Both are 8.
    /// </summary>
    int SectionMax = 8;
    public int StarAmount;
    public static UICenterOnChild centerOnChild;

    public int chapter = 1;
    bool _lock;
    UISprite btnBackground;
    UIToggle toggle;
    UISprite lockSprite;
    UISprite checkSprite;
    GameObject toggleBtn;
    public List<GameObject> TipsList;
    public List<GameObject> sectionList;
    List<List<UISprite>> starList;
    List<int> starAmountList;
    public int lastChapter = 0;
    public int laststage = 0;

    GameObject currSelect;
    public GameObject IgnoreBox;

    public newChapterView(GameObject go, int chapter)
        : base(go)
    {
        this.chapter = chapter;
    }

    protected override void InitStatic()
    {
        TipsList = new List<GameObject>();
        sectionList = new List<GameObject>();
        starList = new List<List<UISprite>>();
        for (int i = 0; i < sectionMax; i++)
        {
            sectionList.Add(mTrans.Find("Sections/item" + i).gameObject);
            TipsList.Add(mTrans.Find("Sections/Tips" + i).gameObject);
            // Dragging on a section scrolls its parent view instead of being swallowed by the
            // button.
            sectionList[i].AddComponent<UIDragScrollView>();

            List<UISprite> list = new List<UISprite>();
            for (int j = 0; j < 3; j++)
            {
                list.Add(mTrans.Find("Sections/item" + i + "/star/star" + j).GetComponent<UISprite>());
            }
            starList.Add(list);
        }
    }

    public void ShowStar(int chapter)
    {
        // List index i maps to section i and its starList row, so the list must not be longer than
        // eight.
        UIDataManager.Instance.GetChapterStar(chapter, list =>
        {
            string starInfo = "第" + chapter + "章地图星数:";
            // The sum is rebuilt from zero in each callback.
            StarAmount = 0;
            for (int i = 0; i < list.Count; i++)
            {
                starInfo += "\n" + chapter + "-" + (i + 1) + "=" + list[i];

                int star = list[i];
                for (int j = 0; j < 3; j++)
                {

                    // Example: a section with 2 stars shows star0 and star1 and hides star2.
                    starList[i][j].alpha = j < star ? 1 : 0f;
                }
                StarAmount += list[i];
            }


        });
    }
    /// <summary>
    /// Returns StarAmount as it stands when GetChapterStar returns. The new sum is only included if
    /// the callback has already run by then.
    /// </summary>
    public int GetStarAmount(int chapter)
    {
        UIDataManager.Instance.GetChapterStar(chapter, list =>
        {
            StarAmount = 0;
            for (int i = 0; i < list.Count; i++)
            {
                int star = list[i];
                StarAmount += list[i];
            }
        });
        return StarAmount;
    }

    public void ReSetStar(int chapter = 0)
    {
        // Hides all 24 star sprites, three for each of the eight sections.
        for (int i = 0; i < sectionMax; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                starList[i][j].alpha = 0f;
            }
        }
    }

    protected override void AddEvent()
    {
        for (int i = 0; i < SectionMax; i++)
        {
            MouseClickEvent.Get(sectionList[i]).onClick = OnSectionItemClick;
        }

        base.AddEvent();
    }

    void OnSectionItemClick(GameObject ob)
    {
        // Raised before the asynchronous stage lookup, and lowered again in both branches of its
        // callback.
        BattleMediator.Instance.view.levelView.IgnoreBox1.SetActive(true);
        switch (UIDataManager.Instance.Battle_Type)
        {
            case UIDataManager.BattleType.Normal:
                GetSection(chapter, ob);
                break;
            case UIDataManager.BattleType.Hard:
                // Hard chapters are numbered 50 higher. For example, chapter 3 becomes 53.
                GetSection(chapter + 50, ob);
                break;
        }
    }

    void GetSection(int m_chapter, GameObject ob)
    {
        UIDataManager.Instance.chapterSelected = m_chapter;
        // The section comes from the name suffix after "item". For example, "item5" gives 5 + 1 =
        // 6.
        UIDataManager.Instance.section = Convert.ToInt32(ob.name.Substring(4)) + 1;
        UIDataManager.Instance.sectionSelected = Convert.ToInt32(ob.name.Substring(4)) + 1;

        UIDataManager.Instance.GetStageInfo(UIDataManager.Instance.chapterSelected, UIDataManager.Instance.section, param =>
        {
            Debug.Log("当前关卡的限制等级是" + param.LevelLimit);
            int limit = param.LevelLimit;
            // Roles below the stage's level limit get only a message, and the map is not opened.
            if (UIDataManager.Instance.role.RoleInfo.Level < limit)
            {
                UITool.ShowFloatMsg(limit + "级开启关卡，完成任务可获得大量经验");
                BattleMediator.Instance.view.levelView.IgnoreBox1.SetActive(false);
            }
            else
            {
                DataSource.Map_isShowCenter = false;
                SceneControl.Instance.battleType = SceneControl.BattleType.Level;
                Debug.Log("进入的章和关是" + UIDataManager.Instance.chapterSelected + " ------" + UIDataManager.Instance.section);
                Facade.Instance.SendNotification("OPEN_MAP_MESSAGE");
                BattleMediator.Instance.view.levelView.IgnoreBox1.SetActive(false);
                NewGuildManager.Instance.removeGuild(BattleLevelView.instace.cachedGO, true);
            }
        });
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        NGUITools.SetActive(toggleBtn, isShow);
    }

    public void ShowCenter()
    {
        // Uses the shared static centerOnChild to scroll this chapter page to the center.
        centerOnChild.CenterOn(mTrans);
    }
}
