/*
 * Holds one static dontMoveCamera flag shared through the class.
 */
using UnityEngine;

public class SliderScript : MonoBehaviour {

	public static bool dontMoveCamera;
}
