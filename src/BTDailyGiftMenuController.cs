/*
 * Runs the daily gift popup. Enabling it shows the intro and the claim button. Claim records the
 * time, clears the ready flag and schedules a reminder notification. One second later, Claimed
 * grants a random number of gems and shows the okay button.
 */
using UnityEngine;

public class BTDailyGiftMenuController : MonoBehaviour {

    public GameObject ClaimButton;
    public GameObject OkayButton;
    public GameObject GiftIntro;
    public GameObject GiftClaim;
    public UILabel TotalReward;
    public GameObject Gifts;

    void OnEnable()
    {
        Gifts.SetActive(false);
        GiftIntro.SetActive(true);
        GiftClaim.SetActive(false);
        ClaimButton.SetActive(true);
        OkayButton.SetActive(false);
    }

    public void Claim()
    {
        GiftIntro.SetActive(false);
        GiftClaim.SetActive(true);
        ClaimButton.SetActive(false);

        // The one-second delay keeps the claim view on screen before the reward appears. Claimed
        // is called by name, so renaming it breaks this call.
        Invoke("Claimed", 1.0f);

        DataCentre.LastGiftingTime = System.DateTime.Now.ToString();
        DataCentre.DailyGiftisReady = false;
        // The delay is 24 hours plus 5 minutes in milliseconds: 86,400,000 + 300,000 = 86,700,000.
        SessionManager.Instance.SetLocalNotification(24 * 60 * 60 * 1000 + 5 * 60 * 1000, "Daily Gift!", "Go Get Your Daily Gift!");
    }

    private void Claimed()
    {
        // The integer overload of Random.Range excludes its upper bound, so the reward is 5 to 20
        // gems.
        int ran = Random.Range(5, 21);
        DataCentre.Gems += ran;
        Gifts.SetActive(true);
        TotalReward.text = "+" + ran.ToString();
        OkayButton.SetActive(true);
        GiftClaim.SetActive(false);
    }

}
