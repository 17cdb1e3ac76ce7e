/// <summary>
/// Heartbeat of a game session, started on each entry to the game. The protocol has no heartbeat
/// command (ExchangeMethod holds only the commands of Cmds1), so there is nothing to send: every
/// request already carries the role in its header.
/// </summary>
public class HeartChek
{
    public static readonly HeartChek Instance = new HeartChek();

    public void Init()
    {
    }
}
