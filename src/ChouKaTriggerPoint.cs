/*
 * Prints a fixed debug message whenever a collider enters this trigger.
 */
using UnityEngine;

/// <summary>
/// 主要用于抽卡界面的触发设定.
/// </summary>
public class ChouKaTriggerPoint : MonoBehaviour
{
    void OnTriggerEnter(Collider target)
    {
        print("sdfsdfds");
    }
}
