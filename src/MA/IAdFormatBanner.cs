/*
 * Declares banner position and size enums and the contract a provider implements to show, hide and
 * report a ready banner.
 */
using UnityEngine;

public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}

public enum IronSourceBannerSize {
    BANNER = 1,
    LARGE_BANNER = 2,
    RECTANGLE_BANNER = 3,
    [System.Obsolete]
    TABLET_BANNER = 4,
    SMART_BANNER = 5
}

namespace MA
{
    public interface IAdFormatBanner
    {
        void ShowBanner();
        void HideBanner();
        void InitDelegatesBanner(ProviderDelegate_OnBannerReady onBannerReady);
    }
}
