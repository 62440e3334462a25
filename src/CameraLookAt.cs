/*
 * Drives a touch-controlled orbit camera that always faces `target`. With one finger, horizontal
 * drags turn the parent holder around its y axis and vertical drags raise or lower the camera
 * within two units of its start height. With two fingers, a pinch changes the field of view
 * between 30 and 60. Input is ignored while `SliderScript.dontMoveCamera` is set. When
 * `BusSelection.BusIndex` changes, LateUpdate puts the position, the holder rotation and the zoom
 * back to their reset values.
 */
using UnityEngine;

public class CameraLookAt : MonoBehaviour {

    private Transform cameraParent;	

	private Camera camera;

	//rotate camera horizontal
	public Transform target;
	//touch
	public int TouchCount;
	private Touch[] myTouch;
	
	//touch delta
	public float deltaChange_X, deltaChange_Y;
	public float Theta_X;
	
	//height
	public float height_Y;
	/// <summary>
	/// Set in Start to the start height plus or minus 2, so a start y of 1 allows heights from -1
	/// to 3.
	/// </summary>
	private float maxHeight_Y, minHeight_Y;
	
	private float radius;

	/// <summary>
	/// The bus index seen on the previous LateUpdate. It starts at 0, so a nonzero selection on the
	/// first frame causes a reset.
	/// </summary>
	private int BusIndex;
	private float DefaultHeight;

	//zoom
	private Vector3[] InitialScrollVector = new Vector3[2];
	/// <summary>
	/// Each slot holds the world point of the finger with the same touch index, 0 or 1.
	/// </summary>
	private Vector3[] CurrentScrollVector = new Vector3[2];
	public float Initial_VectorMagnitude;
	public float Current_VectorMagnitude;
	public float deltaChange_Magnitude;
	private float maxFieldOfView = 60f;
	private float minFieldOfView = 30f;
	private float fieldOfView;
	private Vector3 resetPosition = new Vector3(-5.18f, 1.04f, 10.14f);
	private Vector3 resetRotation = new Vector3(0, 178.93f, 0);
	
	// Use this for initialization
	void Start () 
	{
		cameraParent = transform.parent; //Camera Holder

        camera = transform.GetComponent<Camera>();
		
		height_Y = transform.position.y;
		
		DefaultHeight = height_Y;
		
		maxHeight_Y = height_Y + 2f;
		minHeight_Y = height_Y - 2f;

		fieldOfView = camera.fieldOfView;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With no touches, or while the slider blocks the camera, the drag deltas are zeroed so
		// that CameraPosition stops turning the holder.
		if(Input.touchCount > 0 && !SliderScript.dontMoveCamera){
			TouchCount = Input.touchCount;
			myTouch = Input.touches;
			
			if(TouchCount == 1)
			{
				for (int i = 0; i < TouchCount; i++)
				{
					tapDetection (myTouch[i]);
				}  
			}
			else if(TouchCount == 2)
			{
				// Cleared so a pinch does not keep turning the holder with the last one-finger
				// delta.
				deltaChange_X = 0;
				for(int i = 0; i < TouchCount; i++)
				{
					if(myTouch[i].phase == TouchPhase.Began)
					{					
						// Projects the touch 12 world units in front of the camera, so the finger
						// spread is measured in world units rather than pixels.
						InitialScrollVector[i] = camera.ScreenToWorldPoint(new Vector3(myTouch[i].position.x, myTouch[i].position.y, 12));
						CurrentScrollVector[i] = InitialScrollVector[i];
						
						Initial_VectorMagnitude = (InitialScrollVector[0] - InitialScrollVector[1]).magnitude;
						Current_VectorMagnitude = Initial_VectorMagnitude;
					}
					else if(myTouch[i].phase == TouchPhase.Moved)
					{
						CurrentScrollVector[i] = camera.ScreenToWorldPoint(new Vector3(myTouch[i].position.x, myTouch[i].position.y, 12));
						
						Current_VectorMagnitude = (CurrentScrollVector[0] - CurrentScrollVector[1]).magnitude;
						
						// This is positive when the fingers spread apart, which lowers the field
						// of view and zooms in; a growth of 0.5 units takes 60 to 55.
						deltaChange_Magnitude = Current_VectorMagnitude - Initial_VectorMagnitude;
						
						fieldOfView = fieldOfView - deltaChange_Magnitude * 10;
						fieldOfView = Mathf.Clamp(fieldOfView, minFieldOfView, maxFieldOfView);
						
						camera.fieldOfView = fieldOfView;
						
						// Re-anchors the baseline to the current points, so each Moved frame
						// applies only the change since the previous frame.
						InitialScrollVector[i] = camera.ScreenToWorldPoint(new Vector3(myTouch[i].position.x, myTouch[i].position.y, 12));
						CurrentScrollVector[i] = InitialScrollVector[i];
						
						Initial_VectorMagnitude = (InitialScrollVector[0] - InitialScrollVector[1]).magnitude;
						Current_VectorMagnitude = Initial_VectorMagnitude;
					}
				}
			}
		}
		else{
			TouchCount = 0;
			deltaChange_X = 0;
			deltaChange_Y = 0;
		}
		//----------------------------------------//

		CameraPosition();

		// Runs after the holder has turned, so the camera faces the target from its new orbit
		// position.
		transform.LookAt(target);
	}
	
	void tapDetection(Touch myTouch){
			MoveHorizontal(myTouch);
			MoveVertical(myTouch);
	}
	
	void MoveHorizontal(Touch myTouch){
		// A 50-pixel horizontal drag gives 10 degrees of holder rotation.
		deltaChange_X = myTouch.deltaPosition.x/5;
		Theta_X += deltaChange_X;
	}
	
	void MoveVertical(Touch myTouch){
		// Dragging upward lowers the camera: a 20-pixel upward drag reduces the height by 1 before
		// clamping.
		deltaChange_Y =  myTouch.deltaPosition.y/20;
		height_Y -= deltaChange_Y;
		height_Y = Mathf.Clamp(height_Y, minHeight_Y, maxHeight_Y);

		transform.position = new Vector3(transform.position.x, height_Y, transform.position.z);
	}

	void CameraPosition(){
		// Applies deltaChange_X as degrees around the holder's y axis on every frame, whether or
		// not a touch updated it that frame.
		cameraParent.eulerAngles = new Vector3(cameraParent.eulerAngles.x, cameraParent.eulerAngles.y + deltaChange_X, cameraParent.eulerAngles.z);

	}
	
	void LateUpdate()
	{
		if(BusIndex != BusSelection.BusIndex)
		{
			resetCamera();
			
		}
		BusIndex = BusSelection.BusIndex;
	}
	
	void resetCamera()
	{
		transform.localPosition = resetPosition;
		
		cameraParent.eulerAngles = resetRotation;
		// Zoom returns to the widest value, and the cached copy is matched so the next pinch
		// starts from 60.
		camera.fieldOfView = maxFieldOfView;
		fieldOfView = camera.fieldOfView;
		deltaChange_X = 0;
		deltaChange_Y = 0;
		// Only the stored height is restored; the height limits keep the values computed in Start.
		height_Y = DefaultHeight;
	}
}
