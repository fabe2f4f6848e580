/*
 * Wraps the IronSource agent as an interstitial provider: Init starts the SDK, hooks its ready and
 * closed events and requests a first ad, and each close calls the finished delegate and then
 * requests the next ad.
 */
using UnityEngine;

namespace MA
{
    /// <summary>
    /// Interstitials over the IronSource SDK; after an ad closes it loads the next.
    /// </summary>
    public class AdProviderIronSource : IAdFormatInterstitial
    {
        /// <summary>
        /// One shared instance, made when the class is first used.
        /// </summary>
        public static readonly AdProviderIronSource instance = new AdProviderIronSource();

        private ProviderDelegate_OnInterstitialReady onInterstitialReady;
        private ProviderDelegate_OnInterstitialFinished onInterstitialFinished;

        public void Init(string appKey, bool debug)
        {
            IronSource.Agent.setAdaptersDebug(debug);
            IronSource.Agent.init(appKey);
            // The delegates are read when an event fires, so InitDelegatesInterstitial may come
            // before or after Init; with none set, events are ignored.
            IronSourceEvents.onInterstitialAdReadyEvent += () => onInterstitialReady?.Invoke();
            IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosed;
            IronSource.Agent.loadInterstitial();
        }

        private void InterstitialAdClosed()
        {
            onInterstitialFinished?.Invoke();
            IronSource.Agent.loadInterstitial();
        }

        public void ShowInterstitial()
        {
            IronSource.Agent.showInterstitial();
        }

        public bool IsInterstitialAvailable()
        {
            return IronSource.Agent.isInterstitialReady();
        }

        public void InitDelegatesInterstitial(ProviderDelegate_OnInterstitialReady onInterstitialReady, ProviderDelegate_OnInterstitialFinished onInterstitialFinished)
        {
            this.onInterstitialReady = onInterstitialReady;
            this.onInterstitialFinished = onInterstitialFinished;
        }
    }
}
