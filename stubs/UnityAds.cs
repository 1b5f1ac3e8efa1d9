// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad network that cannot be reached here. No
// video plays: a shown video is logged and reported as watched to the end.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool isSupported = true;
		public static bool isInitialized;

		public static void Initialize (string gameId, bool testMode) {
			isInitialized = true;
		}

		public static bool IsReady (string placementId = null) {
			return isInitialized;
		}

		public static void Show (string placementId = null, ShowOptions showOptions = null) {
			Debug.Log ("Video ad shown: " + (placementId ?? "video"));
			if (showOptions != null && showOptions.resultCallback != null) {
				showOptions.resultCallback (ShowResult.Finished);
			}
		}
	}
}
