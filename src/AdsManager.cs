/*
 * Wraps the Fyber SDK so the game can show interstitial, rewarded video, offer wall and banner
 * ads. Start initializes the SDK, then RequestAd is polled to request every ad type whose cached
 * field is null while the device is online. SDK callbacks fill a field when an ad arrives
 * (OnAdAvailable) and clear it when none is available (OnAdNotAvailable). ShowAd starts a cached
 * ad and keeps the caller's callback, which OnAdStarted answers with true before dropping the used
 * ad so the next poll requests a replacement. IsAdAvailable exposes the same null checks to
 * callers such as menus.
 */
using UnityEngine;
using FyberPlugin;
using UnityEngine.Events;

public class AdsManager : Singleton<AdsManager> {

    /// <summary>
    /// ShowAd acts on INTERSTATIAL, REWARDED_VIDEO and OFFER_WALL; BANNER is used only by
    /// IsAdAvailable, since banners are shown through ShowBanner.
    /// </summary>
    public enum AdType
    {
        INTERSTATIAL,
        OFFER_WALL,
        REWARDED_VIDEO,
        BANNER
    }

    /// <summary>
    /// AppID and SecurityToken are read once, in Start, when the SDK is configured.
    /// </summary>
    public string AppID;
    public string SecurityToken;
    /// <summary>
    /// When set, Init turns on the plugin's logger and runs its integration test suite.
    /// </summary>
    public bool Testing = false;

    /// <summary>
    /// A null field means no ad of that format is ready, and it also marks the format as needing a
    /// request on the next RequestAd poll.
    /// </summary>
    Ad interstitialAd;
    Ad RewardedVideo;
    Ad OfferWall;
    BannerAd Banner;

    /// <summary>
    /// Seconds between RequestAd polls; it is read only in Start. For example, 3 gives polls at 10,
    /// 13, 16 seconds and so on.
    /// </summary>
    public int RefreshDelay = 3;

    void OnEnable()
    {
        // The FyberCallback events are static, so each handler added here holds this instance
        // until OnDisable removes it.
        FyberCallback.NativeError += OnNativeError;
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdFinished += OnAdFinished;
        FyberCallback.AdNotAvailable += OnAdNotAvailable;
        FyberCallback.AdStarted += OnAdStarted;
        FyberCallback.AnalysisFailed += OnAnalysisFailed;
        FyberCallback.AnalysisSucceeded += OnAnalysisSuccess;
        FyberCallback.BannerAdClicked += OnBannerAdClicked;
        FyberCallback.BannerAdDidDismissModalView += OnBannerDidDismessedView;
        FyberCallback.BannerAdError += OnBannerError;
        FyberCallback.BannerAdLeftApplication += OnBannerLeftApp;
        FyberCallback.BannerAdLoaded += OnBannerAdLoaded;
        FyberCallback.BannerAdWillPresentModalView += OnBannerAdWillPresentModalView;
        FyberCallback.RequestFail += OnRequestFailed;
        FyberCallback.VideoCached += OnVideoCached;
        FyberCallback.VirtualCurrencyError += OnVirtualCurrentError;
        FyberCallback.VirtualCurrencySuccess += OnVirtualCurrencySuccess;
    }
    /// <summary>
    /// Every removal must match an addition in OnEnable, or that handler stays attached to the
    /// static event.
    /// </summary>
    void OnDisable()
    {
        FyberCallback.NativeError -= OnNativeError;
        FyberCallback.AdAvailable -= OnAdAvailable;
        FyberCallback.AdFinished -= OnAdFinished;
        FyberCallback.AdNotAvailable -= OnAdNotAvailable;
        FyberCallback.AdStarted -= OnAdStarted;
        FyberCallback.AnalysisFailed -= OnAnalysisFailed;
        FyberCallback.AnalysisSucceeded -= OnAnalysisSuccess;
        FyberCallback.BannerAdClicked -= OnBannerAdClicked;
        FyberCallback.BannerAdDidDismissModalView -= OnBannerDidDismessedView;
        FyberCallback.BannerAdError -= OnBannerError;
        FyberCallback.BannerAdLeftApplication -= OnBannerLeftApp;
        FyberCallback.BannerAdLoaded -= OnBannerAdLoaded;
        FyberCallback.BannerAdWillPresentModalView -= OnBannerAdWillPresentModalView;
        FyberCallback.RequestFail -= OnRequestFailed;
        FyberCallback.VideoCached -= OnVideoCached;
        FyberCallback.VirtualCurrencyError -= OnVirtualCurrentError;
        FyberCallback.VirtualCurrencySuccess -= OnVirtualCurrencySuccess;
    }

