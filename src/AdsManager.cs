/*
 * Manages Pangle (ByteDance.Union) video ads. On Start it loads the saved rotation state from
 * PlayerPrefs, requests Android permissions, initializes the SDK and builds one ad cell per reward
 * and full-screen code id. PlayAds plays the first cell that is already loaded; if none is, it
 * triggers Ready and reports failure at once. Each cell reports its load and play states back
 * through AdsLoadPlayEvent. That method records the outcome in the current PalyAdsInfo and, after
 * a successful play ends, counts it, saves the count and readies the next ad. Ready chooses which
 * ShowType group to preload, using a daily rotation driven by adsShowcount.
 */
using ByteDance.Union;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;


/// <summary>
/// 穿山甲sdk代码
/// 
/// 广告管理器,使用穿山甲广告
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public static string gamename = "我赚钱超快";
    //穿山甲AppID
    public static string adsappid = "YOUR_PANGLE_APP_ID";
    private AdsCellBaseInfo splashcellinfo;
    private AdsCellBaseInfo bannercellinfo;
    [SerializeField] public Text information;
    /// <summary>
    /// Plays allowed for each ShowType before rotating to the next one. The index is the ShowType,
    /// so type 0 gets 100 plays and types 1 and 2 get 2 each.
    /// </summary>
    int[] adsShowcount = new int[] { 100, 2, 2 };
    /// <summary>
    /// Request for the ad currently being played. PlayAds sets it, and the play-state events and
    /// PlayAdsFinish read it.
    /// </summary>
    private PalyAdsInfo palyAdsInfo;
    string[] fullScreencodeIdStr_qp = new string[] { "YOUR_FULLSCREEN_CODE_ID" };
    string[] fullScreencodeIdStr_bp = new string[] { "1111" };
    string[] rewardcodeIdStr = new string[] { "YOUR_REWARD_CODE_ID" };
    string splashcodeIdstr = "1234569";
    string bannercodeIdstr = "1234569";
    List<AdsCellBaseInfo> adsCellInfoList = new List<AdsCellBaseInfo>();
    PlayAdsConfig playadsconfig = new PlayAdsConfig();
    /// <summary>
    /// Time when PlayAds was called; PlayAdsFinish uses it to measure how long the play took.
    /// </summary>
    System.DateTime playAdsTime;
    void Awake()
    {
        Instance = this; //首先将其初始化

    }
    #region   
    /// <summary>
    /// Restores the rotation state written by SavePlayAdsConfig; any missing key starts at 0.
    /// </summary>
    public void InitPlayAdsConfig()
    {
        playadsconfig.playDays = PlayerPrefs.GetInt("playDays", 0);
        playadsconfig.curShowType = PlayerPrefs.GetInt("curShowType", 0);
        playadsconfig.curPlayCount = PlayerPrefs.GetInt("curPlayCount", 0);
    }
    public void SavePlayAdsConfig()
    {
        PlayerPrefs.SetInt("playDays", playadsconfig.playDays);
        PlayerPrefs.SetInt("curShowType", playadsconfig.curShowType);
        PlayerPrefs.SetInt("curPlayCount", playadsconfig.curPlayCount);
    }
    public void DisposeAds()
    {
        for (int i = 0; i < adsCellInfoList.Count; i++)
        {
            AdsCellBaseInfo cell = adsCellInfoList[i];
            cell.DisposeAds();
        }
    }

    //获取权限
    public static void GetPremission()
    {
        List<string> premission = new List<string>();
        premission.Add("android.permission.ACCESS_COARSE_LOCATION");
        premission.Add("android.permission.READ_EXTERNAL_STORAGE");
        premission.Add("android.permission.WRITE_EXTERNAL_STORAGE");
        premission.Add("android.permission.READ_PHONE_STATE");
        // Requests only the permissions not yet granted, one request per permission.
        for (int i = 0; i < premission.Count; i++)
        {
            if (!Permission.HasUserAuthorizedPermission(premission[i]))
                Permission.RequestUserPermission(premission[i]);
        }
    }

    static PangleBase.PangleInitializeCallBack ff;

    static void CSJSdkInitcallback(bool success, string message)
    {
        Debug.Log("`````````````````穿山甲sdk初始化``````" + success + "-----" + message);

    }
    #endregion


    void Start()
    {
        //初始化数据,数据从本地缓存加载
        InitPlayAdsConfig();
        //获取权限
        GetPremission();
        #region   穿山甲sdk初始化
        PangleBase.PangleInitializeCallBack callback;
        callback = CSJSdkInitcallback;

        // The initialization result reaches only the log callback; the ad cells below are created
        // without waiting for it.
        ByteDance.Union.Pangle.InitializeSDK(callback);
        #endregion

        #region 穿山甲广告初始化
        int cCount = rewardcodeIdStr.Length;
        for (int i = 0; i < cCount; i++)
        {
            AdsCellInfo cell = new AdsCellInfo(AdsType.AdsType_rewardVideo, rewardcodeIdStr[i]);
            cell.myloadPlayEvent = AdsLoadPlayEvent;
            adsCellInfoList.Add(cell);
        }

        cCount = fullScreencodeIdStr_qp.Length;
        for (int i = 0; i < cCount; i++)
        {
            AdsCellInfo cell = new AdsCellInfo(AdsType.AdsType_fullScreenVideoAd, fullScreencodeIdStr_qp[i]);
            // ShowType ties a cell to an index of adsShowcount. Ready preloads only the cells
            // whose ShowType matches the current rotation slot.
            cell.ShowType = 1;
            cell.myloadPlayEvent = AdsLoadPlayEvent;
            adsCellInfoList.Add(cell);
        }
        cCount = fullScreencodeIdStr_bp.Length;
        for (int i = 0; i < cCount; i++)
        {
            AdsCellInfo cell = new AdsCellInfo(AdsType.AdsType_fullScreenVideoAd, fullScreencodeIdStr_bp[i]);
            cell.ShowType = 2;
            cell.myloadPlayEvent = AdsLoadPlayEvent;
            adsCellInfoList.Add(cell);
        }

        Debug.Log("init ads");
        #endregion
    }



    /// <summary>
    /// banner广告加载播放事件
    /// </summary>
    /// <param name="state"></param>
    private void AdsLoadPlayEvent_banner(AdsCellBaseInfo cellInfo, AdsState state)
    {
        // A loaded banner plays immediately, and a failed load is retried by readying the cell
        // again.
        if (state == AdsState.AdsState_loadOk)
        {
            cellInfo.Play();
        }
        else if (state == AdsState.AdsState_loadError)
        {
            cellInfo.Ready();
        }
    }



    /// <summary>
    /// 插屏广告加载播放事件
    /// </summary>
    /// <param name="state"></param>
    private void AdsLoadPlayEvent(AdsCellBaseInfo cellInfo, AdsState state)
    {
        if (state == AdsState.AdsState_loadOk)
        {
        }
        else if (state == AdsState.AdsState_loadError)
        {
            Debug.Log("！！！！加载广告错误");
        }
        else if (state == AdsState.AdsState_playOk)
        {
            // Success is only flagged here; the result is delivered once the cell reports its
            // final state in the else branch.
            palyAdsInfo.isPlayOk = true;
            palyAdsInfo.asdState = AdsState.AdsState_playOk;
        }
        else if (state == AdsState.AdsState_playError)
        {
            // A play failure is reported right away through PlayAdsFinish.
            palyAdsInfo.asdState = AdsState.AdsState_playError;
            PlayAdsFinish();
        }
        else
        {
            // Any other state ends a play. If the play succeeded, the result is delivered and
            // curPlayCount is increased and saved, which drives the rotation in Ready. Either way,
            // the next ad is readied.
            if (palyAdsInfo.isPlayOk)
            {
                palyAdsInfo.asdState = AdsState.AdsState_playOk;
                PlayAdsFinish();
                playadsconfig.curPlayCount++;
                SavePlayAdsConfig();
            }
            Ready();
        }

    }

    public void Ready()
    {
        //首先查看是否有已经加载好的广告
        int count = adsCellInfoList.Count;
        // If any cell already holds a loaded ad, nothing more is preloaded.
        for (int i = 0; i < count; i++)
        {
            AdsCellBaseInfo cell = adsCellInfoList[i];
            if (cell.IsReday())
            {
                return;
            }
        }

        // Counts whole days since DateTime.MinValue on the local clock, so the value changes at
        // local midnight.
        int nowDay = (DateTime.Now - DateTime.MinValue).Days;
        int playDay = playadsconfig.playDays;
        int curShowType = playadsconfig.curShowType;
        int curPlayCount = playadsconfig.curPlayCount;
        // On a new day the rotation restarts at ShowType 0 with no plays counted.
        if (nowDay != playDay)
        {
            playadsconfig.playDays = nowDay;
            playadsconfig.curShowType = 0;
            playadsconfig.curPlayCount = 0;
            SavePlayAdsConfig();
            curShowType = playadsconfig.curShowType;
            curPlayCount = playadsconfig.curPlayCount;
        }
        int adsTypeCount = adsShowcount.Length;
        // Keeps the stored type within 0..adsShowcount.Length-1. A stored -1 gives -1 % 3 = -1,
        // which Max then raises to 0.
        int showType = Mathf.Min(curShowType % adsTypeCount, adsTypeCount - 1);
        showType = Mathf.Max(showType, 0);
        // When the slot's quota is used up, the rotation moves to the next slot and resets the
        // count. With {100, 2, 2}, after 2 plays of type 1 the slot becomes 2, and after 2 plays
        // of type 2 it wraps to (2 + 1) % 3 = 0.
        if (adsShowcount[showType] <= curPlayCount)
        {
            showType = (showType + 1) % adsTypeCount;
            playadsconfig.curShowType = showType;
            playadsconfig.curPlayCount = 0;
            SavePlayAdsConfig();
        }
        // Only cells of the chosen type that are not already loaded are asked to load.
        for (int i = 0; i < count; i++)
        {
            AdsCellBaseInfo cell = adsCellInfoList[i];
            if (cell.ShowType == showType && cell.IsReday() == false)
            {
                cell.Ready();
            }
        }
    }
    public void CloseAds()
    {
        Debug.Log("closeAds");

        DisposeAds();

    }


    /// <summary>
    /// The caller's info is kept until the cell's events arrive. isPlayOk is cleared so that an
    /// earlier play's success does not carry over.
    /// </summary>
    public void PlayAds(PalyAdsInfo info)
    {
        playAdsTime = DateTime.Now;
        palyAdsInfo = info;
        palyAdsInfo.isPlayOk = false;
        int count = adsCellInfoList.Count;
        for (int i = 0; i < count; i++)
        {
            AdsCellBaseInfo cell = adsCellInfoList[i];
            // Plays the first loaded cell in list order, whatever its ShowType.
            if (cell.IsReday())
            {
                cell.Play();
                return;
            }
        }
        // With nothing loaded, preloading starts for later use and this call fails immediately
        // with AdsState_loadError.
        Ready();
        //没有广告了
        palyAdsInfo.asdState = AdsState.AdsState_loadError;
        PlayAdsFinish();
    }

    /// <summary>
    /// Delivers the play result: it shows an error text for failures, counts successful plays for
    /// achievements, then calls palyAdsCallBack.
    /// </summary>
    private void PlayAdsFinish()
    {
        if (palyAdsInfo.asdState == AdsState.AdsState_playOk)
        {
            System.DateTime nowTime = DateTime.Now;
            TimeSpan tSpan = nowTime - playAdsTime;
            int second = (int)tSpan.TotalSeconds;
            // A success reported within 4 seconds of PlayAds shows message 394 and returns, so
            // neither the achievement count nor the callback runs.
            if (second <= 4)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(394), LogType.LogType_error);
                return;
            }
        }

        if (palyAdsInfo.asdState != AdsState.AdsState_playOk)
        {
            string logTx = LgManager.GetPlayAdsLog(palyAdsInfo.asdState);
            Game.Instance.LogTextUI.Show(logTx, LogType.LogType_error);
        }

        //累计看广告次数
        if (palyAdsInfo.asdState == AdsState.AdsState_playOk)
        {
            Game.GameDataManager.ChengJiuM.AddPlayAdsCount();

        }
        // The callback is optional; it receives palyAdsInfo with its final asdState.
        if (palyAdsInfo.palyAdsCallBack != null)
        {
            palyAdsInfo.palyAdsCallBack(palyAdsInfo);
        }
    }
}
