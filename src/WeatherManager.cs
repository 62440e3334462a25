using UnityEngine;

/// <summary>
/// Snow and rain are set per level in the scene; neither falls while the bus is in a tunnel.
/// </summary>
public class WeatherManager : MonoBehaviour {

	public static bool isSnowing, isRaining, inTunnel;

	public bool snow;
	public bool rain;

	void Start () {
		inTunnel = false;
	}

	void Update () {
		isSnowing = snow && !inTunnel;
		isRaining = rain && !inTunnel;
	}
}
