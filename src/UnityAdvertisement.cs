using UnityEngine.Advertisements;

/// <summary>
/// The one entry to the ads SDK: rewarded videos on placement "rewardedVideo", interstitials on
/// "video".
/// </summary>
public class UnityAdvertisement {

	private static UnityAdvertisement instance;

	public static UnityAdvertisement GetInstance(){
		if(instance == null){
			instance = new UnityAdvertisement();
		}
		return instance;
	}

	public bool IsReadyRewarded(){
		return Advertisement.IsReady("rewardedVideo");
	}

	public void ShowRewarded(){
		Advertisement.Show("rewardedVideo");
	}

	public void ShowInterstitial(){
		Advertisement.Show("video");
	}
}
