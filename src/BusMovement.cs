/*
 * Drives a four-wheel bus through Unity WheelColliders and mirrors their motion on the visible
 * wheel meshes. Each physics step derives speed from the rear-left wheel's rpm, applies rear motor
 * torque from the current gear ratio and an eased gas pressure, steers the front wheels, applies
 * front brake torque, picks a gear and raises the suspension target with speed. Each frame spins
 * and steers the meshes, chooses the engine clip and its pitch, shows or hides the weather objects
 * and updates GameOver.gameOver. Start fills gearMaxSpeed, which EngineSound and GearCalculation
 * both read. State is shared with ControlScript, DamageMetre, GameOver and WeatherManager through
 * static fields.
 */
using UnityEngine;

public class BusMovement : MonoBehaviour {
	
	public static float CarSpeed;
	
	public Transform WheelFL_Trans;
	public Transform WheelFR_Trans;
	public Transform WheelRL_Trans;
	public Transform WheelRR_Trans;

	public WheelCollider WheelFL;
	public WheelCollider WheelFR;
	public WheelCollider WheelRL;
	public WheelCollider WheelRR;

	public Transform CentreOfMass;
	
	public float maxSpeed=50;
	public float maxReverseSpeed = 30;
	public float maxTorque = 200;
	public float maxSteerAngle=20;
	public float maxBrakeTorque = 10;
	public float maxHandBrakeTorque = 100;

	/// <summary>
	/// Indexed by gearIndex; its length sets how many gearMaxSpeed and maxGasPressure slots are
	/// used, and both of those hold four.
	/// </summary>
	public float[] gearRatio = new float[4]{2.5f,1.5f, 1.25f , 0.8f};
	private float reverseGearRatio=4;
	public float maxRPM = 550;
	private float lowestSpeedSteerAngle;
	private float highSpeedSteerAngle;
	public float gasPressure = 0.2f;
	private float brakePressure=2;
	public float maxbrakePressure=2;
	public static bool accelerate=false;

	/// <summary>
	/// Per-gear ceiling that gasPressure eases toward while accelerating forward, so a higher gear
	/// pushes harder at the same ratio.
	/// </summary>
	private float[] maxGasPressure =new float[4]{0.6f,0.8f,0.9f,0.95f};
	private float minGasPressure =0.2f;

	/// <summary>
	/// Upper speed of each gear, filled in Start and compared against CarSpeed to choose gearIndex.
	/// </summary>
	private float[] gearMaxSpeed = new float[4];

	/// <summary>
	/// Starts true; while it is true, HandBrake applies front brake torque and zeroes the rear
	/// motor torque.
	/// </summary>
	public static bool braked=true;
	
	private WheelHit hit;


	public int gearIndex=0;
	public int prevGearIndex;


	public float maxEnginePitch=1.7f;
	public float minEnginePitch;

	private float currentEnginePitch;

	/// <summary>
	/// Divisor for ControlScript.TotalWheelRotated, so a wheel turned by this many degrees gives
	/// the full steer angle.
	/// </summary>
	public float powerSteerAngle=540;

	public float amount_ofDamage_1Tyre=20;			//amount of lives (damage) to deduct if bus is off tyre
	public float amount_ofDamage_4Tyre=15;			//amount of lives (damage) to deduct if bus is off tyre
	
	public int OffTyre_Count=0;						//To count the number of off tyre occurences			


	public float totalDamage_Allowed=1000;		//Total number of lives bus has
	public float amountOfDamage_Allowed;

	public float amount_OfDamage_OnCollision=20;	//Total number of lives (damage) to deduct on collision with some object

	public int BusIndex;
	
	public int BusDamage_Cost;


	private bool firstTouchDetected=false;

	private OneShotAudioPlay OneShotPlay_Script;

	private bool busEngine_Flag=true;
	private bool busEngine_reverse_Flag=true;
	private bool busEngineFaulty_Flag= true;
	private float currentPitch;

