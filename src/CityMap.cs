using UnityEngine;

/// <summary>
/// Moves a bus marker across the map and keeps the map camera centred on it and turned with it.
/// </summary>
public class CityMap : MonoBehaviour {
	private GameObject Bus;

	public Camera camera_Map;

	private Transform BusIndicator;
	private float BusIndicator_local_XPos;
	private float BusIndicator_local_YPos;

	// Use this for initialization
	void Start () {
		BusIndicator = transform.GetChild (1);
	}
	
	// Update is called once per frame
	void Update () {
		// The bus is spawned at runtime, so it is looked up by tag every frame until it exists.
		if (Bus != null) {
			LocateBusOnMap ();
		}  else {
			SearchBus ();
		}
	}
	//------searching the bus player instantiated in the level------
	void SearchBus()
	{
		Bus = GameObject.FindGameObjectWithTag ("Bus");
	}
	//-----indicating bus position on the map------------
	void LocateBusOnMap()
	{
		// World x and z map to marker x and y at 1:100. For example, a bus at x=250, z=-400 puts
		// the marker at (2.5, -4).
		BusIndicator_local_XPos= Bus.transform.position.x / 100.0f;
		BusIndicator_local_YPos= Bus.transform.position.z / 100.0f;
		BusIndicator.localPosition = new Vector3(BusIndicator_local_XPos, BusIndicator_local_YPos, 0);
		// Yaw is negated so the marker points the way the bus heads when seen from above.
		BusIndicator.transform.localEulerAngles = new Vector3(0, 0, -Bus.transform.eulerAngles.y);
		camera_Map.transform.position = new Vector3 (BusIndicator.position.x, BusIndicator.position.y, camera_Map.transform.position.z);
		// The camera rolls with the marker, so the map turns along with the bus.
		camera_Map.transform.localEulerAngles = new Vector3(0, 0, BusIndicator.transform.eulerAngles.z);
	
	}
}
