/*
 * Holds one static increaseHealthShow flag shared through the class.
 */
using UnityEngine;

public class UI_Script : MonoBehaviour {

	public static bool increaseHealthShow;
}
