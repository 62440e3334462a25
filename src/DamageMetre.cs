/*
 * Draws the bus health bar from the shared static currentDamage, halves the fill inside a
 * half-life zone, and moves a blinking marker to the bar's top edge. When the value drops below
 * 150, or below 300 in that zone, and a rewarded ad is ready, it asks the UI to offer extra
 * health.
 */
using UnityEngine;

/// <summary>
/// The bar fill is currentDamage over TotalDamage_Allowed, so a higher currentDamage shows a fuller
/// bar.
/// </summary>
public class DamageMetre : MonoBehaviour {
	Transform TopBlink;
	public static float TotalDamage_Allowed;
	public static float currentDamage = 5;
	bool increaseHealthShown =false;

	void  Start()
	{
		currentDamage = 200;
		TopBlink = this.transform.parent.GetChild(2);
	}

	void Update()
	{

		if (!TerrainDetector.isHalfLife) {
			
			// CPReset.oneHealth limits the offer to once until CPReset clears it on the next level
			// load, while increaseHealthShown limits it within this instance.
			if(!CPReset.oneHealth)
			{
				if (currentDamage < 150f && !increaseHealthShown && UnityAdvertisement.GetInstance().IsReadyRewarded()) {
					UI_Script.increaseHealthShow = true;
					increaseHealthShown = true;

					CPReset.oneHealth = true;
				}
			}
		}
		else
		{
			if(!CPReset.oneHealth)
			{
				if(currentDamage < 300f && !increaseHealthShown && UnityAdvertisement.GetInstance().IsReadyRewarded())
				{
					UI_Script.increaseHealthShow = true;
					increaseHealthShown = true;
					
					CPReset.oneHealth = true;
				}
			}
		}
	
		//------to decrease damage by half in halfLife zone--------
		
		if(!TerrainDetector.isHalfLife)
		{
			if(currentDamage>0)
			{
				gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount = currentDamage/TotalDamage_Allowed;
			}
			else
			{
				currentDamage=0;
				gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
			}
		}
		else
		{
			if(currentDamage>0)
			{
				// With currentDamage 200 and TotalDamage_Allowed 400, the fill is 0.5 normally and
				// 0.25 in the zone.
				gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount = currentDamage/TotalDamage_Allowed/2f;
			}
			else
			{
				currentDamage=0;
				gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
			}
		}
		
		// The marker sits at y 10.45 when the bar is full and drops 6 units as it empties, so a
		// fill of 0.5 puts it at 7.45.
		float d = 6 * (1 - gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount);
		TopBlink.transform.localPosition = new Vector3(TopBlink.transform.localPosition.x,10.45f - d,TopBlink.transform.localPosition.z);

	}
}