	private float prevCarSpeed;


	public AudioClip busEngine;
	public AudioClip busEngine_reverse;
	public AudioClip busEngineFaulty;

	public GameObject snowObject;
	public GameObject rainObject;



	
	public void Start(){
		SetValues();
		
		SetGearsMaxSpeedValue();
		
		SetCentreOfMass();


		// Relies on the sound player being the third child of this object's parent, so reordering
		// that hierarchy breaks every one-shot sound here.
		OneShotPlay_Script=transform.parent.GetChild(2).GetComponent<OneShotAudioPlay>();

		// Damage budget starts full; DamageMetre.currentDamage is compared against fractions of it.
		amountOfDamage_Allowed=totalDamage_Allowed;
		DamageMetre.TotalDamage_Allowed=totalDamage_Allowed;

		// Both start hidden; Update then copies the WeatherManager flags onto them every frame.
		snowObject.SetActive(false);
		rainObject.SetActive(false);

	}
	

	private void SetValues(){																	//set initial values of car components

		lowestSpeedSteerAngle=maxSteerAngle;
		// Fixed at 20, so with the default maxSteerAngle of 20 the steer limit is the same at
		// every speed. A larger maxSteerAngle makes steering narrow as speed rises.
		highSpeedSteerAngle=20;

		prevGearIndex=gearIndex;

		braked=true;
		
	}
	
	private void SetGearsMaxSpeedValue(){														//calculate all (four) gears maxspped
			
		for(var i=0;i<gearRatio.Length;i++){
			
			// Uses a fixed 0.55 radius, not the colliders' radius. rpm × circumference × 60 / 1000
			// gives km/h. With maxRPM 550 the thresholds are about 45.6, 76.0, 91.2 and 142.6.
			float wheelCircum= 2*Mathf.PI*0.55f;
			gearMaxSpeed[i]= (maxRPM / gearRatio[i]) * wheelCircum * 60 / 1000;
		}
		
	}
	
	private void SetCentreOfMass(){

		// Called again every frame from Update, so moving the CentreOfMass transform at runtime
		// takes effect.
		rigidbody.centerOfMass = CentreOfMass.localPosition;

	}
	
	void Update () {
		
		WheelsMovement();

		SetCentreOfMass();

		EngineSound();

		// Latches once any wheel has touched ground, so a bus that spawns in the air is not judged
		// dead before it lands.
		if(WheelFL.isGrounded || WheelFR.isGrounded || WheelRL.isGrounded || WheelRR.isGrounded){
			if(!firstTouchDetected){
				firstTouchDetected=true;
			}
		}

		if(firstTouchDetected){
			// Assigned every frame after the first touch, so a false result clears the flag again.
			GameOver.gameOver=DetectGameOver();
		}

		if(WeatherManager.isSnowing){
			snowObject.SetActive(true);
		}else{
			snowObject.SetActive(false);
		}

		if(WeatherManager.isRaining){
			rainObject.SetActive(true);
		}else{
			rainObject.SetActive(false);
		}

	}



	private void WheelsMovement(){															//Rotate wheels in right direction with the speed
		
		// rpm / 60 × 360 gives degrees per second. For example, 120 rpm over a 0.02 s frame turns
		// the mesh 14.4°.
		WheelFL_Trans.Rotate(WheelFL.rpm / 60 * 360 * Time.deltaTime , 0 , 0);
		WheelFR_Trans.Rotate(WheelFR.rpm / 60 * 360 * Time.deltaTime , 0 , 0);
		WheelRL_Trans.Rotate(WheelRL.rpm / 60 * 360 * Time.deltaTime	 , 0 , 0);
		WheelRR_Trans.Rotate(WheelRR.rpm / 60 * 360 * Time.deltaTime	 , 0 , 0);
		
		// Only the front meshes yaw with the collider's steer angle; the rear meshes only spin.
		WheelFL_Trans.transform.localEulerAngles= new Vector3(
			WheelFL_Trans.localEulerAngles.x,
			(WheelFL.steerAngle- WheelFL_Trans.localEulerAngles.z),
			WheelFL_Trans.localEulerAngles.z);

		WheelFR_Trans.transform.localEulerAngles= new Vector3(
			WheelFR_Trans.localEulerAngles.x,
			(WheelFR.steerAngle- WheelFR_Trans.localEulerAngles.z),
			WheelFR_Trans.localEulerAngles.z);

	}

