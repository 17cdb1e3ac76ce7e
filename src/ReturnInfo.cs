/*
 * Sends an HTTP GET for a statistics URL as a coroutine and logs any error; it also wraps a
 * URL-encoded string in a new object.
 */
using UnityEngine;
using System.Collections;
using System.Web;

public class ReturnInfo
{
    public bool state = false;
    public string msg;

    public void RetruenInfo()
    {
    }

   	public IEnumerator GetInfo(string Brandstr)
    {
        Log.Cly(StatisticsManager.Instance.RoleId+" roleid","");
        Log.Cly("统计:" + Brandstr,"");
        WWW getData = new WWW(Brandstr);
        // Yields once per frame until the request finishes; only the error is read afterwards,
        // never the response body.
        while (!getData.isDone)
        {
            yield return false;
        }
        if (getData.error != null)
        {
            Log.Cly(getData.error,"");
        }
    }

    ////////////////////////////////////////////////////////////////////

    public static ReturnInfo DeserializeFromBase64String(string base64Str)
    {
        base64Str = HttpUtility.UrlEncode(base64Str);
        return new ReturnInfo
        {
            msg = base64Str
        };
    }
}
