/*
 * Runs server exchanges one at a time through a static queue. ExchangeData enqueues a new
 * ExchangeHelper and calls CheckExchange, which starts the next queued exchange as a coroutine on
 * the static carrier unless the current one is still waiting. Each Send calls CheckExchange again
 * when it finishes, so that one call both settles the finished exchange, by retrying it or raising
 * error callbacks, and starts the next. The Base64 helpers repeat the ones in ConvertHelper1.
 */
using HTTP;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using ExecuteEvents = UnityEngine.EventSystems.ExecuteEvents;
using PointerEventData = UnityEngine.EventSystems.PointerEventData;


public abstract class ExchangeBase
{

    /// <summary>
    /// Must hold an active MonoBehaviour before the first exchange, because CheckExchange starts
    /// every Send coroutine on it.
    /// </summary>
    public static MonoBehaviour carrier;

    public Action<String>  error;
    public ExchangeResult state;
    /// <summary>
    /// tryTimes is incremented at the start of each Send, so with maxTryTimes 3 an exchange is sent
    /// at most three times.
    /// </summary>
    protected int maxTryTimes = 3;
    protected int tryTimes;

    protected String path;

    protected static  Queue<ExchangeBase> exchangeQueue = new Queue<ExchangeBase>();

    protected String errorText = null;

    /// <summary>
    /// Per instance, not shared between exchanges; set when a request goes out and cleared by the
    /// subclass's timer or when a response arrives.
    /// </summary>
    protected bool lockSend = false;

    /// <summary>
    /// The exchange most recently started; null once the queue has drained.
    /// </summary>
    private static ExchangeBase currExchange;

    public abstract IEnumerator Send();

    /// <summary>
    /// After the third Send tryTimes is 3, so this returns false and the failure is reported
    /// instead of retried.
    /// </summary>
    public bool NeedAgain()
    {
        return tryTimes<maxTryTimes;
    }

    public static Action<String> errorCallBack;

    /// <summary>
    /// The global handler runs first, then the per-request one, both with the same errorText.
    /// </summary>
    public void ErrorCallBack()
    {
        if (errorCallBack != null) errorCallBack(errorText);
        if (error != null) error(errorText);
    }

    /// <summary>
    /// A Wait state means Send is still running, so nothing new starts; this keeps a single request
    /// in flight. Done falls through the switch with no callbacks, Error reports at once, and
    /// ConnectError goes back to the tail of the queue behind any waiting requests until NeedAgain
    /// fails.
    /// </summary>
    public static void CheckExchange()
    {
        if (currExchange != null)
        {
            switch (currExchange.state)
            {
                case ExchangeResult.Wait:
                    return;
                case ExchangeResult.ConnectError:
                    if (currExchange.NeedAgain())
                    {
                        // Resetting to Wait stops a CheckExchange call made by a new enqueue,
                        // while the retry is running, from treating it as failed again and
                        // starting another request.
                        currExchange.state = ExchangeResult.Wait;
                        exchangeQueue.Enqueue(currExchange);
                    }
                    else
                    {
                        currExchange.ErrorCallBack();
                    }
                    break;
                case ExchangeResult.Error:
                    currExchange.ErrorCallBack();
                    break;
            }
        }
        // With an empty queue currExchange is cleared, so the next enqueue starts immediately
        // instead of waiting.
        if (exchangeQueue.Count > 0)
        {
            currExchange = exchangeQueue.Dequeue();
            carrier.StartCoroutine(currExchange.Send());
        }
        else
        {
            currExchange = null;
        }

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
    public static T DeserializeFromBase64String<T>(String base64Str)
    {
        byte[] bytes = Convert.FromBase64String(base64Str.Replace("\"", String.Empty));
        T t;
        using (MemoryStream ms = new MemoryStream(bytes))
        {
            t = Serializer.Deserialize<T>(ms);
        }
        return t;
    }

    public static void ExchangeData<T,TU> (ExchangeMethod method, string path, T sendData, Action<TU> action, Action<String> error = null)
    {
        // Enqueueing before CheckExchange lets an idle dispatcher start this request at once; if
        // another is in flight it waits its turn.
        exchangeQueue.Enqueue(new ExchangeHelper<T, TU>(method, path, sendData, action, error));
        CheckExchange();

    }


}
