using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads XML files loaded through ResManager. Each element that carries the registered key
/// attribute becomes one value, made by the registered parser from the element's attributes and
/// stored under that attribute's value.
/// </summary>
public class XmlManager
{
    public static readonly XmlManager Instance = new XmlManager();

    private Dictionary<string, string> keyDic = new Dictionary<string, string>();
    private Dictionary<string, Func<Dictionary<string, string>, object>> parserDic = new Dictionary<string, Func<Dictionary<string, string>, object>>();
    private Dictionary<string, Dictionary<string, object>> voDic = new Dictionary<string, Dictionary<string, object>>();

    public void Regsiter(string path, string key, Func<Dictionary<string, string>, object> parser)
    {
        keyDic[path] = key;
        parserDic[path] = parser;
    }

    /// <summary>
    /// Hands the file's Dictionary&lt;string, object&gt; to callBack, once the file is loaded; if
    /// it cannot be loaded, callBack is not called. node is not used.
    /// </summary>
    public void GetVO(string path, string node, Action<object> callBack)
    {
        if (voDic.ContainsKey(path))
        {
            callBack(voDic[path]);
            return;
        }
        ResManager.Instance.GetRes(path, delegate(LoadHelper data)
        {
            if (data.loadError)
            {
                Debug.LogError("XmlManager: " + path + " " + data.www.error);
                return;
            }
            if (!voDic.ContainsKey(path))
            {
                voDic.Add(path, Parse(path, data.www.text));
            }
            callBack(voDic[path]);
        });
    }

    private Dictionary<string, object> Parse(string path, string text)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text);
        string key = keyDic[path];
        Dictionary<string, object> result = new Dictionary<string, object>();
        foreach (XmlNode node in doc.SelectNodes("//*[@" + key + "]"))
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>();
            foreach (XmlAttribute attribute in node.Attributes)
            {
                attributes[attribute.Name] = attribute.Value;
            }
            result[attributes[key]] = parserDic[path](attributes);
        }
        return result;
    }
}
