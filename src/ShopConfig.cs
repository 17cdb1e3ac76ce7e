/*
 * Describes a shop item whose price depends on how often it has been bought. Prices are stored as
 * a range string, and the item effect is stored as a name(value) string.
 */
using System;
using ProtoBuf;


/// <summary>
/// 商店类表
/// </summary>
[ProtoContract]
public class ShopConfig : ConfigBaseItem
{
    /// <summary>
    /// 名字
    /// </summary>
    [ProtoMember(2)]
    public string name;

    /// <summary>
    /// 物品描述
    /// </summary>
    [ProtoMember(3)]
    public string GitSt;

    [ProtoMember(4)]
    public string desc;

    [ProtoMember(5)]
    public string priceSt;

    /// <summary>
    /// 当前购买次数价格
    /// </summary>
    public int currPrice
    {
        get
        {
            // _id must parse as a BuyShopItemType, and the role must hold a buy-times record for
            // it; otherwise Enum.Parse or the dictionary lookup throws.
            BuyShopItemType shopType = (BuyShopItemType)System.Enum.Parse(typeof(BuyShopItemType),_id);
            int buynum = UIDataManager.Instance.role.RoleInfo.BuyTimesRecordsDic[shopType].CurrentTime;
            return GetCostByTimes(buynum);
        }
    }

    /// <summary>
    /// 根据购买次数次数获取价钱
    /// </summary>
    /// <returns></returns>
    public int GetCostByTimes(int buynum)
    {
        //提取出的[(1,3,50),(4,5,100),(6,100,200)]数组[]中两层(),()中最里层
        string[] strs = priceSt.Split(new string[] { "[(", "),(", ")]", "[（", "）]", "），（" }, StringSplitOptions.RemoveEmptyEntries);
        //提取出的1,3,50
        foreach (string str in strs)
        {
            string[] args = str.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
            int num1 = Convert.ToInt32(args[0]);
            int num2 = Convert.ToInt32(args[1]);
            int cost = Convert.ToInt32(args[2]);
            //防止第一次出现-1 负数范围
            if(buynum<0)
                buynum = 0;
            // buynum + 1 is the ordinal of the next purchase, and ranges are inclusive with the
            // first match winning. With [(1,3,50),(4,5,100),(6,100,200)] and buynum 3, the cost is
            // 100. A negative count is treated as 0.
            if (buynum + 1 >= num1 && buynum + 1 <= num2)
                return cost;
        }
        //找不到值抛出异常
        throw new Exception("购买次数不在范围内：" + (buynum + 1));
    }

    public string effect
    {
        get
        {
            if (!string.IsNullOrEmpty(GitSt))
            {
                // Splitting on ASCII or full-width parentheses turns "name(30)" into "name" and
                // "30"; effect takes the first piece and effectValue parses the second.
                string[] strs = GitSt.Split(new string[] { "(", ")","（","）" },StringSplitOptions.RemoveEmptyEntries);
                return strs[0];
            }
            return null;
        }
    }

    public int effectValue
    {
        get
        {
            if (!string.IsNullOrEmpty(GitSt))
            {
                string[] strs = GitSt.Split(new string[] { "(", ")", "（", "）" }, StringSplitOptions.RemoveEmptyEntries);
                return Convert.ToInt32(strs[1]);
            }
            return 0 ;
        }
    }
}
