// Stand-in for the AdMob Unity plug-in (namespace admob): no network and no real ads. A load makes
// that ad ready at once and raises its event with onAdLoaded, a show uses it up, and every call is
// written to standard error, so a run shows which ad was shown.
namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
    }

    public class Admob
    {
        static Admob instance;
        bool interstitialReady, rewardedVideoReady;

        public event AdmobEventHandler bannerEventHandler, interstitialEventHandler, rewardedVideoEventHandler, nativeBannerEventHandler;

        public static Admob Instance() => instance ??= new Admob();

        public void initSDK(string appID) => Log($"initSDK {appID}");

        public void initAdmob(string bannerID, string interstitialID) => Log($"initAdmob {bannerID} {interstitialID}");

        public void loadInterstitial()
        {
            Log("loadInterstitial");
            interstitialReady = true;
            interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, "");
        }

        public void loadRewardedVideo(string videoID)
        {
            Log($"loadRewardedVideo {videoID}");
            rewardedVideoReady = true;
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdLoaded, "");
        }

        public bool isInterstitialReady() => interstitialReady;

        public bool isRewardedVideoReady() => rewardedVideoReady;

        public void showInterstitial()
        {
            Log($"showInterstitial ready={interstitialReady}");
            interstitialReady = false;
        }

        public void showRewardedVideo()
        {
            Log($"showRewardedVideo ready={rewardedVideoReady}");
            rewardedVideoReady = false;
        }

        public void removeBanner(string name) => Log($"removeBanner {name}");

        static void Log(string call) => System.Console.Error.WriteLine("admob: " + call);
    }
}
