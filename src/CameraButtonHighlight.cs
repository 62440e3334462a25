/*
 * Pulses the camera button's x and y scale between 0.65 and 0.75 by 0.005 per physics step while
 * the camera tutorial flag is not "YES". Once the flag is set, the scale stays wherever it last
 * was.
 */
using UnityEngine;

public class CameraButtonHighlight : MonoBehaviour
{

	void Start()
	{

	}


	/*
	Highlights Camera button in Initial Screen for first time
	*/
	void FixedUpdate ()
	{
		// An exact comparison, so any other stored value keeps the pulse running.
		if(MountainRideMemoryHandler.GetCameraTutorialShown() != "YES"){
			// isScalingUp starts false, so a button first shrinks. From scale 1 it takes about 70
			// steps to reach 0.65, then 20 steps each way.
			if(!isScalingUp){
				
				transform.localScale -= new Vector3(0.005f,0.005f,0);
				if(transform.localScale.x <=0.65f ){
				
					isScalingUp=true;
				}
			}else{
				transform.localScale += new Vector3(0.005f,0.005f,0);
				if(transform.localScale.x >=0.75f){
					
					isScalingUp=false;
				}
			}
		}
	}

	private bool isScalingUp;

	public Transform thisTransform;

	private float maxScale = 1.0f;
	private float minScale = 0.95f;

}
