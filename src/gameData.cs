/*
 * Saves progress as PlayerPrefs integers. Level and mission read as 1, and coins and reward coins
 * as 0, until saved. Every setter overwrites its value except AddCoins.
 */
using UnityEngine;

/// <summary>
/// Progress saved in PlayerPrefs.
/// </summary>
public static class gameData {

	public static int GetCurrentLevel () {
		return PlayerPrefs.GetInt ("CurrentLevel", 1);
	}

	public static void SetCurrentLevel (int level) {
		PlayerPrefs.SetInt ("CurrentLevel", level);
	}

	public static int GetCurrentMission () {
		return PlayerPrefs.GetInt ("CurrentMission", 1);
	}

	public static void SetCurrentMission (int mission) {
		PlayerPrefs.SetInt ("CurrentMission", mission);
	}

	public static int GetCoins () {
		return PlayerPrefs.GetInt ("Coins", 0);
	}

	/// <summary>
	/// Adds to the saved total: with 200 saved, AddCoins (50) leaves 250.
	/// </summary>
	public static void AddCoins (int coins) {
		PlayerPrefs.SetInt ("Coins", GetCoins () + coins);
	}

	public static int GetRewardCoin () {
		return PlayerPrefs.GetInt ("RewardCoin", 0);
	}

	public static void SetRewardCoin (int coins) {
		PlayerPrefs.SetInt ("RewardCoin", coins);
	}

	public static void SetFirstTimeStatus () {
		PlayerPrefs.SetInt ("FirstTime", 1);
	}
}
