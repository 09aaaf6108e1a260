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

    /// <summary>Timing and reward of the stand-in network.</summary>
    internal static class StandInAds
    {
        /// <summary>Delay before a load answers.</summary>
        public const float LoadSeconds = 0.5f;
        /// <summary>Real time a video plays; the game rejects ads of 4 or 8 seconds or less, so keep it above.</summary>
        public const float AdSeconds = 10f;
        public const int RewardAmount = 1;
        public const string RewardName = "reward";
        /// <summary>Interaction type of the stand-in splash: opens a page, never a download.</summary>
        public const int InteractionTypeBrowser = 2;
        public const int ErrorNoCodeId = 40001;
        private static int nextHandle;
        public static int NewHandle() { return ++nextHandle; }
        public static void Log(string line) { Console.WriteLine("[ad] " + line); }
    }

    public class AdNative
    {
        /// <summary>Answers a load later: with onError(code, message) for a slot without a code id, else with deliver().</summary>
        private static void Answer(AdSlot slot, Action<int, string> onError, Action deliver)
        {
            Engine.Later(StandInAds.LoadSeconds, () =>
            {
                if (string.IsNullOrEmpty(slot.CodeId)) onError(StandInAds.ErrorNoCodeId, "ad slot has no code id");
                else deliver();
            });
        }

        public void LoadRewardVideoAd(AdSlot slot, IRewardVideoAdListener listener)
        {
            Answer(slot, listener.OnError, () => listener.OnRewardVideoAdLoad(new RewardVideoAd(slot)));
        }

        public void LoadFullScreenVideoAd(AdSlot slot, IFullScreenVideoAdListener listener)
        {
            Answer(slot, listener.OnError, () => listener.OnFullScreenVideoAdLoad(new FullScreenVideoAd(slot)));
        }

        public void LoadSplashAd(AdSlot slot, ISplashAdListener listener)
        {
            Answer(slot, listener.OnError, () => listener.OnSplashAdLoad(new BUSplashAd()));
        }

        public void LoadExpressBannerAd(AdSlot slot, IExpressAdListener listener)
        {
            Answer(slot, listener.OnError, () =>
            {
                List<ExpressAd> ads = new List<ExpressAd>();
                ads.Add(new ExpressAd(slot));
                listener.OnExpressAdLoad(ads);
            });
        }
    }

    public class AdSlot
    {
        public string CodeId { get; private set; }
        public bool SupportDeepLink { get; private set; }
        public int ImageWidth { get; private set; }
        public int ImageHeight { get; private set; }
        public float ExpressViewWidth { get; private set; }
        public float ExpressViewHeight { get; private set; }
        public int AdCount { get; private set; } = 1;
        public string UserID { get; private set; }
        public string MediaExtra { get; private set; }
        public AdOrientation Orientation { get; private set; }

        public class Builder
        {
            private readonly AdSlot slot = new AdSlot();
            public Builder SetCodeId(string codeId) { slot.CodeId = codeId; return this; }
            public Builder SetSupportDeepLink(bool support) { slot.SupportDeepLink = support; return this; }
            public Builder SetImageAcceptedSize(int width, int height) { slot.ImageWidth = width; slot.ImageHeight = height; return this; }
            public Builder SetExpressViewAcceptedSize(float width, float height) { slot.ExpressViewWidth = width; slot.ExpressViewHeight = height; return this; }
            public Builder SetAdCount(int count) { slot.AdCount = count; return this; }
            public Builder SetUserID(string userId) { slot.UserID = userId; return this; }
            public Builder SetMediaExtra(string mediaExtra) { slot.MediaExtra = mediaExtra; return this; }
            public Builder SetOrientation(AdOrientation orientation) { slot.Orientation = orientation; return this; }
            public AdSlot Build() { return slot; }
        }
    }

    public class RewardVideoAd
    {
        private readonly AdSlot slot;
        private IRewardAdInteractionListener listener;
        private IAppDownloadListener downloadListener;
        private bool shown;

        internal RewardVideoAd(AdSlot slot) { this.slot = slot; }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) { this.listener = listener; }
        public void SetDownloadListener(IAppDownloadListener listener) { downloadListener = listener; }

        /// <summary>Plays once; a second show of the same ad is reported as a video error.</summary>
        public void ShowRewardVideoAd()
        {
            if (shown)
            {
                StandInAds.Log("reward video " + slot.CodeId + " was already shown");
                if (listener != null) listener.OnVideoError();
                return;
            }
            shown = true;
            StandInAds.Log("reward video " + slot.CodeId + " playing (" + StandInAds.AdSeconds + " s)");
            if (listener != null) listener.OnAdShow();
            Engine.Later(StandInAds.AdSeconds, () =>
            {
                StandInAds.Log("reward video " + slot.CodeId + " finished");
                if (listener == null) return;
                listener.OnVideoComplete();
                listener.OnRewardVerify(true, StandInAds.RewardAmount, StandInAds.RewardName);
                listener.OnAdClose();
            });
        }
    }

    public class FullScreenVideoAd
    {
        private readonly AdSlot slot;
        private IFullScreenVideoAdInteractionListener listener;
        private IAppDownloadListener downloadListener;
        private bool shown;

        internal FullScreenVideoAd(AdSlot slot) { this.slot = slot; }

        public void SetFullScreenVideoAdInteractionListener(IFullScreenVideoAdInteractionListener listener) { this.listener = listener; }
        public void SetDownloadListener(IAppDownloadListener listener) { downloadListener = listener; }

        /// <summary>Plays once; a second show of the same ad is reported as a video error.</summary>
        public void ShowFullScreenVideoAd()
        {
            if (shown)
            {
                StandInAds.Log("full-screen video " + slot.CodeId + " was already shown");
                if (listener != null) listener.OnVideoError();
                return;
            }
            shown = true;
            StandInAds.Log("full-screen video " + slot.CodeId + " playing (" + StandInAds.AdSeconds + " s)");
            if (listener != null) listener.OnAdShow();
            Engine.Later(StandInAds.AdSeconds, () =>
            {
                StandInAds.Log("full-screen video " + slot.CodeId + " finished");
                if (listener == null) return;
                listener.OnVideoComplete();
                listener.OnAdClose();
            });
        }
    }

    /// <summary>Template-rendered ad (here: banners), known to NativeAdManager by its handle until disposed.</summary>
    public class ExpressAd : IDisposable
    {
        public readonly int handle;
        internal readonly AdSlot slot;
        internal int slideIntervalMs;
        internal IAppDownloadListener downloadListener;

        internal ExpressAd(AdSlot slot)
        {
            this.slot = slot;
            handle = StandInAds.NewHandle();
            NativeAdManager.Instance().Register(this);
        }

        public void SetSlideIntervalTime(int milliseconds) { slideIntervalMs = milliseconds; }
        public void SetDownloadListener(IAppDownloadListener listener) { downloadListener = listener; }
        public void Dispose() { NativeAdManager.Instance().DestoryExpressAd(handle); }
    }

    /// <summary>Keeps the loaded express ads by handle, shows and removes them.</summary>
    public class NativeAdManager
    {
        private static readonly NativeAdManager instance = new NativeAdManager();
        private readonly Dictionary<int, ExpressAd> ads = new Dictionary<int, ExpressAd>();
        private readonly HashSet<int> showing = new HashSet<int>();

        public static NativeAdManager Instance() { return instance; }

        internal void Register(ExpressAd ad) { ads[ad.handle] = ad; }

        /// <summary>Shows a loaded banner: it renders at the slot's size and is reported shown. Unknown handles are ignored.</summary>
        public void ShowExpressBannerAd(AndroidJavaObject activity, int handle, IExpressAdInteractionListener listener, IDislikeInteractionListener dislikeCallback)
        {
            ExpressAd ad;
            if (!ads.TryGetValue(handle, out ad)) return;
            if (showing.Add(handle)) StandInAds.Log("banner " + ad.slot.CodeId + " shown");
            if (listener == null) return;
            listener.OnAdViewRenderSucc(ad, ad.slot.ExpressViewWidth, ad.slot.ExpressViewHeight);
            listener.OnAdShow(ad);
        }

        public void DestoryExpressAd(int handle)
        {
            ExpressAd ad;
            if (!ads.TryGetValue(handle, out ad)) return;
            ads.Remove(handle);
            if (showing.Remove(handle)) StandInAds.Log("banner " + ad.slot.CodeId + " removed");
        }
    }

    /// <summary>A loaded splash. Its picture is shown by the Android-side splash manager, which does not exist here.</summary>
    public class BUSplashAd
    {
        private ISplashAdInteractionListener listener;
        private IAppDownloadListener downloadListener;

        public void SetSplashInteractionListener(ISplashAdInteractionListener listener) { this.listener = listener; }
        public void SetDownloadListener(IAppDownloadListener listener) { downloadListener = listener; }
        public int GetInteractionType() { return StandInAds.InteractionTypeBrowser; }
        /// <summary>The Android-side splash object; there is no Android side here, so there is none.</summary>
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
