/*
 * Fetches the current time from HTTP Date headers. InitTime starts one request per listed site at
 * once; the first response whose header parses fixes loginTime and the matching
 * realtimeSinceStartup, and GetCurrentTime extrapolates from that pair. Each request reports to
 * OnNetWorkTimeDelEvent, which fires the callback once on the first success, or once after every
 * request has failed, and then clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class NetWorkTime : MonoBehaviour
{
    public NetWorkTimeDel onNetWorkTimeDelCallBack;

    string[] timeUrls = { "https://www.baidu.com", "https://blog.csdn.net", "https://www.jianshu.com", "https://github.com", "https://www.sohu.com" };

    DateTime loginTime = DateTime.MinValue;

    private int curReqCount;
    private bool isGetTime = false;
    private float gamebegintime;

    //外部接口
    public void Init()
    {
    }

    public void InitTime()
    {
        curReqCount = 0;

        int len = timeUrls.Length;
        for (int i = 0; i < len; i++)
        {
            StartCoroutine(GetNetworkTime(timeUrls[i]));
        }
    }

    IEnumerator GetNetworkTime(string url)
    {
        using UnityWebRequest req = new UnityWebRequest(url);
        // With a three-second timeout, an unresponsive site ends in the failure branch.
        req.timeout = 3;
        yield return req.SendWebRequest();
        if (!req.isHttpError && !req.isNetworkError)
        {
            Dictionary<string, string> resHeaders = req.GetResponseHeaders();
            string key = "DATE";
            string value = null;
            if (resHeaders != null && resHeaders.ContainsKey(key))
            {
                resHeaders.TryGetValue(key, out value);
            }
            if (value == null)
            {
                Debug.Log("DATE is null");
                yield return null;
                OnNetWorkTimeDelEvent(-1);
                yield break;
            }
            DateTime dt = GMT2Local(value);
            string log = string.Format("url:{0} ; gmtdate:{1} ; beijin:{2}",
                            url, value, GMT2Local(value));

            Debug.Log(log);
            yield return null;
            // GMT2Local returns MinValue when parsing fails, so that result counts as a failed
            // request.
            if (DateTime.Compare(dt, DateTime.MinValue) == 0)
            {
                OnNetWorkTimeDelEvent(-1);
            }
            else
            {
                // Only the first success sets the reference pair; later successes still report but
                // leave it unchanged.
                if (!isGetTime)
                {
                    isGetTime = true;
                    loginTime = dt;
                    gamebegintime = Time.realtimeSinceStartup;
                }

                OnNetWorkTimeDelEvent(0);
            }
        }
        else
        {
            Debug.Log("server time orror : " + req.error);
            yield return null;
            OnNetWorkTimeDelEvent(-1);
        }
    }


    public DateTime GMT2Local(string gmt)
    {
        DateTime dt = DateTime.MinValue;
        try
        {
            string pattern = string.Empty;
            // A header with a +0 offset has GMT stripped and is parsed with the zzz pattern; one
            // still containing GMT in any case uses the literal-GMT pattern; anything else goes
            // through Convert.ToDateTime. The parsed value is made UTC and then moved eight hours
            // ahead, so 12:00:00 GMT becomes 20:00:00.
            if (gmt.IndexOf("+0") != -1)
            {
                gmt = gmt.Replace("GMT", string.Empty);
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss zzz";
            }
            if (gmt.ToUpper().IndexOf("GMT") != -1)
            {
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'";
            }
            if (pattern != string.Empty)
            {
                dt = DateTime.ParseExact(gmt, pattern,
                                                System.Globalization.CultureInfo.InvariantCulture,
                                                System.Globalization.DateTimeStyles.AdjustToUniversal).AddHours(8);
            }
            else
            {
                dt = Convert.ToDateTime(gmt);
                Debug.LogError("pattern == null!");
            }
        }
        catch
        {
            // Any parse error leaves dt at MinValue, which callers treat as failure.
            Debug.LogError("GMT2Local catch");
        }
        return dt;
    }

    //网络时间
    private void OnNetWorkTimeDelEvent(int nCode)
    {
        if (nCode == 0)
        {
            if (onNetWorkTimeDelCallBack != null)
            {
                Debug.Log("获取时间成功 ");
                onNetWorkTimeDelCallBack(TimeState.state_success);
            }
            // Cleared after the first success so later responses cannot fire it again.
            onNetWorkTimeDelCallBack = null;
        }
        else
        {
            // Failures are counted across all requests; with five sites the fail callback fires
            // only when the fifth failure arrives, and not at all if a success already cleared it.
            curReqCount++;
            int timeUrlsLen = timeUrls.Length;
            string str = string.Format("{0}/{1}", curReqCount, timeUrlsLen);
            if (curReqCount == timeUrls.Length)
            {
                //网络时间失败
                if (onNetWorkTimeDelCallBack != null)
                    onNetWorkTimeDelCallBack(TimeState.state_fail);

                onNetWorkTimeDelCallBack = null;
                Debug.Log("全部失败 : " + str);
            }
            else
            {
                Debug.Log("失败次数 : " + str);
            }
        }
    }

    public DateTime GetDay(int day = 0)
    {
        DateTime dt = GetCurrentTime();
        dt = dt.AddDays(day);
        // The shift happens before truncating to midnight, so GetDay(1) is the start of the
        // following day.
        dt = dt.Date;
        return dt;
    }

    public DateTime GetCurrentTime()
    {
        // Before any success, loginTime is MinValue and gamebegintime is zero, so this yields
        // MinValue plus the seconds since startup.
        DateTime now = loginTime;
        float cur = Time.realtimeSinceStartup;
        float m = cur - gamebegintime;
        now = now.AddSeconds(m);
        return now;
    }

    public void CompareGameTime()
    {
        string str = PlayerPrefs.GetString("SavedAfterDayTime", "11/30/2018 00:00:00 AM");
        DateTime olddt = Convert.ToDateTime(str);
        DateTime newdt = GetDay(0);

        int ret = DateTime.Compare(newdt, olddt.Date);
    }
}
