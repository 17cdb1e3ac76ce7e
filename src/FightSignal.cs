/*
 * Drives one Spine SkeletonAnimation as a fight-result overlay: each play method activates the
 * object, moves it to a fixed or inspector-set spot, resets timeScale to 1 and starts an animation
 * on track 0. The overlay is hidden later either by the Complete handler, which PlayBegin
 * subscribes, or by a delayed Invoke, while some PvP results freeze after 0.8 seconds instead.
 * Awake caches the transform, so it must run before any method that moves _transform.
 */
using UnityEngine;
using Spine;

public class FightSignal : MonoBehaviour
{
    public SkeletonAnimation SkeletonAnimation;
    public GameManager GameManager;
    /// <summary>
    /// Only x and y of AniPos and PvpPos are used; z is forced to 0 when the overlay is placed.
    /// </summary>
    public Vector3 AniPos;
    public Vector3 PvpPos;
    private Transform _transform;

    private GameObject _gameObject;

    void Awake()
    {
        _gameObject = gameObject;
        _transform = transform;
    }

    /// <summary>
    /// Hooked to Spine's Complete event: any finished animation except "fail", "win" and "win2"
    /// hides the object, so those stay on screen.
    /// </summary>
    private void Complete(AnimationState state, int trackindex, int loopcount)
    {
        if (SkeletonAnimation.AnimationName != "fail" && SkeletonAnimation.AnimationName != "win"
            && SkeletonAnimation.AnimationName != "win2")
        {
            _gameObject.SetActive(false);
        }
    }

    public void PlayBegin()
    {
        if (SkeletonAnimation)
        {
            // Subscribed only here, so the Complete auto-hide applies only after PlayBegin has run
            // at least once.
            SkeletonAnimation.state.Complete += Complete;
        }
        gameObject.SetActive(true);
        SkeletonAnimation.AnimationName = "begin";
    }

    public void BossFail()
    {
        gameObject.SetActive(true);
        _transform.localPosition = new Vector3(0, 0, 0);
        // Restores playback, since SetWinStop may have left timeScale at 0 and the new animation
        // would otherwise stay frozen.
        SkeletonAnimation.timeScale = 1;
        SkeletonAnimation.state.SetAnimation(0, "jieshu", false);
    } 

    private void SetDis()
    {
        gameObject.SetActive(false);
    }
    public void PlayFail()
    {
        gameObject.SetActive(true);
        _transform.localPosition = new Vector3(0, 3800, 0);
        SkeletonAnimation.timeScale = 1;
        SkeletonAnimation.state.SetAnimation(0, "fail", false);
    }
    public void PlayWin()
    {
        Debug.Log("[dalnotor:g]PlayWin");
        AudioController.Play("Ui_victory", AudioTool.soundVolume);
        gameObject.SetActive(true);
        _transform.localPosition = new Vector3(AniPos.x,AniPos.y,0);
        SkeletonAnimation.timeScale = 1;
        SkeletonAnimation.state.SetAnimation(0, "win", false);
        // Queues the looping "win2" after "win" ends; Complete ignores both, so the overlay
        // stays up.
        SkeletonAnimation.state.AddAnimation(0,"win2",true,0);
    }

    public void PlayPvpWin()
    {
        AudioController.Play("Ui_victory", AudioTool.soundVolume);
        gameObject.SetActive(true);
        _transform.localPosition = new Vector3(PvpPos.x, PvpPos.y, 0);
        SkeletonAnimation.timeScale = 1;
        SkeletonAnimation.state.SetAnimation(0, "lishizuigao", false);
        // Invoke finds SetWinStop by name and calls it 0.8 seconds later, freezing the pose
        // mid-animation rather than hiding the overlay.
        Invoke("SetWinStop", 0.8f);
    }


    public void PlayPvpNormalWin()
    {
        AudioController.Play("Ui_victory", AudioTool.soundVolume);
        gameObject.SetActive(true);
        _transform.localPosition = new Vector3(PvpPos.x, PvpPos.y, 0);
        SkeletonAnimation.timeScale = 1;
        SkeletonAnimation.state.SetAnimation(0, "win", false);
        SkeletonAnimation.state.AddAnimation(0, "win2", true, 0);
    }

    public void PlayPvpFail()
    {
        gameObject.SetActive(true);
        _transform.localPosition = new Vector3(PvpPos.x,PvpPos.y,0);
        SkeletonAnimation.timeScale = 1;
        SkeletonAnimation.state.SetAnimation(0, "fail", false);
        Invoke("SetWinStop", 0.8f);
    }
    public void PlayBossWin()
    {
        gameObject.SetActive(true);
        AudioController.Play("Ui_victory", AudioTool.soundVolume);
        gameObject.SetActive(true);
        _transform.localPosition = new Vector3(0, 0, 0);
        SkeletonAnimation.timeScale = 1;
        SkeletonAnimation.state.SetAnimation(0, "win", false);
        // Hides the overlay 2 seconds after the win starts through DeSelf, because the Complete
        // handler leaves "win" visible.
        Invoke("DeSelf", 2);
    }
    void DeSelf()
    {
        gameObject.SetActive(false);
    }

    void SetWinStop()
    {
        // A timeScale of 0 stops the skeleton's time and holds the current frame until a play
        // method sets it back to 1.
        SkeletonAnimation.timeScale = 0;
    }
}
