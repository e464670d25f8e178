// Stand-in for BeeAdsSDK, the ad and in-app purchase service, which cannot be had here. It shows
// no ads and takes no payments: a purchase answers unpaid and a rewarded video answers not
// watched, unless a test has set the next answer to success itself.
using System;
using UnityEngine;

namespace BeeAdsSDK
{
    public enum IAPResult
    {
        success,
        failed
    }

    public enum VideoResult
    {
        success,
        failed
    }

    public class AdsSDKManager : MonoBehaviour
    {
        public static event Action<IAPResult, string> InAppResult;
        public static event Action<VideoResult> RewardedVideo;

        /// <summary>The answer to the next purchase only; a test's own call may set it.</summary>
        public static IAPResult nextPurchaseAnswer = IAPResult.failed;

        /// <summary>The answer to the next rewarded video only; a test's own call may set it.</summary>
        public static VideoResult nextVideoAnswer = VideoResult.failed;

        public void ShowAdd()
        {
            Debug.Log("BeeAdsSDK stand-in: interstitial ad asked for, none shown");
        }

        public void showRewardVideo()
        {
            VideoResult answer = nextVideoAnswer;
            nextVideoAnswer = VideoResult.failed;
            RewardedVideo?.Invoke(answer);
        }

        public void BuyInApp(string productId)
        {
            IAPResult answer = nextPurchaseAnswer;
            nextPurchaseAnswer = IAPResult.failed;
            InAppResult?.Invoke(answer, productId);
        }
    }
}
