using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random nicks of at most four characters (the login limit): a surname and a given name for the
/// role's sex. ClearNames must be called when the sex changes.
/// </summary>
public static class RandomName
{
    private static readonly string[] surnames = { "赵", "钱", "孙", "李", "周", "吴", "郑", "王", "刘", "张", "陈", "杨", "黄", "马", "诸葛", "司马" };
    private static readonly string[] maleNames = { "云", "飞", "超", "羽", "备", "亮", "瑜", "权", "子龙", "孟起", "伯约", "文远", "仲谋", "翼德" };
    private static readonly string[] femaleNames = { "婵", "香", "姬", "乔", "瑶", "月", "英", "貂", "小乔", "月英", "文姬", "玲绮", "星彩", "银屏" };

    private static List<string> names = new List<string>();

    /// <summary>
    /// Puts a name that has not come up since the last ClearNames into input.
    /// </summary>
    public static void GetName(UIInput input)
    {
        if (names.Count == 0)
        {
            string[] givenNames = UIDataManager.Instance.role.Sex ? femaleNames : maleNames;
            foreach (string surname in surnames)
            {
                foreach (string givenName in givenNames)
                {
                    names.Add(surname + givenName);
                }
            }
        }
        int index = Random.Range(0, names.Count);
        input.value = names[index];
        names.RemoveAt(index);
    }

    public static void ClearNames()
    {
        names.Clear();
    }
}
