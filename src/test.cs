/*
 * Scratch harness whose methods run from the component's context menu in the Inspector. test2
 * requests the diamond shop list and opens the new shop. TestString prints a split result.
 * TestNull sorts strings by length and logs them.
 */
using UnityEngine;
using System.Collections.Generic;

//test脚本
public class test : MonoBehaviour {
	void Start () {
      
	}
    void OnGUI()
    {
       

    }
    [ContextMenu("test2")]
    void test2()
    {
        
        Debug.Log("打开新商店界面");
        UITool.ShowLoading(true);
        // The loading indicator is hidden and OPEN_NEWSHOP is sent only when a list arrives.
        Cmds1.GetShopItemList(ShopItemType.DiamondNum, delegate(ShopItemListConfig param)
        {
            if (param != null)
            {
                UIDataManager.Instance.ShopItemListConfig = param;
                UITool.ShowLoading(false);
                PureMVC.Patterns.Facade.Instance.SendNotification("OPEN_NEWSHOP");
            }
        }
        );
      
    }

    [ContextMenu("TestString")]
    void TestString()
    {
        string str = "           我擦，    ，            我不擦！";

        // Splitting on full-width commas and spaces with RemoveEmptyEntries leaves two tokens,
        // "我擦" and "我不擦！".
        string[] array = str.Split(new string[] { "，", " "}, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (var item in array)
        {
            print(item);
        }
    }

    [ContextMenu("TestNull")]
    void TestNull()
    {
        List<string> list = new List<string>() { "dsajdsajdkjsadjals", "hello", "dsjakdsadk", "a", "dsahjdhasjkhdjsadakdhsalhfhksfh" };

        // Comparing b to a sorts by descending length, so the 31-character string comes first and
        // "a" last; the count logged is 5.
        list.Sort((a, b) => { return b.Length.CompareTo(a.Length); });

        foreach (var item in list)
        {
            if (!string.IsNullOrEmpty(item))
            {
                Debug.Log(item);
            }
        }
        Debug.Log(list.Count);
    }
}
