// Stand-in for Google Mobile Ads: no banner is fetched or drawn. The host taps the loaded banner.
using System;

namespace GoogleMobileAds.Api {
    public static class MobileAds {
        public static void Initialize(string appId) {
        }
    }

    public class AdSize {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs {
    }

    public class CustomNativeEventArgs : EventArgs {
    }

    public class BannerView {
        bool loaded;
        public event EventHandler<EventArgs> OnAdOpening;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
        }

        /// <summary>
        /// LoadAd here only marks the banner loaded; the real BannerView requests an ad over the
        /// network.
        /// </summary>
        public void LoadAd(AdRequest request) {
            loaded = true;
        }

        public void Tap() {
            if (loaded) {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
