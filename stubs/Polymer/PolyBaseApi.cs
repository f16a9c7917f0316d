// Stand-in for the phone SDK (Polymer): rewarded and interstitial ads, payment, sharing, sign-in
// and events. No ad is shown and no store is asked: an ad takes the app out of focus, reports back
// that it was watched to the end and closed, and gives focus back, on the next frame; the store
// always answers unpaid and a restore finds nothing. Everything else is written to the log.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Polymer
{
    public static class PolyBaseApi
    {
        /// <summary>The store's answer to a payment: always 1, unpaid. Only code among the tests may answer otherwise.</summary>
        public static Func<string, int> storeAnswer = productId => 1;

        public static bool isRewardReady() => true;

        public static void showRewardVideo(Action onWatched, Action onClosed) => Show("rewarded video", () =>
        {
            onWatched();
            onClosed();
        });

        public static void showInterstitial(Action onClosed) => Show("interstitial", onClosed);

        static void Show(string ad, Action report)
        {
            Debug.Log("[Polymer] show " + ad);
            Host.Post(() =>
            {
                Host.LoseFocus();
                report();
                Host.RegainFocus();
            });
        }

        public static void pay(string productId, Action<int, string> onResult)
        {
            int code = storeAnswer(productId);
            Debug.Log("[Polymer] pay " + productId + ": " + (code == 1 ? "purchase failed" : "paid"));
            Host.Post(() => onResult(code, productId));
        }

        public static void restorePurchases(Action<int, string> onResult)
        {
            Debug.Log("[Polymer] restore purchases: nothing to restore");
            Host.Post(() => onResult(1, "nothing to restore"));
        }

        public static void removeAds() => Debug.Log("[Polymer] ads removed");
        public static void share(string title, string text) => Debug.Log("[Polymer] share \"" + title + "\": " + text);
        public static void login() => Debug.Log("[Polymer] sign in");
        public static void logEvent(string token) => Debug.Log("[Polymer] event " + token);
    }
}
