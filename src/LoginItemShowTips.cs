using UnityEngine;

public class LoginItemShowTips : MonoBehaviour
{
    public UISprite Logo;

    public UISprite ItemSprite;

    public GameObject tips;

    void Awake()
    {
        // These are static EasyTouch events, so a touch anywhere fires these handlers. They are
        // removed again in OnDestroy.
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }
    void Start()
    {

    }

    private void On_TouchStart(Gesture ob)
    {
        print("开始按");
    }

    private void On_TouchDown(Gesture ob)
    {
        if (ob.pickObject == null || !ob.pickObject.transform.IsChildOf(transform))
        {
            return;
        }
        print("按下");
        ItemSprite.spriteName = Logo.spriteName;
        print("图片名字是" + Logo.spriteName);
        tips.SetActive(true);
    }


    /// <summary>
    /// Releasing hides the tip and clears the copied sprite name.
    /// </summary>
    private void On_TouchUp(Gesture ob)
    {
        print("放开");
        tips.SetActive(false);
        ItemSprite.spriteName = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
