/*
 * Records a respawn checkpoint when this object enters a trigger named Checkpoint_001 through
 * Checkpoint_023. The position, rotation and reached flag are static so other scripts can read
 * them after the collision. The level index is saved under LevelIndexerCheckPoint, and CPReset
 * clears both that key and the flag on load. A localized message is shown and then cleared three
 * seconds later.
 */
using UnityEngine;

public class CheckPoints : MonoBehaviour {


	UnityEngine.UI.Text checkpointText;

	void Awake () {

	}
	
	
	// Use this for initialization
	void Start () {
		// This lookup needs an object named CheckpointText in the scene.
		checkpointText = GameObject.Find ("CheckpointText").GetComponent<UnityEngine.UI.Text>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void HideText()
	{
		checkpointText.text = string.Empty;
	}

	void OnTriggerEnter(Collider trigger)
	{
		if ( trigger.name == "Checkpoint_001"
		    || trigger.name == "Checkpoint_002"
		    || trigger.name == "Checkpoint_003"
		    || trigger.name == "Checkpoint_004"
		    || trigger.name == "Checkpoint_005"
		    || trigger.name == "Checkpoint_006"
		    || trigger.name == "Checkpoint_007"
		    || trigger.name == "Checkpoint_008"
		    || trigger.name == "Checkpoint_009"
		    || trigger.name == "Checkpoint_010"
		    || trigger.name == "Checkpoint_011"
		    || trigger.name == "Checkpoint_012"
		    || trigger.name == "Checkpoint_013"
		    || trigger.name == "Checkpoint_014"
		    || trigger.name == "Checkpoint_015"
		    || trigger.name == "Checkpoint_016"
		    || trigger.name == "Checkpoint_017"
		    || trigger.name == "Checkpoint_018"
		    || trigger.name == "Checkpoint_019"
		    || trigger.name == "Checkpoint_020"
		    || trigger.name == "Checkpoint_021"
		    || trigger.name == "Checkpoint_022"
		    || trigger.name == "Checkpoint_023")
		    {

				PlayerPrefs.SetInt("LevelIndexerCheckPoint",LevelSelection.levelIndex);

				CheckpointPosition = trigger.transform.position;

				// Levels 7 to 10 (levelIndex 6 to 9) store the trigger's yaw turned by 180
				// degrees, so a trigger at yaw 90 is stored as 270.
				if(LevelSelection.levelIndex+1 == 7 || LevelSelection.levelIndex+1 == 8 || LevelSelection.levelIndex+1 == 9 || LevelSelection.levelIndex+1 == 10)
				{
					CheckpointRotation = new Vector3(trigger.gameObject.transform.eulerAngles.x,trigger.gameObject.transform.eulerAngles.y+180,trigger.gameObject.transform.eulerAngles.z);
				}
				else
				{
					CheckpointRotation = trigger.transform.eulerAngles;
				}
				
				isCheckpointReached = true;
				
				// The language is matched by substring in this order. If none matches, the text
				// keeps its previous value but is still cleared after three seconds.
				if (Lean.LeanLocalization.Instance.CurrentLanguage.Contains ("English")) {
					checkpointText.text = "Checkpoint Reached";
				} else if (Lean.LeanLocalization.Instance.CurrentLanguage.Contains ("French")) {
					checkpointText.text = "Point de contrôle atteint";
				}else if (Lean.LeanLocalization.Instance.CurrentLanguage.Contains ("Italian")) {
					checkpointText.text = "Il checkpoint è raggiunto";
				}else if (Lean.LeanLocalization.Instance.CurrentLanguage.Contains ("German")) {
					checkpointText.text = "Checkpoint erreicht";
				}else if (Lean.LeanLocalization.Instance.CurrentLanguage.Contains ("Spanish")) {
					checkpointText.text = "Punto de control alcanzado";
				}else if (Lean.LeanLocalization.Instance.CurrentLanguage.Contains ("Portuguese")) {
					checkpointText.text = "Checagem alcançada";
				}


				// Invoke runs on scaled time, so the hide waits while Time.timeScale is 0.
				Invoke("HideText",3f);

		}


	}

	public static Vector3 CheckpointPosition;
	public static Vector3 CheckpointRotation;
	public static bool isCheckpointReached = false;
}
