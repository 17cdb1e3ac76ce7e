/*
 * Converts objects to and from protobuf bytes and Base64 text, and builds the request envelope
 * sent to the server. SerializeToDataBytes serializes the payload on its own, stores those bytes
 * as the body of an ExchangeData beside a header holding the method and current role id, then
 * serializes the whole envelope, so the receiver decodes twice. The two exchange entry points only
 * pick a server path and hand the request to ExchangeBase's queue.
 */
using HTTP;
using ProtoBuf;
using System;
using System.IO;
using UnityEngine;

public class ConvertHelper1
{

    public static Action<String> errorCallBack;

    public static byte[] SerializeToDataBytes(ExchangeMethod method,object obj)
    {
        ExchangeData data = new ExchangeData()
        {
            header = new DataHeader()
            {
                method = method,
                roleId = Global.CurrentRole == null ? String.Empty : Global.CurrentRole._id
            },
            body = SerializeToBytes(obj)
        };
        byte[] sendBytes;
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize<ExchangeData>(ms, data);
            sendBytes = ms.ToArray();
        }
        return sendBytes;
    }


    public static String SerializeToBase64(object obj)
    {
        byte[] bytes;
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, obj);
           bytes = ms.ToArray();
        }
        return Convert.ToBase64String(bytes);
    }

    public static byte[] SerializeToBytes(object obj)
    {
        byte[] bytes;
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, obj);
            bytes = ms.ToArray();
        }
        return bytes;
    }


    public static T DeserializeFromBase64String<T>(String base64Str)
    {
        // Double quotes are stripped before decoding, so a Base64 value that arrives wrapped as a
        // quoted string decodes the same as the bare value.
        byte[] bytes = Convert.FromBase64String(base64Str.Replace("\"", String.Empty));
        T t;
        using (MemoryStream ms = new MemoryStream(bytes))
        {
            t = Serializer.Deserialize<T>(ms);
        }
        return t;
    }

    /// <summary>
    /// Despite the parameter name, the input is raw protobuf bytes and no Base64 decoding happens
    /// here.
    /// </summary>
    public static T DeserializeFromBytes<T>(byte[] base64Str)
    {
        byte[] bytes = base64Str;
        T t;
        using (MemoryStream ms = new MemoryStream(bytes))
        {
            t = Serializer.Deserialize<T>(ms);
        }
        return t;
    }


    /// <summary>
    /// The carrier argument is not used; ExchangeBase starts every coroutine on its own static
    /// carrier.
    /// </summary>
    public static void ExchangeData<T, TU>(MonoBehaviour carrier, ExchangeMethod method, T sendData, Action<TU> action, Action<String> error = null)
    {
        ExchangeBase.ExchangeData<T, TU>(method, "api/user2/DataExchange/", sendData, action, error);
    }

    /// <summary>
    /// Same as ExchangeData except for the server path the request is posted to.
    /// </summary>
    public static void FiefExchangeData<T, TU>(MonoBehaviour carrier, ExchangeMethod method, T sendData, Action<TU> action, Action<String> error = null)
    {
        ExchangeBase.ExchangeData<T, TU>(method, "api/fielcountry/DataExchange/", sendData, action, error);
    }
}
