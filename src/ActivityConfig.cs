/*
 * Holds one activity's protobuf-serialized settings and decides whether its reward can be claimed
 * now and what it contains. IsRewardCanGet moves a private clock in ServerTime forward on each
 * read. It compares that clock's local "HH:mm" with every begin-end window in GetTime, and checks
 * LastGainRewardTime to spot a claim already made that day. Assigning any value to IsRewardCanGet
 * records the claim time. GetActivityReward parses the Rewards text into a RewardForShow, with
 * resources by label and cards and fragments counted into dictionaries.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

[ProtoContract]
public class ActivityConfig : ConfigBaseItem
{
    /// <summary>
    /// 活动的名称
    /// </summary>
    [ProtoMember(2)]
    public string Name { get; set; }
    /// <summary>
    /// 活动的标题
    /// </summary>
    [ProtoMember(3)]
    public string Title { get; set; }
    /// <summary>
    /// 活动的内容ds
    /// </summary>
    [ProtoMember(4)]
    public string Content { get; set; }
    /// <summary>
    /// 活动的开放的时间
    /// </summary>
    [ProtoMember(5)]
    public string OpenTime { get; set; }
    /// <summary>
    /// 活动的开放的日志
    /// </summary>
    [ProtoMember(6)]
    public int EffectiveDay { get; set; }
    /// <summary>
    /// 活动的领取的时间段
    /// </summary>
    [ProtoMember(7)]
    public string GetTime { get; set; }
    /// <summary>
    /// 活动的领取的奖励 三种资源 卡牌 碎片  这些为他人数据 
    /// </summary>
    [ProtoMember(8)]
    public string Rewards { get; set; }
    /// <summary>
    /// 活动的显示的ui类型 
    /// </summary>
    [ProtoMember(9)]
    public int UiType { get; set; }

    /// <summary>
    /// DateTime ticks of the last claim; 0 means never claimed and switches the getter to the
    /// window-only check.
    /// </summary>
    [ProtoMember(10)]
    public long LastGainRewardTime;

    [ProtoMember(11)]
    public string GetForStr;

    [ProtoMember(12)]
    public int Type;

    /// <summary>
    /// Not a ProtoMember, so it is not serialized; 0 makes the next read of IsRewardCanGet load
    /// serverTicks afresh.
    /// </summary>
    public long ServerTime;

    /// <summary>
    /// 返回的领取的状态
    /// </summary>
    public int IsRewardCanGet
    {
        // Returns 2 when a window is open and no claim was made today, 1 when a claim was made on
        // the current local date or later, and 0 otherwise. A match returns at once; otherwise
        // every entry of a claimed-today record sets isgetted.
        get
        {
            //第一次取服务端的时间 之后每次往后推一秒
            if (ServerTime == 0)
            {
                ServerTime = UIDataManager.Instance.serverTicks;
            }
            else
            {
                // Each later read adds one second, so the clock follows real time only if the
                // getter is read once a second; e.g. 09:59:59 becomes 10:00:00 on the next read.
                ServerTime = new DateTime(ServerTime).AddSeconds(1).Ticks;
            }

            //这里要进行一次修正如果当前的时间是本地的时间的话那么需要进行修正加上 8小时
            string nowStr = new DateTime(ServerTime).ToLocalTime().ToString("HH:mm");

            // new DateTime(ticks) has Unspecified kind, which ToLocalTime treats as UTC, so the
            // UTC ticks stored by the setter come back as local time.
            DateTime lastrwardtime = new DateTime(LastGainRewardTime).ToLocalTime();

            DateTime jinTianDateTime = new DateTime(ServerTime).ToLocalTime();

            bool isgetted = false;

            // GetTime holds windows such as "9:00-10:00;18:00-20:00", separated by an ASCII or
            // full-width semicolon; empty pieces are dropped. Each piece must hold a begin and an
            // end split by '-'.
            string[] times = GetTime.Split(new string[2] { ";", "；" }, StringSplitOptions.RemoveEmptyEntries);//会存在 多个

            foreach (string timsSt in times)
            {
                string[] dateTime = timsSt.Split(new string[1] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                string beginStr = dateTime[0];
                string endStr = dateTime[1];

                // PadLeft turns "9:00" into "09:00" so the string comparison orders times
                // correctly; with now "09:30" and window "9:00-10:00", "09:30" lies between
                // "09:00" and "10:00", and the end minute is inclusive.
                if (LastGainRewardTime == 0)
                {
                    //如果当前的时间已经过了 这个开始的时间
                    if (nowStr.CompareTo(beginStr.PadLeft(5, '0')) >= 0 && nowStr.CompareTo(endStr.PadLeft(5, '0')) <= 0)
                    {
                        return 2;
                    }
                }
                else
                {
                    //1  如果本次领取和上次领取的日志不是同一天 那么就说明已经超过过了一天 那么如果时间就可以领取了
                    bool isOneDay = jinTianDateTime.Date > lastrwardtime.Date;

                    // Compares calendar dates only; a claim at 23:00 yesterday and a check at
                    // 08:00 today count as different days.
                    if (isOneDay)
                    {
                        //如果当前的时间已经过了 这个开始的时间
                        if (nowStr.CompareTo(beginStr.PadLeft(5, '0')) >= 0 && nowStr.CompareTo(endStr.PadLeft(5, '0')) <= 0)
                        {
                            return 2;
                        }
                    }
                    else { isgetted = true; }
                }
            }

            if (isgetted) { return 1; } else { return 0; }
        }
        set
        {
            // The assigned value is ignored; any assignment stamps the current UTC ticks as the
            // claim time.
            LastGainRewardTime = DateTime.UtcNow.Ticks;
        }
    }

    /// <summary>
    /// 获取到奖励
    /// </summary>
    /// <returns></returns>
    public RewardForShow GetActivityReward()
    {
        RewardForShow rfs = new RewardForShow();

        // Entries look like a label followed by an amount in brackets, such as "金币(100)", and are
        // separated by an ASCII or full-width semicolon.
        string[] Res = Rewards.Split(new string[2] { ";", "；" }, StringSplitOptions.RemoveEmptyEntries);//会存在 多个
        foreach (string st in Res)
        {
            // ASCII and full-width brackets both split, so "金币(100)" gives ["金币","100"]. Unknown
            // labels match no case and are skipped. Scalar resources are assigned, not added, so a
            // repeated label keeps its last amount.
            string[] str = st.Split(new string[4] { "（", "）", "(", ")" }, StringSplitOptions.RemoveEmptyEntries);

            switch (str[0])
            {

                case ("经验"):
                    rfs.Exp = Convert.ToInt32(str[1]);
                    break;

                case ("金币"):
                    rfs.Coin = Convert.ToInt32(str[1]);
                    break;

                case ("元宝"):
                    rfs.Diamond = Convert.ToInt32(str[1]);
                    break;

                case ("体力"):
                    rfs.Fatigue = Convert.ToInt32(str[1]);
                    break;

                case ("历练币"):
                    rfs.LiLian = Convert.ToInt32(str[1]);
                    break;

                case ("胜点"):
                    rfs.WinCount = Convert.ToInt32(str[1]);
                    break;
                case ("友情点"):
                    rfs.Point = Convert.ToInt32(str[1]);
                    break;

                case ("卡牌"):

                    // Card parts are split on ASCII or full-width commas. Part 0 is the key, part
                    // 2 the quality and optional part 3 the count; part 1 is not read. For example
                    // "A,x,3,2" adds 2 to CardDic["A,3"], while "A,x,3" adds 1.
                    string[] StrCard = str[1].Split(new string[2] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);
                    string strKey = StrCard[0];
                    int pinZhi = Convert.ToInt32(StrCard[2]);

                    string carrdKey = strKey + "," + pinZhi;

                    //检测字符串是不是包含三个 字符串了

                    if (StrCard.Length > 3)  //说明不是唯一卡牌
                    {
                        int num = Convert.ToInt32(StrCard[3]);
                        if (rfs.CardDic.ContainsKey(carrdKey))
                        {
                            rfs.CardDic[carrdKey] += num;
                        }
                        else
                        {
                            rfs.CardDic.Add(carrdKey, num);
                        }
                    }
                    else
                    {
                        if (rfs.CardDic.ContainsKey(carrdKey))
                        {
                            rfs.CardDic[carrdKey] += 1;
                        }
                        else { rfs.CardDic.Add(carrdKey, 1); }
                    }
                    break;

                case ("碎片"):
                    string[] StrFrag = str[1].Split(new string[2] { "，", "," }, StringSplitOptions.RemoveEmptyEntries);

                    // The last two characters of part 0 are cut off to form the key, and part 1 is
                    // the count; e.g. "Name12,5" adds 5 to FragDic["Name"]. Part 0 needs at least
                    // two characters.
                    string Key = StrFrag[0].Substring(0, StrFrag[0].Length - 2);

                    int num1 = Convert.ToInt32(StrFrag[1]);
                    if (rfs.FragDic.ContainsKey(Key))
                    {
                        rfs.FragDic[Key] += num1;
                    }
                    else
                    {
                        rfs.FragDic.Add(Key, num1);
                    }
                    break;
            }
        }
        return rfs;
    }
}

/// <summary>
/// Plain holder of reward amounts filled by GetActivityReward; card keys take the form
/// "key,quality".
/// </summary>
public class RewardForShow
{
    public int Coin;
    public int LiLian;
    public int Diamond;
    public int Fatigue;
    public int Exp;
    public int WinCount;

    /// <summary>
    /// 声望
    /// </summary>
    public int SP;
    public int Point;
    /// <summary>
    /// 卡牌  卡牌名字 ，和品质
    /// </summary>
    public Dictionary<string, int> FragDic, CardDic, Killbook, ZhuLingStoneList;
    /// <summary>
    /// 奖励的类型
    /// </summary>
    public RewardType RewardType;

    /// <summary>
    /// All four dictionaries are created here, so callers can add entries without null checks.
    /// </summary>
    public RewardForShow()
    {
        FragDic = new Dictionary<string, int>();
        CardDic = new Dictionary<string, int>();
        Killbook = new Dictionary<string, int>();
        ZhuLingStoneList = new Dictionary<string, int>();
    }
}
