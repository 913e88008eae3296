// Stand-in for the Google Mobile Ads SDK's types (not the SDK itself): empty, only named by the
// interfaces in src/.
using System;

namespace GoogleMobileAds.Api {
    public class AdRequest {
    }

    public class AdFailedToLoadEventArgs : EventArgs {
    }

    public class CustomNativeEventArgs : EventArgs {
    }
}
