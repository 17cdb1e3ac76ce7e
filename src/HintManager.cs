using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// Prompts on the formation screen. A prompt with a jump offers to open the bag or the prop shop.
/// </summary>
public class HintManager : MonoBehaviour
{
    public enum JumpType
    {
        None,
        Bag,
        Shop
    }

    public void Hint(string message, JumpType jump)
    {
        if (jump == JumpType.None)
        {
            UITool.ShowFloatMsg(message);
            return;
        }
        MsgBox.Instance.Show(delegate(bool result)
        {
            if (!result)
            {
                return;
            }
            if (jump == JumpType.Bag)
            {
                Facade.Instance.SendNotification("OPEN_CHARACTAR", CharactarView.Tab.Bag);
            }
            else
            {
                Facade.Instance.SendNotification("OPEN_STORE", (int)StoreView.Tab.Prop);
            }
        }, "提示", message, "前往", "取消");
    }
}
