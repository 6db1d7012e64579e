/*
 * Sends HTTP requests to several URLs at once, with retries, and keeps a server clock synced from
 * the DATE response header of remote hosts. TimeServer starts Send2 with the time hosts, and
 * ResponseTimeServer turns the reply into dtServerTime and stamps respon_t. GetServerTime
 * extrapolates from that pair using the local clock, and Update copies the result into SERVER_T
 * and CLIENT_T every frame. Until the first reply is handled, CompleteLoad is false and
 * GetServerTime stays close to the device clock, since both anchors start at DateTime.Now.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Collections;
using UnityEngine.UI;


public class CWebManager : MonoBehaviour
{
    /// <summary>
    /// Passed as iProcessNum, it makes Send2 hand the callback the DATE response header instead of
    /// the body.
    /// </summary>
    public const int DATE = 50000;     // http 응답 시간
    public const int ARG = 90001;     // 인자
    public const int PHURCHASE = 80001;     // 결제정보

    // The one server setting: GAME_SERVER_URL points the game server and the clock hosts elsewhere.
    static string SETTING { get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL"); } }
    public static string SERVER_URL { get { return SETTING ?? "http://203.0.113.10/oasis/server.php"; } }
    /// <summary>
    /// When GAME_SERVER_URL is set, both time entries equal it, so TimeServer races two identical
    /// requests against that one host.
    /// </summary>
    static string TIME_URL1 { get { return SETTING ?? "https://www.google.com"; } }
    static string TIME_URL2 { get { return SETTING ?? "https://www.baidu.com"; } }

    /// <summary>
    /// Assigned by the constructor, so it points at the most recently constructed component.
    /// </summary>
    static CWebManager _instance;

    /// <summary>
    /// Invoked after each handled time reply, including one whose text failed to parse.
    /// </summary>
    public System.Action onSincAction;

    /// <summary>
    /// Turns true after the first handled time reply, and nothing here clears it. If every request
    /// fails, it stays false.
    /// </summary>
    bool bReadyServerTime;

    /// <summary>
    /// Send time of the latest TimeServer call; the response handler adds the round trip measured
    /// from it.
    /// </summary>
    DateTime m_dtBefore = DateTime.Now;
    DateTime dtServerTime = DateTime.Now;

    DateTime offFocus = DateTime.MinValue;
    /// <summary>
    /// Local moment at which dtServerTime was taken; GetServerTime adds the time elapsed since
    /// then.
    /// </summary>
    DateTime respon_t = DateTime.Now;
    public DateTime SERVER_T { get; set; }
    public DateTime CLIENT_T { get; set; }

    Dictionary<string, string> m_dicHeader = new Dictionary<string, string>();

    public CWebManager() { _instance = this; }

    public static CWebManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Util.MakeGameObject<CWebManager>();
            }

            return _instance;
        }
    }

    void Awake()
    {
        // Keeps the manager alive across scene loads, so its headers and synced clock persist.
        DontDestroyOnLoad(this);
        SetHeader("Accept-Charset", "utf-8");
        SetHeader("Cache-Control", "no-cache");
    }

    /// <summary>
    /// Replaces an existing value instead of adding a duplicate key. It affects only requests
    /// started after the call.
    /// </summary>
    public void SetHeader(string column, string value)
    {
        if (m_dicHeader.ContainsKey(column))
        {
            m_dicHeader[column] = value;
        }
        else
        {
            m_dicHeader.Add(column, value);
        }
    }

    void Update()
    {
        UpdateDate();
    }

    /// <summary>
    /// Each attempt starts one request per URL in parallel and uses the first one that reports
    /// done. An error or a failing PDO header moves to the next attempt, an empty body ends the
    /// coroutine without a callback, and a good reply calls callback once. Example: two URLs with
    /// try_cnt 3 allow up to six requests, and if all fail, callback is never called.
    /// </summary>
    public IEnumerator Send2(List<string> url, byte[] data, Action<string> callback, int iProcessNum, int try_cnt = 3)
    {
        if (url == null || url.Count <= 0)
        {
            yield break;
        }

        // Zero or negative counts become one attempt.
        if (try_cnt < 1) try_cnt = 1;
        for (int i = 0; i < try_cnt; i++)
        {
            WWW[] wwwWait = new WWW[url.Count];
            WWW www = null;

            for (int iUrlCount = 0; iUrlCount < url.Count; ++iUrlCount)
            {
                wwwWait[iUrlCount] = new WWW(url[iUrlCount], data, m_dicHeader);
            }

            try
            {
                bool bWaitComplet = false;
                // Checks once a frame, yielding between checks, until one request is done.
                while (!bWaitComplet)
                {
                    for (int iUrlCount = 0; iUrlCount < url.Count; ++iUrlCount)
                    {
                        // isDone is also true for a failed request, so a fast error wins the race
                        // and costs the whole attempt. When several requests finish in the same
                        // frame, the lowest index wins.
                        if (wwwWait[iUrlCount].isDone)
                        {
                            www = wwwWait[iUrlCount];
                            bWaitComplet = true;
                            break;
                        }
                    }

                    if (bWaitComplet)
                    {
                        break;
                    }
                    yield return null;
                }

                if (www == null)
                {
                    continue;
                }

                else if (!string.IsNullOrEmpty(www.error))
                {
                    continue;
                }

                else if (www.responseHeaders.ContainsKey("PDO-ERRORCODE") && www.responseHeaders["PDO-ERRORCODE"] != "00000")
                {
                    // Checked only when the header is present; any value other than the success
                    // code retries.
                    continue;
                }

                else if (www.responseHeaders.ContainsKey("PDO-DATAROWS") && www.responseHeaders["PDO-DATAROWS"] == "0")
                {
                    // A reply that reports zero rows is retried like an error rather than returned
                    // as an empty result.
                    continue;
                }

                // An empty body ends everything with no retry and no callback, even in DATE mode,
                // where only the header would be used.
                if (www == null || www.bytes == null || www.bytes.Length == 0)
                {
                    yield break;
                }

                if (callback != null)
                {
                    if (iProcessNum == DATE && www.responseHeaders.ContainsKey("DATE"))
                    {
                        callback(www.responseHeaders["DATE"]);
                    }
                    else
                    {
                        callback(www.text);
                    }
                }

                // Leaving through yield break still runs the finally block, so the requests are
                // disposed before the coroutine ends.
                yield break;
            }
            finally
            {
                // Every request of the round is released, the one used and those that lost the race.
                foreach (WWW w in wwwWait) w.Dispose();
            }
        }
    }
    #region 서버와 싱크
    /// <summary>
    /// 서버 시간 가져오기
    /// </summary>
    public void TimeServer()
    {
        // Stamped before the requests start, so the measured delay covers the full round trip.
        m_dtBefore = DateTime.Now;

        List<string> list = new List<string>();
        list.Add(TIME_URL1);
        list.Add(TIME_URL2);
        StartCoroutine(Send2(list, null, ResponseTimeServer, DATE));
    }

    void ResponseTimeServer(string data)
    {
        DateTime current = DateTime.Now;

        try
        {
            // Splitting on commas and joining the first two pieces removes the comma of an HTTP
            // Date header before parsing.
            string[] datas = data.Split(',');
            if (datas.Length > 1)
            {
                string strDate = datas[0] + datas[1];
                // The parsed time then gets the whole round trip added. Example: a reply that
                // arrives 400 ms after the send gives the header time plus 400 ms.
                DateTime dt = DateTime.Parse(strDate);

                // 지연시간 곱하기 2 만큼을 보정해준다.
                dtServerTime = dt.AddTicks((current.Ticks - m_dtBefore.Ticks));
            }
        }
        catch
        {
            // Any parse failure falls back to the device clock, yet the sync below still counts as
            // complete.
            dtServerTime = DateTime.Now;
        }

        offFocus = DateTime.MinValue;
        bReadyServerTime = true;
        respon_t = DateTime.Now;
        UpdateDate();

        if (onSincAction != null)
            onSincAction();

    }

    /// <summary>
    /// 서버 시간 반환
    /// </summary>
    public DateTime GetServerTime()
    {
        // Example: if a reply anchored dtServerTime at 12:00:00 and 90 seconds have passed
        // locally, this returns 12:01:30.
        TimeSpan ts = DateTime.Now - respon_t;
        return dtServerTime.AddSeconds((float)ts.TotalSeconds);
    }

    /// <summary>
    /// 게임 포커스 풀림여부 메소드
    /// </summary>
    /// <param name='pause'>
    /// 포커스 풀림여부
    /// </param>
    public void Pause(bool pause)
    {
        // On resume the cached times refresh, and a new sync starts only if an earlier one
        // completed; before the first sync, no request is made here.
        if (pause == true)
        {
            offFocus = DateTime.Now;
        }
        else
        {
            if (offFocus != DateTime.MinValue)
            {
                offFocus = DateTime.MinValue;
            }

            UpdateDate();

            if (bReadyServerTime)
                TimeServer();
        }
    }
    #endregion

    /// <summary>
    /// 현재 시간 가져오기
    /// </summary>
    /// <returns>
    /// DateTime
    /// </returns>
    public DateTime GetLocalTime()
    {
        return GetServerTime().ToLocalTime();
    }

    public int GetServerDateKey(int day = 0)
    {
        // Formats the shifted server date as an eight-digit year-month-day number; negative day
        // values give earlier days.
        return int.Parse(GetServerTime().AddDays(day).ToString("yyyyMMdd"));
    }

    public bool CompleteLoad()
    {
        return bReadyServerTime;
    }

    /// <summary>
    /// Called every frame by Update and after each sync, so SERVER_T and CLIENT_T are at most one
    /// frame old.
    /// </summary>
    public void UpdateDate()
    {
        SERVER_T = GetServerTime();
        CLIENT_T = SERVER_T.ToLocalTime();
    }
}
