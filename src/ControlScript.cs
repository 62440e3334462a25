/*
 * Turns touches on an on-screen dashboard into driving input. Each frame, every touch is raycast
 * from `camera` and sent by the tag of the collider it hits to the gas pad, the brake pad, the
 * steering wheel or the reverse slider. These handlers set the static flags BusMovement.accelerate
 * and BusMovement.braked, and also reverseOn and TotalWheelRotated. The wheel angle builds up to
 * about ±540 degrees and eases back toward 0 once released. The gear slider snaps up for forward
 * or down for reverse, and it is shown only while the bus is almost still. Start depends on the
 * child order: gas pad, brake pad, wheel, then the gear holder.
 */
using UnityEngine;
using System.Collections;

public class ControlScript : MonoBehaviour {

	/// <summary>
	/// Found by the "Bus" tag, and looked up again every Update until the lookup succeeds.
	/// </summary>
	GameObject Bus;
	bool BusDetected=false;
	//Camera
	public Camera camera;
	
	//Touch count
	public int TouchCount;
	Touch[] myTouch;
	
	//Transform
	Touch gearTouch;
	Transform Wheel;
	Transform reverseButton;
	Transform reverseBlink;

	//wheel
	Vector3 wheelCentre;
	public Vector3 wheelInitialTouchPoint;
	Vector3 InitialVector;
	public Vector3 wheelCurrentTouchPoint;
	Vector3 CurrentVector;

	//Delta angle
	public float deltaAngle;
	public Vector3 CrossVector;
	/// <summary>
	/// Static and not reset in Start, so its value carries over to a new instance.
	/// </summary>
	public static float TotalWheelRotated = 0;
	public bool resetHandle;
	
	//Sprites
	public Sprite[] reverseButtonSprite;
	public Sprite[] driveButtonSprite;
	
	//Gear
	public bool CanShiftGear=false;
	public static bool reverseOn = false;

	/// <summary>
	/// Stays false until the gas is first pressed; until then, frames with no touches leave
	/// BusMovement.braked unchanged.
	/// </summary>
	public static bool FirstTouchDetected = false;

	//Pad sprites
	public Sprite[] brakePad_Sprite;
	public Sprite[] gasPad_Sprite;

	//Pad sprites down
	public Sprite[] brakePad_Sprite_Down;
	public Sprite[] gasPad_Sprite_Down;
	
	//Pads
	Transform gasPad;
	Transform brakePad;

	/// <summary>
	/// These finger ids tie later touches to the finger that pressed the gas pad or grabbed the
	/// reverse button.
	/// </summary>
	private int reverseButton_FingerID;
	private int gasPad_FingerID;

	private GameObject steeringWheel;

	/// <summary>
	/// True while a steering-mesh coroutine is running; it stops new coroutines from being started.
	/// </summary>
	private bool isSteering = false;

//Life cycles
	
	// Use this for initialization
	void Start () 
	{
		//Bus
		DetectBus();
		//Transform
		Wheel = transform.GetChild(2);
		// Captured only once, so the wheel angle is always measured around this starting centre.
		wheelCentre = Wheel.position;
		reverseButton = transform.GetChild(3).GetChild(0);
		reverseBlink = reverseButton.transform.GetChild(0);
		
		//Default values
		reverseOn = false;
		FirstTouchDetected = false;
		// The slider starts at the top end, 1.22, which GearShiftEnd reads as forward.
		reverseButton.localPosition = new Vector3(reverseButton.localPosition.x, 1.22f, reverseButton.localPosition.z);
		
		//Pads
		gasPad = transform.GetChild(0);
		brakePad = transform.GetChild(1);

		isSteering = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Looked up lazily, and its rotation is zeroed once when it is first found.
		if (steeringWheel == null) {
			steeringWheel  = GameObject.FindGameObjectWithTag("SteeringWheel");
			steeringWheel.transform.localRotation = Quaternion.Euler(0, 0, 0);

		}
		if(!BusDetected)
		{
			DetectBus();

		}
		// Controls freeze entirely while the game is paused or the health prompt is showing.
		if(!PauseMenuUI.pause && !UI_Script.increaseHealthShow){
			touchDetection();
			ResetHandle();
			ShowGear();
		}
	}


	
	//Reset wheel
	void ResetHandle(){
		if(resetHandle == true)
		{
			// Each frame moves the angle 10% of the way back to 0, so 100 becomes 90, then 81,
			// approaching 0 without quite reaching it.
			TotalWheelRotated = Mathf.Lerp(TotalWheelRotated, 0, 0.1f);
			Wheel.eulerAngles = new Vector3(Wheel.eulerAngles.x, Wheel.eulerAngles.y, TotalWheelRotated);

			if(!isSteering) {
				StopAllCoroutines();
				StartCoroutine(ResetSteeringWheel());
			}
		}
	}
	
