// Stand-in for the game maker's ads plugin (banner and interstitial ads): logs what it would show.
using UnityEngine;

namespace PrivadorPlugin
{
	public class PrivadorAds : MonoBehaviour
	{
		static PrivadorAds _instance;

		public static PrivadorAds GetInstance() { return PluginObject.Get(ref _instance); }

		public void ShowBanner() { Debug.Log("[Ads] banner shown"); }

		public void HideBanner() { Debug.Log("[Ads] banner hidden"); }

		public void ShowInterstitial() { Debug.Log("[Ads] interstitial shown"); }

		public void ShowInterstitialAtExit() { Debug.Log("[Ads] exit interstitial shown"); }
	}
}
