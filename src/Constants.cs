/*
 * Holds static game data: time thresholds for each of five buses, prices for buses 2 to 5,
 * persistent storage key names, and language names. The language names match the strings passed to
 * LeanLocalization and checked in GameOver. The class derives from MonoBehaviour, but all its
 * members are static or const, so no instance is needed to read them.
 */
using UnityEngine;

/// <summary>
/// Constants class which controls all the constants present in the Mountain Ride game
/// 
/// </summary>
public class Constants : MonoBehaviour {
	
	/// <summary>
	/// Each bus row has ten entries, and all five rows have the same length, so an index that is
	/// valid for one row is valid for every row.
	/// </summary>
	public static readonly int[] Bus1TimeThresholds = {40, 45, 190, 270, 300, 420, 230, 260, 320, 470};
	public static readonly int[] Bus2TimeThresholds = {40, 50, 200, 290, 360, 480, 265, 320, 470, 480};
	public static readonly int[] Bus3TimeThresholds = {45, 60, 240, 260, 320, 445, 220, 265, 320, 440};
	public static readonly int[] Bus4TimeThresholds = {40, 50, 230, 280, 290, 470, 240, 260, 300, 500};
	public static readonly int[] Bus5TimeThresholds = {32, 45, 180, 290, 480, 420, 205, 290, 410, 480};
	
	/// <summary>
	/// There is no price for bus 1, only for buses 2 to 5.
	/// </summary>
	public const int Bus2Price = 600;
	public const int Bus3Price = 1500;
	public const int Bus4Price = 3000;
	public const int Bus5Price = 5000;
	
	//MountainRide memory keys
	public const string bus2purchased = "MountainRide_Bus2Purchased";
	/// <summary>
	/// Every key here starts with the MountainRide_ prefix, which keeps them apart from other
	/// stored keys.
	/// </summary>
	public const string bus3purchased = "MountainRide_Bus3Purchased";
	public const string bus4purchased = "MountainRide_Bus4Purchased";
	public const string bus5purchased = "MountainRide_Bus5Purchased";
	public const string cameraTutorialShown = "MountainRide_CameraTutorialShown";
	public const string headlightTutorialShown = "MountainRide_HeadlightTutorialShown";
	public const string rememberMe = "MountainRide_RememberMe";
	public const string languageSelected = "MountainRide_LanguageSelected";
	public const string soundMuted = "MountainRide_soundMuted";
	public const string levelCrossed = "MountainRide_levelCrossed";
	
	//Languages
	public const string LANG_ENG = "English";
	/// <summary>
	/// These values must equal the language names used by the localization calls, because GameOver
	/// matches the current language with Contains on the same words.
	/// </summary>
	public const string LANG_FRE = "French";
	public const string LANG_ITA = "Italian";
	public const string LANG_GER = "German";
	public const string LANG_SPA = "Spanish";
	public const string LANG_POR = "Portuguese";
	
	/// <summary>
	/// Unlike the keys above, this key has no MountainRide_ prefix.
	/// </summary>
	public const string KEY_REWARD_COOLDOWN_TIME = "RewardCooldownTime";
}
