/*
 * Defines timed game events and the concrete ones the game queues. Step counts delayTime down by
 * dt and calls Run once it falls to about zero; from then on every Step calls Run again until the
 * event resets delayTime or sets IsDone. Run returns true when it acted, which makes
 * GameEventManager stop stepping for that tick. Popup events hand a callback to PopBox and set
 * IsDone from the button or ad result. ADSProfit and SaveGameInfo never finish and instead reset
 * their delay to repeat.
 */
using UnityEngine;
using BigInteger2;
/// <summary>
/// 游戏事件
/// </summary>
public class GameEvent
{
    /// <summary>
    /// The default delay is 0.1 s, so an event built without a time runs on the first tick that
    /// lets that much time pass.
    /// </summary>
    public GameEvent()
    {
        delayTime = 0.1f;
        IsDone = false;
    }
    public GameEvent(float time)
    {
        delayTime = time;
        IsDone = false;
    }
    /// <summary>
    /// 停止
    /// </summary>
    public virtual void Stop()
    {
        IsDone = true;
    }
    /// <summary>
    /// 事件类型
    /// </summary>
    public GameEventType EventType { get; set; }
    /// <summary>
    /// 是否执行完毕
    /// </summary>
    public bool IsDone { get; protected set; }
    /// <summary>
    /// 单步执行
    /// </summary>
    /// <param name="dt">Dt.</param>
    public virtual bool Step(float dt)
    {
        delayTime -= dt;
        // The small threshold instead of zero tolerates float error from repeated subtraction;
        // once reached it stays reached unless the event itself raises delayTime again.
        if (delayTime <= 0.0001f)
        {
            return Run();
        }
        return false;
    }

    /// <summary>
    /// 单步体
    /// </summary>
    public virtual bool Run()
    {
        // The base Run does nothing and reports false, so the manager keeps stepping later events.
        return false;
    }

    protected float delayTime = 0.1f;
}
/// <summary>
/// 游戏离线事件
/// </summary>
public class GameOffLineProfit : GameEvent
{
    public GameOffLineProfit()
    {

    }

    public override bool Run()
    {
        // IsAdsGuaJi_Temp selects both the rate and the text id: 281 with the first GetGuaJiRate
        // value (50), or 308 with the second (100).
        bool isAdsGuaji = Game.GameDataManager.IsAdsGuaJi_Temp;
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(282);

        int zsGuaji = 0;
        int adsGuaji = 0;
        GlobaleData.GetGuaJiRate(ref zsGuaji, ref adsGuaji);
        int rate = zsGuaji;
        int index= 281;
        if (isAdsGuaji)
        {
            rate = adsGuaji;
            index = 308;
        }
        info.des = string.Format(LgManager.GetLgById(index), rate, GlobaleData.MoneySplit(Game.GameDataManager.OffLineProfit.ToString()));
        info.btnTitle[0] = LgManager.GetLgById(309);
        info.isShowClose = true;
        info.IsShowFreeADs = true;
        info.onClickEvent = OffLineRevenueBox;
        Game.Instance.PopBox.Show(info);
        return true;
    }

    /// <summary>
    /// Button 0 starts an ad and returns 1, leaving the event pending until the ad reports success.
    /// Any other button ends the event without the reward and returns 0.
    /// </summary>
    int OffLineRevenueBox(int type)
    {
        if (type == 0)
        {
            PalyAdsInfo adsInfo = new PalyAdsInfo();
            adsInfo.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(adsInfo);
            return 1;
        }
        IsDone = true;
        return 0;
    }
    void PlayAdsCallBack(PalyAdsInfo info)
    {
        // Only a fully played ad pays out OffLineProfit; any other ad state leaves the popup and
        // the event open.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            IsDone = true;
            Game.GameDataManager.AddMoney(Game.GameDataManager.OffLineProfit);
            Game.Instance.PopBox.Hide();
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(310), LogType.LogType_good);
        }
    }
}

/// <summary>
/// 游戏月度签到提示
/// </summary>
public class SignInTips : GameEvent
{
    public SignInTips()
    {
        // Waits 15 s, and Run rechecks IsCanSignIn because it may have changed after the event was
        // queued; the event ends whether or not the panel opened.
        delayTime = 15f;
    }

    public override bool Run()
    {
        if(Game.GameDataManager.IsCanSignIn())
        {
            Game.Instance.SignInUI.Show();
        }
        IsDone = true;
        return true;
    }
}

/// <summary>
/// 游戏广告激励
/// </summary>
public class ADSProfit : GameEvent
{
    private long minProfit;
    private int showCount;
    /// <summary>
    /// Overwritten by Run before any popup, so the ad callback uses the range of the most recently
    /// shown popup.
    /// </summary>
    private long maxProfit = 2L;
    private float looptime = 60f;

