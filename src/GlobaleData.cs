/*
 * Shared static helpers with no state of their own. They cover a calendar of 360-day years made of
 * twelve 30-day months with 7-day weeks, plus money strings with thousands separators or a unit
 * suffix. They also hold several curve and interpolation formulas, UI colors and button styling,
 * and a length and seed check for codes. Integer check keys come from Unity's Random, with its
 * state saved and restored around each draw.
 */
using System.Collections.Generic;
using BigInteger2;
using UnityEngine;
using UnityEngine.UI;

public static class GlobaleData
{
    public const int YearNum = 360;

    public const int MonthNum = 30;

    public const int WeekNum = 7;

    public const int MaxFileCount = 20;

    public const int ONEMINITE = 60;

    /// <summary>
    /// Splits seconds into hours, minutes and seconds with two-digit padding: 3725 gives 01:02:05,
    /// and hours above 99 just print more digits.
    /// </summary>
    public static string TimeToStr(int s)
    {
        int hour = s / 3600;
        int minute = (s - hour * 3600) / 60;
        int second = s - hour * 3600 - minute * 60;
        string timestr = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);

        return timestr;
    }

    /// <summary>
    /// Writes the two fixed rates GameOffLineProfit chooses between.
    /// </summary>
    public static void GetGuaJiRate(ref int zcgj, ref int adsgj)
    {
        zcgj = 50;
        adsgj = 100;
    }

    public static string MoneySplit(string strmoney)
    {
        return MoneySplit(strmoney, 10);
    }

    public static int GetZSDefaultValue()
    {
        return 12457;
    }

    public static int GetSWDefaultValue()
    {
        return 52815;
    }

    /// <summary>
    /// Strings of up to three characters get only the prefix, and strings of up to limitsize
    /// characters get commas every three digits. Longer ones keep the first five digits, shown as
    /// two digits plus three decimals, and append a unit picked by length.
    /// </summary>
    public static string MoneySplit(string strmoney, int limitsize)
    {
        string rmb = "¥";
        string resultstr = string.Empty;
        int nlen = strmoney.Length;
        if (nlen <= 3)
        {
            resultstr = string.Format("{0}{1}", rmb, strmoney);
            return resultstr;
        }
        if (nlen <= limitsize)
        {
            // Builds the string reversed with a comma after every third character from the right,
            // then reverses it back char by char: 1234567 becomes 765,432,1 and then 1,234,567.
            int spacecnt = 3;
            int driv = nlen / spacecnt;
            if (nlen % spacecnt == 0)
            {
                driv--;
            }
            int j = 1;
            string hstr = string.Empty;
            for (int i = nlen - 1; 0 <= i; i--)
            {
                if (j % spacecnt == 0 && i != 0)
                {
                    hstr += strmoney[i] + ",";
                }
                else
                {
                    hstr += strmoney[i];
                }
                j++;
            }

            resultstr += rmb;
            for (int i = hstr.Length; i > 0; i--)
            {
                resultstr += hstr.Substring(i - 1, 1);
            }
        }
        else
        {
            // Reads the first five characters: 123456789012 (12 digits) gives 12.345 plus the unit
            // LgManager.GetMoneyUnit returns for 10.
            int a0 = 0;
            int a1 = 1;
            int a2 = 2;
            int a3 = 3;
            int a4 = 4;
            resultstr = string.Format("{0}{1}{2}.{3}{4}{5} {6}", rmb, strmoney[a0], strmoney[a1],
                strmoney[a2], strmoney[a3], strmoney[a4],
                LgManager.GetMoneyUnit(nlen - a1 - 1));
        }
        return resultstr;
    }

    public static string GetGameURl(MyPlatformType type)
    {
        if (type == MyPlatformType.Platform_Ios)
        {
            return "https://apps.apple.com/cn/app/idYOUR_APP_ID";
        }
        return "https://www.taptap.com/app/YOUR_APP_ID";
    }

    public static string GetGameVersion()
    {
        return "版本 0.3";
    }


    public static int GetCarSize()
    {
        return 11;
    }

    public static int GetShaTanSize()
    {
        return 10;
    }

    /// <summary>
    /// Moves to offsetDay within the same month: totalDay 42 (month 2, day 12) with offsetDay 5
    /// gives totalDay 35.
    /// </summary>
    public static TimeInfo GetTimeOffset(TimeInfo info, int offsetDay)
    {
        int deltaday = offsetDay - info.day;
        int day = info.totalDay + deltaday;
        return GetTimeInfo(day);
    }

    /// <summary>
    /// Returns the totalDay of the 30th of the info's month; totalDay 42 (day 12) gives 60.
    /// </summary>
    public static int GetTimeMonthEnd(TimeInfo info)
    {
        int deltaday = MonthNum - info.day;
        int day = info.totalDay + deltaday;
        return day;
    }

    /// <summary>
    /// 获取酒店升级上限
    /// </summary>
    /// <param name="hotelLvl"></param>
    /// <returns></returns>
    public static int GetSWLvlLimit(int hotelLvl)
    {
        // The level is clamped to 1..8 before indexing, so 0 reads 110, 4 reads 200, and anything
        // above 8 reads the entry for 8 (1000).
        hotelLvl = Mathf.Max(1, hotelLvl);
        hotelLvl = Mathf.Min(hotelLvl, 8);
        int[] lvllist = { 0, 110, 130, 150, 200, 400, 1000, 1000, 1000, 8888
            ,8888,8888,8888,8888
        };
        return lvllist[hotelLvl];
    }

    /// <summary>
    /// totalDay is counted from 1, so day 1 is year 1, month 1, day 1. A zero remainder means the
    /// last day of a month or year: day 30 is month 1 day 30, and day 360 is year 1 month 12 day
    /// 30, not the start of the next period. weekDay runs 1..7 the same way.
    /// </summary>
    public static TimeInfo GetTimeInfo(int day)
    {
        int yearday = YearNum;
        int monthday = MonthNum;
        int weekday = WeekNum;
        TimeInfo info = new TimeInfo();
        info.totalDay = day;
        info.year = (day / yearday) + 1;
        int tempday = (day % yearday);
        if (tempday == 0)
        {
            info.year--;
            info.month = 12;
        }
        else
        {
            info.month = (tempday / monthday) + 1;
            if (tempday % monthday == 0)
            {
                info.month--;
            }
        }

        info.day = (info.totalDay) - ((info.year - 1) * yearday + (info.month - 1) * monthday);

        info.weekDay = day % weekday;
        if (info.weekDay == 0)
        {
            info.weekDay = weekday;
        }
        return info;
    }

    /// <summary>
    /// Components are given as 0..255 and divided by 255 for Unity's 0..1 range; GetRedColorHex
    /// gives the same red as rich-text hex.
    /// </summary>
    public static Color GetRedColor()
    {
        return new Color(201, 20, 50,255) / 255.0f;
    }

    public static string GetRedColorHex()
    {
        return "#c91432ff";
    }

    public static Color GetNormalColor()
    {
        return new Color(54, 54, 54,255) / 255.0f;
    }
    public static string GetNormalColorHex()
    {
        return "#363636ff";
    }

    public static Color GetDisableColor()
    {
        return new Color(152, 152, 152, 255) / 255.0f;
    }

    public static Color GetLanColor()
    {
        return new Color(112, 196, 205, 255) / 255.0f;
    }

    /// <summary>
    /// Expects child objects named title and cost that carry Text components; Find returns null
    /// otherwise, and the GetComponent call then throws. Disabling greys both labels as well as
    /// making the button non-interactable.
    /// </summary>
    public static void SetBtnState(Button btn, bool isEnable)
    {
        Text title = btn.transform.Find("title").GetComponent<Text>();
        Text cost = btn.transform.Find("cost").GetComponent<Text>();
        btn.interactable = isEnable;
        if (isEnable)
        {
            var color = new Color(54, 54, 54,255) / 255.0f;
            title.color = color;
            cost.color = color;
        }
        else
        {
            var color = new Color(192, 192, 192, 255) / 255.0f;
            title.color = color;
            cost.color = color;
        }
    }

    //Method 3.box-Muller方法 (d 标准差， u是均值

    public static float NormalRand(float u, float d)
    {
        // Box–Muller transform: two uniform values become one normal sample with mean u and
        // standard deviation d, and a d of zero or less returns u unchanged.
        if (0 >= d)
        {
            return u;
        }
        float r1 = Random.Range(0f, 1f);
        float r2 = Random.Range(0f, 1f);
        float temp1 = Mathf.Sqrt(-2 * Mathf.Log(r1)) * Mathf.Sin(2 * Mathf.PI * r2);
        float result = u + d * temp1;
        return result;
    }

    /// <summary>
    /// Falls linearly from 1 at level 0, by 0.0095 per level, to 0.05 at level 100 and stays there;
    /// level 50 gives 0.525.
    /// </summary>
    static float GetNengLiRate(int lvl)
    {
        int Number = 100;//刻度数
        float minR = 0.05f; //最小值
        float maxR = 1f;//最大值
        float rate = maxR;
        float orgY = rate;
        float yspace = (minR - maxR) / Number;
        float arate = yspace * lvl + orgY;
        arate = Mathf.Max(minR, arate);

        return arate;
    }

    /// <summary>
    /// 线性方程
    /// </summary>
    /// <param name="y0"></param>
    /// <param name="x1"></param>
    /// <param name="y1"></param>
    /// <param name="x"></param>
    /// <returns></returns>
    public static float Fun_Line(float y0, float x1, float y1, float x)
    {
        // A line from y0 at x = 0 to y1 at x1, clamped between the two: y0 1, x1 100 and y1 0.05
        // give 0.525 at x 50 and 0.05 at x 200. When y1 exceeds y0, the clamps always return y1.
        float k = y0;
        float yspace = (y1 - k) / x1;
        float y = yspace * x + k;
        y = Mathf.Min(y0, y);
        y = Mathf.Max(y1, y);
        return y;
    }
    /// <summary>
    /// 拋物線方程
    /// </summary>
    /// <param name="x1"></param>
    /// <param name="x2"></param>
    /// <param name="yCrossover"></param>
    /// <param name="yVertex"></param>
    /// <param name="x"></param>
    /// <returns></returns>
    public static float ParabolaFunc(float x1, float x2, float yCrossover, float yVertex, float x)
    {
        // A parabola through (x1, yCrossover) and (x2, yCrossover) with its vertex at their
        // midpoint; x1 0, x2 10, yCrossover 0 and yVertex 5 give a = -0.2 and 5 at x = 5. x1 and
        // x2 must differ.
        float xVertex = (x1 + x2) / 2;
        float a = (yVertex - yCrossover) / ((xVertex - x1) * (xVertex - x2));
        float result = a * (x - x1) * (x - x2) + yCrossover;
        return result;
    }

    /// <summary>
    /// An unclamped line through (x1, y1) and (x2, y2), so an x outside that range extrapolates; x1
    /// and x2 must differ.
    /// </summary>
    public static float LinearFunc(float x1, float x2, float y1, float y2, float x)
    {
        float k = (x - x1) / (x2 - x1) * (y2 - y1) + y1;
        return k;

    }

   public static int GetTuiXiuAge()
    {
        return 65;
    }

    public static string GetQQString()
    {
        return "123456789";
    }

    public static int GetSWLimit()
    {
        return 35000;
    }

    public static void QuitGame()
    {
        Application.Quit();
    }

    public static int CDKLength()
    {
        return 8;
    }

   /// <summary>
   /// Returns one random decimal digit character.
   /// </summary>
   public static char GetKeyChar()
    {
        string passConstant = "0123456789";
        int randIndex = Random.Range(0, passConstant.Length);
        return passConstant[randIndex];
    }

    public static string GetKeyString(int seed, int index)
    {
        return string.Empty;
    }

    public static string GetServerStr(string key)
    {
        return "---";
    }

    public static bool IsVaildCDK(int seed, string cdk, int index)
    {
        //正常的字符个数是8个
        int nlen = cdk.Length;
        // A code whose length is not CDKLength (8), or a zero seed, is rejected at once; otherwise
        // the code is compared with the string GetServerStr returns for the derived key.
        if (nlen != GlobaleData.CDKLength() || seed == 0)
        {
            return false;
        }
        string key = GlobaleData.GetKeyString(seed, index);
        string s = GlobaleData.GetServerStr(key);
        if (s.Equals(cdk))
        {
            Debug.Log("cdk correct");
            return true;
        }
        Debug.Log("cdk error");
        return false;
    }

    /// <summary>
    /// Piecewise linear lookup over points sorted by ascending x, with point x values truncated to
    /// int. x is clamped to the first and last x, then interpolated between the first point whose x
    /// is at least x and the point before it. Points (0,1), (10,3) and (20,4) with x 15 give 3.5,
    /// and an empty list gives 0.
    /// </summary>
    public static float GetResultByFunc(List<Vector2> vListInfo, int x)
    {
        int listSize = vListInfo.Count;
        if(listSize == 0)
        {
            return 0f;
        }
        int limitX = (int)vListInfo[listSize - 1].x;
        x = Mathf.Min(limitX, x);
        x = Mathf.Max((int)vListInfo[0].x, x);
        for (int i=0; i < listSize; i++)
        {
            int curx = (int)vListInfo[i].x;
            if(x <= curx)
            {
                if(i==0)
                {
                    return vListInfo[0].y;
                }
                Vector2 v1 = vListInfo[i - 1];
                Vector2 v2 = vListInfo[i];
                float y = LinearFunc(v1.x, v2.x, v1.y, v2.y, x);
                return y;
            }
        }
        return 0f;
    }

   public static int GetFileOffset()
    {
       return 59;
    }

    public static string GetFileKey()
    {
        return "YOUR_FILE_KEY";
    }
    /// <summary>
    /// 生成用于验证数据是否被修改的Key
    /// </summary>
    /// <param name="date">传入数据</param>
    /// <param name="date2">偏移量</param>
    /// <returns></returns>
    public static int GetDateKey(int date, int date2 = 0)
    {
        // Seeds Unity's Random from (date + 3) * 19 + date2 * 5 and draws one value in
        // 9999..999999998, so the same inputs always give the same key. Saving and restoring
        // Random.state keeps this draw from changing the game's other random sequences.
        int minvalue = 9999;
        int maxvalue = 999999999;
        int offset = (date + 3) * 19 + date2*5;
        Random.State oldstate = Random.state;
        Random.InitState(offset);
        int key = Random.Range(minvalue, maxvalue);
        Random.state = oldstate;
        return key;
    }
    
    /// <summary>
    /// An oldkey of 0 counts as not yet set: it is filled in and accepted. GetDateKey never returns
    /// 0, so any later mismatch means date no longer matches the value the key was made from.
    /// </summary>
    public static  bool DataIsCorrect(int date, ref int oldkey, int date2 = 0)
    {
        int newkey = GetDateKey(date, date2);
        if (0 == oldkey)
        {
            oldkey = newkey;
            return true;
        }
        if (newkey != oldkey)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Produces the key for newvalue, the same one DataIsCorrect later recomputes and compares.
    /// </summary>
    public static int ChangeValue(int newvalue, int date2 = 0)
    {
        return GetDateKey(newvalue, date2);
    }
}
