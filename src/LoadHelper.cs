using UnityEngine;

/// <summary>
/// The result handed to a ResManager callback. Url is the key that was asked for.
/// </summary>
public class LoadHelper
{
    public static class RESTYPE
    {
        public const LoadResType WWW = LoadResType.www;
    }

    public string Url;
    public GameObject gameObj;
    public WWW www;
    public bool loadError;
    public LoadResType resType;
}
