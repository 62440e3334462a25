using UnityEngine;

public class AspectRatio_Map : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Forces a 1:1 view whatever the screen shape, so the map is not stretched.
		GetComponent<Camera> ().aspect = 1f;	//(1280 x 1280) Pixel Aspect Ratio
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
