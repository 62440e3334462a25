using UnityEngine;

/// <summary>
/// Plays the bus's one-off sounds on this object's AudioSource; nothing plays while the audio is
/// muted.
/// </summary>
public class OneShotAudioPlay : MonoBehaviour {

	public AudioClip explosionSound;
	public AudioClip engineBreakDownSound;
	public AudioClip brakeSound;
	public AudioClip impactSound;

	private bool brakePlayed = false;

	public void explosionSound_Func(){
		if(!AudioController.audioMute){
			audio.PlayOneShot(explosionSound);
		}
	}

	public void engineBreakDown_Func(){
		if(!AudioController.audioMute){
			audio.PlayOneShot(engineBreakDownSound);
		}
	}

	public void ImpactSound(float volume){
		if(!AudioController.audioMute){
			audio.PlayOneShot(impactSound, volume);
		}
	}

	/// <summary>
	/// Called every physics step; the brake clip plays once when BusMovement.braked turns true while
	/// the bus moves, and again only after braked has been false.
	/// </summary>
	public void Brake_Func(){
		if(!BusMovement.braked){
			brakePlayed = false;
		}else if(!brakePlayed && BusMovement.CarSpeed != 0){
			if(!AudioController.audioMute){
				audio.PlayOneShot(brakeSound);
			}
			brakePlayed = true;
		}
	}
}
