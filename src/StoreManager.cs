/*
 * Sends each purchase to AppStore.Purchase and hands its paid answer to the caller's callback. For
 * a non-consumable, a paid answer first runs Grant, so the matching DataCentre flag is already set
 * when the callback runs.
 */
using Billing;
using UnityEngine.Events;

/// <summary>
/// Buys through the app store and passes its answer on. A paid non-consumable sets its flag.
/// </summary>
public class StoreManager : Singleton<StoreManager>
{
    public void BuyConsumable(string SKU, UnityAction<bool> callback)
    {
        AppStore.Purchase(SKU, callback.Invoke);
    }

    public void BuyNonConsumable(string SKU, UnityAction<bool> callback)
    {
        AppStore.Purchase(SKU, delegate(bool paid)
        {
            if (paid)
            {
                Grant(SKU);
            }
            callback(paid);
        });
    }

    void Grant(string SKU)
    {
        // An SKU that is not listed sets no flag, although the callback still receives true.
        switch (SKU)
        {
            case "googleplay_noads":
                DataCentre.NoAds = true;
                break;
            case "googleplay_liveforever":
                DataCentre.LiveForever = true;
                break;
            case "googleplay_coinsx":
                DataCentre.DoubleCoins = true;
                break;
            case "googleplay_luckycharm":
                DataCentre.LuckyCharm = true;
                break;
        }
    }
}