	private void EngineSound(){

		// Each flag lets a clip start once when its state is entered; the other two flags are
		// re-armed so switching back replays the right clip. The plain engine clip plays while
		// currentDamage is at least 60% of the budget, the faulty clip below that.
		if(!ControlScript.reverseOn && DamageMetre.currentDamage >= amountOfDamage_Allowed*0.6f && busEngine_Flag && !AudioController.audioMute){
			audio.clip=busEngine;
			audio.Play();
			busEngine_Flag=false;
			busEngine_reverse_Flag=true;
			busEngineFaulty_Flag=true;
		}else if(!ControlScript.reverseOn && DamageMetre.currentDamage < amountOfDamage_Allowed*0.6f && busEngineFaulty_Flag && !AudioController.audioMute){
			audio.clip=busEngineFaulty;
			audio.Play ();
			busEngine_Flag=true;
			busEngine_reverse_Flag=true;
			busEngineFaulty_Flag=false;
		}else if(ControlScript.reverseOn && busEngine_reverse_Flag && !AudioController.audioMute){
			audio.clip=busEngine_reverse;
			audio.Play();
			busEngine_Flag=true;
			busEngine_reverse_Flag=false;
			busEngineFaulty_Flag=true;
		}


		// Pitch is |CarSpeed| over the third gear's top speed: 0 at rest, 0.5 at about 45.6 and
		// above 1 past about 91.2 with the defaults.
		gameObject.GetComponent<AudioSource>().pitch = Mathf.Abs(CarSpeed)/gearMaxSpeed[2];

		
	}

	public bool DetectGameOver(){								//to detect whether bus is dead or alinve
		// True when all wheels are off the ground and the body moves slower than 1.1, or when
		// currentDamage has reached zero. The nested checks only choose a sound, and the
		// !GameOver.gameOver guard limits it to the first frame the state turns true.
		if(((!WheelFL.isGrounded && 
		     !WheelFR.isGrounded &&
		     !WheelRL.isGrounded &&
		     !WheelRR.isGrounded &&
		     rigidbody.velocity.magnitude < 1.1f)) ||
		   (DamageMetre.currentDamage <=0)){

			if(!WheelFL.isGrounded && 
			   !WheelFR.isGrounded &&
			   !WheelRL.isGrounded &&
			   !WheelRR.isGrounded 
			   ){
				if( rigidbody.velocity.magnitude < 1.1f){
					if(!GameOver.gameOver){
						OneShotPlay_Script.explosionSound_Func();
						// Returns early, so an airborne stop never also plays the breakdown sound.
						return true;
					}
				}
			}

			if(DamageMetre.currentDamage <=0){
				if(!GameOver.gameOver)
					OneShotPlay_Script.engineBreakDown_Func();
			}


			return true;
			
		}
		return false;
	}

	//----------------------------------------------------------------
	//  Fixed Update.......
	//----------------------------------------------------------------
	void FixedUpdate () {				
		// Order matters: HandBrake runs after VehicleMotion, so braking zeroes the torque that was
		// just set. GearCalculation runs after both, so the new gear affects the next step.
		VehicleMotion();
		WheelPositioning();

		HandBrake();
		
		GearCalculation();
		
		TargetPosition();
		
		
	}

