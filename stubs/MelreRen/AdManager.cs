// Stand-in for the ad network wrapper AdManager: no ad until a test makes one available; a shown ad waits for the test to report its result.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace MelreRen
{
    /// <summary>
    /// Tests drive every state change. SetRewardedAvailable and SetInterstitialAvailable make an ad
    /// showable; a Show call uses up that availability and returns false while an ad of its kind is
    /// already showing. ReportRewardedResult or ReportInterstitialResult ends the showing ad and
    /// throws when none is showing. Resetting clears all state and replaces the events, which drops
    /// their listeners.
    /// </summary>
    public static class AdManager
    {
        public const string ADNAME_REWARDED = "Rewarded";

        public enum ERewardedAdResult { Success, Failed, Skipped }

        public enum EInterstitialAdResult { Skipped }

        static bool rewardedShowing;
        static Action<EInterstitialAdResult> interstitialCallback;

        public static bool RewardedAdAvailable { get; private set; }

        public static bool InterstitialAvailable { get; private set; }

        public static UnityEvent OnInitialized { get; private set; }

        public static UnityEvent<NetworkReachability> OnNetwotkStateChanged { get; private set; }

        public static UnityEvent<bool> OnRewardedAvailabilityChanged { get; private set; }

        public static UnityEvent<ERewardedAdResult> OnRewardedResult { get; private set; }

        static AdManager()
        {
            Clear();
            StandInEngine.Resetting += Clear;
        }

        static void Clear()
        {
            RewardedAdAvailable = InterstitialAvailable = rewardedShowing = false;
            interstitialCallback = null;
            OnInitialized = new UnityEvent();
            OnNetwotkStateChanged = new UnityEvent<NetworkReachability>();
            OnRewardedAvailabilityChanged = new UnityEvent<bool>();
            OnRewardedResult = new UnityEvent<ERewardedAdResult>();
        }

        public static void SetRewardedAvailable(bool available)
        {
            if (RewardedAdAvailable == available) return;
            RewardedAdAvailable = available;
            OnRewardedAvailabilityChanged.Invoke(available);
        }

        public static void SetInterstitialAvailable(bool available) => InterstitialAvailable = available;

        public static bool ShowRewarded()
        {
            if (!RewardedAdAvailable || rewardedShowing) return false;
            rewardedShowing = true;
            SetRewardedAvailable(false);
            return true;
        }

        public static bool ShowInterstitial(Action<EInterstitialAdResult> callback)
        {
            if (!InterstitialAvailable || interstitialCallback != null) return false;
            InterstitialAvailable = false;
            interstitialCallback = callback ?? (r => { });
            return true;
        }

        public static void ReportRewardedResult(ERewardedAdResult result)
        {
            if (!rewardedShowing) throw new InvalidOperationException("No rewarded ad is showing.");
            rewardedShowing = false;
            OnRewardedResult.Invoke(result);
        }

        public static void ReportInterstitialResult(EInterstitialAdResult result)
        {
            var callback = interstitialCallback ?? throw new InvalidOperationException("No interstitial ad is showing.");
            interstitialCallback = null;
            callback(result);
        }
    }
}
