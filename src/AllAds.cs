/*
 * Wraps the ad calls. Awake makes this the shared instance, and a rewarded video watched to the
 * end switches on Game_Controller's continue button.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AllAds : MonoBehaviour {

	public static AllAds instance;

	void Awake () {
		instance = this;
	}

	public void HideBanner () {
		Advertisement.Banner.Hide();
	}

	public void showUnityAdRewarded () {
		ShowOptions Options = new ShowOptions();
		Options.resultCallback = Rewarded_Result;
		Advertisement.Show("rewardedVideoZone", Options);
	}

	// Only a video watched to the end earns the continue.
	void Rewarded_Result (ShowResult Result) {
		if (Result == ShowResult.Finished) {
			Game_Controller.Instance.Active_Continue_btn();
		}
	}
}