    public ADSProfit(float time)
    {
        delayTime = time;
    }

    /// <summary>
    /// The next delay is 60 s plus 60 s per earlier popup after an ad, or plus 70 s per popup after
    /// a refusal; showCount 3 gives 240 s or 270 s.
    /// </summary>
    public void ResetTime(bool isPalyADs)
    {
        if (isPalyADs)
        {
            delayTime = looptime + showCount * 60;
        }
        else
        {
            delayTime = looptime + showCount * 70;
        }
    }

    /// <summary>
    /// Percentage chance rolled against Random.Range(0,100): level 5 gives 47, and from level 23 on
    /// (101) the roll always succeeds.
    /// </summary>
    public int GetZhuanShiRate()
    {
        int lvl = (int)Game.GameDataManager.PersonLvl;
        int value = 32 + lvl * 3;
        return value;
    }

    /// <summary>
    /// The level is clamped into 1..5 for the minimum, and the maximum is two more: level 0 gives
    /// 1..3, and level 9 gives 5..7.
    /// </summary>
    void zhuanshiNum(ref int minZhuanshi, ref int maxZhuanshi)
    {
        int lvl = (int)Game.GameDataManager.PersonLvl;
        minZhuanshi = Mathf.Max(1, lvl);
        minZhuanshi = Mathf.Min(5, minZhuanshi);
        maxZhuanshi = (minZhuanshi + 2);
    }

    public override bool Run()
    {
        // With no income yet the popup is skipped and the timer restarted; returning false lets
        // other events step this tick.
        long perProfit = Game.GameDataManager.GetPerSecondProfit();
        if (perProfit <= 0)
        {
            ResetTime(true);
            return false;
        }
        int lvl = (int)Game.GameDataManager.PersonLvl;
        // Both bounds are one minute of income times a multiplier that grows with showCount and
        // level. For 10 per second, showCount 0 and level 1, this gives 10*60*12 = 7200 to
        // 10*60*20 = 12000.
        minProfit = perProfit * 60 * (10 + showCount * 4 + lvl * 2);
        maxProfit = perProfit * 60 * (15 + showCount * 4 + lvl * 5);

        int minZhuanshi = 0;
        int maxZhuanshi = 0;
        zhuanshiNum(ref minZhuanshi, ref maxZhuanshi);

        // Picks one of seven event description ids at random for the popup text.
        int[] eventsIdx = { 6,7,8,9,10,11,12};
        int idx = UnityEngine.Random.Range(0, eventsIdx.Length);

        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        string zhuanshiDes = string.Format(LgManager.GetLgById(302), GetZhuanShiRate(), minZhuanshi, maxZhuanshi);
        string tips = string.Format("{0}\n( {1} ~ {2} )\n\n {3}"
            , LgManager.GetEventDes(eventsIdx[idx]), GlobaleData.MoneySplit(minProfit.ToString()), GlobaleData.MoneySplit(maxProfit.ToString()),zhuanshiDes);
        info.des = tips;
        info.btnTitle[0] = LgManager.GetLgById(124);
        info.isShowClose = true;
        info.IsShowFreeADs = true;
        info.onClickEvent = BoxClick;
        Game.Instance.PopBox.Show(info);
        showCount++;
        return true;
    }

    /// <summary>
    /// Button 0 plays an ad and waits for its callback; any other button restarts the timer with
    /// the longer refusal delay. The event is never marked done, so it stays queued.
    /// </summary>
    protected int BoxClick(int type)
    {
        if (type == 0)
        {
            PalyAdsInfo adsInfo = new PalyAdsInfo();
            adsInfo.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(adsInfo);
            return 1;
        }
        ResetTime(false);
        return 0;
    }

    void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            // Random.Range on floats gives a value between minProfit and maxProfit, which is cast
            // back to long.
            long addMoney = (long)UnityEngine.Random.Range((float)minProfit, (float)maxProfit);
            ResetTime(true);

            int minZhuanshi = 0;
            int maxZhuanshi = 0;
            zhuanshiNum(ref minZhuanshi, ref maxZhuanshi);
            int zhaunshi = 0;
            // One roll against GetZhuanShiRate decides whether AddZhunShi is called at all. A 3 in
            // 100 roll then raises the amount to minimum+1, and failing that, a separate 1 in 100
            // roll raises it to minimum+2.
            if (UnityEngine.Random.Range(0,100) < GetZhuanShiRate())
            {
                zhaunshi = minZhuanshi;
                if (UnityEngine.Random.Range(0, 100) < 3)
                {
                    zhaunshi = (minZhuanshi+1);
                }
                else if (UnityEngine.Random.Range(0, 100) == 99)
                {
                    zhaunshi= (minZhuanshi+2);
                }
                Game.GameDataManager.AddZhunShi(zhaunshi);
            }
            string t1 = string.Format(LgManager.GetLgById(125), GlobaleData.MoneySplit(addMoney.ToString()));
            string t2 = string.Format("{0} x{1}", LgManager.GetLgById(294), zhaunshi);
            string t3 = string.Format("{0},{1}", t1, t2);
            Game.Instance.LogTextUI.Show(t3, LogType.LogType_good);
           
