/*
 * Settles the player's saved coin balance once per level. On completion it adds the level's income
 * minus a damage charge, and on game over it subtracts the bus's full damage cost. The balance and
 * the best income for each level are kept in PlayerPrefs. The on-screen total is also drawn here,
 * and after a game over it counts up through the last ten coins.
 */
using UnityEngine;

public class CoinsScript : MonoBehaviour {
	
	public int[] totalIncomeOfLevel;
	public int DamageCost;
	public int totalIncomeOfPlayer;
	public static bool totalCoinsOfPlayer_Flag;
	
	GameObject Bus;
	BusMovement bus_Script;
	
	int intermediateCoinsForAnimation;
	int totalCoinsOfPlayer; 
	UnityEngine.UI.Text totalCoinsOfPlayer_Text;
	
	int intermediateCoins;
	
	bool balanceSettled;
	int highestIncomeEarn;
	
	bool coinsCountOnce = false;

	public UnityEngine.UI.Text routeText;

	// Use this for initialization
	void Start () {

		totalCoinsOfPlayer = PlayerPrefs.GetInt ("mountainRide_totalCoinsOfPlayer");
		highestIncomeEarn = PlayerPrefs.GetInt("mountainRide_highestIncomeEarnOfLevel" + LevelSelection.levelIndex.ToString());
		intermediateCoins = totalCoinsOfPlayer;
		totalCoinsOfPlayer_Text = gameObject.GetComponent<UnityEngine.UI.Text>();
		totalCoinsOfPlayer_Flag = false;
		
		DetectBus();

		// Route numbers below 10 get a leading zero: levelIndex 3 shows " 04", and levelIndex 9
		// shows " 10".
		if(LevelSelection.levelIndex <= 8)
			routeText.text = " "+"0"+(LevelSelection.levelIndex+1);
		else
			routeText.text = " "+(LevelSelection.levelIndex+1);

		coinsCountOnce = false;
	}
	
	
	//---------investigating bus----------------
	void DetectBus()
	{
		try {
			Bus = GameObject.FindGameObjectWithTag("Bus");
			bus_Script = Bus.gameObject.GetComponent<BusMovement>();
		} 
		catch (System.Exception) {
			// The bus may not be spawned yet, so the lookup is tried again later.
			Invoke("DetectBus", 0);
		}
	}
	
	//-------updating coins of player on level failure/Success---------
	void Update () {
		
		// balanceSettled makes the payout happen once, even though Update keeps running after the
		// level ends.
		if(LevelComplete.levelCompleted && !balanceSettled)
		{
			// The charge shrinks as more health remains. With BusDamage_Cost 400 and currentDamage
			// 150 of 200 allowed, the charge is 400 * 0.25 = 100, and the int cast drops any
			// fraction.
			DamageCost= (int) (bus_Script.BusDamage_Cost * (1-(DamageMetre.currentDamage/DamageMetre.TotalDamage_Allowed)));
			totalIncomeOfPlayer = totalIncomeOfLevel[LevelSelection.levelIndex] - DamageCost;
			
			if(totalIncomeOfPlayer < 0)
				totalIncomeOfPlayer = 0;
			
			totalCoinsOfPlayer = totalCoinsOfPlayer + totalIncomeOfPlayer;
			PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer",totalCoinsOfPlayer);
			
			// A tie also overwrites the saved best, since the check is less-or-equal.
			if(highestIncomeEarn <= totalIncomeOfPlayer)
			{
				PlayerPrefs.SetInt("mountainRide_highestIncomeEarnOfLevel" + LevelSelection.levelIndex.ToString(),totalIncomeOfPlayer);				
			}
			
			balanceSettled = true;
		}
		else if(GameOver.gameOver && !balanceSettled)
		{
			DamageCost= bus_Script.BusDamage_Cost;
			totalCoinsOfPlayer = totalCoinsOfPlayer - DamageCost;
			
			if(totalCoinsOfPlayer < 0)
				totalCoinsOfPlayer = 0;
			
			PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer",totalCoinsOfPlayer);
			
			balanceSettled = true;
			totalCoinsOfPlayer_Flag = true;
			
		}
		
		if(!coinsCountOnce && totalCoinsOfPlayer_Flag)
		{
			// The display restarts ten coins below the new balance, clamped at zero. A balance of
			// 250 shows 240 and then climbs one coin per frame.
			intermediateCoins = totalCoinsOfPlayer-10;
			coinsCountOnce = true;

			if(intermediateCoins <= 0)
			{
				intermediateCoins = 0;
			}
		}

		//----drop coins Gameover----
		
		if(intermediateCoins < totalCoinsOfPlayer && totalCoinsOfPlayer_Flag)
		{
			intermediateCoins++;
		}
		else if(intermediateCoins > totalCoinsOfPlayer && totalCoinsOfPlayer_Flag)
		{
			intermediateCoins--;
		}
		
		totalCoinsOfPlayer_Text.text = intermediateCoins.ToString();
	}
}
