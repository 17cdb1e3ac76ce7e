/*
 * A pooled critical-hit label. It is placed above a hero and punch-scaled with LeanTween; after
 * 0.1 s its alpha fades from 1 to 0 while it rises each frame. When the fade completes, alpha is
 * reset and the object goes back to the CriLabel pool. The two public entry points differ only in
 * the sprite name they set.
 */
using UnityEngine;
using System.Collections;

public class CriticalLabelManager : MonoBehaviour
{
    public UISprite UiSprite;

    public float TimePunch;//弹出时间
    public float TimeDisapper;//消失时间
    public float SpeedRise;//上升速度
    public Vector3 PunchScaleCri;

    public AnimationCurve Disappear;

    private Transform mTransform;
    private GameObject mGameObject;

    void Awake()
    {
        mTransform = transform;
        mGameObject = gameObject;
    }


    public void GoCritical(HeroManager target)
    {
        SetPos(target);
        UiSprite.spriteName = "普通暴击";
        GoAni();
    }

    public void GoCriticalSkill(HeroManager target)
    {
        SetPos(target);
        UiSprite.spriteName = "技能暴击";
        GoAni();
    }
    void SetPos(HeroManager target)
    {
        mTransform.localScale = new Vector3(0.045f, 0.045f, 1);
        mTransform.position = target.Transform.position;
        mTransform.position += new Vector3(-1.37f, 7.5f, 0);
    }

    void GoAni()
    {
        LeanTween.scale(mGameObject, PunchScaleCri, TimePunch).setOnComplete(FRise);
    }

    void FRise()
    {
        StartCoroutine(Rise());
    }

    IEnumerator Rise()
    {
        yield return new WaitForSeconds(0.1f);
        // AValue and DestroySelf are looked up by name through the options array, so renaming
        // either method silently stops the fade or the return to the pool.
        LeanTween.value(mGameObject, "AValue", 1f, 0f, TimeDisapper,
            new object[] { "ease", Disappear, "onCompleteTarget", mGameObject, "onComplete", "DestroySelf" });
        // The loop has no exit of its own; the label keeps rising for as long as this coroutine
        // runs.
        while (true)
        {
            mTransform.Translate(0, SpeedRise * Time.deltaTime, 0);
            yield return null;
        }
    }

    void AValue(float v)
    {
        UiSprite.alpha = v;
    }
    void DestroySelf()
    {
        // Alpha is restored before unspawning, so the next label taken from the pool starts fully
        // visible.
        Reset();
        Breed.Instance().Get("CriLabel").Unspawn(mGameObject);
    }
    void Reset()
    {
        UiSprite.alpha = 1f;
    }
}
