// Stand-in for the Google Analytics plug-in, a service that cannot be reached here: screens are logged.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {
	public static GoogleAnalytics instance;

	void Awake () {
		instance = this;
	}

	public void LogScreen (string title) {
		Debug.Log ("Screen: " + title);
	}
}
