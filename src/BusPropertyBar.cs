/*
 * Animates three stat bars for the bus currently selected in BusSelection. It reads per-bus values
 * from the Speed, Acceleration and Handling arrays, so each array must have an entry at that
 * index.
 */
using UnityEngine;

public class BusPropertyBar : MonoBehaviour {
	public float[] Speed;
	public float[] Acceleration;
	public float[] Handling;
	
	private GameObject Speed_Bar, Acceleration_Bar, Handling_Bar;
	private float maxSpeed_BarValue=150f;
	private float maxAcceleration_BarValue=500f;
	private float maxHandling_BarValue=700f;
	
	// Use this for initialization
	void Start () {
		// The bars are found by child order: the first child is speed, the second acceleration and
		// the third handling.
		Speed_Bar = transform.GetChild (0).gameObject;
		Acceleration_Bar = transform.GetChild (1).gameObject;
		Handling_Bar = transform.GetChild (2).gameObject;
	}
	
	void CalculateBarValue () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame the fill moves 15% of the remaining gap toward value over max, so a Speed of
		// 120 settles at 120/150 = 0.8.
		Speed_Bar.GetComponent<UnityEngine.UI.Image>().fillAmount = Mathf.Lerp (Speed_Bar.GetComponent<UnityEngine.UI.Image>().fillAmount, Speed[BusSelection.BusIndex]/maxSpeed_BarValue , 0.15f);
		Acceleration_Bar.GetComponent<UnityEngine.UI.Image>().fillAmount = Mathf.Lerp (Acceleration_Bar.GetComponent<UnityEngine.UI.Image>().fillAmount, Acceleration[BusSelection.BusIndex]/maxAcceleration_BarValue , 0.15f);
		Handling_Bar.GetComponent<UnityEngine.UI.Image>().fillAmount = Mathf.Lerp (Handling_Bar.GetComponent<UnityEngine.UI.Image>().fillAmount, Handling[BusSelection.BusIndex]/maxHandling_BarValue , 0.15f);
	}
}
