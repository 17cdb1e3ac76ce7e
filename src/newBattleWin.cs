/*
 * Drives the end-of-battle result panels: the normal win screen, the defeat screen, the level-up
 * screen and the PvP win screen, plus the treasure chests that drop during a fight. For a win,
 * BeforeCmd stores the pre-battle experience, level and leader values, and AfterCmd then stores
 * the post-battle values and starts the coin, experience and level displays. Those displays read
 * both sets of fields, so BeforeCmd has to come first. GoWin runs on a timer: it hides old
 * rewards, shows the stars, then the drops, and then the exit button. The exit button waits until
 * GameManager.HasGetServerMs is true, polling once a second if needed. DropTreasure fills the
 * Treasures slots in order. AutoOpen and MustAutoOpen open those chests and clear
 * DataSource.BWaitToOpenTreasure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class newBattleWin : MonoBehaviour
{
    public GameObject WinGameObject;
    public GameObject FailGameObject;
    public GameObject UpGradeGameObject;
    public GameObject PvpWinGameObject;
    public GameObject ExitButton2;

    /// <summary>
    /// Shortcut buttons on the defeat screen; the array index picks the notification in
    /// NotifyDefCallBack, so only the first four entries map to a view.
    /// </summary>
    public GameObject[] Items;
    public UILabel FightValue;

    public GameManager GameManager;

    public GameObject[] Starts;

    /// <summary>
    /// Six reward slots; ItemSprites, ItemSuiSprites, ItemCounts, ItemSoul and BoxColliders are
    /// read with the same index, so each needs at least as many entries as the slots in use (Clear
    /// touches indices 0 to 5).
    /// </summary>
    public GameObject[] GetItems;

    public UISprite[] ItemSprites;
    public UISprite[] ItemSuiSprites;
    public UILabel[] ItemCounts;
    public UISprite[] ItemSoul;

    public BoxCollider[] BoxColliders;

    public UILabel CoinLabel;
    public UILabel ExpLabel;
    public UILabel LeveLabel;
    public UILabel CoinNum;
    public UILabel ExpNum;
    public UILabel LevelNum;
    public UISprite TweenExp;

    public GameObject ExitBotton;
    public GameObject WinTitle;
    public GameObject WinTitleBoss;

    [HideInInspector]
    public int Coin = 0;
    [HideInInspector]
    public double Curexp = 0;
    [HideInInspector]
    public int CurLevel = 0;
    [HideInInspector]
    public double Exp = 0;
    [HideInInspector]
    public int Level = 0;
    [HideInInspector]
    public int Curleader = 0;
    [HideInInspector]
    public int Leader = 0;
    /// <summary>
    /// Experience needed to finish CurLevel; NextNeedExp is the need for the final Level and only
    /// scales the last partial bar after a level-up.
    /// </summary>
    [HideInInspector]
    public double NeedExp = 0;
    [HideInInspector]
    public double NextNeedExp = 0;
    [HideInInspector]
    public bool BupGrade = false;
    private bool _bStopSound = false;

    public UILabel ClevelLabel;
    public UILabel TleveLabel;
    public UILabel CleaderLabel;
    public UILabel TleaderLabel;
    public UILabel TalentLabel;
    public GameObject ExitButton3;
    public GameObject Arrow1;
    public GameObject Arrow2;

    /// <summary>
    /// Stores the post-battle result and starts three displays at once: coin and exp count-ups, and
    /// the bar animation. SetLevel shows the old level first; SetNextLevel later replaces it if the
    /// bar crosses a level.
    /// </summary>
    public void AfterCmd(int level, bool bUpgrade, double nextneedexp, int leader)
    {
        NextNeedExp = nextneedexp;
        Level = level;
        BupGrade = bUpgrade;
        Leader = leader;

        SetCoinNum();
        SetExpNum();
        SetLevel();
        TweenExpFunc();
    }

    public void BeforeCmd(double curexp, double curneedexp, int curlevel, int curleader)
    {
        Curexp = curexp;
        NeedExp = curneedexp;
        CurLevel = curlevel;
        Curleader = curleader;
    }

    [HideInInspector]
    public int Mrank;
    [HideInInspector]
    public int Crank;
    [HideInInspector]
    public int Trank;
    [HideInInspector]
    public int Gold;
    [HideInInspector]
    public int WinPoint;
    public GameObject ExitButton4;
    public GameObject Arrow3;
    public UILabel CrankLabel;
    public UILabel TrankLabel;
    public UILabel MrankLabel;
    public UILabel GoldLabel;
    public UILabel WinPointlLabel;

    /// <summary>
    /// Timeline: items are cleared at 0s, stars start at 1.3s, drops appear at 2.3s, and the exit
    /// is offered at 3.3s. SetStarts runs alongside the drops rather than blocking them.
    /// </summary>
    public IEnumerator GoWin()
    {
        UIEventListener.Get(ExitBotton).onClick = Exit;

        Clear();

        yield return new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(0.8f);

        StartCoroutine(SetStarts());

        yield return new WaitForSeconds(1.0f);
        SetItem();
        GameManager.WinGameNormalGetRole(null);
        yield return new WaitForSeconds(1.0f);

        ExitOn();
    }

    IEnumerator SetStarts()
    {
        // DataSource.Win_star must not exceed Starts.Length; with 3 stars they appear at 0, 0.3
        // and 0.6 seconds after the coroutine starts.
        for (int i = 0; i < DataSource.Win_star; i++)
        {
            Starts[i].SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }
    }

    void SetItem()
    {
        // The copy is used for Count and Type only; the per-item data below is read from
        // DataSource.DropFightCards at the same index.
        var temp = new List<DataSource.DropFightCard>(DataSource.DropFightCards);

        // Experience mode shows no drops, so every slot stays hidden as Clear left it.
        if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
        {
            return;
        }

        for (int i = 0; i < temp.Count; ++i)
        {
            // At most six drops are shown (indices 0–5), matching the six slots Clear resets.
            if (i > 5)
            {
                break;
            }
            ItemSuiSprites[i].gameObject.SetActive(false);
            ItemSoul[i].gameObject.SetActive(false);
            switch (temp[i].Type)
            {
                case DataSource.DropFightCard.RewaedType.Frag:
                    {
                        // This break leaves the switch, not the loop. In infinite mode a fragment
                        // slot stays inactive, but its sprite, count and collider are still set
                        // below.
                        if (GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
                        {
                            break;
                        }
                        ItemSuiSprites[i].gameObject.SetActive(true);
                        SetItemsStuff(GetItems[i], DataSource.DropFightCard.RewaedType.Frag, DataSource.DropFightCards[i].MyHeroConfig);
                        GetItems[i].GetComponent<newBattleWinItem>().SetColor(DataSource.DropFightCards[i].MyHeroConfig);
                        GetItems[i].SetActive(true);
                    }
                    break;

                case DataSource.DropFightCard.RewaedType.Soul:
                    {
                        SetItemsStuff(GetItems[i], DataSource.DropFightCard.RewaedType.Soul, null, null, DataSource.DropFightCards[i].zhuLingStoneConfig);
                        GetItems[i].SetActive(true);
                    }
                    break;

                case DataSource.DropFightCard.RewaedType.Card:
                    {
                        // Cards get a click handler that opens the card; the other reward types
                        // get a press handler for tips through SetItemsStuff.
                        var card = GetItems[i].GetComponent<newBattleWinItem>();
                        if (card != null)
                        {
                            card.MyHeroConfig = DataSource.DropFightCards[i].MyHeroConfig;
                            card.SetColor(DataSource.DropFightCards[i].MyHeroConfig);
                            UIEventListener.Get(GetItems[i].gameObject).onClick = card.CardGo;
                        }
                        GetItems[i].SetActive(true);
                    }
                    break;

                case DataSource.DropFightCard.RewaedType.FriendShip:
                    {
                        SetItemsStuff(GetItems[i], DataSource.DropFightCard.RewaedType.FriendShip);
                        GetItems[i].SetActive(true);
                    }
                    break;

                case DataSource.DropFightCard.RewaedType.TalentPoint:
                    {
                        SetItemsStuff(GetItems[i], DataSource.DropFightCard.RewaedType.TalentPoint);
                        GetItems[i].SetActive(true);
                    }
                    break;

                case DataSource.DropFightCard.RewaedType.LiLianbi:
                    {
                        SetItemsStuff(GetItems[i], DataSource.DropFightCard.RewaedType.LiLianbi);
                        GetItems[i].SetActive(true);
                    }
                    break;

                case DataSource.DropFightCard.RewaedType.TalentBook:
                    {
                        SetItemsStuff(GetItems[i], DataSource.DropFightCard.RewaedType.TalentBook, null, DataSource.DropFightCards[i].MyKillBookConfig);
                        GetItems[i].SetActive(true);
                    }
                    break;

                case DataSource.DropFightCard.RewaedType.Diamond:
                    {
                        SetItemsStuff(GetItems[i], DataSource.DropFightCard.RewaedType.Diamond);
                        GetItems[i].SetActive(true);
                    }
                    break;
            }

            // Runs for every shown index whatever the type, and enables the collider so the slot
            // takes input.
            ItemSprites[i].spriteName = DataSource.DropFightCards[i].strName;
            ItemCounts[i].text = DataSource.DropFightCards[i].count.ToString();
            BoxColliders[i].enabled = true;
        }
    }

    /// <summary>
    /// Only the config matching the type is passed; the others stay null. If the slot has no
    /// newBattleWinItem component, nothing is configured or wired.
    /// </summary>
    void SetItemsStuff(GameObject go, DataSource.DropFightCard.RewaedType type, HeroConfig myHeroConfig = null, KillBookConfig myKillBookConfig = null, ZhuLingStoneConfig zhuLingStoneConfig = null)
    {
        var tips = go.GetComponent<newBattleWinItem>();
        if (tips != null)
        {
            tips.Type = type;
            tips.ShowTipsSetUp(type, myHeroConfig, myKillBookConfig, zhuLingStoneConfig);
            UIEventListener.Get(go).onPress = tips.ShowTipsGo;
        }
    }

    void SetCoinNum()
    {
        if (GameManager.GAMEMODE == GameManager.GameMODE.EXPERIENCE)
        {
            Coin = 0;
            return;
        }

        // Coin is the sum of the enemy formation, the shown reward and the boss reward. The label
        // counts from 0 up to it over 0.8 seconds, truncating each tween value to an int.
        Coin = DataSource.CurrentEnemyZhen.Coin + DataSource.RewardForShow.Coin + DataSource.BossCoin;
        LeanTween.value(gameObject, x =>
        {
            int temp = (int)x;
            CoinNum.text = temp.ToString();
        }, 0, Coin, 0.8f);
    }

    void SetExpNum()
    {
        // Unlike coins, experience is not zeroed in experience mode.
        Exp = (double)DataSource.CurrentEnemyZhen.Exp + (double)DataSource.RewardForShow.Exp + DataSource.BossExp;
        LeanTween.value(gameObject, x =>
        {
            int temp = (int)x;
            ExpNum.text = temp.ToString();
        }, 0, (float)Exp, 0.8f);
    }

    void TweenExpFunc()
    {
        // Bar positions are fractions of NeedExp. Example: Curexp 30, Exp 50, NeedExp 100 gives
        // start 0.3 and end 0.8.
        double start = ((float)Curexp / NeedExp);
        double end = ((float)(Curexp + Exp) / NeedExp);

        // Number of levels gained, e.g. CurLevel 5 and Level 7 give 2. Zero or less animates
        // within one bar; otherwise the bar fills to 1 and UpgradeTweenExp continues.
        _count1 = Level - CurLevel;

        if (_count1 <= 0)
        {
            LeanTween.value(gameObject, ExpTween, (float)start, (float)end, 0.8f).setOnComplete(SetLevel);
        }
        else
        {
            LeanTween.value(gameObject, ExpTween, (float)start, 1, 0.8f).setOnComplete(UpgradeTweenExp);
        }

        StartCoroutine(ExpSound());
    }

    IEnumerator ExpSound()
    {
        while (true)
        {
            AudioController.Play("经验条音效", AudioTool.soundVolume, 0f, 0f);
            // The sound plays before the flag check, so one play always happens even when SetLevel
            // or SetNextLevel has already set the flag.
            if (_bStopSound)
            {
                yield break;
            }
            yield return new WaitForSeconds((AudioController.Play("经验条音效").clipLength > 0.1f)?AudioController.Play("经验条音效").clipLength : 0.1f);
        }
    }

    /// <summary>
    /// _count1 holds the levels gained by this battle; _count2 counts the extra full bars already
    /// played after the first one.
    /// </summary>
    public int _count1 = 0;
    public int _count2 = 0;

    void UpgradeTweenExp()
    {
        // Without the upgrade flag the bar stays full and only the new level number is shown.
        if (!BupGrade)
        {
            SetNextLevel();
            return;
        }

        // Example: Curexp 30, Exp 250, NeedExp 100, NextNeedExp 120 and _count1 2. The first call
        // plays one more full bar and sets _count2 to 1. The second call tweens 0 to (280 − 200) /
        // 120 ≈ 0.67. Every crossed level is charged at NeedExp.
        if (_count2 >= _count1 - 1)
        {
            double end = ((float)(Exp + Curexp - NeedExp * _count1) / NextNeedExp);
            LeanTween.value(gameObject, ExpTween, 0, (float)end, 0.8f).setOnComplete(SetNextLevel);
        }
        else
        {
            _count2++;
            TweenExp.fillAmount = 0;
            LeanTween.value(gameObject, ExpTween, 0, 1, 0.8f).setOnComplete(UpgradeTweenExp);
        }
    }

    /// <summary>
    /// Tween callback; fillAmount takes values from 0 to 1 as the share of the bar that is filled.
    /// </summary>
    void ExpTween(float value)
    {
        var t = value;
        TweenExp.fillAmount = t;
    }

    void SetLevel()
    {
        // Makes ExpSound exit at its next check.
        _bStopSound = true;

        LevelNum.text = CurLevel.ToString();
    }

    void SetNextLevel()
    {
        _bStopSound = true;
        LevelNum.text = Level.ToString();
    }

    void OnDisable()
    {
        // Coroutines stop when disabled, so any running poll ends here.
        _bWaitForServer = false;
        // Also hides reward slots and stars, so a re-enabled panel starts empty.
        Clear();
    }

    void Clear()
    {
        // Assumes GetItems and BoxColliders each hold at least six entries.
        for (int i = 0; i < 6; ++i)
        {
            GetItems[i].SetActive(false);
            BoxColliders[i].enabled = false;
        }
        foreach (var item in Starts)
        {
            item.SetActive(false);
        }
        ExitBotton.SetActive(false);
        // Resets the bar to the pre-battle fraction, so BeforeCmd values must be set before this
        // runs.
        TweenExp.fillAmount = (float)(Curexp / NeedExp);
    }

    void Exit(GameObject go = null)
    {
        // Clicks before the server reply are ignored. The win exit passes true to ExitFightScence,
        // while the other panels pass false.
        if (!GameManager.HasGetServerMs)
        {
            return;
        }
        ExitBotton.SetActive(false);
        WinGameObject.SetActive(false);
        GameManager.ExitFightScence(true);
    }

    void ExitOn()
    {
        if (GameManager.HasGetServerMs)
        {
            // The aid-friend notification is sent outside infinite mode, and in infinite mode only
            // when GameManager.GameInfi is set.
            if (DataSource.HasAidHero)
            {
                if (GameManager.GAMEMODE != GameManager.GameMODE.INFINITI)
                {
                    Facade.Instance.SendNotification("FRIEND_ADD_AID", UIDataManager.Instance.AidRole);
                }
                else
                {
                    if (GameManager.GameInfi)
                    {
                        Facade.Instance.SendNotification("FRIEND_ADD_AID", UIDataManager.Instance.AidRole);
                    }
                }
            }
            ExitBotton.SetActive(true);
        }
        else
        {
            // The flag keeps repeated calls from starting a second poll while one is running.
            if (_bWaitForServer)
            {
                return;
            }
            StartCoroutine(WaitGetServerMs());
        }
    }

    private bool _bWaitForServer = false;

    /// <summary>
    /// Polls until the reply arrives; the flag is cleared when the poll ends, so later calls on
    /// this instance can start a new poll.
    /// </summary>
    IEnumerator WaitGetServerMs()
    {
        _bWaitForServer = true;
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            if (GameManager.HasGetServerMs)
            {
                _bWaitForServer = false;
                // HasGetServerMs is now true, so ExitOn takes its first branch and shows the exit
                // button.
                ExitOn();
                yield break;
            }
        }
    }


    public void OpenWin(bool bShowBoss = false)
    {
        WinGameObject.SetActive(true);
        // The two titles are exclusive; by default the normal title is shown.
        WinTitle.SetActive(!bShowBoss);
        WinTitleBoss.SetActive(bShowBoss);
    }

    public void WinGo()
    {
        StartCoroutine(GoWin());
    }

    public void OpenFail()
    {
        FailGameObject.SetActive(true);
        StartCoroutine(GoFail());
    }

    public void CloseWin()
    {
        if (WinGameObject != null)
        {
            WinGameObject.SetActive(false);
        }
    }

    public void CloseFail()
    {
        if (FailGameObject != null)
        {
            FailGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Timeline: the fight value is shown at 0s, the shortcut buttons at 1s and the exit button at
    /// 2s.
    /// </summary>
    IEnumerator GoFail()
    {
        ClearFail();
        ShowNum();

        UIEventListener.Get(ExitButton2).onClick = Exit2;

        yield return new WaitForSeconds(1.0f);
        SetItemDelegate();
        yield return new WaitForSeconds(1.0f);

        ExitOn2();
    }

    void ClearFail()
    {
        foreach (var item in Items)
        {
            item.SetActive(false);
        }
    }

    void SetItemDelegate()
    {
        for (int i = 0; i < Items.Length; ++i)
        {
            Items[i].SetActive(true);

            // A per-iteration copy is needed because a C# for-loop variable is shared by every
            // closure. Without it, each handler would see Items.Length.
            var num = i;
            UIEventListener.Get(Items[i]).onClick = x =>
            {
                SceneControl.Instance.openLastView = false;
                // The notification is sent only after the UI level finishes loading, so the target
                // view's listener exists.
                SceneControl.Instance.LoadUILevel(() =>
                {
                    Facade.Instance.SendNotification(NotifyDefCallBack(num));
                });
            };
        }
    }

    string NotifyDefCallBack(int num)
    {
        switch (num)
        {
            case 0:
                return "OPEN_CHARACTAR";
            case 1:
                return "OPEN_STORE";
            case 2:
                return "OPEN_VALENT";
            case 3:
                return "OPEN_NOTELING_VIEW";

        }
        // Indices past 3 yield null, so extra Items entries send a notification with a null name.
        return null;
    }

    void ExitOn2()
    {
        ExitButton2.SetActive(true);
    }

    void Exit2(GameObject go)
    {
        ExitButton2.SetActive(false);
        FailGameObject.SetActive(false);
        GameManager.ExitFightScence(false);
    }

    void ShowNum()
    {
        FightValue.text = CountFightPoint().ToString();
    }

    int CountFightPoint()
    {
        var temp = GameManager.GameSetup.AllPlayerHeros;
        // Each hero's FightValue is truncated to int before summing; an empty hero list gives 0.
        var value = temp.Sum(x => (int)x.RoleData.FightValue);
        return value;
    }

    public void OpenUpGrade()
    {
        UpGradeGameObject.SetActive(true);
        StartCoroutine(GoUpgrade());
    }

    /// <summary>
    /// Timeline: arrows at 0.8s, target level and leader at 1.3s, exit at 1.8s. TalentLabel is
    /// hidden by ClearUpGrade and not shown here.
    /// </summary>
    IEnumerator GoUpgrade()
    {
        ClearUpGrade();
        UIEventListener.Get(ExitButton3).onClick = Exit3;
        SetUpGradeNum();

        yield return new WaitForSeconds(0.8f);
        Arrow1.SetActive(true);
        Arrow2.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        TleveLabel.gameObject.SetActive(true);
        TleaderLabel.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        ExitButton3.SetActive(true);
    }

    void Exit3(GameObject go)
    {
        ExitButton3.SetActive(false);
        UpGradeGameObject.SetActive(false);
        GameManager.ExitFightScence(false);
    }

    void SetUpGradeNum()
    {
        // Reads values stored by BeforeCmd and AfterCmd, so both must run before OpenUpGrade.
        ClevelLabel.text = "Lv." + CurLevel;
        TleveLabel.text = "Lv." + Level;
        CleaderLabel.text = Curleader.ToString();
        TleaderLabel.text = Leader.ToString();
    }

    void ClearUpGrade()
    {
        ExitButton3.SetActive(false);
        Arrow1.SetActive(false);
        Arrow2.SetActive(false);
        TleveLabel.gameObject.SetActive(false);
        TleaderLabel.gameObject.SetActive(false);
        TalentLabel.gameObject.SetActive(false);
    }

    public void OpenPvpWin(int crank, int trank, int mrank, int winpoint, int gold)
    {
        Crank = crank;
        Trank = trank;
        Mrank = mrank;
        WinPoint = winpoint;
        Gold = gold;
        PvpWinGameObject.SetActive(true);
        StartCoroutine(GoPvpWin());
    }

    /// <summary>
    /// Timeline: the rank label shows at once; gold, win points and the rank label appear at 0.8s,
    /// the arrow at 1.3s, the other rank at 1.8s and exit at 2.1s.
    /// </summary>
    IEnumerator GoPvpWin()
    {
        ClearPvpWin();
        UIEventListener.Get(ExitButton4).onClick = Exit4;
        SetUpPvpNum();

        MrankLabel.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.8f);

        GoldLabel.gameObject.SetActive(true);
        // Gold and win points count up from 0 together over 0.8 seconds.
        LeanTween.value(gameObject, x =>
        {
            int temp = (int)x;
            GoldLabel.text = temp.ToString();
        }, 0, Gold, 0.8f);

        WinPointlLabel.gameObject.SetActive(true);
        LeanTween.value(gameObject, x =>
        {
            int temp = (int)x;
            WinPointlLabel.text = temp.ToString();
        }, 0, WinPoint, 0.8f);

        CrankLabel.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        Arrow3.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        TrankLabel.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);

        ExitButton4.SetActive(true);
    }

    void Exit4(GameObject go)
    {
        ExitButton4.SetActive(false);
        PvpWinGameObject.SetActive(false);
        GameManager.ExitFightScence(false);
    }

    void SetUpPvpNum()
    {
        // Fills all three rank labels up front; GoPvpWin only controls when each becomes visible.
        CrankLabel.text = Crank.ToString();
        MrankLabel.text = Mrank.ToString();
        TrankLabel.text = Trank.ToString();
    }

    void ClearPvpWin()
    {

        CrankLabel.gameObject.SetActive(false);
        TrankLabel.gameObject.SetActive(false);
        MrankLabel.gameObject.SetActive(false);

        GoldLabel.gameObject.SetActive(false);
        WinPointlLabel.gameObject.SetActive(false);

        ExitButton4.SetActive(false);

        Arrow3.SetActive(false);

    }

    //--------------掉落物------------------
    public GameObject[] Treasures;
    //掉落数量
    private int _treasuresNum = 0;

    public void DropTreasure(HeroManager hero)
    {
        // Each call fills the next chest slot. Calls stop once six are used or once the drop list
        // runs out; with three drops, the fourth and later calls do nothing.
        if (_treasuresNum > 5)
        {
            return;
        }
        // Treasures needs at least six entries, since indices 0–5 can be used.
        if (_treasuresNum >= DataSource.DropFightCards.Count)
        {
            return;
        }

        var temp = Treasures[_treasuresNum].GetComponent<Treasure>();

        var item = DataSource.DropFightCards[_treasuresNum];

        // TalentPoint and Diamond show Singlecount rather than count, and only Frag passes true as
        // the second argument. A type with no case here skips SetItem but is still animated and
        // marked set.
        switch (item.Type)
        {
            case DataSource.DropFightCard.RewaedType.Frag:
                temp.SetItem(item.strName, true, false, item.count, item.MyHeroConfig.ShowValue);
                break;

            case DataSource.DropFightCard.RewaedType.Soul:
                temp.SetItem(item.strName, false, false, item.count, 0);
                break;

            case DataSource.DropFightCard.RewaedType.Card:
                temp.SetItem(item.strName, false, false, item.count, item.MyHeroConfig.ShowValue);
                break;

            case DataSource.DropFightCard.RewaedType.LiLianbi:
                temp.SetItem(item.strName, false, false, item.count, 0);
                break;

            case DataSource.DropFightCard.RewaedType.TalentPoint:
                temp.SetItem(item.strName, false, false, item.Singlecount, 0);
                break;

            case DataSource.DropFightCard.RewaedType.TalentBook:
                temp.SetItem(item.strName, false, false, item.count, 0);
                break;

            case DataSource.DropFightCard.RewaedType.Diamond:
                temp.SetItem(item.strName, false, false, item.Singlecount, 0);
                break;
        }
        // The chest flies from the hero's position. Setting the global wait flag keeps it raised
        // until AutoOpen or MustAutoOpen clears it.
        temp.GoAni(hero.Transform.position);
        temp.BSet = true;
        DataSource.BWaitToOpenTreasure = true;
        _treasuresNum++;
    }

    /// <summary>
    /// Must be called between battles so the next drop starts at slot 0 again.
    /// </summary>
    public void ResetDropTreasure()
    {
        _treasuresNum = 0;
    }

    public void AutoOpen()
    {
        Debug.Log("打开宝箱啊擦擦擦！！！擦擦擦擦擦擦擦擦擦！！！");
        // Opens every set, unopened chest in one pass. The wait flag is cleared only if at least
        // one chest was opened.
        for (int i = 0; i < Treasures.Length; ++i)
        {
            var t = Treasures[i].GetComponent<Treasure>();
            if (t.BSet && !t.BOpen)
            {
                t.AutoOpen();
                DataSource.BWaitToOpenTreasure = false;
            }
        }
    }

    /// <summary>
    /// Same as AutoOpen, delayed by timer seconds.
    /// </summary>
    public IEnumerator AutoOpenDalay(float timer)
    {
        yield return new WaitForSeconds(timer);
        AutoOpen();
    }

    /// <summary>
    /// After a 1-second wait, opens one chest per 0.2-second tick. The loop ends, and clears the
    /// wait flag, only once every set chest reports BOpen.
    /// </summary>
    public IEnumerator MustAutoOpen()
    {
        yield return new WaitForSeconds(1.0f);

        while (true)
        {
            bool ballopen = true;
            for (int i = 0; i < Treasures.Length; ++i)
            {
                var t = Treasures[i].GetComponent<Treasure>();
                if (!t.BOpen && t.BSet)
                {
                    ballopen = false;
                    t.AutoOpen();
                    break;
                }
            }
            if (ballopen)
            {
                DataSource.BWaitToOpenTreasure = false;
                break;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Switches off input on every reward slot at once.
    /// </summary>
    public void CloseAllBoxCollider()
    {
        for (int i = 0; i < BoxColliders.Length; ++i)
        {
            BoxColliders[i].enabled = false;
        }
    }

    /// <summary>
    /// Enables every collider, including slots that SetItem left unused.
    /// </summary>
    public void OpenAllBoxCollider()
    {
        for (int i = 0; i < BoxColliders.Length; ++i)
        {
            BoxColliders[i].enabled = true;
        }
    }
}
