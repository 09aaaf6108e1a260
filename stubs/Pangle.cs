/*
 * Stand-in for the Pangle ad SDK (namespace ByteDance.Union). The SDK and its ad network cannot be
 * had here, and an ad service is not something to rebuild, so this is a plain local ad network
 * with the members AdsManager and AdsCellInfo use (the interfaces already in
 * src/ByteDance/Union are the game's copies and are not repeated here).
 * A load answers through its listener about half a second later, on the main thread through the
 * frames (UnityEngine.Engine.Later). A shown video reports OnAdShow at once and, as there is no
 * screen, plays for AdSeconds of real time with a console line at its start and end, then reports
 * completion, reward and close in the SDK's order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public class PangleBase
    {
        public delegate void PangleInitializeCallBack(bool success, string message);
    }

    public class Pangle : PangleBase
    {
        /// <summary>The stand-in network needs no setup, so it answers success at once.</summary>
        public static void InitializeSDK(PangleInitializeCallBack callback)
        {
            if (callback != null) callback(true, "stand-in ad network ready");
        }
    }

    public static class SDK
    {
        public static AdNative CreateAdNative() { return new AdNative(); }
    }

    /// <summary>Timing of the stand-in network.</summary>
    internal static class StandInAds
    {
        /// <summary>Delay before a load answers.</summary>
        public const float LoadSeconds = 0.5f;
        /// <summary>Real time a video plays; the game rejects ads of 4 or 8 seconds or less, so keep it above.</summary>
        public const float AdSeconds = 10f;
        private static int nextHandle;

        public static int NewHandle() { return ++nextHandle; }

        public static void Log(string line) { Console.WriteLine("[ad] " + line); }

        /// <summary>Plays a video: shown at once, ended after AdSeconds of real time.</summary>
        public static void Play(string what, Action onShow, Action onEnd)
        {
            Log(what + " playing (" + AdSeconds + " s)");
            onShow();
            Engine.Later(AdSeconds, () =>
            {
                Log(what + " finished");
                onEnd();
            });
        }
    }

    public class AdNative
    {
        public void LoadRewardVideoAd(AdSlot slot, IRewardVideoAdListener listener)
        {
            Engine.Later(StandInAds.LoadSeconds, () => listener.OnRewardVideoAdLoad(new RewardVideoAd(slot)));
        }

        public void LoadFullScreenVideoAd(AdSlot slot, IFullScreenVideoAdListener listener)
        {
            Engine.Later(StandInAds.LoadSeconds, () => listener.OnFullScreenVideoAdLoad(new FullScreenVideoAd(slot)));
        }

        public void LoadSplashAd(AdSlot slot, ISplashAdListener listener)
        {
            Engine.Later(StandInAds.LoadSeconds, () => listener.OnSplashAdLoad(new BUSplashAd()));
        }

        public void LoadExpressBannerAd(AdSlot slot, IExpressAdListener listener)
        {
            Engine.Later(StandInAds.LoadSeconds, () => listener.OnExpressAdLoad(new List<ExpressAd> { new ExpressAd() }));
        }
    }

    /// <summary>An ad request; the stand-in network needs only its code id.</summary>
    public class AdSlot
    {
        public string CodeId { get; private set; }

        public class Builder
        {
            private readonly AdSlot slot = new AdSlot();
            public Builder SetCodeId(string codeId) { slot.CodeId = codeId; return this; }
            public Builder SetSupportDeepLink(bool support) { return this; }
            public Builder SetImageAcceptedSize(int width, int height) { return this; }
            public Builder SetExpressViewAcceptedSize(float width, float height) { return this; }
            public Builder SetAdCount(int count) { return this; }
            public Builder SetUserID(string userId) { return this; }
            public Builder SetMediaExtra(string mediaExtra) { return this; }
            public Builder SetOrientation(AdOrientation orientation) { return this; }
            public AdSlot Build() { return slot; }
        }
    }

    public class RewardVideoAd
    {
        private readonly AdSlot slot;
        private IRewardAdInteractionListener listener;

        internal RewardVideoAd(AdSlot slot) { this.slot = slot; }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) { this.listener = listener; }
        /// <summary>The stand-in network has no apps to download.</summary>
        public void SetDownloadListener(IAppDownloadListener listener) { }

        public void ShowRewardVideoAd()
        {
            StandInAds.Play("reward video " + slot.CodeId, listener.OnAdShow, () =>
            {
                listener.OnVideoComplete();
                listener.OnRewardVerify(true, 1, "reward");
                listener.OnAdClose();
            });
        }
    }

    public class FullScreenVideoAd
    {
        private readonly AdSlot slot;
        private IFullScreenVideoAdInteractionListener listener;

        internal FullScreenVideoAd(AdSlot slot) { this.slot = slot; }

        public void SetFullScreenVideoAdInteractionListener(IFullScreenVideoAdInteractionListener listener) { this.listener = listener; }
        /// <summary>The stand-in network has no apps to download.</summary>
        public void SetDownloadListener(IAppDownloadListener listener) { }

        public void ShowFullScreenVideoAd()
        {
            StandInAds.Play("full-screen video " + slot.CodeId, listener.OnAdShow, () =>
            {
                listener.OnVideoComplete();
                listener.OnAdClose();
            });
        }
    }

    /// <summary>Template-rendered ad (here: banners), known to NativeAdManager by its handle.</summary>
    public class ExpressAd
    {
        public readonly int handle = StandInAds.NewHandle();

        public void SetSlideIntervalTime(int milliseconds) { }
        /// <summary>The stand-in network has no apps to download.</summary>
        public void SetDownloadListener(IAppDownloadListener listener) { }
        public void Dispose() { NativeAdManager.Instance().DestoryExpressAd(handle); }
    }

    /// <summary>Shows and removes banners by handle; with no screen, it says so on the console.</summary>
    public class NativeAdManager
    {
        private static readonly NativeAdManager instance = new NativeAdManager();

        public static NativeAdManager Instance() { return instance; }

        public void ShowExpressBannerAd(AndroidJavaObject activity, int handle, IExpressAdInteractionListener listener, IDislikeInteractionListener dislikeCallback)
        {
            StandInAds.Log("banner " + handle + " shown");
        }

        public void DestoryExpressAd(int handle)
        {
            StandInAds.Log("banner " + handle + " removed");
        }
    }

    /// <summary>A loaded splash. Its picture is shown by the Android-side splash manager, which does not exist here.</summary>
    public class BUSplashAd
    {
        public void SetSplashInteractionListener(ISplashAdInteractionListener listener) { }
        public void SetDownloadListener(IAppDownloadListener listener) { }
        /// <summary>1: opens a page (not a download).</summary>
        public int GetInteractionType() { return 1; }
        /// <summary>The Android-side splash object; there is no Android side here.</summary>
        public AndroidJavaObject getCurrentSplshAd() { return null; }
    }

    /// <summary>Named by AdsCellInfo's fields and listeners; the stand-in network never delivers these.</summary>
    public class BUExpressSplashAd { }
    public class ExpressRewardVideoAd { }
    public class ExpressFullScreenVideoAd { }
    public class BannerAd { }
    public class DrawFeedAd { }
    public class FeedAd { }
    public class InteractionAd { }
    public class NativeAd { }

    public interface IRewardVideoAdListener
    {
        void OnError(int code, string message);
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnExpressRewardVideoAdLoad(ExpressRewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
    }

    public interface IFullScreenVideoAdListener
    {
        void OnError(int code, string message);
        void OnFullScreenVideoAdLoad(FullScreenVideoAd ad);
        void OnExpressFullScreenVideoAdLoad(ExpressFullScreenVideoAd ad);
        void OnFullScreenVideoCached();
    }

    public interface IFullScreenVideoAdInteractionListener
    {
        void OnAdShow();
        void OnAdVideoBarClick();
        void OnAdClose();
        void OnVideoComplete();
        void OnVideoError();
        void OnSkippedVideo();
    }

    public interface ISplashAdInteractionListener
    {
        void OnAdClicked(int type);
        void OnAdShow(int type);
        void OnAdSkip();
        void OnAdTimeOver();
        void OnAdClose();
    }

    public interface IExpressAdInteractionListener
    {
        void OnAdClicked(ExpressAd ad);
        void OnAdShow(ExpressAd ad);
        void OnAdViewRenderError(ExpressAd ad, int code, string message);
        void OnAdViewRenderSucc(ExpressAd ad, float width, float height);
        void OnAdClose(ExpressAd ad);
        void onAdRemoved(ExpressAd ad);
    }

    public interface IAppDownloadListener
    {
        void OnIdle();
        void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName);
        void OnDownloadFinished(long totalBytes, string fileName, string appName);
        void OnInstalled(string fileName, string appName);
    }
}
