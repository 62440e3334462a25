/*
 * Holds the chosen level index as one static field across scenes.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public static int levelIndex;
}
