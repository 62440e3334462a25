/*
 * Shows a countdown sprite and starts its animation. Stopping it either restores normal time or,
 * when forced, hides the sprite and pauses the game with timeScale 0.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {
	
	void Start ()
	{}
	
	public void ActivateCountDown()
	{
		GetComponent<SpriteRenderer>().enabled = true;
		GetComponent<Animator>().SetTrigger("CountDown");
	}
	
	void DeactivateCountDown()
	{
		GetComponent<SpriteRenderer>().enabled = false;
		Time.timeScale = 1;
	}

	public void ForceDeactivateCountDown()
	{
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<Animator>().SetTrigger("ForceStop");
		Time.timeScale = 0;
	}

}
