/*
 * Counts how many triggers tagged "Garrage" this object is inside, in a static counter. Each frame
 * it sets the static enableRepair to true exactly when that count is 2.
 */
using UnityEngine;

public class GarageDetector : MonoBehaviour
{
    public static bool enableRepair;
    public static int ColliderValue = 0;
    // Use this for initialization
    void Start()
    {
        // Statics outlive scene loads, so both are reset when the scene starts.
        enableRepair = false;
        ColliderValue = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The test is equality, so one overlap or three overlaps both leave repair disabled.
        if (ColliderValue == 2)
        {
            enableRepair = true;
        }
        else
        {
            enableRepair = false;
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Garrage")
        {
            ColliderValue++;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Garrage")
        {
            ColliderValue--;
        }
    }
}
