/*
 * On Start, initializes the shared ad helper if needed, registers the provider and subscribes to
 * interstitial-ready, and the static flag lets only the first ready signal show an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class VungleInit : MonoBehaviour
{

	private static bool runOnce = false;
	static System.Action ca;

	void Start()
	{

		Debug.Log("Vungle init -empty");
		InitAds ();
	}
	protected void InitAds()
	{
		Debug.Log ("AdHelper: Initializing Ads");
		// This check is skipped once initialized, so the provider and handler are not added a
		// second time.
		if (!MA.AdHelper.instance.IsInitialized)
		{
			Debug.Log ("AdHelper: Initializing Ads for realz");
			MA.AdHelper.instance.Init ();
			MA.AdProviderIronSource.instance.Init("YOUR_IRONSOURCE_APP_KEY", false);
			MA.AdHelper.instance.AddProvider (MA.AdProviderIronSource.instance);
			MA.AdHelper.instance.OnInterstitialReady += Instance_OnInterstitialReady;

		}



	}

	private static void Instance_OnInterstitialReady()
	{
		Debug.Log ("static callback");
		if (!runOnce) {
			Debug.Log ("Run once!");
			runOnce = true;
			MA.AdHelper.instance.ShowInterstitial ();
		}
	}
}
