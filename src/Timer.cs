using UnityEngine;

/// <summary>
/// Time taken on the level, in scaled seconds, shown on the game-over and level-complete screens.
/// </summary>
public class Timer : MonoBehaviour {

	public static float timer;

	void Start () {
		timer = 0;
	}

	void Update () {
		timer += Time.deltaTime;
	}
}
