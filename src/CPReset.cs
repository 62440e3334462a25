/*
 * Clears the saved checkpoint key and the shared static flags when the scene starts, so a freshly
 * loaded level begins with no checkpoint, no used health offer and no half-life state.
 */
using UnityEngine;

public class CPReset : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		ResetDataOnLoadLevel ();
	}


	public void ResetDataOnLoadLevel()
	{
		PlayerPrefs.DeleteKey("LevelIndexerCheckPoint");
		maxAds = 0;
		damageCheck = false;
		TerrainDetector.isHalfLife = false;
		oneHealth = false;
		CheckPoints.isCheckpointReached = false;
	}

	public static int maxAds = 0;
	public static bool damageCheck = false;
	public static bool oneHealth = false;

}
