/// <summary>
/// Named integer codes, 0 through 5, for the UI state of the game.
/// </summary>
public class UiGameState
{
    public const int RUN = 0;            //运行中（战斗中）
    public const int WINDOW = 1;         //弹窗
    public const int ACC_REG = 2;        //账号注册
    public const int CHALLENGE = 3;      //竞技场匹配
    public const int RANKING = 4;	     //排行榜
    public const int CONNECT = 5;	
}
