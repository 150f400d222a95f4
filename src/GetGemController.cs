/*
 * Free-gems menu. On enable it shows the reward-available panel and logs the opening. WatchVideo
 * asks AdsManager for a rewarded video and grants one gem, with a popup and a logged event, when
 * the answer is true.
 */
using UnityEngine;
using UnityEngine.Events;

public class GetGemController : IMenuController {

    public GameObject RewardAvailable;
    public GameObject RewardNotAvailable;
    public GameObject ClaimRewardPlusOne;
    public GameObject ClaimRewardPlusFive;
    #region MonoBehaviour Events
    void OnEnable()
    {
        RewardAvailable.SetActive(true);
        RewardNotAvailable.SetActive(false);
        Singleton<GAManager>.Instance.LogDesignEvent("Open - Coin Menu");
    }

    #endregion MonoBehaviour Events

    #region Public Methods
        public void WatchVideo()
    {
        Singleton<AdsManager>.Instance.ShowAd(AdsManager.AdType.REWARDED_VIDEO, delegate(bool result)
        {
            // AdsManager answers false at once when no video is cached, which grants nothing; true
            // comes when the video starts.
            if(result)
            {
                DataCentre.Gems++;
                Singleton<MenuManager>.Instance.PopupController.EnablePopup(ClaimRewardPlusOne);
                Singleton<GAManager>.Instance.LogDesignEvent("Rewarded Video Shown");

            }
        });
    }

    public void GetReward()
    {
    }

    #endregion Public Methods
}
