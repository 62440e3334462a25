using UnityEngine;

/// <summary>
/// The loading scene loads the scene named in loadSceneName, which the caller sets first.
/// </summary>
public class LoadingScreen : MonoBehaviour {

	public static string loadSceneName;

	void Start () {
		Application.LoadLevel(loadSceneName);
	}
}
