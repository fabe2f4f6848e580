/*
 * AdHelper checks availability before showing and passes these callbacks when it adds a provider.
 */
using UnityEngine;

namespace MA
{
    public interface IAdFormatInterstitial
    {
        void ShowInterstitial();
        bool IsInterstitialAvailable();
        void InitDelegatesInterstitial (ProviderDelegate_OnInterstitialReady onInterstitialReady, ProviderDelegate_OnInterstitialFinished onInterstitialFinished);
    }
}
