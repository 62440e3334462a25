/*
 * Turns on the one bus stand object whose index matches the selected level.
 */
using UnityEngine;

public class BusStand : MonoBehaviour {
	public GameObject[] BusStand_Object;
	
	void Start () {
		BusStand_Object[LevelSelection.levelIndex].SetActive(true);
	}
	
	void Update () {
	
	}
}
