// Stand-in for the Google Mobile Ads SDK: the argument types that IAdLoaderClient names, empty,
// enough to compile.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
