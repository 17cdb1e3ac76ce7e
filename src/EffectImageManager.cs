/*
 * Plays the skill cut-in for a hero: a card portrait (Icon) rises and leaves vertically while a
 * name banner (Word) slides in and out horizontally. Setup loads the portrait and banner from a
 * RoleData. UiAnimation then starts the icon tween at once and the word tween 0.2 s later, placing
 * each on a side chosen by whether the owner is tagged "Player". Each animation is a chain of
 * LeanTween callbacks: move in, hold, move out, reset position. Optional alpha fades run as value
 * tweens on this GameObject. Start must run first, as it places both objects and caches their
 * UIPanels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EffectImageManager : MonoBehaviour
{

    public Camera MainCamera;
    public GameManager GameManager;

    public float IconTimeIn;
    public float IconTimeOut;
    public float WordTimeOut;
    public float WordTimeIn;

    public float IconKeepTime;
    public float WordKeepTime;

    public float IconDisTime;
    public float WordDisTime;

    public ImageEfIcon ImageEfIcon;

    public GameObject Word;
    public Vector3 WordStartPos;
    public Vector3 WordStartPos2;
    public Vector3 WordEndPos;

    public GameObject Icon;
    public Vector3 IconStartPos;
    public Vector3 IconStartPos2;
    public Vector3 IconEndPos;
    /// <summary>
    /// A hero whose HeroId is in this list still runs the icon tween, but the Icon object is
    /// deactivated, so only the banner shows.
    /// </summary>
    public List<string> BandIconHeros = new List<string> { "50001", "50002", "50003" };
    public float MoveDic;
    public AnimationCurve IconCurve;
    public AnimationCurve WordCurve;
    /// <summary>
    /// ComeBack flags send an element out to its negated start coordinate instead of back to where
    /// it came from; Dis flags add an alpha fade on the way out.
    /// </summary>
    public bool BWordComeBack = false;
    public bool BImageComeBack = false;
    public bool BWordDis = false;
    public bool BImageDis = false;
    private UIPanel _wordPanel;
    private UIPanel _iconPanel;
    private string _noWord = string.Empty;
    private Vector3 _startImagePos;
    private Vector3 _startWordPos;

    void Start()
    {
        Icon.transform.localPosition = IconStartPos;
        // Mirrored start positions for non-player owners come from negating x and overwrite any
        // Inspector value; for example, (-400, -300, 0) becomes (400, -300, 0).
        IconStartPos2 = new Vector3(-IconStartPos.x, IconStartPos.y, IconStartPos.z);
        Word.transform.localPosition = WordStartPos;
        WordStartPos2 = new Vector3(-WordStartPos.x, WordStartPos.y, WordStartPos.z);
        _wordPanel = Word.GetComponent<UIPanel>();
        _iconPanel = Icon.GetComponent<UIPanel>();
    }

    public void UiAnimation(HeroManager owner)
    {
        // Cancels tweens on this GameObject, which are the alpha fades. The move tweens live on
        // Icon and Word and are cancelled in the two GoAnimation methods.
        LeanTween.cancel(gameObject);
        GoAnimation_Icon(owner);
        StartCoroutine(SetWordAniDelay(owner));
    }

    private IEnumerator SetWordAniDelay(HeroManager owner)
    {
        yield return new WaitForSeconds(0.2f);
        GoAnimation_Word(owner);
    }

    public void Setup(RoleData data)
    {
        string id = data.HeroId;
        int heroQuality = data.Quality;
        // Quality 0 is shown as 5, and a first-card name at 4 is also raised to 5. For example, id
        // "1001" at quality 6 gives tier "3" and image "C10013".
        if (heroQuality == 0)
            heroQuality = 5;
        if (Config.GetIsFirstCardName(data.Name) && heroQuality == 4)
        {
            heroQuality = 5;
        }
        string imageName = "C" + id + DataSource.GetImageInfo(heroQuality);
        Icon.SetActive(true);
        Word.SetActive(true);
        ImageEfWord imageEfWord = Word.GetComponent<ImageEfWord>();
        imageEfWord.Setup(id);
        TextureManager.Instance.card.SetTexture(imageName, ImageEfIcon.Icon);//图集
        TestFight(imageName);
        ImageEfIcon.Setup();
    }
    /// <summary>
    /// Replaces the atlas texture only when "Card/" + name is missing from Resources, loading
    /// "CardTest/" + name instead.
    /// </summary>
    private void TestFight(string imageName)
    {
        Texture loadImage = Resources.Load("Card/" + imageName) as Texture;
        if (loadImage == null)
        {
            loadImage = Resources.Load("CardTest/" + imageName) as Texture;
            ImageEfIcon.Icon.mainTexture = loadImage;
        }
    }
    private void SetWordPanel(float val)
    {
        _wordPanel.alpha = val;
    }

    private void SetIconPanel(float val)
    {
        _iconPanel.alpha = val;
    }

    void GoAnimation_Icon(HeroManager owner)
    {
        if (owner.RoleData.tag == "Player")
        {
            Icon.transform.localPosition = IconStartPos;
            _startImagePos = IconStartPos;
            // The icon always rises to y 300 while keeping its own starting x.
            IconEndPos = new Vector3(_startImagePos.x, 300, 0);
        }
        else
        {
            Icon.transform.localPosition = IconStartPos2;
            _startImagePos = IconStartPos2;
            IconEndPos = new Vector3(_startImagePos.x, 300, 0);
        }

        LeanTween.cancel(Icon);

        Tween_IconIn();

        // Activation is set after the tween starts, so the icon moves even while it is hidden.
        Icon.SetActive(!BandIconHeros.Contains(owner.RoleData.HeroId));
    }


    void Tween_IconOut()
    {
        if (BImageComeBack)
        {
            // With BImageComeBack the icon leaves to the negated start y instead of returning to
            // it. Either way it first waits IconKeepTime, then snaps back to the start position
            // when done.
            LeanTween.moveLocalY(Icon, -_startImagePos.y, IconTimeOut).setOnComplete(Tween_IconResetPosition).setDelay(IconKeepTime).setEase(LeanTweenType.linear);
            // The fade has no delay, so it runs from the start of the hold rather than after it.
            if (BImageDis) { LeanTween.value(gameObject, SetIconPanel, 1, 0, IconDisTime); }
        }
        else
        {
            LeanTween.moveLocalY(Icon, _startImagePos.y, IconTimeOut).setOnComplete(Tween_IconResetPosition).setDelay(IconKeepTime).setEase(LeanTweenType.linear);
            if (BImageDis) { LeanTween.value(gameObject, SetIconPanel, 1, 0, IconDisTime); }
        }
    }
    void Tween_IconResetPosition()
    {
        Icon.transform.localPosition = _startImagePos;
    }

    void Tween_IconIn()
    {
        // First link of the icon chain: a rise eased by IconCurve over IconTimeIn, then
        // Tween_IconOut.
        LeanTween.moveLocalY(Icon, IconEndPos.y, IconTimeIn).setOnComplete(Tween_IconOut).setEase(IconCurve);
    }

    void AnimationEnd()
    {
    }

    void ResetAlpha()
    {
        // Stops any fade still running on this object and restores both panels to full alpha for
        // the next cut-in.
        LeanTween.cancel(gameObject);
        _wordPanel.alpha = 1;
        _iconPanel.alpha = 1;
    }

    void GoAnimation_Word(HeroManager owner)
    {
        if (owner.RoleData.tag == "Player")
        {
            Word.transform.localPosition = WordStartPos;
            _startWordPos = WordStartPos;
        }
        else
        {
            Word.transform.localPosition = WordStartPos2;
            _startWordPos = WordStartPos2;
        }
        // Cancelling Word's own tweens lets a new cut-in restart the banner while an earlier one
        // is still moving.
        LeanTween.cancel(Word);
        Tween_WorldIn();
        Word.SetActive(true);
    }

    void Tween_WorldIn()
    {
        // The skill sound plays as the banner starts sliding in, 0.2 s after UiAnimation.
        AudioController.Play("Attack_skill_01", AudioTool.soundVolume, 0.0f, 0.0f);
        // The banner moves on x only, to WordEndPos.x, eased with IconCurve.
        LeanTween.moveLocalX(Word, WordEndPos.x, WordTimeIn).setOnComplete(Tween_WordOut).setEase(IconCurve);
    }

    void Tween_WordOut()
    {
        if (BWordComeBack)
        {
            LeanTween.moveLocalX(Word, -_startWordPos.x, WordTimeOut).setOnComplete(Tween_WordResetPositon).setOnComplete(ResetAlpha).setDelay(WordKeepTime).setEase(LeanTweenType.linear);
        }
        else
        {
            LeanTween.moveLocalX(Word, _startWordPos.x, WordTimeOut).setOnComplete(Tween_WordResetPositon).setOnComplete(ResetAlpha).setDelay(WordKeepTime).setEase(LeanTweenType.linear);
        }
        // As with the icon, this fade starts at once and runs alongside the WordKeepTime hold.
        if (BWordDis) { LeanTween.value(gameObject, SetWordPanel, 1, 0, WordDisTime); }
    }

    void Tween_WordResetPositon()
    {
        Word.transform.localPosition = _startWordPos;
    }
}
