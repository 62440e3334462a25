/*
 * Ends a level when a collider tagged "Bus" enters this trigger. It shows the completion UI by
 * scaling it up, hides the regular UI, pauses time, raises the saved level progress and clears the
 * checkpoint statics.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour
{
    public static bool levelCompleted = false;

    private GameObject levelCompleteUI;
    private GameObject UI;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1f;
        levelCompleted = false;
        // GameObject.Find returns only active objects, so the completion UI is looked up here and
        // later shown by changing its scale.
        levelCompleteUI = GameObject.Find("LevelCompleteUI");
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Bus")
        {
            UI = GameObject.Find("UI");

            levelCompleteUI.transform.localScale = Vector3.one;

            // Example: at levelIndex 3 with 2 levels crossed, 4 > 2, so 4 is saved. Replaying an
            // earlier level never lowers the value, and at index 9 or above nothing is saved.
            if (LevelSelection.levelIndex < 9 && (LevelSelection.levelIndex + 1) > MountainRideMemoryHandler.GetLevelCrossed())
            {
                MountainRideMemoryHandler.SetLevelCrossed(LevelSelection.levelIndex + 1);
            }


            UI.transform.localScale = Vector3.zero;
            // Update still runs at time scale 0, so the completion screen can keep animating its
            // counters while gameplay is frozen.
            Time.timeScale = 0f;
            levelCompleted = true;
            if (!AudioController.audioMute)
            {
                AudioListener.volume = 0f;
            }
            PlayerPrefs.DeleteKey("LevelIndexerCheckPoint");
            CheckPoints.isCheckpointReached = false;
            CPReset.damageCheck = false;
            CPReset.oneHealth = false;
        }
    }
}
