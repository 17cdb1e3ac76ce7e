/*
 * Plays the fly-up animation of one dropped card at a target's position. Setup stores the target
 * and hides the object. Animation shows it there with smoke, punches the card's scale, and tweens
 * it sideways and upward. When the rise ends, Invoke calls chain Effect, then Disappear (star
 * burst, further rise and fade), then DestroySelf, which hides the star, sprite and smoke but
 * leaves the object itself active.
 */
using UnityEngine;

public class DropCard : MonoBehaviour { 
    
    //卡片整体
    public GameObject Card;
    //烟
    public GameObject Smoke;
    //特效
    public GameObject Star;
    //卡图
    public UISprite UISprite;
    
    private float _y;

    //卡片飞行
    public AnimationCurve AnimationCurve;
    public AnimationCurve AnimationCurveX;

    private GameObject _target;

    /// <summary>
    /// Restores alpha, since the fade in Disappear leaves it at 0 and a reused card would otherwise
    /// start invisible.
    /// </summary>
    private void OnEnable()
    {
        if (UISprite != null)
        {
            UISprite.alpha = 1;
        }
    }


    public void Setup(GameObject target)
    {
        _target = target;
       gameObject.SetActive(false);
    }
    public void Animation()
    {
        transform.position = _target.transform.position;
        gameObject.SetActive(true);
        Smoke.SetActive(true);
        UISprite.enabled = true;
        // _y is 1.6 above the card's local start height; Disappear rises a further 2 from it.
        _y = Card.transform.localPosition.y + 1.6f;
        LeanTween.scale(Card, new Vector3(0.007f, 0.007f, 1), 1).setEase(LeanTweenType.punch);
        LeanTween.moveLocalX(Card, 6, 0.7f).setEase(AnimationCurveX);
        LeanTween.moveLocalY(Card, _y, 1.2f).setEase(AnimationCurve).setOnComplete(Effect);
    }
    void Effect()
    {
        // Invoke finds methods by name, so Disappear and DestroySelf must keep these names.
        Invoke("Disappear",0.6f);
    }
    void Disappear()
    {
        Star.SetActive(true);
        LeanTween.moveLocalY(Card, _y + 2, 2.5f).setOnComplete(Finish);
        // This value tween calls Value by name on each update, fading over the same 2.5 s as the
        // rise.
        LeanTween.value(gameObject, "Value", 1, 0, 2.5f);
    }
    void Value(float t)
    {
        UISprite.alpha = t;
    }

    void Finish()
    {
        Invoke("DestroySelf", 1);
    }

    void DestroySelf()
    {
        Star.SetActive(false);
        UISprite.enabled = false;
        Smoke.SetActive(false);
    }
}
