// Stand-in for the Java side of the ad bridge (the ad service's Android activity): it keeps the
// state each call sets, for the example to print. It shows no ads and fetches nothing.
namespace kr.co.mediawork.caulyplugin {
    public class CaulyActivity {
        static CaulyActivity current;

        public string receiveName, code, testName;
        public bool isVertical, bannerSetUp, bannerUp, bannerShown, interstitialLoaded, interstitialShown, nativeOpen, browserOpened, destroyed;
        public int impressions;

        public static CaulyActivity instance() { return current ?? (current = new CaulyActivity()); }

        public void init(string receiveName, string code, bool isVertical) { this.receiveName = receiveName; this.code = code; this.isVertical = isVertical; }
        public void TestMethod(string name) { testName = name; }
        public void SetupBanner(bool isUp) { bannerSetUp = true; bannerUp = isUp; }
        public void ShowBanner() { bannerShown = true; }
        public void HideBanner() { bannerShown = false; }
        public void LoadInterstitialAd() { interstitialLoaded = true; }
        public void ShowInterstitialAd() { interstitialShown = interstitialLoaded; interstitialLoaded = false; }
        public void LoadNative() { nativeOpen = true; }
        public void CloseNative() { nativeOpen = false; }
        public void OpenBrowser() { browserOpened = true; }
        public void SendImpressInform() { impressions++; }
        public void DestroyApp() { destroyed = true; }

        public override string ToString() {
            return string.Format("init({0}, {1}, {2}) test={3} banner set={4} up={5} shown={6} interstitial loaded={7} shown={8} native open={9} browser={10} impressions={11} destroyed={12}",
                receiveName, code, isVertical, testName, bannerSetUp, bannerUp, bannerShown, interstitialLoaded, interstitialShown, nativeOpen, browserOpened, impressions, destroyed);
        }
    }
}
