/*
 * Wraps PlayerPrefs in static getters and setters for several saved values: the chosen language,
 * the remember-me choice, a camera-tutorial flag, purchase flags for buses 2 to 5, and the level
 * crossed. Each value lives under one key from Constants and is stored as a string, except the
 * level, which is an int. The camera-tutorial flag can only be read here.
 */
using UnityEngine;

/// <summary>
/// Reads and writes the game's saved choices in PlayerPrefs under the keys in Constants.
/// </summary>
public class MountainRideMemoryHandler : MonoBehaviour {

	public static string GetLanguageSelected(){
		// A key never set returns PlayerPrefs' default string, so callers see that rather than a
		// language before one is saved.
		return PlayerPrefs.GetString(Constants.languageSelected);
	}

	public static void SetLanguageSelected(string language){
		PlayerPrefs.SetString(Constants.languageSelected, language);
	}

	public static string GetRememberMe(){
		return PlayerPrefs.GetString(Constants.rememberMe);
	}

	public static void SetRememberMe(string rememberMe){
		PlayerPrefs.SetString(Constants.rememberMe, rememberMe);
	}

	public static string GetCameraTutorialShown(){
		return PlayerPrefs.GetString(Constants.cameraTutorialShown);
	}

	public static string GetBus2Purchased(){
		return PlayerPrefs.GetString(Constants.bus2purchased);
	}

	public static void SetBus2Purchased(string purchased){
		PlayerPrefs.SetString(Constants.bus2purchased, purchased);
	}

	public static string GetBus3Purchased(){
		return PlayerPrefs.GetString(Constants.bus3purchased);
	}

	public static void SetBus3Purchased(string purchased){
		PlayerPrefs.SetString(Constants.bus3purchased, purchased);
	}

	public static string GetBus4Purchased(){
		return PlayerPrefs.GetString(Constants.bus4purchased);
	}

	public static void SetBus4Purchased(string purchased){
		PlayerPrefs.SetString(Constants.bus4purchased, purchased);
	}

	public static string GetBus5Purchased(){
		return PlayerPrefs.GetString(Constants.bus5purchased);
	}

	public static void SetBus5Purchased(string purchased){
		PlayerPrefs.SetString(Constants.bus5purchased, purchased);
	}

	public static int GetLevelCrossed(){
		// A level never saved reads as 0, the PlayerPrefs default for GetInt.
		return PlayerPrefs.GetInt(Constants.levelCrossed);
	}

	public static void SetLevelCrossed(int level){
		PlayerPrefs.SetInt(Constants.levelCrossed, level);
	}
}
