/*
 * Contract for rewarded-video providers, whose finished and canceled callbacks each receive a
 * RewardedVideoData, as ShowRewardedVideo does.
 */
using UnityEngine;

namespace MA
{
    public interface IAdFormatRewardedVideo
    {
        void ShowRewardedVideo (RewardedVideoData rewardData);
        bool IsRewardedVideoAvailable ();
        void InitDelegatesRewardedVideo (ProviderDelegate_OnRewardedVideoReady onRewardedVideoReady, ProviderDelegate_OnRewardedVideoFinished onRewardedVideoFinished, ProviderDelegate_OnRewardedVideoCanceled onRewardedVideoCanceled);
    }
}