    // Use this for initialization
    void Start () {
        // Configures and starts the SDK with the Inspector values before any ad request is made.
        Fyber.With(AppID)
        // Chain your settings
        .WithSecurityToken(SecurityToken) // optional parameter
                                          // Start the SDK
        .Start();

        // Clears the caches so the first poll requests every format.
        Init();

        // Invoked by name, so renaming RequestAd stops polling without a compile error. The first
        // call comes after 10 seconds, then every RefreshDelay seconds.
        InvokeRepeating("RequestAd", 10.0f, RefreshDelay);
    }

    void Init()
    {
        Banner = null;
        interstitialAd = RewardedVideo = OfferWall = null;
        if (Testing)
        {

            // Enable the FyberPlugin's logger
            FyberLogger.EnableLogging(true);

            // Show the FyberPlugin integration test suite
            IntegrationAnalyzer.ShowTestSuite();
            IntegrationAnalyzer.Analyze();
        }
    }
    /// <summary>
    /// Only formats with a null field are requested, so a ready ad is not replaced. A format whose
    /// request has not been answered is requested again on each poll.
    /// </summary>
    void RequestAd()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Debug.Log("AdsManager : Requesting For Ad ........ ");
            if (Banner == null)
            {
                BannerRequester.Create()
                           // Finally, build the request
                           .Request();
            }
            if (interstitialAd == null)
            {
                InterstitialRequester.Create()
                           // Finally, build the request
                           .Request();
            }
            if (RewardedVideo == null)
            {
                RewardedVideoRequester.Create()
                           // Finally, build the request
                           .Request();
            }
            if (OfferWall == null)
            {
                OfferWallRequester.Create()
                           // Finally, build the request
                           .Request();
            }
        }
        else
        {
            // While offline, all caches are dropped, so IsAdAvailable reports false and ShowAd
            // answers false until later polls fill them again.
            OfferWall = null;
            Banner = null;
            interstitialAd = null;
            RewardedVideo = null;

        }
    }
    /// <summary>
    /// The callback is stored before branching. A missing ad answers false at once; a started ad
    /// answers true later, in OnAdStarted. Only one callback is kept, so a second call replaces the
    /// first. For BANNER no branch matches and the callback is never invoked.
    /// </summary>
    public void ShowAd(AdType type , UnityAction<bool> _callBack)

    {
        _ResultCallBack = _callBack;
        if (type == AdType.INTERSTATIAL)
        {
            if (interstitialAd != null)
            {
                // The field is not cleared here; OnAdStarted clears it once the SDK reports the
                // start.
                interstitialAd.Start();
            }
            else
            {
                _ResultCallBack(false);
            }

        }
        if (type == AdType.REWARDED_VIDEO)
        {
            if (RewardedVideo != null)

            {
                RewardedVideo.Start();
            }
            else
            {
                _ResultCallBack(false);
            }
        }
        if (type == AdType.OFFER_WALL)
        {
            if (OfferWall != null)
            {
                OfferWall.Start();
            }
            else
            {
                _ResultCallBack(false);
            }
        }
    }

    /// <summary>
    /// DisplayAtTop/DisplayAtBottom results are cast to Ad so Start can be called. Nothing happens
    /// without a cached banner, and the banner stays cached afterwards, so it can be shown again.
    /// </summary>
    public void ShowBanner( bool top)
    {

        if (top)
        {
            if(Banner!=null)
            ((Ad)Banner.DisplayAtTop()).Start();
        } else
        {
            if (Banner != null)
                ((Ad)Banner.DisplayAtBottom()).Start();
        }
    }
    /// <summary>
    /// Hiding keeps the banner cached, so IsAdAvailable(BANNER) stays true, unlike DestroyBanner.
    /// </summary>
    public void HideBanner()
    {
          if (Banner != null)
             Banner.Hide();
    }

    /// <summary>
    /// Destroys and forgets the banner so the next RequestAd poll requests a new one.
    /// </summary>
    public void DestroyBanner()
    {
        if (Banner != null)
        {
            Banner.Destroy();
            Banner = null;
        }
    }
    /// <summary>
    /// Returns true exactly when the field for the given type is non-null; any other value gives
    /// false.
    /// </summary>
    public bool IsAdAvailable(AdType type)
    {
        if (type == AdType.INTERSTATIAL) {
            if (interstitialAd != null)
            {
                return true;
            } else
            {
                return false;
            }
        }
        if (type == AdType.REWARDED_VIDEO)
        {
            if (RewardedVideo != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        if (type == AdType.OFFER_WALL)
        {
            if (OfferWall != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        if (type == AdType.BANNER)
        {
            if (Banner != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    #region RequestFail
    void OnNativeError(string error)
    {
        Debug.Log("AdsManager : Native Error " + error);
    }
    /// <summary>
    /// Routes a delivered ad to its field by format. The banner uses "as BannerAd", so an object of
    /// another type leaves the field null and the banner is requested again. Unlisted formats are
    /// ignored.
    /// </summary>
    void OnAdAvailable(Ad ad)
    {
        switch (ad.AdFormat)
        {
            case AdFormat.BANNER:
                Banner = ad as BannerAd;
                break;
            case AdFormat.INTERSTITIAL:
                interstitialAd = ad;
                break;
            case AdFormat.REWARDED_VIDEO:
                RewardedVideo = ad;
                break;
            case AdFormat.OFFER_WALL:
                OfferWall = ad;
                break;

        }
    }
    /// <summary>
    /// The single pending result callback shared by ShowAd and OnAdStarted; it is cleared after a
    /// true answer.
    /// </summary>
    UnityAction<bool> _ResultCallBack;
    /// <summary>
    /// The finish result is not examined, so a true answer to ShowAd means only that the ad
    /// started.
    /// </summary>
    void OnAdFinished(AdResult ad)
    {
    }
    /// <summary>
    /// Clearing the field makes the next poll request this format again.
    /// </summary>
    void OnAdNotAvailable(AdFormat ad)
    {
        switch (ad)
        {
            case AdFormat.BANNER:
                Banner = null;
                break;
            case AdFormat.INTERSTITIAL:

                interstitialAd = null;
                break;
            case AdFormat.REWARDED_VIDEO:
                RewardedVideo = null;
                break;
            case AdFormat.OFFER_WALL:
                OfferWall = null;
                break;

        }
    }
    /// <summary>
    /// For the three full-screen formats, reports true, drops the callback and the used ad so a
    /// replacement is requested. Banner starts are not handled, so the banner stays cached.
    /// </summary>
    void OnAdStarted(Ad ad)
    {
        switch (ad.AdFormat)
        {
            case AdFormat.INTERSTITIAL:
                _ResultCallBack(true);
                _ResultCallBack = null;
                interstitialAd = null;
                break;
            case AdFormat.REWARDED_VIDEO:
                _ResultCallBack(true);
                _ResultCallBack = null;
                RewardedVideo = null;
                break;
            case AdFormat.OFFER_WALL:
                _ResultCallBack(true);
                _ResultCallBack = null;
                OfferWall = null;
                break;

        }
    }
    void OnAnalysisFailed(AnalysisError? error)
    {
        Debug.Log("AdsManager : Analysis Error " + error.Value.ToString());
    }
    void OnAnalysisSuccess (IntegrationReport report)
    {
        Debug.Log("AdsManager : Analysis Success " + report.AppId);
    }
    void OnBannerAdClicked(BannerAd ad)
    {
        Debug.Log("AdsManager : Banner Clicked ");
    }
    void OnBannerDidDismessedView(BannerAd ad)
    {
        Debug.Log("AdsManager : Banner Did Dismissed View ");
    }
    void OnBannerAdLoaded(BannerAd ad)

    {
        Debug.Log("AdsManager : Banner Ad Loaded ");
    }
    void  OnBannerLeftApp(BannerAd ad)
    {
        Debug.Log("AdsManager : Banner Clicked ");
    }
    void OnBannerError(BannerAd ad , string error)
    {
        Debug.Log("AdsManager : Banner Error : " + error);
    }
    void OnBannerAdWillPresentModalView(BannerAd ad)
    {
        Debug.Log("AdsManager :Banner Ad Will Present Modal View ");
    }

    /// <summary>
    /// Failed requests are only logged. The field stays null, so the next poll retries.
    /// </summary>
    void OnRequestFailed(RequestError error)
    {
        Debug.Log("AdsManager : Request Error : " + error.Description);
    }
   void OnVideoCached(bool cached)
    {
        Debug.Log("AdsManager Video Chaced " + cached);
    }
    void OnVirtualCurrentError (VirtualCurrencyErrorResponse error)
    {
        Debug.Log("AdsManager : Virtual Currency Error Code : " + error.Code + " Error Msg : " + error.Message);
    }
    void OnVirtualCurrencySuccess (VirtualCurrencyResponse respose)
    {
        Debug.Log("AdsManager : Virtual Currency Success ");
    }
    #endregion RequestFail
}