	void touchDetection(){	
		if(Input.touchCount > 0){ //HW
			TouchCount = Input.touchCount;
			myTouch = Input.touches;
			for(int i = 0; i < TouchCount; i++)
			{
				ControlDetection(myTouch[i]);
				GearDetection(myTouch[i]);
				
			}
		}
		else{
			TouchCount=0;
			// With no fingers down: the gas is released, the brake is released only after the
			// first gas press, the wheel starts returning, the gear drag ends and both pad sprites
			// are restored for the current bus.
			BusMovement.accelerate = false;	
			if(FirstTouchDetected)
			{
			BusMovement.braked = false;
			}
			resetHandle = true;
			CanShiftGear = false;
			GearShiftEnd();
			
			//Pads
			gasPad.GetComponent<SpriteRenderer>().sprite = gasPad_Sprite[BusSelection.BusIndex];
			brakePad.GetComponent<SpriteRenderer>().sprite = brakePad_Sprite[BusSelection.BusIndex];
		}
	}
	
	//----------------------CONTROL DETECTION----------
	
	void ControlDetection(Touch myTouch){
		if(!GameOver.gameOver && !LevelComplete.levelCompleted){
			// The gas finger lets go of the pad even where it lifts off the pad.
			if(myTouch.fingerId == gasPad_FingerID && myTouch.phase == TouchPhase.Ended){
				BusMovement.accelerate = false;
				gasPad.GetComponent<SpriteRenderer>().sprite = gasPad_Sprite[BusSelection.BusIndex];
			}
			Ray myRay = camera.ScreenPointToRay(myTouch.position);
			RaycastHit Hit;
			// Only the nearest collider under the finger is handled.
			if(Physics.Raycast(myRay, out Hit, Mathf.Infinity))
			{	
				//Gas Pad and Brake Pad
				if(Hit.collider.gameObject.tag == "GasPad"){
					GasPad(myTouch, Hit);
				}
				else if(Hit.collider.gameObject.tag == "BrakePad"){
					BrakePad(myTouch, Hit);
				}
				
				if(Hit.collider.gameObject.tag == "Wheel"){
					
					WheelControl(myTouch);
					
				}
				else if(Hit.collider.gameObject.tag == "ReverseButton"){
					ReverseButton(myTouch);
				}
				else if(Hit.collider.gameObject.tag == "DeadEnd")
				{
					resetHandle = true;
				}
			}
		}
	}
	
	//wheel control
	void WheelControl(Touch myTouch){
		if(myTouch.phase == TouchPhase.Began)
		{	
			resetHandle = false;
			// The screen point has z 0, so z is replaced with the wheel centre's z to keep both
			// vectors in the wheel's plane.
			wheelInitialTouchPoint = camera.ScreenToWorldPoint(myTouch.position);
			wheelInitialTouchPoint = new Vector3(wheelInitialTouchPoint.x, wheelInitialTouchPoint.y, wheelCentre.z);
			InitialVector = (wheelInitialTouchPoint - wheelCentre).normalized;
		}
		else if(myTouch.phase == TouchPhase.Moved || myTouch.phase == TouchPhase.Stationary)
		{
			resetHandle = false;
			wheelCurrentTouchPoint = camera.ScreenToWorldPoint(myTouch.position);
			wheelCurrentTouchPoint = new Vector3(wheelCurrentTouchPoint.x, wheelCurrentTouchPoint.y, wheelCentre.z);
			CurrentVector = (wheelCurrentTouchPoint - wheelCentre).normalized;
			CrossVector = Vector3.Cross(InitialVector, CurrentVector);

			// Vector3.Angle is unsigned, from 0 to 180, so the turn direction comes from the sign
			// of CrossVector.z.
			deltaAngle = Vector3.Angle(InitialVector, CurrentVector);

			// Re-anchors to the current touch, so ten degrees of motion on each of five frames
			// adds up to 50.
			wheelInitialTouchPoint = camera.ScreenToWorldPoint(myTouch.position);
			wheelInitialTouchPoint = new Vector3(wheelInitialTouchPoint.x, wheelInitialTouchPoint.y, wheelCentre.z);
			InitialVector = (wheelInitialTouchPoint - wheelCentre).normalized;
			
			RotateWheel();
		}
		else if(myTouch.phase == TouchPhase.Ended)
		{
			resetHandle = true;
		}
	}
	
