/// <summary>
/// State of a queued request. Wait must stay first: a new request starts in it, and the queue
/// holds while the current request is in Wait.
/// </summary>
public enum ExchangeResult
{
    Wait,
    ConnectError,
    Error,
    Done,
}