	private void VehicleMotion(){			
		
		if(WheelRL.isGrounded){
			// Only a grounded rear-left wheel updates CarSpeed; in the air the last value is kept.
			// For example, radius 0.55 at 100 rpm gives 3.454 × 100 × 0.06 ≈ 20.7, rounded to 21.
			// Negative rpm gives a negative speed.
			float wheelCircum=6.28f*WheelRL.radius;													//calculate car Speed

			CarSpeed= wheelCircum*WheelRL.rpm*60/1000;
		CarSpeed= Mathf.Round(CarSpeed);
		}
	

		
		
		// A negative speed in reverse always passes this test; reverse is limited instead by
		// |CarSpeed| against maxReverseSpeed.
		if(CarSpeed<maxSpeed){															//calculate torque from the player's ACCELERATE state
			if(accelerate && !ControlScript.reverseOn){
				
				// Eases 3 × deltaTime of the way to the ceiling each step. In gear 0 from 0.2 at
				// 0.02 s this gives 0.224, for a torque of 200 × 2.5 × 0.224 = 112.
				gasPressure=Mathf.Lerp(gasPressure, maxGasPressure[gearIndex], Time.deltaTime*3);
				
				WheelRL.motorTorque=maxTorque * gearRatio[gearIndex] * gasPressure;
				WheelRR.motorTorque=maxTorque * gearRatio[gearIndex] * gasPressure;
				
				
			}else if(accelerate && ControlScript.reverseOn){
				if( Mathf.Abs( CarSpeed)<maxReverseSpeed){
					// Reverse eases toward full pressure with ratio 4, so torque approaches −800
					// with the default maxTorque.
					gasPressure=Mathf.Lerp(gasPressure, 1, Time.deltaTime*3);
					
					WheelRL.motorTorque=-maxTorque * reverseGearRatio * gasPressure;
					WheelRR.motorTorque=-maxTorque * reverseGearRatio * gasPressure;
				}else{
					WheelRL.motorTorque=0;
					WheelRR.motorTorque=0;
				}
				
				
			}else{
				// Coasting drops the pressure back toward 0.2, so the next acceleration starts
				// gently again.
				gasPressure=Mathf.Lerp(gasPressure, minGasPressure, Time.deltaTime*3);
				
				WheelRL.motorTorque=0;
				WheelRR.motorTorque=0;
			}
				
			
		}else{
			WheelRL.motorTorque=0;
			WheelRR.motorTorque=0;
		}
		
		
		
		
		
		float steer= SteerHandling();
		// Scales the speed-based limit by how far the wheel is turned and negates it. For example,
		// limit 20 with 270° turned gives −(20 × 270) / 540 = −10.
		steer= -(steer * ControlScript.TotalWheelRotated)/powerSteerAngle;
		WheelFL.steerAngle = steer;
		WheelFR.steerAngle = steer;

	}
	
	
	
	private float SteerHandling(){											//calculate Steer Handling.
		// Mathf.Lerp clamps the factor to 0–1, so reverse speeds use the lowest-speed angle and
		// speeds above maxSpeed use the high-speed one.
		float speedFactor= CarSpeed/maxSpeed;
		return Mathf.Lerp(lowestSpeedSteerAngle, highSpeedSteerAngle, speedFactor);
	}

	
	private void WheelPositioning(){															//move wheels to right position depending on their suspension.
		// Casts down over radius plus suspension travel. A hit puts the mesh centre one radius
		// above the ground; a miss hangs it at full suspension extension.
		RaycastHit hit;

		if(Physics.Raycast(WheelFL.transform.position, -WheelFL.transform.up, out hit, WheelFL.radius + WheelFL.suspensionDistance))
			WheelFL_Trans.position = hit.point + WheelFL.transform.up * WheelFL.radius;
		else
			WheelFL_Trans.position = WheelFL.transform.position - WheelFL.transform.up * WheelFL.suspensionDistance;
		
		
		if(Physics.Raycast(WheelFR.transform.position, -WheelFR.transform.up, out hit, WheelFR.radius + WheelFR.suspensionDistance))
			WheelFR_Trans.position = hit.point + WheelFR.transform.up * WheelFR.radius;
		else
			WheelFR_Trans.position = WheelFR.transform.position - WheelFR.transform.up * WheelFR.suspensionDistance;
		
		
		if(Physics.Raycast(WheelRL.transform.position, -WheelRL.transform.up, out hit, WheelRL.radius + WheelRL.suspensionDistance))
			WheelRL_Trans.position = hit.point + WheelRL.transform.up * WheelRL.radius;
		else
			WheelRL_Trans.position = WheelRL.transform.position - WheelRL.transform.up * WheelRL.suspensionDistance;
		
		
		if(Physics.Raycast(WheelRR.transform.position, -WheelRR.transform.up, out hit, WheelRR.radius + WheelRR.suspensionDistance))
			WheelRR_Trans.position = hit.point + WheelRR.transform.up * WheelRR.radius;
		else
			WheelRR_Trans.position = WheelRR.transform.position - WheelRR.transform.up * WheelRR.suspensionDistance;
		
		
	}

