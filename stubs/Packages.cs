// Stand-ins for the outside packages the scripts use: the MoPubAds ad network (it shows no ad), the
// RCC_AICarController car AI, the BikeCamera and SmoothFollow camera rigs, and the namespaces m1 and
// Opsive.ThirdPersonController(.UI), declared empty so hudscript's using lines compile.
using UnityEngine;

namespace m1 {
}

namespace Opsive.ThirdPersonController {
}

namespace Opsive.ThirdPersonController.UI {
}

public static class MoPubAds {
	public static string _interstitialOnSelectionId = "interstitialOnSelection";
	public static string _interstitialOnGpEndId = "interstitialOnGpEnd";

	public static void loadAd (string adUnitId) {
		EngineLoop.Show ("ad: load " + adUnitId);
	}

	public static void showAd (string adUnitId) {
		EngineLoop.Show ("ad: show " + adUnitId + " (none shown)");
	}

	public static void destroyAd (string adUnitId) {
		EngineLoop.Show ("ad: destroy " + adUnitId);
	}

	public static void showBanner () {
		EngineLoop.Show ("ad: show banner (none shown)");
	}

	public static void hideBanner () {
		EngineLoop.Show ("ad: hide banner");
	}
}

public class RCC_AICarController : MonoBehaviour {
}

public class BikeCamera : MonoBehaviour {
	public Transform target;
}

public class SmoothFollow : MonoBehaviour {
	public Transform target;
}
