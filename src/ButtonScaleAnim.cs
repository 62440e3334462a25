/*
 * Pulses this object's x and y scale in LateUpdate by 0.001 per frame: it shrinks until x is 0.95
 * or below, then grows until x is 1.05 or above, and repeats. Because the step is per frame, the
 * pulse speed depends on frame rate. From scale 1 it takes 50 frames to shrink, then 100 frames
 * each way.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonScaleAnim : MonoBehaviour
{
	
	private float rate = 0.1f;
	private float midScale = 0.1f;
	private float ratio = 0.5f;
	private Vector3 scale;
	
	private bool isScalingUp;
	
	public Transform thisTransform;
	
	private float maxScale = 1.0f;
	private float minScale = 0.95f;

 	private float deltaTime;

	public Text counterText;
	private float timeLeft = 5f;

	private bool saveNowCancel;
	
	void Start ()
	{
		// Falls back to this object's own transform; only PingPong uses thisTransform, while
		// LateUpdate scales transform directly.
		if (thisTransform == null) {
			thisTransform = transform;
		}

		isScalingUp = false;

		deltaTime = Time.deltaTime;

		saveNowCancel = false;

	}



	void Update ()
	{

	}


	void LateUpdate(){
				
		if(!isScalingUp){
			
			transform.localScale -= new Vector3(0.001f,0.001f,0);
			if(transform.localScale.x <=minScale ){
			
				isScalingUp=true;
			}
		}else{
			transform.localScale += new Vector3(0.001f,0.001f,0);
			// Overshoots maxScale by 0.05, so the pulse runs from 0.95 to 1.05 rather than up to
			// 1.0.
			if(transform.localScale.x >=maxScale + 0.05f){
				
				isScalingUp=false;
			}
		}
	}
	
	
	void PingPong ()
	{
		// Sets a uniform scale that rises and falls between 0 and 0.5 as time × 0.1 advances.
		thisTransform.localScale = Mathf.PingPong (Time.time * rate, ratio) * Vector3.one;
	}
}