            Game.GameDataManager.AddMoney(new BigInteger(addMoney));
            Game.Instance.PopBox.Hide();
        }
    }
}

/// <summary>
/// 游戏升级提示
/// </summary>
public class GameUpgradeTips : GameEvent
{
    public GameUpgradeTips(PersonalLvl lvl, BigInteger money)
    {
        tipslvl = lvl;
        delayTime = 0.1f;
        addmoney = money;
    }

    public override bool Run()
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(295);
        info.des = string.Format(LgManager.GetLgById(296), LgManager.GetPersonalLvlStr2((int)tipslvl), GlobaleData.MoneySplit(addmoney.ToString()));
        info.btnTitle[0] = LgManager.GetLgById(34);
        // The popup has no close button, so only its button click ends the event.
        info.isShowClose = false;
        info.onClickEvent = UpgradeTipsBox;
        Game.Instance.PopBox.Show(info);
        return true;
    }

    int UpgradeTipsBox(int type)
    {
        IsDone = true;
        return 0;
    }

    private PersonalLvl tipslvl;
    private BigInteger addmoney;
}

public class TestInfo : GameEvent
{
    public TestInfo()
    {
        // The 70 s value is always replaced: 80 in 100 rolls pick a delay between 150 and 250 s,
        // and the rest pick one between 290 and 450 s.
        delayTime = 70f;
        int randint = UnityEngine.Random.Range(0, 100);
        if (randint < 80)
        {
            delayTime = UnityEngine.Random.Range(150f, 250f);
        }
        else
        {
            delayTime = UnityEngine.Random.Range(290f, 450f);
        }
    }

    public override bool Run()
    {
        // Any of three checks opens the popup: shown ZhunShi above 5000 with fewer than 500 ads
        // played; ShengWang above 50000 with fewer than 50 ads and level below 5; or level 2 or
        // lower with money of at least 8888888888 and fewer than 20 ads. If none match, the event
        // ends at once without a popup.
        int lvl = (int)Game.GameDataManager.PersonLvl;
        int adscount = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
        int zs = Game.GameDataManager.GetShowZhunshiNum();
        int sw = Game.GameDataManager.GetShowShengWang();
        BigInteger money = Game.GameDataManager.GetPersionMoney();
        bool open = false;
        if (5000 < zs && adscount < 500)
        {
            open = true;
        }
        if (!open)
        {
            if (50000 < sw && adscount < 50 && lvl < 5)
            {
                open = true;
            }
        }
        if(!open)
        {
            BigInteger money1 = new BigInteger("8888888888", 10);
            if (lvl <= 2 && money1 <= money && adscount < 20)
            {
                open = true;
            }
        }

        if(open)
        {
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = LgManager.GetLgById(316);
            string t1 = string.Format(LgManager.GetLgById(314), GlobaleData.GetQQString());
            info.des = t1;
            info.btnTitle[0] = LgManager.GetLgById(315);

            info.isShowClose = false;
            info.onClickEvent = TestBox;
            Game.Instance.PopBox.Show(info);
        }
        else
        {
            IsDone = true;
        }

        return true;
    }

    /// <summary>
    /// Any button opens the URL GetGameURl returns for PlatformType, marks the event done, saves
    /// and quits the application.
    /// </summary>
    int TestBox(int type)
    {
        string url = GlobaleData.GetGameURl(Game.Instance.PlatformType);
        Application.OpenURL(url);
        IsDone = true;
        Game.GameDataManager.SaveGame();
        GlobaleData.QuitGame();
        return 0;
    }
}

public class SaveGameInfo : GameEvent
{
    /// <summary>
    /// Saves every 120 s: Run restarts the delay and never sets IsDone, so the event repeats for
    /// the whole session. Returning true ends the manager's pass for the tick in which a save
    /// happened.
    /// </summary>
    public SaveGameInfo()
    {
        ResetTime();
    }

    public void ResetTime()
    {
        delayTime = 2f*60;
    }

    public override bool Run()
    {
        Game.GameDataManager.SaveGame();
        Debug.Log("自动备份存档");
        ResetTime();
        return true;
    }
}
