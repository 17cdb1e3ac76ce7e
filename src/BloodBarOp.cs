/*
 * Shows a hero's health bar above the hero briefly after each HP change, then fades it out. Setup
 * links the bar to a HeroManager and RoleData and hides it. BarChange shows the bar, snaps or
 * tweens the fill to the new HP ratio, and starts Follow and Disappear. The state c (the last
 * ratio shown) and _bBarNotMove carry between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BloodBarOp : MonoBehaviour
{
    public RoleData RoleData;
    public UISeat MyUiSeat;
    public UISlider UiSlider;
    public Transform MyHeroTransform;
    public HeroManager Myhero;
    public UISprite FrontUiSlider;
    public UISprite BackUiSlider;
    public UISprite UiHpSprite;
    public TweenAlpha MyTweenAlpha;

    private int _count = 0;

    public Transform Transform;
    public GameObject GameObject;

    private bool _bBarNotMove = false;
    private float c = 1;
    private float s = 0.999f;
	/// <summary>
	/// Hero IDs for which SetAngerBar leaves the seat's anger value alone.
	/// </summary>
	private List<string> ExcludeList = new List<string>();


    void Awake()
    {
        GameObject = gameObject;
        Transform = transform;

		DoExcludeList();
    }

	private void DoExcludeList()
	{
		this.ExcludeList = new List<string>(){"40125","40126","40127","40128","40129","40130","40131","40132","40133"};
	}

    public void Setup(RoleData roleData,HeroManager hero)
    {
        MyHeroTransform = hero.Transform;
        Myhero = hero;

        this.RoleData = roleData;
        if (null != roleData)
        {
            UiHpSprite = roleData.UiHpBloodBar;
        }

		GameObject.SetActive(false);
    }
	
    public void BarChange()
    {
		Transform.position = MyHeroTransform.position + new Vector3(0, 6.5f, 0);
        // If the bar was hidden, this runs OnEnable at once, which sets _bBarNotMove and starts a
        // Follow. The StopAllCoroutines below stops that Follow before a fresh Follow and
        // Disappear start.
        GameObject.SetActive(true);
        // Cancelling here restarts the fade timer and drops any unfinished fill tween, so rapid
        // hits don't stack coroutines or tweens.
        StopAllCoroutines();
        LeanTween.cancel(GameObject);
		StartCoroutine(Follow());
        StartCoroutine(Disappear());


        // The float cast avoids integer division; for example Hp 30 of HpMax 120 gives 0.25.
        s = (float)RoleData.Hp / RoleData.HpMax;

        if (_bBarNotMove)
        {
            BarValue(s);
        }
        else
        {
            // Slides the fill from the last ratio c to s over 0.3 seconds, calling BarValue by
            // name each step and CheckDie at the end.
            LeanTween.value(GameObject, "BarValue", c, s, 0.3f, new object[] { "ease", LeanTweenType.linear
                                                                          , "onCompleteTarget", GameObject
                                                                          , "onComplete"      , "CheckDie" });
        }
        
        _bBarNotMove = false;
        c = s;

    }

    public void BarDisappear()
    {
        LeanTween.cancel(gameObject);
        StopAllCoroutines();
        GameObject.SetActive(false);
    }

    public void BarRemove()
    {
        if(GameObject.activeSelf)
        {
            LeanTween.cancel(gameObject);
            UiHpSprite.fillAmount = 0;
        }
        GameObject.SetActive(false);
    }

    private void BarValue(float val)
    {
        UiSlider.value = val;
        if (null != UiHpSprite)
        {
            UiHpSprite.fillAmount = val;
        }
    }

    /// <summary>
    /// Resets the alpha tween to its start, waits one second, then fades alpha to 0 over one
    /// second.
    /// </summary>
    IEnumerator Disappear()
    {
        MyTweenAlpha.ResetToBeginning();
        MyTweenAlpha.enabled = false;
        yield return new WaitForSeconds(1f);
        TweenAlpha.Begin(GameObject, 1.0f, 0).steeperCurves = true;
    }

    public void SetAngerBar()
    {
        if (MyUiSeat && !ExcludeList.Contains(RoleData.HeroId))
        {
            MyUiSeat.SetAngryValue();
        }
    }

    public void DisappearFinish()
    {
        StopAllCoroutines();
        GameObject.SetActive(false);
    }

    /// <summary>
    /// Reached through the tween's onComplete; it zeroes the fill and hides the bar only when HP is
    /// 0 or below.
    /// </summary>
    private void CheckDie()
    {
        if (RoleData.Hp <= 0)
        {
            LeanTween.cancel(GameObject);
            StopAllCoroutines();
            if (null != UiHpSprite)
            {
                UiHpSprite.fillAmount = 0;
            }
            GameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Makes the next BarChange snap to the new ratio instead of tweening from the one shown
        // before the bar was hidden.
        _bBarNotMove = true;
        StartCoroutine(Follow());
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Moves the bar to the hero once per frame, scaling the offset by the hero's height scale. It
    /// exits at once if no hero transform is set, and stops once the hero is reported dead.
    /// </summary>
    IEnumerator Follow()
    {
        if(!MyHeroTransform)
        {
            yield break;
        }
        while (true)
        {
            //如果排序发生变化,则偏移量也要变化
            yield return null;
            if(SkillTool.CheckHeroDie(Myhero))
            {
                yield break;
            }
            Transform.position = MyHeroTransform.position + new Vector3(0f,MyHeroTransform.localScale.y * 6.5f,0f);
        }
    }
}