	void RotateWheel()
	{
		// Past -540 the mesh stops turning, and the total is pinned to -540 before this frame's
		// delta is subtracted.
		if(CrossVector.z < 0 && resetHandle != true){
			if(TotalWheelRotated > -540){
				Wheel.eulerAngles = new Vector3(Wheel.eulerAngles.x, Wheel.eulerAngles.y, Wheel.eulerAngles.z - deltaAngle);
			}
			else{
				TotalWheelRotated = -540;
			}
			
			TotalWheelRotated -= deltaAngle;
			if(!isSteering) {
				// Any running steering coroutine, including the reset one, is stopped before the
				// left-turn one starts.
				StopAllCoroutines();
				StartCoroutine(RotateLeftSteeringWheel());
			}
		}
		else if(CrossVector.z >= 0 && resetHandle != true){
			if(TotalWheelRotated < 540){
				Wheel.eulerAngles = new Vector3(Wheel.eulerAngles.x, Wheel.eulerAngles.y, Wheel.eulerAngles.z + deltaAngle);
			}
			else{
				TotalWheelRotated = 540;
				
			}
			
			TotalWheelRotated += deltaAngle;
			if(!isSteering) {
				StopAllCoroutines();
				StartCoroutine(RotateRightSteeringWheel());
			}
		}
	}
	
	//Pad Control
	
	void GasPad(Touch myTouch, RaycastHit hit)
	{
		// Began also counts for gas, but the brake reacts only to Moved and Stationary.
		if(myTouch.phase == TouchPhase.Began || myTouch.phase == TouchPhase.Moved || myTouch.phase == TouchPhase.Stationary)
		{
			BusMovement.accelerate = true;
			// Stored so that ControlDetection can release the gas when this finger lifts off
			// anywhere.
			gasPad_FingerID = myTouch.fingerId;

			FirstTouchDetected = true;

			// Pressing the gas clears any braking.
			BusMovement.braked = false;

			//Pads

			hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gasPad_Sprite_Down[BusSelection.BusIndex];

		}
		else if(myTouch.phase == TouchPhase.Ended){
			BusMovement.accelerate = false;

			hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gasPad_Sprite[BusSelection.BusIndex];
		}
	}
	
	void BrakePad(Touch myTouch, RaycastHit hit)
	{
		// Braking starts on the first Moved or Stationary frame, not on Began.
		if(myTouch.phase == TouchPhase.Moved || myTouch.phase == TouchPhase.Stationary)
		{
			BusMovement.braked = true;

			//Pads

			hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = brakePad_Sprite_Down[BusSelection.BusIndex];
		}
		else if(myTouch.phase == TouchPhase.Ended){
			hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = brakePad_Sprite[BusSelection.BusIndex];

			BusMovement.braked = false;
		}
	}
	
	void ReverseButton(Touch myTouch)
	{
		if(myTouch.phase == TouchPhase.Began)
		{
			// Dragging is enabled only for the finger that began on the button.
			CanShiftGear = true;
			
			reverseButton_FingerID = myTouch.fingerId;
		}
	}
	
	//Gear control
	void GearDetection(Touch myTouch)
	{
		if(CanShiftGear)
		{
			Vector3 Point = camera.ScreenToWorldPoint(myTouch.position);
			if(myTouch.fingerId == reverseButton_FingerID)
				reverseButton.position = new Vector3(reverseButton.position.x, Point.y, reverseButton.position.z);
		}
		else
		{
			// When no finger is dragging, the slider eases toward its nearer end on every touch.
			GearShiftEnd();
		}
		
		reverseButton.localPosition = new Vector3(reverseButton.localPosition.x, Mathf.Clamp(reverseButton.localPosition.y, -1.22f, 1.22f), reverseButton.localPosition.z);
		
		
		if(myTouch.fingerId == reverseButton_FingerID)
		{
			if(myTouch.phase == TouchPhase.Ended)
			{
				CanShiftGear = false;
				
			}
		}
	}
	
