/*
 * Handles the end of a run exactly once per game over, using runOnce. If a rewarded ad is ready,
 * at most one has been offered before, the level is the third or later, and a checkpoint was
 * reached, it offers a rewarded ad to respawn. Otherwise it clears the checkpoint save, shows an
 * interstitial ad and the game-over panel. In both cases the in-game UI is hidden, time is stopped
 * and sound is silenced. ShoeCPRewardVideo and ShoeCPRewardVideoClose are the accept and decline
 * handlers for that offer.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean;

public class GameOver : MonoBehaviour {

	public Transform GameOverUI;
	public static bool gameOver=false;
	public GameObject UI;
	
	public GameObject RewardUI;
	
	private bool runOnce;
	
	private UnityAdvertisement Ads;

	public static bool isCPReward;

	public Text respawnText;

	void Awake()
	{
		// Cleared in Awake so the flag is reset before any Start runs.
		isCPReward = false;
	}
	
	// Use this for initialization
	void Start () {
		// Restores time, because a previous game over set it to 0.
		Time.timeScale = 1;
		gameOver=false;
		Ads=UnityAdvertisement.GetInstance();
		respawnText.text = string.Empty;
		runOnce = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(gameOver && !runOnce)
		{
			// levelIndex + 1 > 2 means levelIndex is 2 or more. Each offer increments
			// CPReset.maxAds, so offers stop once the count passes 1.
			if(UnityAdvertisement.GetInstance().IsReadyRewarded() && CPReset.maxAds <= 1 && (LevelSelection.levelIndex + 1) > 2 && CheckPoints.isCheckpointReached)
			{
				CPReset.maxAds++;
				RewardUI.SetActive(true);
				isCPReward = true;
				CPReset.damageCheck = true;
			}
			else
			{
				// These steps are the same as in ShoeCPRewardVideoClose, where the player declines
				// the offer.
				PlayerPrefs.DeleteKey("LevelIndexerCheckPoint");
				CPReset.damageCheck = false;
				CheckPoints.isCheckpointReached = false;
				CPReset.oneHealth = false;
				Ads.ShowInterstitial();
				GameOverUI.transform.localScale = Vector3.one;
				Debug.Log("Rewarded Not Available");
			}
			
			UI.transform.localScale = Vector3.zero;
			
			// Update still runs while time is stopped, so runOnce is what keeps this block from
			// repeating.
			Time.timeScale = 0;			
						
			// Volume is zeroed only when the game is not already muted by AudioController.
			if(!AudioController.audioMute)
			{
				AudioListener.volume = 0;
			}
			runOnce = true;
		}
		
	}
	
	public void ShoeCPRewardVideo(){
		if(isCPReward)
		{
			Ads.ShowRewarded();
			RewardUI.SetActive(false);
			// Matched with Contains; if no language matches, the text stays empty.
			if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("English"))
			{
				respawnText.text = "Please wait...";
			}
			else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("French"))
			{
				respawnText.text = "Veuillez patienter...";
			}
			else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Italian"))
			{
				respawnText.text = "Attendere...";
			}
			else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("German"))
			{
				respawnText.text = "Bitte warten...";
			}
			else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Spanish"))
			{
				respawnText.text = "Por favor, espera...";
			}
			else if(Lean.LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese"))
			{
				respawnText.text = "Aguarde...";
			}
		}

	}
	
	public void ShoeCPRewardVideoClose()
	{
		// Declining the reward discards the checkpoint and falls back to the normal game-over
		// path.
		PlayerPrefs.DeleteKey("LevelIndexerCheckPoint");
		CPReset.damageCheck = false;
		CheckPoints.isCheckpointReached = false;
		CPReset.oneHealth = false;
		Ads.ShowInterstitial();
		RewardUI.SetActive(false);
		GameOverUI.transform.localScale = Vector3.one;
	}
}
