/*
 * Holds one shared AdHelper that keeps a list of interstitial providers. AddProvider stores a
 * provider and hands it two callbacks: its ready callback raises OnInterstitialReady, and its
 * finished callback only logs. ShowInterstitial asks the providers in the order they were added
 * and shows the first that reports availability. Init only sets the IsInitialized flag and does
 * not touch any provider.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MA
{
    public delegate void ProviderDelegate_OnBannerReady ();
    public delegate void ProviderDelegate_OnInterstitialReady ();
    public delegate void ProviderDelegate_OnInterstitialFinished ();
    public delegate void ProviderDelegate_OnRewardedVideoReady ();
    public delegate void ProviderDelegate_OnRewardedVideoFinished (RewardedVideoData rewardData);
    public delegate void ProviderDelegate_OnRewardedVideoCanceled (RewardedVideoData rewardData);
    public delegate void ProviderDelegate_OnLog(string message);
    public delegate void ProviderDelegate_OnError(string error);

    public class RewardedVideoData
    {
    }

    /// <summary>
    /// Shows ads through its providers, which raise their events through the delegates given them.
    /// </summary>
    public class AdHelper
    {
        public static readonly AdHelper instance = new AdHelper();

        public bool IsInitialized { get; private set; }
        public event ProviderDelegate_OnInterstitialReady OnInterstitialReady;
        private readonly List<IAdFormatInterstitial> interstitialProviders = new List<IAdFormatInterstitial>();

        public void Init()
        {
            IsInitialized = true;
        }

        public void AddProvider(IAdFormatInterstitial provider)
        {
            interstitialProviders.Add(provider);
            // If nothing is subscribed when a provider signals ready, the null-conditional invoke
            // does nothing.
            provider.InitDelegatesInterstitial(() => OnInterstitialReady?.Invoke(), () => Debug.Log("AdHelper: Interstitial finished"));
        }

        public void ShowInterstitial()
        {
            foreach (IAdFormatInterstitial provider in interstitialProviders)
            {
                if (provider.IsInterstitialAvailable())
                {
                    provider.ShowInterstitial();
                    // Returning here means later providers are not asked, even if they are
                    // available.
                    return;
                }
            }
            Debug.Log("AdHelper: No interstitial available");
        }
    }
}