	void GearShiftEnd()
	{
		// A y above 0 means forward and pulls the slider up; 0 or below means reverse. Each call
		// covers 30% of the gap, so 0.5 moves to about 0.72.
		if(reverseButton.localPosition.y > 0)
		{
			reverseOn = false;
			
			Vector3 upPosition = new Vector3(reverseButton.localPosition.x, 1.22f, reverseButton.localPosition.z);
			
			reverseButton.localPosition = Vector3.Lerp(reverseButton.localPosition, upPosition, 0.3f);
		}
		else
		{
			reverseOn = true;
			
			Vector3 downPosition = new Vector3(reverseButton.localPosition.x, -1.22f, reverseButton.localPosition.z);
			
			reverseButton.localPosition = Vector3.Lerp(reverseButton.localPosition, downPosition, 0.3f);
		}
	}
	
	void ShowGear()
	{
		bool stopped = false;
		if(BusDetected)
		{
			if(Bus.rigidbody.velocity.magnitude < 0.5f)
			{
				reverseButton.parent.gameObject.SetActive(true);
				
				stopped = true;
				
				// Cancels a pending hide, so the slider stays visible while the bus is stopped.
				CancelInvoke("DisableGear");
			}
			else if(Bus.rigidbody.velocity.magnitude >= 0.5f && !stopped)
			{
				stopped = false;
				
				// Scheduled on every frame while moving; DisableGear checks the speed again, so a
				// stop within 3 seconds keeps the slider visible.
				Invoke("DisableGear", 3);
			}
		}
	}
	
	void DetectBus()
	{
		try{
			Bus = GameObject.FindGameObjectWithTag("Bus");
			// BusDetected is set only when the lookup succeeds; a failed lookup throws, is caught
			// here, and is retried on the next frame.
			if(!Bus.name.Equals(null)){
				BusDetected=true;
			}
		}catch(System.Exception e){print(BusDetected);}
	}

	void DisableGear()
	{
		if(Bus.rigidbody.velocity.magnitude >= 0.5f)
		{
			reverseButton.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// After a 0.01-second wait, this sets the mesh to 20% of the way from the rotation captured
	/// after the wait toward the target. The left and right versions below do the same with a y
	/// target of +25 or -25 degrees. isSteering is then cleared.
	/// </summary>
	IEnumerator ResetSteeringWheel() {
		isSteering = true;
		yield return new WaitForSeconds(0.01f);
		float time = 30f;
		float elapsedTime = 0f;
		// use these to make a smooth transition
		Quaternion startingRotation = steeringWheel.transform.localRotation;
		Quaternion targetRotation = Quaternion.Euler(new Vector3(0, 0, 0));

		while (elapsedTime < time)
		{
			elapsedTime += Time.smoothDeltaTime;

			steeringWheel.transform.localRotation = Quaternion.Slerp(startingRotation, targetRotation, 0.2f);
			
		}
		isSteering = false;
	}

	IEnumerator RotateLeftSteeringWheel() {
		isSteering = true;
		yield return new WaitForSeconds(0.01f);
		float time = 30f;
		float elapsedTime = 0f;
		// use these to make a smooth transition
		Quaternion startingRotation = steeringWheel.transform.localRotation;
		Quaternion targetRotation = Quaternion.Euler(new Vector3(0, 25f, 0));

		while (elapsedTime < time)
		{
			elapsedTime += Time.smoothDeltaTime;
			
			steeringWheel.transform.localRotation = Quaternion.Slerp(startingRotation, targetRotation, 0.2f);
			
		}
		isSteering = false;
	}

	IEnumerator RotateRightSteeringWheel() {
		isSteering = true;
		yield return new WaitForSeconds(0.01f);
		float time = 30f;
		float elapsedTime = 0f;
		// use these to make a smooth transition
		Quaternion startingRotation = steeringWheel.transform.localRotation;
		Quaternion targetRotation = Quaternion.Euler(new Vector3(0, -25f, 0));

		while (elapsedTime < time)
		{
			elapsedTime += Time.smoothDeltaTime;
			
			steeringWheel.transform.localRotation = Quaternion.Slerp(startingRotation, targetRotation, 0.2f);
			
		}
		isSteering = false;
	}
}
