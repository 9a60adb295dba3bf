// Stand-in for the ads and analytics integration package: not the package. It prints the events it
// would log and the interstitial ads it would show.
using UnityEngine;

public class IntegrationManager : MonoBehaviour {
	public static IntegrationManager Instance;

	void Awake () { Instance = this; }

	public void LogEvent (string Event_Name) { Debug.Log("Event: " + Event_Name); }

	public void OnPauseAds (int Ad_No) { Debug.Log("Interstitial on pause: " + Ad_No); }

	public void OnReplayAds (int Ad_No) { Debug.Log("Interstitial on replay: " + Ad_No); }

	public void OnHomeAds (int Ad_No) { Debug.Log("Interstitial on home: " + Ad_No); }
}
