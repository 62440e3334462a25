/*
 * Runs the bus shop panel. Each frame it re-reads the saved coin total, shows the lock image and
 * buy button for the selected bus only if its purchase flag lacks "YES", writes its price, and
 * shows the rewarded-video button only while an ad is ready. BuyBus deducts the price, stores the
 * purchase flag through MountainRideMemoryHandler and saves the new total, or else shows a toast
 * in the current language. RewardedButton checks internetping.connectionStatus and ad readiness
 * before showing the ad, and changes no coins itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean;

public class BusPurchaseController : MonoBehaviour {

	private GameObject LockImage;
	private GameObject BusPurchaseButton;

	private int playerCoins;

	public Text busPrice;

	private UnityAdvertisement Ads;	
	public GameObject rewardedVideoButton;



	// Use this for initialization
	void Start () {
		// Relies on the lock image being child 6 and the buy button child 5 of this object.
		LockImage= transform.GetChild(6).gameObject;
		BusPurchaseButton = transform.GetChild(5).gameObject;

		playerCoins=PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer");
		Ads=UnityAdvertisement.GetInstance();

	}
	
	// Update is called once per frame
	void Update () {
		
		// Re-read every frame so coin changes saved by other code appear here, and BuyBus works
		// from this cached value.
		playerCoins=PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer");

		// Bus 0 is always unlocked; buses 1–4 cost the Bus2Price to Bus5Price of Constants, as in
		// BuyBus.
		if(BusSelection.BusIndex ==0){
			DeactivateButtons();

		}else if(BusSelection.BusIndex ==1){

			// Matches by substring, so any stored value that contains YES counts as purchased.
			if(MountainRideMemoryHandler.GetBus2Purchased().Contains("YES")){
				DeactivateButtons();
			}else{
				ActivateButtons();
				busPrice.text=Constants.Bus2Price.ToString();
			}

		}else if(BusSelection.BusIndex ==2){
			if(MountainRideMemoryHandler.GetBus3Purchased().Contains("YES")){
				DeactivateButtons();
			}else{
				ActivateButtons();
				busPrice.text=Constants.Bus3Price.ToString();
			}
		}else if(BusSelection.BusIndex ==3){
			if(MountainRideMemoryHandler.GetBus4Purchased().Contains("YES")){
				DeactivateButtons();
			}else{
				ActivateButtons();
				busPrice.text=Constants.Bus4Price.ToString();
			}
		}else if(BusSelection.BusIndex ==4){
			if(MountainRideMemoryHandler.GetBus5Purchased().Contains("YES")){
				DeactivateButtons();
			}else{
				ActivateButtons();
				busPrice.text=Constants.Bus5Price.ToString();
			}
		}
	
		

		// Polled every frame, so the button appears as soon as an ad finishes loading.
		if(Ads.IsReadyRewarded()){
			rewardedVideoButton.SetActive(true);
		}else{
			rewardedVideoButton.SetActive(false);
		}
	
	}

	void ActivateButtons(){
		// The lock image and the buy button are always shown or hidden together.
		LockImage.SetActive(true);
		BusPurchaseButton.SetActive(true);
	}

	void DeactivateButtons(){
		LockImage.SetActive(false);
		BusPurchaseButton.SetActive(false);
	}

	public void BuyBus(){

		// Bus 0 and any index outside 1–4 do nothing.
		if(BusSelection.BusIndex == 1){
				
			// Uses >=, so a player with exactly the price can buy and is left with zero coins.
			if(playerCoins>=Constants.Bus2Price){
				playerCoins-=Constants.Bus2Price;
				MountainRideMemoryHandler.SetBus2Purchased("YES");
				// Saved after the flag is stored, and Update re-reads this value next frame.
				PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", playerCoins);

			}else{

				// The first of six language names found in the current language wins. A language
				// outside these six shows no message at all.
				if(LeanLocalization.Instance.CurrentLanguage.Contains("English")){
					GetComponent<ShowToast>().showToastOnUiThread("You don't have enough coins...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("French")){
					GetComponent<ShowToast>().showToastOnUiThread("Vous n'avez pas assez Pièces...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Italian")){
					GetComponent<ShowToast>().showToastOnUiThread("Non ne hai abbastanza Monete...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("German")){
					GetComponent<ShowToast>().showToastOnUiThread("Sie haben nicht genug Münzen...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Spanish")){
					GetComponent<ShowToast>().showToastOnUiThread("No tienes suficientes monedas...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese")){
					GetComponent<ShowToast>().showToastOnUiThread("Não tem o suficiente Moedas...");
				}
				

			}

		}else if(BusSelection.BusIndex == 2){
			if(playerCoins>=Constants.Bus3Price){
				playerCoins-=Constants.Bus3Price;
				MountainRideMemoryHandler.SetBus3Purchased("YES");
				PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", playerCoins);

			}else{

				// Same affordability and message logic as the bus 1 branch, for the third bus's
				// price and flag.
				if(LeanLocalization.Instance.CurrentLanguage.Contains("English")){
					GetComponent<ShowToast>().showToastOnUiThread("You don't have enough coins...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("French")){
					GetComponent<ShowToast>().showToastOnUiThread("Vous n'avez pas assez Pièces...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Italian")){
					GetComponent<ShowToast>().showToastOnUiThread("Non ne hai abbastanza Monete...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("German")){
					GetComponent<ShowToast>().showToastOnUiThread("Sie haben nicht genug Münzen...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Spanish")){
					GetComponent<ShowToast>().showToastOnUiThread("No tienes suficientes monedas...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese")){
					GetComponent<ShowToast>().showToastOnUiThread("Não tem o suficiente Moedas...");
				}

			}
		}else if(BusSelection.BusIndex == 3){
			if(playerCoins>=Constants.Bus4Price){
				playerCoins-=Constants.Bus4Price;
				MountainRideMemoryHandler.SetBus4Purchased("YES");
				PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", playerCoins);

			}else{

				// Same message selection as above for the fourth bus.
				if(LeanLocalization.Instance.CurrentLanguage.Contains("English")){
					GetComponent<ShowToast>().showToastOnUiThread("You don't have enough coins...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("French")){
					GetComponent<ShowToast>().showToastOnUiThread("Vous n'avez pas assez Pièces...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Italian")){
					GetComponent<ShowToast>().showToastOnUiThread("Non ne hai abbastanza Monete...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("German")){
					GetComponent<ShowToast>().showToastOnUiThread("Sie haben nicht genug Münzen...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Spanish")){
					GetComponent<ShowToast>().showToastOnUiThread("No tienes suficientes monedas...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese")){
					GetComponent<ShowToast>().showToastOnUiThread("Não tem o suficiente Moedas...");
				}

			}
		}else if(BusSelection.BusIndex == 4){
			if(playerCoins>=Constants.Bus5Price){
				playerCoins-=Constants.Bus5Price;
				MountainRideMemoryHandler.SetBus5Purchased("YES");
				PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", playerCoins);

			}else{

				// Same message selection as above for the fifth bus.
				if(LeanLocalization.Instance.CurrentLanguage.Contains("English")){
					GetComponent<ShowToast>().showToastOnUiThread("You don't have enough coins...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("French")){
					GetComponent<ShowToast>().showToastOnUiThread("Vous n'avez pas assez Pièces...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Italian")){
					GetComponent<ShowToast>().showToastOnUiThread("Non ne hai abbastanza Monete...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("German")){
					GetComponent<ShowToast>().showToastOnUiThread("Sie haben nicht genug Münzen...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Spanish")){
					GetComponent<ShowToast>().showToastOnUiThread("No tienes suficientes monedas...");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese")){
					GetComponent<ShowToast>().showToastOnUiThread("Não tem o suficiente Moedas...");
				}

			}
		}
	}


	public void RewardedButton(){		


		// The connection flag is checked before ad readiness, so offline players get the
		// connection message even if an ad is cached.
		if(internetping.connectionStatus){
			if(Ads.IsReadyRewarded()){
				Ads.ShowRewarded();
			}else{
				if(LeanLocalization.Instance.CurrentLanguage.Contains("English")){
					GetComponent<ShowToast>().showToastOnUiThread("No Rewarded video available at the moment!!!");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("French")){
					GetComponent<ShowToast>().showToastOnUiThread("Aucune vidéo récompensée disponible pour le moment!!!");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Italian")){
					GetComponent<ShowToast>().showToastOnUiThread("Nessun video Premiata disponibile al momento!!!");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("German")){
					GetComponent<ShowToast>().showToastOnUiThread("Kein belohntes Video zur Zeit verfügbar!!!");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Spanish")){
					GetComponent<ShowToast>().showToastOnUiThread("Ningún video premiado disponible en este momento!!!");
				}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese")){
					GetComponent<ShowToast>().showToastOnUiThread("Nenhum vídeo premiado disponível no momento!!!");
				}
			}			

		}else{
			if(LeanLocalization.Instance.CurrentLanguage.Contains("English")){
				GetComponent<ShowToast>().showToastOnUiThread("No internet connection.. please check");
			}else if(LeanLocalization.Instance.CurrentLanguage.Contains("French")){
				GetComponent<ShowToast>().showToastOnUiThread("Pas de connexion internet ... veuillez vérifier");
			}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Italian")){
				GetComponent<ShowToast>().showToastOnUiThread("Nessuna connessione a internet...  controlla");
			}else if(LeanLocalization.Instance.CurrentLanguage.Contains("German")){
				GetComponent<ShowToast>().showToastOnUiThread("Keine Internetverbindung … bitte überprüfen");
			}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Spanish")){
				GetComponent<ShowToast>().showToastOnUiThread("No hay conexión a Internet... Por favor, compruébala");
			}else if(LeanLocalization.Instance.CurrentLanguage.Contains("Portuguese")){
				GetComponent<ShowToast>().showToastOnUiThread("Sem ligação à Internet... Por favor, verificar");
			}
		}
		
	}
}
