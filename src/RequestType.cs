/// <summary>
/// Two HTTP methods; GET is 0, so it is the default value.
/// </summary>
public enum RequestType
{
    GET,
    POST,
}
