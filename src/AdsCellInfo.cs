/*
 * Drives one Pangle ad slot on Android through a load, readiness check and show cycle chosen by
 * its AdsType. Ready starts an asynchronous SDK request whose listener stores the returned ad
 * object in a field of this instance; IsReday tests that field, and Play shows it. Listener
 * callbacks log each event, write it to AdsManager.Instance.information, and report outcomes
 * through LoadFinish, so load and play results always arrive later, never as return values. Splash
 * ads are shown straight from their load callback through a Java-side manager, and banners are
 * displayed and destroyed through NativeAdManager by handle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ByteDance.Union;

public class AdsCellInfo : AdsCellBaseInfo
{
    /// <summary>
    /// Banner template size requested from the SDK; LoadExpressBannerAd also logs this 600 by 90
    /// ratio scaled to the screen width.
    /// </summary>
    public const int bannerw = 600;
    public const int bannerh = 90;
    /// <summary>
    /// Loaded video ads; each is null until its load listener stores it and is cleared again on
    /// close or by DisposeAds, which is exactly what IsReday tests.
    /// </summary>
    private RewardVideoAd rewardAd;
    private FullScreenVideoAd fullScreenVideoAd;
    /// <summary>
    /// Android handles cached on first use by GetActivity, the AdNative property and
    /// GetSplashAdManager.
    /// </summary>
    private AndroidJavaObject activity;
    private AdNative adNative;
    /// <summary>
    /// splashAd is stored by SplashAdListener, and mExpressBannerAd by ExpressAdListener when
    /// created with type 1.
    /// </summary>
    private BUSplashAd splashAd;
    private BUExpressSplashAd expressSplashAd;
    private ExpressAd mExpressBannerAd;
    private AndroidJavaObject mSplashAdManager;
    /// <summary>
    /// Only records the slot type and ad ID; nothing is requested until Ready is called.
    /// </summary>
    public AdsCellInfo(AdsType _type, string _adsId)
    {
        this.type = _type;
        this.adsId = _adsId;
        this.IsRedayIng = false;
    }
    /// <summary>
    /// Readiness depends only on whether a loaded ad object is held. Video types are ready from the
    /// moment their listener stores an ad until close clears it. A splash always counts as ready
    /// because it shows itself on load. A banner always reports false, even when loaded.
    /// </summary>
    public override bool IsReday()
    {
        switch (type)
        {
            case AdsType.AdsType_fullScreenVideoAd:
                if (fullScreenVideoAd != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case AdsType.AdsType_rewardVideo:
                if (rewardAd != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case AdsType.AdsType_splashAd:
                return true;
            case AdsType.AdsType_banner:
                return false;
            default:
                return false;
        }
    }
    /// <summary>
    /// Starts the request for the slot's type; the outcome comes later through LoadFinish. Any
    /// other type does nothing.
    /// </summary>
    public override void Ready()
    {
        switch (type)
        {
            case AdsType.AdsType_fullScreenVideoAd:
                LoadExpressFullScreenVideoAd();
                break;
            case AdsType.AdsType_rewardVideo:
                LoadExpressRewardAd();
                break;
            case AdsType.AdsType_splashAd:
                LoadSplashAd();
                break;
            case AdsType.AdsType_banner:
                LoadExpressBannerAd();
                break;
        }
    }
    /// <summary>
    /// Shows the held ad for the type; a splash has no action here because SplashAdListener
    /// displays it as soon as it loads. Calling this without a loaded ad only logs a message and
    /// sends no state.
    /// </summary>
    public override void Play()
    {
        switch (type)
        {
            case AdsType.AdsType_fullScreenVideoAd:
                ShowExpressFullScreenVideoAd();
                break;
            case AdsType.AdsType_rewardVideo:
                ShowExpressRewardAd();
                break;
            case AdsType.AdsType_splashAd:
                break;
            case AdsType.AdsType_banner:
                ShowExpressBannerAd();
                break;
        }
    }
    private void LoadExpressRewardAd()
    {
        // IsRedayIng blocks a second request while one is in flight; LoadFinish clears it when a
        // listener reports a state.
        if (IsRedayIng)
        {
            return;
        }
        IsRedayIng = true;
        // An ad that is already held needs no new request.
        if (rewardAd != null)
        {
            return;
        }
        // The slot is rebuilt from adsId on every request, with the 1080 by 1920 image size and
        // horizontal orientation passed as given.
        AdSlot slot = new AdSlot.Builder()
                .SetCodeId(adsId)
                .SetSupportDeepLink(true)
                .SetImageAcceptedSize(1080, 1920)
                .SetUserID("user123")
                .SetMediaExtra("media_extra")
                .SetOrientation(AdOrientation.Horizontal)
                .Build();
        // The listener keeps a reference to this instance so that its callbacks can store rewardAd
        // and call LoadFinish.
        AdNative.LoadRewardVideoAd(slot, new RewardVideoAdListener(this));
    }
    /// <summary>
    /// On error it reports loadError. On load it attaches the interaction and download listeners
    /// before storing the ad, so the ad is fully wired before IsReday can return true and before
    /// loadOk is sent.
    /// </summary>
    private class RewardVideoAdListener : IRewardVideoAdListener
    {
        private AdsCellInfo adsCellInfo;
        public RewardVideoAdListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }
        public void OnError(int code, string message)
        {
            Debug.Log("OnRewardError: " + message);
            AdsManager.Instance.information.text = "OnRewardError: " + message;
            adsCellInfo.LoadFinish(AdsState.AdsState_loadError);
        }
        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            Debug.Log("OnRewardVideoAdLoad");
            AdsManager.Instance.information.text = "OnRewardVideoAdLoad";
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(adsCellInfo));
            ad.SetDownloadListener(new AppDownloadListener(adsCellInfo));
            adsCellInfo.rewardAd = ad;
            adsCellInfo.LoadFinish(AdsState.AdsState_loadOk);
        }

        /// <summary>
        /// Express reward loads are ignored, so this path neither stores an ad nor calls
        /// LoadFinish.
        /// </summary>
        public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
        {

        }
        /// <summary>
        /// The cached event is only logged and sends no state.
        /// </summary>
        public void OnRewardVideoCached()
        {
            Debug.Log("OnRewardVideoCached");
            AdsManager.Instance.information.text = "OnRewardVideoCached";
        }
    }
    /// <summary>
    /// Handles results the same way as RewardVideoAdListener, differing only in the log text for
    /// the cached event.
    /// </summary>
    private class ExpressRewardVideoAdListener : IRewardVideoAdListener
    {
        private AdsCellInfo adsCellInfo;
        public ExpressRewardVideoAdListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }
        public void OnError(int code, string message)
        {
            Debug.Log("OnRewardError: " + message);
            AdsManager.Instance.information.text = "OnRewardError: " + message;
            adsCellInfo.LoadFinish(AdsState.AdsState_loadError);
        }
        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
            Debug.Log("OnRewardVideoAdLoad");
            AdsManager.Instance.information.text = "OnRewardVideoAdLoad";
            ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(adsCellInfo));
            ad.SetDownloadListener(new AppDownloadListener(adsCellInfo));
            adsCellInfo.rewardAd = ad;
            adsCellInfo.LoadFinish(AdsState.AdsState_loadOk);
        }

        public void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad)
        {

        }
        public void OnRewardVideoCached()
        {
            Debug.Log("OnExpressRewardVideoCached");
            AdsManager.Instance.information.text = "OnExpressRewardVideoCached";
        }
    }
    /// <summary>
    /// Play-side events for a reward video. Only close and video error reach LoadFinish; the other
    /// events are only logged, but a verified reward is kept for close.
    /// </summary>
    private class RewardAdInteractionListener : IRewardAdInteractionListener
    {
        private AdsCellInfo adsCellInfo;
        private bool rewardVerify;
        public RewardAdInteractionListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }
        public void OnAdShow()
        {
            Debug.Log("rewardVideoAd show");
            AdsManager.Instance.information.text = "rewardVideoAd show";
        }

        public void OnAdVideoBarClick()
        {
            Debug.Log("rewardVideoAd bar click");
            AdsManager.Instance.information.text = "rewardVideoAd bar click";
        }

        public void OnAdClose()
        {
            Debug.Log("rewardVideoAd close");
            AdsManager.Instance.information.text = "rewardVideoAd close";
            // The ad is cleared before reporting, so IsReday is already false inside the callbacks
            // and the next Ready issues a fresh request. A close produces two reports in order:
            // playOk (only once the reward was verified), then close.
            adsCellInfo.rewardAd = null;
            if (rewardVerify)
            {
                adsCellInfo.LoadFinish(AdsState.AdsState_playOk);
            }
            adsCellInfo.LoadFinish(AdsState.AdsState_close);
        }

        public void OnVideoComplete()
        {
            Debug.Log("rewardVideoAd complete");
            AdsManager.Instance.information.text = "rewardVideoAd complete";
        }
        public void OnVideoError()
        {
            Debug.Log("rewardVideoAd error");
            AdsManager.Instance.information.text = "rewardVideoAd error";
            // A video error reports playError but keeps rewardAd, so IsReday stays true.
            adsCellInfo.LoadFinish(AdsState.AdsState_playError);
        }
        /// <summary>
        /// Verification is logged and kept: the game's success signal is the playOk sent on close,
        /// and only a verified reward sends it.
        /// </summary>
        public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
        {
            this.rewardVerify = rewardVerify;
            Debug.Log("verify:" + rewardVerify + " amount:" + rewardAmount + " name:" + rewardName);
            AdsManager.Instance.information.text = "verify:" + rewardVerify + " amount:" + rewardAmount + " name:" + rewardName;
        }
    }
    private void ShowExpressRewardAd()
    {
        // With no ad loaded this only shows a prompt and reports no state.
        if (rewardAd == null)
        {
            Debug.Log("请先加载广告");
            AdsManager.Instance.information.text = "请先加载广告";
            return;
        }
        rewardAd.ShowRewardVideoAd();

    }
    /// <summary>
    /// Shared download listener attached to every ad type; it only logs progress and never calls
    /// LoadFinish.
    /// </summary>
    private class AppDownloadListener : IAppDownloadListener
    {
        private AdsCellInfo adsCellInfo;
        public AppDownloadListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }
        public void OnIdle()
        {
        }

        public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.Log("下载中，点击下载区域暂停");
            AdsManager.Instance.information.text = "下载中，点击下载区域暂停";
        }

        public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.Log("下载暂停，点击下载区域继续");
            AdsManager.Instance.information.text = "下载暂停，点击下载区域继续";
        }

        public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName)
        {
            Debug.Log("下载失败，点击下载区域重新下载");
            AdsManager.Instance.information.text = "下载失败，点击下载区域重新下载";
        }

        public void OnDownloadFinished(long totalBytes, string fileName, string appName)
        {
            Debug.Log("下载完成，点击下载区域重新下载");
            AdsManager.Instance.information.text = "下载完成，点击下载区域重新下载";
        }

        public void OnInstalled(string fileName, string appName)
        {
            Debug.Log("安装完成，点击下载区域打开");
            AdsManager.Instance.information.text = "安装完成，点击下载区域打开";
        }
    }
    private void LoadExpressFullScreenVideoAd()
    {
        // Same guard order as LoadExpressRewardAd: a request in flight or an ad already held skips
        // the SDK call.
        if (IsRedayIng)
        {
            return;
        }
        IsRedayIng = true;
        if (fullScreenVideoAd != null)
        {
            return;
        }
        AdSlot slot = new AdSlot.Builder()
                .SetCodeId(adsId)
                .SetSupportDeepLink(true)
                .SetImageAcceptedSize(1080, 1920)
                .SetOrientation(AdOrientation.Horizontal)
                .Build();
        // FullScreenVideoAdListener is the listener used here; its callbacks store
        // fullScreenVideoAd and call LoadFinish.
        AdNative.LoadFullScreenVideoAd(slot, new FullScreenVideoAdListener(this));
    }
    /// <summary>
    /// Handles full-screen load results the same way as FullScreenVideoAdListener.
    /// </summary>
    private class ExpressFullScreenVideoAdListener : IFullScreenVideoAdListener
    {
        private AdsCellInfo adsCellInfo;
        public ExpressFullScreenVideoAdListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }
        // 普通,信息流 ,互动插屏广告, 请求错误回调
        public void OnError(int code, string message)
        {
            Debug.Log("OnFullScreenError: " + message);
            AdsManager.Instance.information.text = "OnFullScreenError: " + message;
            adsCellInfo.LoadFinish(AdsState.AdsState_loadError);
        }

        // 新模版渲染,通过该接口返回FullScreenVideoAd对象，用于直接渲染
        public void OnFullScreenVideoAdLoad(FullScreenVideoAd ad)
        {
            Debug.Log("OnFullScreenAdLoad");
            AdsManager.Instance.information.text = "OnFullScreenAdLoad";
            ad.SetFullScreenVideoAdInteractionListener(new FullScreenAdInteractionListener(adsCellInfo));
            ad.SetDownloadListener(new AppDownloadListener(adsCellInfo));
            adsCellInfo.fullScreenVideoAd = ad;
            adsCellInfo.LoadFinish(AdsState.AdsState_loadOk);
        }

        //老模版渲染,返回ExpressFullScreenVideoAd对象，
        public void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad)
        {
           
        }

        // 视频缓存成功回调，当客户端如果设置了setDownloadType(1)的情况下才会有此回调
        public void OnFullScreenVideoCached()
        {
            Debug.Log("OnFullScreenVideoCached");
            AdsManager.Instance.information.text = "OnFullScreenVideoCached";
        }
    }

    /// <summary>
    /// On load it attaches the play and download listeners first, then stores the ad and reports
    /// loadOk; on error it reports loadError.
    /// </summary>
    private class FullScreenVideoAdListener : IFullScreenVideoAdListener
    {
        private AdsCellInfo adsCellInfo;
        public FullScreenVideoAdListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }
        // 普通,信息流 ,互动插屏广告, 请求错误回调
        public void OnError(int code, string message)
        {
            Debug.Log("OnFullScreenError: " + message);
            AdsManager.Instance.information.text = "OnFullScreenError: " + message;
            adsCellInfo.LoadFinish(AdsState.AdsState_loadError);
        }

        // 新模版渲染,通过该接口返回FullScreenVideoAd对象，用于直接渲染
        public void OnFullScreenVideoAdLoad(FullScreenVideoAd ad)
        {
            Debug.Log("OnFullScreenAdLoad");
            AdsManager.Instance.information.text = "OnFullScreenAdLoad";
            ad.SetFullScreenVideoAdInteractionListener(new FullScreenAdInteractionListener(adsCellInfo));
            ad.SetDownloadListener(new AppDownloadListener(adsCellInfo));
            adsCellInfo.fullScreenVideoAd = ad;
            adsCellInfo.LoadFinish(AdsState.AdsState_loadOk);
        }

        //老模版渲染,返回ExpressFullScreenVideoAd对象，
        public void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad)
        {

        }

        // 视频缓存成功回调，当客户端如果设置了setDownloadType(1)的情况下才会有此回调
        public void OnFullScreenVideoCached()
        {
            Debug.Log("OnFullScreenVideoCached");
            AdsManager.Instance.information.text = "OnFullScreenVideoCached";
        }
    }
    /// <summary>
    /// Unlike the reward flow, playOk is sent when the video completes or is skipped, and close
    /// only clears the ad and reports close.
    /// </summary>
    private class FullScreenAdInteractionListener : IFullScreenVideoAdInteractionListener
    {
        private AdsCellInfo adsCellInfo;
        public FullScreenAdInteractionListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }
        /**
    * 展示广告
    */
        public void OnAdShow()
        {
            Debug.Log("fullScreenVideoAd show");
            AdsManager.Instance.information.text = "fullScreenVideoAd show";
        }

        /**
         * 广告视频播放区域被点击
         */
        public void OnAdVideoBarClick()
        {
            Debug.Log("fullScreenVideoAd bar click");
            AdsManager.Instance.information.text = "fullScreenVideoAd bar click";
        }

        /**
         * 关闭广告
         */
        public void OnAdClose()
        {
            Debug.Log("fullScreenVideoAd close");
            AdsManager.Instance.information.text = "fullScreenVideoAd close";
            // Clearing first makes IsReday false, so the next Ready loads a new ad.
            adsCellInfo.fullScreenVideoAd = null;
            adsCellInfo.LoadFinish(AdsState.AdsState_close);
        }

        /**
         * 广告视频播放完成
         */
        public void OnVideoComplete()
        {
            Debug.Log("fullScreenVideoAd complete");
            AdsManager.Instance.information.text = "fullScreenVideoAd complete";
            adsCellInfo.LoadFinish(AdsState.AdsState_playOk);
        }
        /**
         * 广告视频播放失败
         */
        public void OnVideoError()
        {
            Debug.Log("fullScreenVideoAd OnVideoError");
            AdsManager.Instance.information.text = "fullScreenVideoAd OnVideoError";
            // A play error keeps the ad, so IsReday still returns true afterwards.
            adsCellInfo.LoadFinish(AdsState.AdsState_playError);
        }

        /**
         * 广告视频播放过程中跳过播放
         */
        public void OnSkippedVideo()
        {
            Debug.Log("fullScreenVideoAd OnSkippedVideo");
            AdsManager.Instance.information.text = "fullScreenVideoAd skipped";
            // Skipping counts as a successful play and sends the same state as completion.
            adsCellInfo.LoadFinish(AdsState.AdsState_playOk);
        }
    }

    private void ShowExpressFullScreenVideoAd()
    {
        // With no ad loaded this only logs a prompt and reports no state.
        if (fullScreenVideoAd == null)
        {
            Debug.Log("请先加载广告");
            AdsManager.Instance.information.text = "请先加载广告";
            return;
        }
        fullScreenVideoAd.ShowFullScreenVideoAd();
    }

    /// <summary>
    /// Load listener for splash ads. The three-argument constructor carries the activity and Java
    /// manager needed to show the splash; with the one-argument form they stay null, so the ad is
    /// stored but never shown.
    /// </summary>
    private class SplashAdListener : ISplashAdListener
    {
        private AdsCellInfo adsCellInfo;
        private AndroidJavaObject activity;
        private AndroidJavaObject splashAdManager;
        /// <summary>
        /// Compared with GetInteractionType on load and with the click type; it decides whether a
        /// download listener is attached and whether a click closes the splash.
        /// </summary>
        private const int INTERACTION_TYPE_DOWNLOAD = 4;
        public SplashAdListener(AdsCellInfo info)
        {
            adsCellInfo = info;
        }
        public SplashAdListener(AdsCellInfo info, AndroidJavaObject activity, AndroidJavaObject splashAdManager)
        {
            adsCellInfo = info;
            this.activity = activity;
            this.splashAdManager = splashAdManager;
        }
        /**
         * 请求广告失败
         *
         * @param code    错误码
         * @param message 错误信息
         */
        public void OnError(int code, string message)
        {
            // A failed splash load is only logged; LoadFinish is not called, so myloadPlayEvent
            // receives nothing.
            Debug.Log("splash load Onerror:" + code + ":" + message);
            AdsManager.Instance.information.text = "Onerror:" + code + ":" + message;
        }

        /**
         * 广告请求成功加载
         */
        public void OnSplashAdLoad(BUSplashAd ad)
        {
            // A null ad is neither stored nor shown.
            if (ad != null)
            {
                adsCellInfo.splashAd = ad;
                Debug.Log("splash load Onsucc:");
                AdsManager.Instance.information.text = "OnLoad";
                //可以通过ationTypeCode来判断该广告交互类型
                ad.SetSplashInteractionListener(new SplashAdInteractionListener(adsCellInfo, activity, splashAdManager));
                //只有开屏类型为deeplink下载类广告需要监听下载
                if (ad.GetInteractionType() == INTERACTION_TYPE_DOWNLOAD)
                {
                    Debug.Log("splash is download type ");
                    ad.SetDownloadListener(new AppDownloadListener(adsCellInfo));
                }
            }
            //用于展示开屏广告大图
            if (ad != null && splashAdManager != null && activity != null)
            {
                AdsManager.Instance.information.text = "Splash OnLoad";
                // Display happens here rather than in Play: the Java manager receives the activity
                // and the SDK's current splash object.
                splashAdManager.Call("showSplashAd", activity, ad.getCurrentSplshAd());
            }

        }
        /// <summary>
        /// Closes the splash view on skip, on countdown end, on close, and on any click that is not
        /// a download; none of these events call LoadFinish.
        /// </summary>
        private class SplashAdInteractionListener : ISplashAdInteractionListener
        {
            private AdsCellInfo adsCellInfo;
            private AndroidJavaObject activity;
            private AndroidJavaObject splashAdManager;
            public SplashAdInteractionListener(AdsCellInfo info)
            {
                adsCellInfo = info;
            }
            public SplashAdInteractionListener(AdsCellInfo info, AndroidJavaObject activity, AndroidJavaObject splashAdManager)
            {
                adsCellInfo = info;
                this.activity = activity;
                this.splashAdManager = splashAdManager;
            }

            private void DestorySplash()
            {
                // Without both the activity and the manager there is no view to destroy, so the
                // call is skipped.
                if (splashAdManager != null && activity != null)
                {
                    AdsManager.Instance.information.text = "Splash destorySplashView";
                    splashAdManager.Call("destorySplashView", activity);
                }
            }
            /**
             * 广告点击事件回调
             *
             */
            public void OnAdClicked(int type)
            {
                Debug.Log("splash Ad OnAdClicked type " + type);
                AdsManager.Instance.information.text = "Splash OnAdClicked";
                // A download-type click keeps the splash open; any other click closes it.
                if (type != INTERACTION_TYPE_DOWNLOAD)
                {
                    DestorySplash();
                }

            }

            /**
             * 广告曝光事件回调
             */
            public void OnAdShow(int type)
            {
                Debug.Log("splash Ad OnAdShow");
                AdsManager.Instance.information.text = "Splash OnAdShow";
            }

            /**
             * 广告跳过事件回调
             */
            public void OnAdSkip()
            {
                Debug.Log("splash Ad OnAdSkip");
                AdsManager.Instance.information.text = "Splash OnAdSkip";
                DestorySplash();
            }

            /*
             * 广告倒计时结束回调
             */
            public void OnAdTimeOver()
            {
                Debug.Log("splash Ad OnAdTimeOver");
                AdsManager.Instance.information.text = "Splash OnAdTimeOver";
                DestorySplash();
            }

            /*
             * 广告关闭回调
             */
            public void OnAdClose()
            {
                AdsManager.Instance.information.text = "OnAdClose";
                DestorySplash();
            }
        }
    }

    /// <summary>
    /// Only type 1 is acted on: it stores the first ad as the banner and reports loadOk. Types 0, 2
    /// and any other value drop the result without calling LoadFinish.
    /// </summary>
    private class ExpressAdListener : IExpressAdListener
    {
        private AdsCellInfo adsCellInfo;
        int type = 0;
        //模板默认type=0，banner=1，插全屏=2 
        public ExpressAdListener(AdsCellInfo info, int type)
        {
            adsCellInfo = info;
            this.type = type;
            AdsManager.Instance.information.text = "ExpressAdListener";
        }
        public void OnError(int code, string message)
        {
            Debug.LogError("onExpressAdError: " + message);
            AdsManager.Instance.information.text = "onExpressAdError";
            // The error reports loadError, which also clears IsRedayIng.
            adsCellInfo.LoadFinish(AdsState.AdsState_loadError);
        }

        public void OnExpressAdLoad(List<ExpressAd> ads)
        {
            Debug.LogError("OnExpressAdLoad");
            AdsManager.Instance.information.text = "OnExpressAdLoad";
            // Only the first ad in the list is used; an empty list reports nothing and leaves the
            // slot unchanged.
            IEnumerator<ExpressAd> iterator = ads.GetEnumerator();
            if (iterator.MoveNext())
            {
                switch (type)
                {
                    case 0:
                        break;
                    case 1:
                        adsCellInfo.mExpressBannerAd = iterator.Current;
                        adsCellInfo.LoadFinish(AdsState.AdsState_loadOk);
                        break;

                    case 2:
                        break;
                    default:
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Banner display events are only logged and shown on screen with their type number; none of
    /// them call LoadFinish or clear mExpressBannerAd.
    /// </summary>
    private class ExpressAdInteractionListener : IExpressAdInteractionListener
    {
        private AdsCellInfo adsCellInfo;
        int type = 0;
        //模板默认type=0，banner=1，插全屏=2 
        public ExpressAdInteractionListener(AdsCellInfo info, int type)
        {
            adsCellInfo = info;
            this.type = type;
        }

        public void OnAdClicked(ExpressAd ad)
        {
            Debug.LogError("express OnAdClicked,type:" + type);
            AdsManager.Instance.information.text = "OnAdClicked:" + type;
        }

        public void OnAdShow(ExpressAd ad)
        {
            Debug.LogError("express OnAdShow,type:" + type);
            AdsManager.Instance.information.text = "OnAdShow:" + type;
        }

        public void OnAdViewRenderError(ExpressAd ad, int code, string message)
        {
            Debug.LogError("express OnAdViewRenderError,type:" + type);
            AdsManager.Instance.information.text = "OnAdViewRenderError:" + message + ":" + type;
        }

        public void OnAdViewRenderSucc(ExpressAd ad, float width, float height)
        {
            Debug.LogError("express OnAdViewRenderSucc,type:" + type);
            AdsManager.Instance.information.text = "OnAdViewRenderSucc:" + type;
        }

        public void OnAdClose(ExpressAd ad)
        {
            Debug.LogError("express OnAdClose,type:" + type);
            AdsManager.Instance.information.text = "OnAdClose:" + type;
        }
        public void onAdRemoved(ExpressAd ad)
        {
            Debug.LogError("express onAdRemoved,type:" + type);
            AdsManager.Instance.information.text = "onAdRemoved:" + type;
        }
    }
    /// <summary>
    /// When the user picks a dislike reason on a banner (type 1), the native view is destroyed by
    /// its handle and the field is cleared, so ShowExpressBannerAd needs a new load first.
    /// </summary>
    private class ExpressAdDislikeCallback : IDislikeInteractionListener
    {
        private AdsCellInfo adsCellInfo;
        int type = 0;//模板默认type=0，banner=1，插全屏=2 
        public ExpressAdDislikeCallback(AdsCellInfo info, int type)
        {
            adsCellInfo = info;
            this.type = type;
        }
        public void OnCancel()
        {
            Debug.LogError("express dislike OnCancel");
            AdsManager.Instance.information.text = "ExpressAdDislikeCallback cancle:" + type;
        }

        public void OnShow()
        {
            Debug.LogError("express dislike OnShow");
            AdsManager.Instance.information.text = "ExpressAdDislikeCallback OnShow:" + type;
        }

        public void OnSelected(int index, string reason, bool enforce)
        {
            Debug.LogError("express dislike OnSelected:" + reason);
            AdsManager.Instance.information.text = "ExpressAdDislikeCallback OnSelected:" + type;
            switch (type)
            {
                case 0:
                    break;
                case 1:
                    if (adsCellInfo.mExpressBannerAd != null)
                    {
                        NativeAdManager.Instance().DestoryExpressAd(adsCellInfo.mExpressBannerAd.handle);
                        adsCellInfo.mExpressBannerAd = null;
                    }
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Created once on first access and reused for every load request made by this instance.
    /// </summary>
    private AdNative AdNative
    {
        get {
            if (adNative == null)
            {
                adNative = SDK.CreateAdNative();
            }
            return adNative;
        }
    }
    /// <summary>
    /// Resets the in-flight flag and drops every held ad, so IsReday turns false for the video
    /// types. Only the banner also has its native view destroyed through NativeAdManager; the
    /// others are just released. No state is sent through LoadFinish.
    /// </summary>
    public override void DisposeAds()
    {
        this.IsRedayIng = false;
        if (fullScreenVideoAd != null)
        {
            fullScreenVideoAd = null;
        }
        if (rewardAd != null)
        {
            rewardAd = null;
        }
        if (splashAd != null)
        {
            splashAd = null;
        }
        if (mExpressBannerAd != null)
        {
            NativeAdManager.Instance().DestoryExpressAd(mExpressBannerAd.handle);
            mExpressBannerAd = null;
        }
    }
    //--------------------------------------------------开屏相关
    public void LoadSplashAd()
    {
        // Splash requests have no IsRedayIng guard, so each call sends a new request. The activity
        // and Java manager are fetched now so that the listener can show the ad as soon as it
        // arrives.
        AdSlot slot = new AdSlot.Builder()
                .SetCodeId(adsId)
                .SetImageAcceptedSize(1080, 1920)
                .Build();

        AdNative.LoadSplashAd(slot, new SplashAdListener(this, GetActivity(), GetSplashAdManager()));
    }

    public AndroidJavaObject GetSplashAdManager()
    {
        // The Java manager is looked up once through its static getSplashAdManager call and then
        // cached.
        if (mSplashAdManager != null)
        {
            return mSplashAdManager;
        }

        AndroidJavaClass jc = new AndroidJavaClass("com.bytedance.android.SplashAdManager");
        mSplashAdManager = jc.CallStatic<AndroidJavaObject>("getSplashAdManager");
        return mSplashAdManager;


    }
    //------------------------------------------------ banner 
    public void LoadExpressBannerAd()
    {
        // Any held banner is disposed before a new request, so at most one banner object is kept.
        // As with splash, there is no IsRedayIng guard.
        if (mExpressBannerAd != null)
        {
            mExpressBannerAd.Dispose();
            mExpressBannerAd = null;
        }
        AdSlot slot = new AdSlot.Builder()
              .SetCodeId(adsId)
              //模板渲染必填
              .SetExpressViewAcceptedSize(bannerw, bannerh)
              .SetSupportDeepLink(true)
              .SetImageAcceptedSize(1080, 1920)
              .SetAdCount(1)
              //targetSdk 21没有横竖屏 orentation不起作用
              .SetOrientation(AdOrientation.Horizontal)
              .Build();
        // Log only: the screen width divided by 600 and multiplied by 90, so a 1080-pixel-wide
        // screen gives 162. The slot itself still asks for 600 by 90.
        Debug.LogError("SetExpressViewAcceptedSize:" + ((float.Parse(Screen.width.ToString()) / bannerw) * bannerh));
        // Type 1 tells ExpressAdListener to store the result as the banner.
        AdNative.LoadExpressBannerAd(slot, new ExpressAdListener(this,1));
    }
    /// <summary>
    /// 
    ///banner
    /// 
    /// </summary>
    public void ShowExpressBannerAd()
    {
        if (mExpressBannerAd == null)
        {
            Debug.LogError("请先加载广告");
            AdsManager.Instance.information.text = "请先加载广告";
            return;
        }
        // 30 * 1000 gives the value 30000, passed to the SDK's slide interval setting.
        mExpressBannerAd.SetSlideIntervalTime(30 * 1000);
        // Both listeners get type 1, so a dislike destroys this banner. The banner stays in
        // mExpressBannerAd after showing, so a second Play passes the same handle again.
        ExpressAdInteractionListener listener = new ExpressAdInteractionListener(this, 1);
        ExpressAdDislikeCallback callback= new ExpressAdDislikeCallback(this, 1);
        mExpressBannerAd.SetDownloadListener(new AppDownloadListener(this));
        NativeAdManager.Instance().ShowExpressBannerAd(GetActivity(), mExpressBannerAd.handle, listener, callback);
    }
    public AndroidJavaObject GetActivity()
    {
        // UnityPlayer.currentActivity is read once and cached for use by the splash and banner
        // display calls.
        if (activity == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity =
                jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return activity;
    }
}
