/*
 * Describes one game task as serialized configuration. The task category is kept as text and
 * turned into a numeric type on demand.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 游戏任务配置
/// </summary>
[ProtoContract]
public class TaskTableConfig : ConfigBaseItem
{
    /// <summary>
    /// 任务名
    /// </summary>
    [ProtoMember(2)]
    public string Name;
    /// <summary>
    /// 任务描述
    /// </summary>
    [ProtoMember(3)]
    public string Describe;
    /// <summary>
    /// 触发条件
    /// </summary>
    [ProtoMember(4)]
    public string Premisest;
    /// <summary>
    /// 奖励描述
    /// </summary>
    [ProtoMember(5)]
    public string Reward;
    /// <summary>
    /// 新进的触发操作
    /// </summary>
    [ProtoMember(6)]
    public string NewAction;
    /// <summary>
    /// 领取后接取的后续任务
    /// </summary>
    [ProtoMember(7)]
    public int AfterTaskId;
    /// <summary>
    /// 任务类型
    /// </summary>
    [ProtoMember(8)]
    public string TypeSt;

    /// <summary>
    /// Recomputed from TypeSt on every read. Main-line and side tasks both map to 0, daily to 1,
    /// achievement to 2 and event to 3; any other text, including null, falls to default and
    /// throws.
    /// </summary>
    public int Type
    {
        get
        {
            switch (TypeSt)
            {
                case "主线任务":
                    return 0;
                case "支线任务":
                    return 0;
                case "每日任务":
                    return 1;
                case "成就任务":
                    return 2;
                case "活动任务":
                    return 3;
                default:
                    // Throwing here surfaces an unknown TypeSt as soon as Type is read, instead of
                    // silently giving the task some category.
                    throw new Exception("出现未处理任务类型");
            }
        }
    }
    /// <summary>
    /// 是否显示,1表示显示
    /// </summary>
    [ProtoMember(9)]
    public int IsShow;
    /// <summary>
    /// 任务是否可重复的前提条件(否)
    /// </summary>
    [ProtoMember(10)]
    public string CycleSt;

    [ProtoMember(11)]
    public int TargetCount;

    [ProtoMember(12)]
    public int CurrentCount;

    [ProtoMember(13)]
    public int IsFinish;

    [ProtoMember(14)]
    public PermitType PermitType;

    [ProtoMember(15)]
    public string TargetIds;

    [ProtoMember(16)]
    public int RewardIcon;
    //节点ID<任务ID,当前完成数>
    private static Dictionary<string, int> taskProgress;
}
