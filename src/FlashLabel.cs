/*
 * Animates a pooled floating combat number. A StarAni method picks the label's gradient and
 * punch-scales it over TimePunch, and when that finishes FRise starts Rise. Rise waits 0.1
 * seconds, then fades alpha from 1 to 0 along the Disappear curve over TimeDisapper while moving
 * the label upward every frame. When the fade ends, DestroySelf stops the movement, restores scale
 * and alpha and returns the object to the "FlashLabel" pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FlashLabel : MonoBehaviour
{
    public UILabel MyLabel;
    public Color WhiteColor;
    public Color NorColorTop;
    public Color NorColorBottom;
    public Color ProColorBottom;
    public Color CriColorBottom;
    public Color CriColorTop;
    public Color CriOutColor;
    public Color ReColor;
    public Color SkillColor;
    //外部参数
    public Vector3 PunchScaleNormal;
    public Vector3 PunchScaleCri;
    public Vector3 PunchScaleCriLabel;
    public float TimePunch;
    public float SpeedRise;
    public float TimeDisapper;
    public Transform Transform;
    public GameObject GameObject;
    //动画曲线
    public AnimationCurve Disappear;

    void Awake()
    {
        // Overwrites any inspector values with this object's own transform and GameObject, which
        // all the tweens and the pool return use.
        Transform = transform;
        GameObject = gameObject;
    }
    //清除数据
    void Reset()
    {
        // Puts back the starting size and full opacity, so a label reused from the pool punches
        // and fades from the same state.
        Transform.localScale = new Vector3(0.069f, 0.069f, 1);
        MyLabel.alpha = 1f;
    }

    void AValue(float v)
    {
        // Receives each alpha value from the fade tween started in Rise, which calls it by name.
        MyLabel.alpha = v;
    }

    void FRise()
    {
        StartCoroutine(Rise());
    }

    IEnumerator Rise()
    {
        yield return new WaitForSeconds(0.1f);
        LeanTween.value(GameObject, "AValue", 1, 0, TimeDisapper,
            new object[] { "ease", Disappear, "onCompleteTarget", GameObject, "onComplete", "DestroySelf" });
        while (true)
        {
            // Moves SpeedRise units per second whatever the frame rate; with SpeedRise 2 at 60 fps
            // each frame adds about 0.033. The loop never exits on its own and ends only when
            // DestroySelf stops all coroutines.
            Transform.Translate(0, SpeedRise * Time.deltaTime, 0);
            yield return null;
        }
    }
    void SetNorData()
    {
        MyLabel.gradientTop = NorColorTop;
        MyLabel.gradientBottom = NorColorBottom;
    }
    void SetCriData()
    {
        MyLabel.gradientTop = CriColorTop;
        MyLabel.gradientBottom = CriColorBottom;
        // Only the crit style sets the outline colour; the other Set methods leave effectColor as
        // it was.
        MyLabel.effectColor = CriOutColor;
    }
    void SetCriAndProData()
    {
        
        MyLabel.gradientTop = WhiteColor;
        MyLabel.gradientBottom = ProColorBottom;
    }
    void SetProData()
    {
        MyLabel.gradientTop = WhiteColor;
        MyLabel.gradientBottom = ProColorBottom;
    }
    void SetSkillData()
    {
        MyLabel.gradientTop = WhiteColor;
        MyLabel.gradientBottom = SkillColor;
    }
    
    void SetRecoverData()
    {
        MyLabel.gradientTop = WhiteColor;
        MyLabel.gradientBottom = ReColor;
    }
    void DestroySelf()
    {
        StopAllCoroutines();
        Reset();
        Breed.Instance().Get("FlashLabel").Unspawn(GameObject);
    }

    public void StarAni_Nor()
    {
        SetNorData();
        LeanTween.scale(GameObject, PunchScaleNormal, TimePunch).setOnComplete(FRise);;
    }
    public void StarAni_Pro()
    {
        SetProData();
        LeanTween.scale(GameObject, PunchScaleNormal, TimePunch).setOnComplete(FRise);;
    }
    public void StarAni_Cri()
    {
        SetCriData();

        LeanTween.scale(GameObject, PunchScaleCri, TimePunch).setOnComplete(FRise);;
    }

    public void StarAni_CriAndPro()
    {
        SetCriAndProData();
        LeanTween.scale(GameObject, PunchScaleCri, TimePunch).setOnComplete(FRise);;
    }

    public void StarAni_Skill()
    {
        SetSkillData();

        LeanTween.scale(GameObject, PunchScaleNormal, TimePunch).setOnComplete(FRise);;
    }

    public void StarAni_SkillCri()
    {
        SetSkillData();

        LeanTween.scale(GameObject, PunchScaleCri, TimePunch).setOnComplete(FRise);;
    }

    public void StarAni_RecoverHp()
    {
        SetRecoverData();

        LeanTween.scale(GameObject, PunchScaleNormal, TimePunch).setOnComplete(FRise);;
    }

    public void StarAni_SkillBuff()
    {
        // Sets no colours, so the label keeps whatever gradient it last had.
        LeanTween.scale(GameObject, PunchScaleCri, TimePunch).setOnComplete(FRise);;
    }

    public void SetValue(string val)
    {
        MyLabel.text = val;
    }

    public void PreLoad()
    {
        MyLabel.text = "PreLoad";
        LeanTween.scale(GameObject, PunchScaleNormal, TimePunch).setOnComplete(FRise);;
    }
}
