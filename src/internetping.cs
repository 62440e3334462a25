using UnityEngine;

/// <summary>
/// Keeps connectionStatus up to date with the device's network state.
/// </summary>
public class internetping : MonoBehaviour {

	public static bool connectionStatus;

	void Update () {
		connectionStatus = Application.internetReachability != NetworkReachability.NotReachable;
	}
}
