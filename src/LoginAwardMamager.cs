/*
 * Hides the tip panel showtips when the frame object is clicked, through an NGUI click listener
 * registered in Start.
 */
using UnityEngine;

public class LoginAwardMamager : MonoBehaviour
{
    public GameObject showtips;
    public UISprite showtipsLogo;
    public UILabel showtipsLabel1;
    public UILabel showtipsLabel2;
    public UILabel showtipsLabel3;
    public UILabel showtipsAmount;
    public UILabel showtipsTimes;
    public GameObject frame;
    public GameObject btnQd;
    public UILabel ShowtipsUiLabel3;

    void Start()
    {
        // UIEventListener.Get adds or reuses the listener on frame, and assigning onClick replaces
        // any earlier handler.
        UIEventListener.Get(frame).onClick = OnClcikShowTips;
    }

    private void OnClcikShowTips(GameObject ob)
    {
        showtips.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
    }
}
