/*
 * Test screen for AdsManager. Its button handlers call ShowAd, ShowBanner or DestroyBanner on the
 * assigned manager and log the show result. FixedUpdate enables each button only while
 * IsAdAvailable reports an ad of its type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AdsTester : MonoBehaviour {

    public AdsManager manager;

    public Button Inter;
    public Button Reward;
    public Button Offer;

    public Button BannerTopShow;
    public Button BannerBottomShow;
    public Button BannerHide;

	/// <summary>
	/// All three show handlers share AdShown, which only logs the true/false answer.
	/// </summary>
	public void ShowInter()
    {
        manager.ShowAd(AdsManager.AdType.INTERSTATIAL , AdShown);
    }

    public void ShowRewardedVideo()
    {
        manager.ShowAd(AdsManager.AdType.REWARDED_VIDEO,AdShown);
    }
    public void ShowOfferWall()
    {
        manager.ShowAd(AdsManager.AdType.OFFER_WALL, AdShown);
    }

    public void ShowBannerTop()
    {
        manager.ShowBanner(true);
    }
    public void ShowBannerBottom()
    {
        manager.ShowBanner(false);
    }
    /// <summary>
    /// Destroys the banner instead of hiding it, so the manager's next poll requests a new banner.
    /// </summary>
    public void HideBanner ()

    {
        manager.DestroyBanner();
    }


    void AdShown(bool result)
    {
        Debug.Log("Ad Shown " + result);
    }

    /// <summary>
    /// Polled every fixed step; all three banner buttons follow the single BANNER flag.
    /// </summary>
    public void FixedUpdate()
    {
        Inter.interactable = manager.IsAdAvailable(AdsManager.AdType.INTERSTATIAL);
        Reward.interactable = manager.IsAdAvailable(AdsManager.AdType.REWARDED_VIDEO);
        Offer.interactable = manager.IsAdAvailable(AdsManager.AdType.OFFER_WALL);
        BannerTopShow.interactable = manager.IsAdAvailable(AdsManager.AdType.BANNER);
        BannerBottomShow.interactable = manager.IsAdAvailable(AdsManager.AdType.BANNER);
        BannerHide.interactable = manager.IsAdAvailable(AdsManager.AdType.BANNER);

    }

}
