/*
 * Protobuf config for feature unlock levels, with a description and an open flag. GetLimitId maps
 * the inherited _id string to a LimitIdEum value and throws for any id it does not list.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class LimitConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Discribe { get; set; }
    [ProtoMember(3)]
    public int IsOpen { get; set; }
    public LimitConfig()
        : base()
    {

    }

    //1010     助战
    //2010   竞技场 蛮族
    //3010   神兵试炼场 试炼
    //4010   余孽命星
    //5010   二郎神
    //6010   魔扫
    public LimitIdEum GetLimitId()
    {
        // Matching is an exact string comparison, so "3010" gives Floor, while "03010" or an id
        // with spaces matches no case.
        switch (_id)
        {

            case ("7010"):
                return LimitIdEum.DailyTask;     //每日任务
            case ("3010"):
                return LimitIdEum.Floor;        //爬塔
            case ("6010"):
                return LimitIdEum.Friend;        //魔扫
            case ("5020"):
                return LimitIdEum.GoToEnemy;
            case ("1010"):
                return LimitIdEum.Helper;        //助战
            case ("2010"):
                return LimitIdEum.Jjc;        //竞技
            case ("4010"):
                return LimitIdEum.LimitStage;   //余孽
            case ("5010"):
                return LimitIdEum.StrongeEnemy; //二郎神击杀权限
            case ("8010"):
                return LimitIdEum.Talent;       //天赋属性添加
            case ("9010"):
                return LimitIdEum.Sociaty;        //建立社团
            case ("5030"):
                return LimitIdEum.HardStage;     //困难关卡
            case ("5040"):
                return LimitIdEum.LiLian;     //历练关卡
            case ("6020"):                //提升特技卡牌
                return LimitIdEum.TeJiUpgrateCard;
            case ("6030"):                //提升神迹
                return LimitIdEum.ShenJiUpgrateCard;
            case("6031"):              //速度提升2级
                return LimitIdEum.FightSpeedUp2;
            case ("6032"):              //速度提升3级
                return LimitIdEum.FightSpeedUp3;
            case ("6033"):                //快速战斗
                return LimitIdEum.FightAuto;
            default:
                // Any id in the data without a case here throws a plain Exception whose message
                // includes the id, so each new id needs its own case.
                throw new Exception("存在未处理的系统等级开放:" + this._id);
        }
    }
}
