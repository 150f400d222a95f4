// Stand-in for the app store's billing service that StoreManager buys through. No store is reached
// here: every purchase answers unpaid.
using System;
using UnityEngine;

namespace Billing
{
    public static class AppStore
    {
        static bool paid;

        /// <summary>For a test's own call only: purchases answer paid from then on.</summary>
        public static void AnswerPaidInTest(bool value)
        {
            paid = value;
        }

        public static void Purchase(string sku, Action<bool> answer)
        {
            Debug.Log("AppStore: " + sku + (paid ? " paid" : " not paid"));
            answer(paid);
        }
    }
}
