using UnityEngine;

namespace MA
{
    /// <summary>
    /// Provider callback signatures; rewarded-video finish and cancel carry reward data, log and
    /// error a string.
    /// </summary>
    public delegate void ProviderDelegate_OnBannerReady ();
    public delegate void ProviderDelegate_OnInterstitialReady ();
    public delegate void ProviderDelegate_OnInterstitialFinished ();
    public delegate void ProviderDelegate_OnRewardedVideoReady ();
    public delegate void ProviderDelegate_OnRewardedVideoFinished (RewardedVideoData rewardData);
    public delegate void ProviderDelegate_OnRewardedVideoCanceled (RewardedVideoData rewardData);
    public delegate void ProviderDelegate_OnLog(string message);
    public delegate void ProviderDelegate_OnError(string error);
}
