// Stand-in of the app's Android activity and its ad network (not rebuilt): it writes each ad to the console.
using System;

namespace com.example.game
{
    public class UnityPlayerActivity
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();
        public int interstitials;
        public bool bannerShown;

        public void intershow() => Console.WriteLine("Interstitial ad shown (" + ++interstitials + ")");
        public void bannershow() => Console.WriteLine("Banner ad shown: " + (bannerShown = true));
        public void bannerhide() => Console.WriteLine("Banner ad shown: " + (bannerShown = false));
    }
}
