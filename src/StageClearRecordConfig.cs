/*
 * Stores each stage's clear record as one packed int. The key is chapter*100+stage and the value
 * is times*100+stars, and every get and set method packs or unpacks that layout. AddFloorTimes and
 * AddTimesForFloor add runs to each stored stage of chapter 30. GetStarsByChapter adds up one
 * chapter's stars. Stage and star values must stay below 100 to keep their fields apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

[ProtoContract]
public class StageClearRecordConfig : ConfigBaseItem
{
    /// <summary>
    /// For example, chapter 3 stage 5 cleared 4 times with 3 stars is stored as key 305 with value
    /// 403.
    /// </summary>
    [ProtoMember(2)]
    public Dictionary<int, int> Records;
    //每个关卡 key为 章节*100+关   值为 次数*100+星星数量

    public StageClearRecordConfig()
        : base()
    {
        Records = new Dictionary<int, int>();
    }

    /// <summary>
    /// Only keys already present in chapter 30 change; a negative num can lower counts but
    /// SetTimesByCS stops them at 0.
    /// </summary>
    public void AddFloorTimes(int num)
    {
        //获取到爬塔的所有数据
        IEnumerable<int> all = Records.Where(c => c.Key / 100 == 30).Select(c => c.Key);
        // ToList copies the keys before the loop writes to Records, so the enumeration does not
        // run over the dictionary it is changing.
        foreach (int key in all.ToList())
        {
            int chapter = key / 100;
            int stage = key % 100;
            int times = GetTimesByCS(chapter, stage);
            SetTimesByCS(chapter, stage, times + num);
        }
    }
    /// <summary>
    /// 根据章节和关数来获取此关卡的星星数
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <returns></returns>
    public int GetStarByCS(int chapter, int stage)
    {
        if (Records.ContainsKey(chapter * 100 + stage))
        {
            // 403 % 100 gives 3 stars.
            return Records[chapter * 100 + stage] % 100;
        }
        return 0;
    }

    /// <summary>
    /// 根据章节和关卡来设置此关卡的星级评定(必须赋值)
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <param name="star"></param>
    public void SetStarByCS(int chapter, int stage, int star)
    {
        if (Records.ContainsKey(chapter * 100 + stage))
        {
            // Replaces only the low two digits: 403 with star 2 becomes 403 - 3 + 2 = 402. A star
            // of 100 or more would carry into the times field.
            Records[chapter * 100 + stage] = Records[chapter * 100 + stage] - Records[chapter * 100 + stage] % 100 + star;
        }
        else
        {
            // A new stage starts with 0 runs and the given stars.
            Records.Add(chapter * 100 + stage, star);
        }
    }

    /// <summary>
    /// 根据章节关卡获取到该关卡的次数
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    public int GetTimesByCS(int chapter, int stage)
    {
        if (Records.ContainsKey(chapter * 100 + stage))
        {
            // 403 / 100 gives 4 runs.
            return Records[chapter * 100 + stage] / 100;
        }
        return 0;
    }
    /// <summary>
    /// 根据章节关卡来设置该关卡的次数
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="stage"></param>
    /// <param name="time"></param>
    public void SetTimesByCS(int chapter, int stage, int time)
    {
        // Negative counts are clamped to 0.
        if (time < 0)
        {
            time = 0;
        }
        if (Records.ContainsKey(chapter * 100 + stage))
        {
            // Keeps the stars: setting 6 runs on 403 gives 6*100 + 3 = 603.
            Records[chapter * 100 + stage] = time * 100 + Records[chapter * 100 + stage] % 100;
        }
        else
        {
            Records.Add(chapter * 100 + stage, time * 100);
        }
    }


    /// <summary>
    /// Same effect as AddFloorTimes; Convert.ToInt32 on an int returns it unchanged.
    /// </summary>
    public void AddTimesForFloor(int Num)
    {
        //获取到爬塔的所有数据
        IEnumerable<int> all = Records.Where(c => c.Key / 100 == 30).Select(c => c.Key);
        foreach (int key in all.ToList())
        {
            int times = GetTimesByCS(key / 100, key % 100) + Convert.ToInt32(Num);
            SetTimesByCS(key / 100, key % 100, times);
        }
    }

    /// <summary>
    /// 通过章节获取到此章节的星星数
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public int GetStarsByChapter(int chapter)
    {
        // Adds the low two digits of each key in the chapter; keys 301 (403) and 305 (102) give 3
        // + 2 = 5.
        var Keys = Records.Keys.ToList().FindAll(c => c / 100 == chapter);
        int num = 0;
        foreach (int key in Keys)
        {
            num += Records[key] % 100;
        }
        return num;
    }
}
