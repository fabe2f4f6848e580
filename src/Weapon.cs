/*
 * Turns a muzzle object and the attached audio source on and off together, and lastShooting makes
 * repeated start or stop calls do nothing.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {

	public GameObject muzzle;
	private bool lastShooting;

	void Start () {
	}

	void Update () {
	}

	public void StartShooting () {
		if (lastShooting)
			return;
		muzzle.SetActive (true);
		GetComponent<AudioSource> ().Play ();
		lastShooting = true;
	}

	public void StopShooting () {
		if (!lastShooting)
			return;
		muzzle.SetActive (false);
		GetComponent<AudioSource> ().Stop ();
		lastShooting = false;
	}
}
