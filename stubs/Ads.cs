// Stand-ins for the game's ad services, which can't be had here: Unity Ads (UnityEngine.Advertisements),
// Chartboost (ChartboostSDK) and the AdMob scene script (GoogleMobileAdsDemoScript). Showing an ad prints which one.
using UnityEngine;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static bool initialized;

		public static void Initialize(string appId, bool testMode) {
			initialized = true;
		}

		public static bool IsReady() {
			return initialized;
		}

		public static void Show() {
			Engine.Show("Unity Ads video shown");
		}
	}
}

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation GameOver = new CBLocation("Game Over");
		readonly string name;

		CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public static class Chartboost {
		public static void cacheInterstitial(CBLocation location) {
		}

		public static void showInterstitial(CBLocation location) {
			Engine.Show("Chartboost interstitial shown at " + location);
		}
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public void ShowInterstitial() {
		print("AdMob interstitial shown");
	}
}
