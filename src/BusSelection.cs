/*
 * Runs a horizontal carousel of buses driven by static flags set from outside. OnGUI handles each
 * move request once, changing BusIndex within 0–4 and shifting every bus's target x by 50. Update
 * eases each bus toward its target. Other scripts read BusIndex, and selectBus loads the game
 * scene.
 */
using UnityEngine;

public class BusSelection : MonoBehaviour {

	public Transform[] Buses;

	public static int BusIndex;

	public static bool moveRight=false;
	public static bool moveLeft=false;
	public static bool selectBus =false;
	
	/// <summary>
	/// Holds five targets, so Buses must not have more than five entries.
	/// </summary>
	private float[] new_X_Position=new float[5];

	void Start () {
		BusIndex=0;

		for(var i=0;i<Buses.Length;i++){
			new_X_Position[i]=Buses[i].transform.position.x;
		}

		moveLeft=moveRight=false;

	}
	
	void Update () {

		for (int i=0;i<Buses.Length;i++){
			Vector3 newPosition= new Vector3(new_X_Position[i], Buses[i].transform.position.y, Buses[i].transform.position.z);
			// Closes 10% of the remaining gap each frame, so the speed depends on frame rate; a
			// bus 50 away is 45, then 40.5 away.
			Buses[i].transform.position= Vector3.Lerp(Buses[i].transform.position, newPosition, 0.1f);
		}

	
	}

	void OnGUI(){
		// The flag is cleared even at the left end, so a press at index 0 is consumed without
		// moving.
		if(moveLeft){
			if(BusIndex >0){
				BusIndex--;
				for (int i =0; i< Buses.Length; i++){
					new_X_Position[i]= new_X_Position[i]-50;
				}
				
			}
			moveLeft=false;
		}
		
		if(moveRight){
			// The upper bound is fixed at 4, not derived from Buses.Length.
			if(BusIndex < 4){
				BusIndex++;
				for (int i =0; i< Buses.Length; i++){
					new_X_Position[i]= new_X_Position[i]+50;
				}
			} 

			moveRight=false;		
		}

		if(selectBus){
			// Loads BusGameScene by name and then frees assets no longer referenced.
			Application.LoadLevel("BusGameScene");
			Resources.UnloadUnusedAssets();
			selectBus=false;
		}
	}



}
