// Stand-in for the phone's billing store. Every purchase answers unpaid, unless a test has
// called PayNextPurchase: then the next purchase succeeds once with that token.
using System;

namespace UnityEngine.Purchasing
{
    public static class BillingStore
    {
        private static string nextToken;

        public static void PayNextPurchase(string purchaseToken)
        {
            nextToken = purchaseToken;
        }

        public static void Purchase(string productId, Action<string> onPurchased, Action<string> onFailed)
        {
            string token = nextToken;
            nextToken = null;
            if (token != null)
            {
                if (onPurchased != null)
                {
                    onPurchased(token);
                }
                return;
            }
            if (onFailed != null)
            {
                onFailed("unpaid");
            }
        }
    }
}
