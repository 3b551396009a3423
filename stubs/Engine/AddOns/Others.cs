// Stand-ins for two add-ons the game's scripts only name: the Google Mobile Ads types that Mng_UI
// holds (no ads are shown) and HeadLookController, the behaviour type that BallCtrl holds.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
    }

    public class InterstitialAd
    {
    }
}

public class HeadLookController : MonoBehaviour
{
}
