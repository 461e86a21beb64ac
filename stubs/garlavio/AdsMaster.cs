// Plain stand-in for the ad service: it shows no ad.
using UnityEngine;

namespace garlavio.ad
{
	public static class AdsMaster
	{
		public static void ShowBanner(Action onShown) => Debug.Log("Ads: banner shown");

		public static void HideBanner() => Debug.Log("Ads: banner hidden");

		// No ad is shown; the reward is reported watched to its end.
		public static void ShowReward(Action<bool> onFinished) => onFinished(true);
	}
}
