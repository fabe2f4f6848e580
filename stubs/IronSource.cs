// Stand-in for the IronSource ads SDK: no network and no real ads. A load makes an interstitial
// ready on the next frame, as a real load finishes later; a show prints that it was shown.
using System;
using UnityEngine;

public class IronSource
{
	public static readonly IronSource Agent = new IronSource();
	bool interstitialReady;

	public void init(string appKey) => Debug.Log("IronSource: init " + appKey);
	public void setAdaptersDebug(bool enabled) { }
	public bool isInterstitialReady() => interstitialReady;

	public void loadInterstitial() => Engine.nextFrame.Add(() =>
	{
		interstitialReady = true;
		IronSourceEvents.onInterstitialAdReadyEvent?.Invoke();
	});

	public void showInterstitial()
	{
		if (!interstitialReady) return;
		interstitialReady = false;
		Debug.Log("IronSource: interstitial shown");
		IronSourceEvents.onInterstitialAdClosedEvent?.Invoke();
	}
}

public static class IronSourceEvents
{
	public static Action onInterstitialAdReadyEvent;
	public static Action onInterstitialAdClosedEvent;
}
