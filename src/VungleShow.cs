using UnityEngine;

public class VungleShow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log ("AdHelper: Show Ads ...");

		// Shows an interstitial each time this object starts, with no run-once guard.
		MA.AdHelper.instance.ShowInterstitial ();

	}

	// Update is called once per frame
	void Update () {
		
	}
}