	private void CarBrake(){																	//brake the rear wheels while there is no vertical input

	
		// Brakes the rear wheels and cuts their drive whenever the Vertical button is not held,
		// and records the result in braked.
		if(!Input.GetButton("Vertical") ){
			WheelRL.brakeTorque= maxBrakeTorque;
			WheelRR.brakeTorque= maxBrakeTorque;

			WheelRL.motorTorque=0;
			WheelRR.motorTorque=0;
			
			braked=true;
		}else{
			WheelRL.brakeTorque= 0 ;
			WheelRR.brakeTorque= 0;

			braked=false;
		}
	
	}

	private void HandBrake(){
		
		if( braked && Mathf.Abs(CarSpeed)>=0){
			// Moves 5% of the remaining gap each step. With brakePressure and maxbrakePressure
			// both starting at 2, the front torque stays 100 × 4 × 2 = 800.
			brakePressure=Mathf.Lerp(brakePressure, maxbrakePressure, 0.05f);
			WheelFL.brakeTorque= maxHandBrakeTorque *reverseGearRatio * brakePressure ;
			WheelFR.brakeTorque= maxHandBrakeTorque *reverseGearRatio * brakePressure;

			WheelRL.motorTorque=0;
			WheelRR.motorTorque=0;

		}else{
			WheelFL.brakeTorque= 0 ;
			WheelFR.brakeTorque= 0;
			
		}

		// Runs on every physics step once the first touch is set, whether or not the bus is
		// braked.
		if(ControlScript.FirstTouchDetected){
		OneShotPlay_Script.Brake_Func();
		}

	}
	
	private void GearCalculation(){															//depending on bus SPEED calculate GEAR.

		// Takes the first gear whose top speed exceeds CarSpeed. For example, 60 gives gear 1 and
		// any negative speed gives gear 0. At or above the last threshold no gear matches, so
		// gearIndex keeps its previous value.
		for(var i=0;i<gearRatio.Length;i++){
			
			if(CarSpeed < gearMaxSpeed[i]){
				gearIndex=i;
				break;
			}
		}
		prevGearIndex=gearIndex;
	}
	
	//----------------------------------------------------------------
	//  Bus suspension control.......
	//----------------------------------------------------------------
	private  void TargetPosition(){					
		// Copies the front-left spring and damper so that only the target position changes, then
		// applies the same spring to all four wheels.
		JointSpring newSpring= new JointSpring();
		newSpring.spring=WheelFL.suspensionSpring.spring;
		newSpring.damper=WheelFL.suspensionSpring.damper;
		newSpring.targetPosition= Mathf.Lerp(0, 0.1f, Mathf.Abs(CarSpeed)/20);	//suspension = lerp (0 ,0.1 ,bus speed /20)
	

		WheelFL.suspensionSpring=newSpring;
		WheelFR.suspensionSpring=newSpring;
		WheelRL.suspensionSpring=newSpring;
		WheelRR.suspensionSpring=newSpring;
	}
}
