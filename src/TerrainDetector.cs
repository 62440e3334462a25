using UnityEngine;

/// <summary>
/// Marks the bus as inside a half-life zone while it is within a trigger tagged "HalfLife".
/// </summary>
public class TerrainDetector : MonoBehaviour {

	public static bool isHalfLife;

	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag == "HalfLife"){
			isHalfLife = true;
		}
	}

	void OnTriggerExit(Collider collider){
		if(collider.gameObject.tag == "HalfLife"){
			isHalfLife = false;
		}
	}
}
