/*
 * Button handlers that reload the UI level and, once loading finishes, send a PureMVC notification
 * that opens either the store's card-draw tab or the character bag tab.
 */
using UnityEngine;
using PureMVC.Patterns;

public class BackToPlace : UnityEngine.MonoBehaviour
{

    /// <summary>
    /// 抽卡
    /// </summary>
    public void ToChouQU()
    {
        // Cleared before loading; the callback chooses the view to open.
        SceneControl.Instance.openLastView = false;
        SceneControl.Instance.LoadUILevel(CallBackToChouKa);
    }
    /// <summary>
    /// 强化
    /// </summary>
    public void ToQianghua()
    {
        SceneControl.Instance.openLastView = false;
        SceneControl.Instance.LoadUILevel(CallBackToQiangHua);
    }
    private void CallBackToQiangHua()
    {
        Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
    }
    private void CallBackToChouKa()
    {
        Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.GetCard);
    }
}
