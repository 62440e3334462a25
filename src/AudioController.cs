/*
 * Holds one static flag, audioMute, checked before each sound plays.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	public static bool audioMute;
}
