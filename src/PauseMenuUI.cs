/*
 * Holds one static pause flag that any script can read or set.
 */
using UnityEngine;

public class PauseMenuUI : MonoBehaviour {

	public static bool pause;
}
