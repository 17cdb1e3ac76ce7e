/*
 * Places one tooltip beside a pressed UI object. Card-type configs go to the card tooltip, and
 * anything else is cast to string for the plain-text tooltip. updateTips fills the chosen view and
 * records its size. reSizePosition then converts the object's screen position to the 1280×720
 * layout and applies the offset, and checkDistance keeps the result on screen unless a custom
 * offset was given. initView must run before any other call.
 */
using UnityEngine;
public class TipsView
{
    const float ScreenWidth = 1280;
    const float ScreenHeight = 720;
    CardItemTipsView CcardItemTipsView;

    NormalTipView normalTipView;
    GameObject mGo;
    GameObject displayObj;
    private BaseView curShowView;
    float moveX;
    float moveY;
    float tipHeight;
    float tipWidth;
    Vector3 distanceVerce3;

    public TipsView()
    {

    }

    public void initView()
    {
        mGo = UITool.FindUIGameObject("Tips", UITool.PanelType.Center);
        CcardItemTipsView = new CardItemTipsView(mGo.transform.Find("CarItemTips").gameObject);
        normalTipView = new NormalTipView(mGo.transform.Find("NormalTips").gameObject);
    }

    public void showTips(object vo, GameObject display, Vector3 postion)
    {
        updateTips(vo, display, postion, true);
        // Fills and positions the tooltip before enabling the root object.
        NGUITools.SetActive(mGo, true);
    }

    public void updateTips(object vo, GameObject display, Vector3 postion, bool isShowTip = false)
    {

        distanceVerce3 = postion;

        Log.Cly(postion.x + "------------" + postion.y);
        displayObj = display;

        if (vo is HeroConfig|| vo is FragmentConfig||vo is KillBookConfig || vo is ZhuLingStoneConfig)
        {
           
            curShowView = CcardItemTipsView;
            if (isShowTip)
            {
                CcardItemTipsView.Show(true);
            }
            if (vo is HeroConfig)
            {
                CcardItemTipsView.SetVO((HeroConfig)vo);
            }
            else if(vo is FragmentConfig)
            {
                CcardItemTipsView.SetVO((FragmentConfig)vo);
            }
            else if (vo is KillBookConfig)
            {
                CcardItemTipsView.SetVO((KillBookConfig)vo);
            }
            else if (vo is ZhuLingStoneConfig)
            {
                CcardItemTipsView.SetVO((ZhuLingStoneConfig)vo);
            }
            tipHeight = CcardItemTipsView.getHeight();
            tipWidth = CcardItemTipsView.getWidth();


            moveY = tipHeight;

        }
        else
        {
            curShowView = normalTipView;
            normalTipView.content = (string)vo;
            if (isShowTip)
            {
                normalTipView.Show(true);
            }
            
            tipWidth = normalTipView.getWidth();
            tipHeight = normalTipView.getHeight();

            // This works out to 100 for the plain tooltip.
            moveY = tipHeight - (tipHeight - 100);
        }
        moveX = tipWidth;
        reSizePosition();
    }

    private void reSizePosition()
    {
        // Takes the collider's y size as itemWidth and its x size as itemHeight.
        float itemWidth = displayObj.GetComponent<BoxCollider>().size.y;
        float itemHeight = displayObj.GetComponent<BoxCollider>().size.x;

        moveY = moveY + itemWidth;
        // Shifts the tooltip left by half the width difference: a 300-wide tooltip over a collider
        // 100 in x shifts by 100.
        moveX = (moveX - itemHeight) / 2;
        Vector3 transPosition = UITool.UIcamere.camera.WorldToScreenPoint(displayObj.transform.position);
        // Screen pixels are scaled into the 1280×720 layout: on a 1920-wide screen, a point at x
        // 960 becomes 640 before the shift.
        Vector3 tranform = new Vector3(transPosition.x * (ScreenWidth / Screen.width) - moveX, transPosition.y * (ScreenHeight / Screen.height) - moveY, 0);
        Vector3 param = new Vector3(tranform.x+ distanceVerce3.x, tranform.y+ distanceVerce3.y, 0);
        Debug.Log(param);
        Log.Cly(tranform.x + " " + tranform.y);
        // A non-zero offset on both axes, or an x offset past 1280, places the tooltip exactly as
        // computed; otherwise the position is clamped.
        if(distanceVerce3.x != 0 && distanceVerce3.y != 0 || distanceVerce3.x > ScreenWidth)
        {
            curShowView.cachedGO.transform.localPosition = param;
        }
        else
        {
            curShowView.cachedGO.transform.localPosition = checkDistance(param);
        }
    }

    Vector3 checkDistance(Vector3 parame)
    {
        Log.Cly("checkDistance--------");
        float itemWidth = displayObj.GetComponent<BoxCollider>().size.y;
        float itemHeight = displayObj.GetComponent<BoxCollider>().size.x;
        float changeX = ScreenWidth / Screen.width;
        float changeY = ScreenHeight / Screen.height;
        Vector3 result = parame;

        // Keeps x between 0 and 1280 minus the tooltip width.
        if (result.x < 0)
        {
            result.x = 0;
        }

        if (result.x + tipWidth > ScreenWidth)
        {
            result.x = ScreenWidth - tipWidth;
        }

        // Vertically, the tooltip is moved by its height plus the item size rather than clamped to
        // an edge.
        if (result.y < 0)
        {
            result.y = tipHeight + itemWidth;
        }
        if (result.y > ScreenHeight - tipHeight)
        {
            result.y = result.y - tipHeight - itemWidth;
        }
        return result;
    }

    public void CloseTips()
    {
        curShowView.Show(false);
    }

}
