/// <summary>
/// Features that unlock with progress, in the order of their LimitConfig ids (see
/// LimitConfig.GetLimitId). Used as the key of the LimitDic dictionaries sent by the server.
/// </summary>
public enum LimitIdEum
{
    Helper,             //1010
    Jjc,                //2010
    Floor,              //3010
    LimitStage,         //4010
    StrongeEnemy,       //5010
    GoToEnemy,          //5020
    HardStage,          //5030
    LiLian,             //5040
    Friend,             //6010
    TeJiUpgrateCard,    //6020
    ShenJiUpgrateCard,  //6030
    FightSpeedUp2,      //6031
    FightSpeedUp3,      //6032
    FightAuto,          //6033
    DailyTask,          //7010
    Talent,             //8010
    Sociaty,            //9010
}
