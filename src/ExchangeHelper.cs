/*
 * Performs one queued exchange: serializes the envelope, POSTs it as protobuf to the server path,
 * waits for completion and turns the response into a state that ExchangeBase.CheckExchange acts
 * on. A successful reply is decoded into TU for the caller's action, and its header also updates
 * shared client state: server time, boss appearance, notice badges and guide limits. Unreachable
 * networks, missing or empty responses and unrecognised failures become ConnectError and may be
 * retried, while an Error envelope from the server becomes a final Error carrying the server's
 * text. Global holds the static session and configuration values read here and by the envelope
 * builder.
 */
using HTTP;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExchangeHelper<T, TU> : ExchangeBase
{
    private const string ConnectError = "网络连接错误，请确保您在稳定的网络。";

    private ExchangeMethod method;

    private T sendData;

    private Action<TU> action;

    /// <summary>
    /// CurTime counts one-second timer ticks; when it reaches SendTime, 2, lockSend is released.
    /// </summary>
    float CurTime = 0f;
    float SendTime = 2f;

    public ExchangeHelper(ExchangeMethod method, string path, T sendData, Action<TU> action, Action<String> error)
    {
        this.method = method;
        this.path = path;
        this.sendData = sendData;
        this.action = action;
        this.error = error;
    }
    public override IEnumerator Send()
    {
        // Counted before anything else, so an attempt skipped for lack of network still uses up
        // one of the tries.
        tryTimes++;
        HTTP.Request request = RequestHelper.NewRequest(RequestType.POST, Global.ServerSource, path);
        request.bytes = ConvertHelper1.SerializeToDataBytes(method, sendData);
        request.AddHeader("Content-Type","application/x-protobuf");
        Log.Fenmetro(string.Format("[{0}]request method: {1}  login url: {2}",Time.time,method, request.uri));
        // No request is sent when the device reports no network; the state becomes ConnectError so
        // the dispatcher can retry.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            state = ExchangeResult.ConnectError;
            errorText = ConnectError;
        }
        else
        {
            // When lockSend is still set this waits one frame and then continues.
            if (lockSend) yield return null;
            lockSend = true;
            request.Send();
            // Starts the two-second timer that releases lockSend independently of the response.
            startTimer();
            // Polling once per frame keeps the coroutine from blocking the main thread while the
            // request runs.
            while (!request.isDone)
            {
                yield return null;
            }

            HTTP.Response response = request.response;

            // Null, 503 and 408 all become ConnectError and are retried up to the try limit, with
            // only the message differing; these paths leave lockSend to the timer.
            if (response == null)
            {
                state = ExchangeResult.ConnectError;
                errorText = ConnectError;

            }
            else if (response.status == 503)
            {
                state = ExchangeResult.ConnectError;
                errorText = "服务器正在维护中。。。";
            }
            else if (response.status == 408)
            {
                state = ExchangeResult.ConnectError;
                errorText = "服务器未开放。。。";
            }
            else if (response.status == 200)
            {
                // A response arrived, so the timer is stopped and lockSend released early.
                resetTime();
                Log.Fenmetro("response method: "+method.ToString());
                // A 200 with an empty body counts as a connection failure, not a success.
                if (response.bytes != null && response.bytes.Length > 0)
                {
                    ExchangeData resultExchangeData = ConvertHelper1.DeserializeFromBytes<ExchangeData>(response.bytes);

                    // The server reports application errors inside the envelope; the body is then
                    // a serialized string used as the message, and the Error state is not retried.
                    if (resultExchangeData.header.method == ExchangeMethod.Error)
                    {
                        state = ExchangeResult.Error;
                        errorText = ConvertHelper1.DeserializeFromBytes<string>(resultExchangeData.body);
                    }
                    else
                    {

                        // State is set before the callback runs, and the header is processed after
                        // it.
                        state = ExchangeResult.Done;

                        TU resultConfig = ConvertHelper1.DeserializeFromBytes<TU>(resultExchangeData.body);
                        if (action != null) action(resultConfig);

                        // Zero means no server time was sent; otherwise the server's ticks are
                        // stored together with the local UTC ticks read at the same moment.
                        if (resultExchangeData.header.severTicks != 0L)
                        {
                            UIDataManager.Instance.serverTicks = resultExchangeData.header.severTicks;
                            UIDataManager.Instance.localTicks = DateTime.UtcNow.Ticks;
                        }
                        if (!string.IsNullOrEmpty(resultExchangeData.header.enemyid) && DataSource.GameManager != null)
                        {
                            DataSource.GameManager.BossAppearMs(resultExchangeData.header.enemyid);
                        }
                       
                        if (resultExchangeData.header.noticeTypeList != null)
                        {
                            // Position i is read as NoticeTypeEnum value i, so the list's order
                            // must follow the enum's numbering; a nonzero entry turns a badge on
                            // and zero turns it off, e.g. 1 at the Mail position calls
                            // SetHasNews(2, true).
                            for (int i = 0; i < resultExchangeData.header.noticeTypeList.Count; i++)
                            {
                                bool ishasNews = resultExchangeData.header.noticeTypeList[i] != 0 ? true : false;
                                NoticeTypeEnum type = (NoticeTypeEnum)i;
                                switch (type)
                                {
                                    case NoticeTypeEnum.Mail:
                                        MainSceneManager.SetHasNews(2, ishasNews);
                                        break;
                                    case NoticeTypeEnum.Active:
                                        // Active has no badge here; its entry is read and ignored,
                                        // as are positions that match no case.
                                        break;
                                    case NoticeTypeEnum.CheckOut:
                                        MainSceneManager.SetHasNews(17, ishasNews);
                                        break;
                                    case NoticeTypeEnum.Enemy:
                                        MainSceneManager.SetHasNews(18, ishasNews);
                                        break;
                                    case NoticeTypeEnum.Friend:
                                        MainSceneManager.SetHasNews(14, ishasNews);
                                        break;
                                    case NoticeTypeEnum.Revenge:
                                        MainSceneManager.SetHasNews(3, ishasNews);
                                        break;
                                    case NoticeTypeEnum.Task:
                                        MainSceneManager.SetHasNews(12, ishasNews);
                                        break;

									case NoticeTypeEnum.HasEnemy:
										Debug.Log ("[garnevik ms:o] exchangeHelper: HasEnemy"+ishasNews);
										MainSceneManager.SetHasNews (19, ishasNews);
										break;
                                    default:
                                        break;

                                }
                                
                            }
                        }
                        // Each key in LimitDic is passed to SetNewGuide with its value.
                        if (resultExchangeData.header.LimitDic != null)
                        {
                            foreach (LimitIdEum keyid in resultExchangeData.header.LimitDic.Keys)
                            {
                                MainSceneManager.SetNewGuide(keyid, resultExchangeData.header.LimitDic[keyid]);
                            }
                        }
                                
                    }
                }
                else
                {
                    state = ExchangeResult.ConnectError;
                    errorText = ConnectError;
                }
            }
            else
            {
                // Any other status still releases the lock, and a non-empty body is checked for an
                // Error envelope holding a server message.
                resetTime();
                Log.Fenmetro("Server Error T_T !!!");
                if (response.bytes != null && response.bytes.Length > 0)
                {
                    Debug.LogError("error: " + response.Text);
                    ExchangeData resultExchangeData = ConvertHelper1.DeserializeFromBytes<ExchangeData>(response.bytes);
    
                    if (resultExchangeData.header.method == ExchangeMethod.Error)
                    {
                        state = ExchangeResult.Error;
                        errorText = ConvertHelper1.DeserializeFromBytes<string>(resultExchangeData.body);
                    }
                    else
                    {
                        // A non-error envelope on a failing status is treated as a connection
                        // failure and retried.
                        state = ExchangeResult.ConnectError;
                        errorText = ConnectError;
                    }
                }
                else
                {
                    state = ExchangeResult.ConnectError;
                    errorText = ConnectError;
                }
            }
        }
        // Hands the outcome to the dispatcher, which retries, raises the error callbacks or starts
        // the next request; without this, queued requests and retries would wait until some other
        // request is enqueued.
        ExchangeBase.CheckExchange();

    }
    private void startTimer()
    {
        CurTime=0f;
        TimerMgr.Instance.AddCallBack(checkTime, TimerMgr.RepeatType.OneSecond);
    }

    /// <summary>
    /// Runs once per second while registered; on the second tick CurTime equals 2, so the callback
    /// removes itself and lockSend is cleared.
    /// </summary>
    private void checkTime()
    {
        CurTime++;
        if(CurTime==SendTime)
        {
            TimerMgr.Instance.RemoveCallBack(checkTime, TimerMgr.RepeatType.OneSecond);
            lockSend=false;
        }
    }

    /// <summary>
    /// Clears the counter, removes the timer callback and releases lockSend, ending the lock before
    /// the two seconds pass.
    /// </summary>
    private void resetTime()
    {
        CurTime=0f;
        TimerMgr.Instance.RemoveCallBack(checkTime, TimerMgr.RepeatType.OneSecond);
        lockSend = false;
    }

}



/// <summary>
/// Process-wide session and configuration values; the CurrentRole setter guarantees any non-null
/// role it receives has a non-null Bag, so callers can add to it without checking.
/// </summary>
public static class Global
{
    public static User CurrentUser;
    public static Role _currentRole;
    public static Role CurrentRole
    {
        get
        {
            return _currentRole;
        }
        set
        {
            _currentRole = value;
            if (_currentRole != null && _currentRole.Bag == null)
            {
                _currentRole.Bag = new List<HeroSimpleConfig>();
            }
        }
    }

    public static Role ChallengeRole;

    public static ZhenConfig ChallengeRoleZhenConfig;

    public static EnimyCreateConfig enimyCreateConfig;

    public static List<NoticeConfig> NoticeConfigList = new List<NoticeConfig>();

    public static List<EnimyCreateConfig> BossList = new List<EnimyCreateConfig>();

    public static string PackageForAndroid = @"com.garnevik.GameSdk";

    /// <summary>
    /// Base address combined with the exchange path for every request built in ExchangeHelper.Send.
    /// </summary>
    public static string ServerSource = "http://game-server.example:8765";

    public static bool SceneCanTouch = true;
}
