/*
 * Puts two ad networks behind one scene singleton. Awake starts AdMob and, where the platform is
 * supported, Unity Ads; callers then ask for either an AdMob interstitial or a Unity video. A
 * video request stores whether it pays out, and the result callback reads that stored flag later,
 * so a finished rewarded video adds 50 money to the inventory.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public class AdController : MonoBehaviour {

    public static AdController _instance;
    public static AdController singletonInstance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<AdController>();
            }
            return _instance;
        }
    }

  

    public bool hasReward;

    void Awake() {
        GoogleMobileAd.Init();

        if (Advertisement.isSupported) { // If runtime platform is supported...
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }
    }

    public void ShowAdmobFullScreenAd() {
        GoogleMobileAd.StartInterstitialAd();
    }

    public void ShowUnityVideoAd(bool hReward) {
        // Stored before the readiness check, so the flag changes even when no ad is shown.
        hasReward = hReward;
        if (Advertisement.IsReady()) {

            ShowOptions showOptions = new ShowOptions();
            showOptions.resultCallback = HandleShowResult;
            Advertisement.Show(null, showOptions);
           
        }
        else {
            print("not ready");
        }
    }

    public void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("The ad finished");
                // Only a Finished result pays out; skipped and failed views give nothing.
                if (hasReward) {
                    Inventory.singletonInstance.AddMoney(50);
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
