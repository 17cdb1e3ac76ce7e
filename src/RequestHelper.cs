/*
 * Builds Request objects for host, "/", path, using GET only for RequestType.GET and POST
 * otherwise, optionally with a body.
 */
using HTTP;

public class RequestHelper {

    public static Request NewRequest(RequestType rt, string host, string path)
    {
        return new Request((rt == RequestType.GET) ? "GET" : "POST", string.Format("{0}/" + path, host));
    }
    public static Request NewPostRequest(string host, string path, byte[] data)
    {
        return new Request("POST", string.Format("{0}/" + path, host) , data);
    }
}
