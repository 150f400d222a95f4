// Stand-in for the Fyber ad SDK (FyberPlugin). No ad network is reached: a request answers on the
// next frame with an ad of its format, and what an ad does is printed.
using System;
using UnityEngine;


namespace FyberPlugin
{
    public enum AdFormat
    {
        BANNER,
        INTERSTITIAL,
        REWARDED_VIDEO,
        OFFER_WALL
    }

    public enum AnalysisError
    {
        UNKNOWN
    }

    public class AdResult
    {
        public AdFormat AdFormat;
    }

    public class IntegrationReport
    {
        public string AppId;
    }

    public class RequestError
    {
        public string Description;
    }

    public class VirtualCurrencyErrorResponse
    {
        public string Code;
        public string Message;
    }

    public class VirtualCurrencyResponse
    {
    }

    public sealed class Fyber
    {
        string appId;

        public static Fyber With(string appId)
        {
            return new Fyber { appId = appId };
        }

        public Fyber WithSecurityToken(string securityToken)
        {
            return this;
        }

        /// <summary>
        /// This stub only prints, whereas the SDK starts its session for the app id here.
        /// </summary>
        public void Start()
        {
            Debug.Log("Fyber: started for app " + appId);
        }
    }

    public class Ad
    {
        public AdFormat AdFormat { get; private set; }

        internal Ad(AdFormat format)
        {
            AdFormat = format;
        }

        /// <summary>
        /// Unlike the SDK, where AdFinished comes only after the user closes the ad, this stub
        /// raises AdStarted and then AdFinished at once within this call, and the result carries
        /// only the format.
        /// </summary>
        public void Start()
        {
            Debug.Log("Fyber: " + AdFormat + " ad starts");
            FyberCallback.Raise(FyberCallback.AdStarted, this);
            FyberCallback.Raise(FyberCallback.AdFinished, new AdResult { AdFormat = AdFormat });
        }
    }

    public class BannerAd : Ad
    {
        internal BannerAd() : base(AdFormat.BANNER)
        {
        }

        public BannerAd DisplayAtTop()
        {
            Debug.Log("Fyber: banner shown at the top");
            return this;
        }

        public BannerAd DisplayAtBottom()
        {
            Debug.Log("Fyber: banner shown at the bottom");
            return this;
        }

        public void Hide()
        {
            Debug.Log("Fyber: banner hidden");
        }

        public void Destroy()
        {
            Debug.Log("Fyber: banner destroyed");
        }
    }

    public abstract class Requester
    {
        readonly AdFormat format;

        protected Requester(AdFormat format)
        {
            this.format = format;
        }

        /// <summary>Answers on the next frame through FyberCallback.AdAvailable.</summary>
        public void Request()
        {
            // The SDK asks its ad network and may answer through AdNotAvailable or RequestFail.
            // This stub answers AdAvailable one frame later every time, with a BannerAd for a
            // banner request.
            Host.OnNextFrame(delegate
            {
                Debug.Log("Fyber: " + format + " ad available");
                FyberCallback.Raise(FyberCallback.AdAvailable, format == AdFormat.BANNER ? new BannerAd() : new Ad(format));
            });
        }
    }

    public class BannerRequester : Requester
    {
        BannerRequester() : base(AdFormat.BANNER) { }
        public static BannerRequester Create() { return new BannerRequester(); }
    }

    public class InterstitialRequester : Requester
    {
        InterstitialRequester() : base(AdFormat.INTERSTITIAL) { }
        public static InterstitialRequester Create() { return new InterstitialRequester(); }
    }

    public class RewardedVideoRequester : Requester
    {
        RewardedVideoRequester() : base(AdFormat.REWARDED_VIDEO) { }
        public static RewardedVideoRequester Create() { return new RewardedVideoRequester(); }
    }

    public class OfferWallRequester : Requester
    {
        OfferWallRequester() : base(AdFormat.OFFER_WALL) { }
        public static OfferWallRequester Create() { return new OfferWallRequester(); }
    }

    public static class FyberCallback
    {
        public static Action<string> NativeError;
        public static Action<Ad> AdAvailable;
        public static Action<AdResult> AdFinished;
        public static Action<AdFormat> AdNotAvailable;
        public static Action<Ad> AdStarted;
        public static Action<AnalysisError?> AnalysisFailed;
        public static Action<IntegrationReport> AnalysisSucceeded;
        public static Action<BannerAd> BannerAdClicked;
        public static Action<BannerAd> BannerAdDidDismissModalView;
        public static Action<BannerAd, string> BannerAdError;
        public static Action<BannerAd> BannerAdLeftApplication;
        public static Action<BannerAd> BannerAdLoaded;
        public static Action<BannerAd> BannerAdWillPresentModalView;
        public static Action<RequestError> RequestFail;
        public static Action<bool> VideoCached;
        public static Action<VirtualCurrencyErrorResponse> VirtualCurrencyError;
        public static Action<VirtualCurrencyResponse> VirtualCurrencySuccess;

        internal static void Raise<T>(Action<T> callback, T value)
        {
            if (callback != null)
                callback(value);
        }
    }

    public static class FyberLogger
    {
        public static void EnableLogging(bool shouldLog)
        {
            Debug.Log("Fyber: logging " + (shouldLog ? "on" : "off"));
        }
    }

    public static class IntegrationAnalyzer
    {
        public static void ShowTestSuite()
        {
            Debug.Log("Fyber: integration test suite shown");
        }

        public static void Analyze()
        {
            Debug.Log("Fyber: integration analysed");
        }
    }
}
