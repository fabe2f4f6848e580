/*
 * Holds game-wide constants and keeps four running player statistics in PlayerPrefs. Each call
 * adds new counts to the stored totals, and a missing key starts at zero.
 */
using UnityEngine;

public class Config { 

    public const string PPKey_KilledTargets = "Player_Killed_Targets";
	public const string PPKey_KilledCivilians = "Player_Killed_Civilians";
	public const string PPKey_HitTrafficLights = "Player_HitTrafficLights";
	public const string PPKey_HitTrashCans = "Player_HitTrashCans";

	public const string RATE_LINK = "market://details?id=com.example.app";

    public const bool USE_HOUSE_ADS = false;

    public static void UpdatePlayerPref(string key, int value) 
    {
		// This reads, adds and writes without saving, so the new total reaches disk only when
		// PlayerPrefs is saved, as UpdatePlayerPrefs does.
		PlayerPrefs.SetInt(key, (PlayerPrefs.GetInt(key, 0) + value));
	}
	
	public static void UpdatePlayerPrefs(int newKilledTargets, int newKilledCivilians, int newHitTrafficLights, int newHitTrashCans)
	{
		int killedTargets = PlayerPrefs.GetInt(PPKey_KilledTargets, 0);
		int killedCivilians = PlayerPrefs.GetInt(PPKey_KilledCivilians, 0);
		int hitTrafficLights = PlayerPrefs.GetInt(PPKey_HitTrafficLights, 0);
		int hitTrashCans = PlayerPrefs.GetInt(PPKey_HitTrashCans, 0);
		
		// For example, 5 stored targets plus 2 new gives 7, and negative arguments lower the
		// totals.
		killedTargets += newKilledTargets;
		killedCivilians += newKilledCivilians;
		hitTrafficLights += newHitTrafficLights;
		hitTrashCans += newHitTrashCans;
		
		PlayerPrefs.SetInt(PPKey_KilledTargets, killedTargets);
		PlayerPrefs.SetInt(PPKey_KilledCivilians, killedCivilians);
		PlayerPrefs.SetInt(PPKey_HitTrafficLights, hitTrafficLights);
		PlayerPrefs.SetInt(PPKey_HitTrashCans, hitTrashCans);
		
		// Flushes all four updated totals to storage at once.
		PlayerPrefs.Save();
	}
}
