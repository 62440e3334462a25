/*
 * Runs the level-complete screen, which starts at zero scale. Each frame it casts touch rays at
 * colliders named "Home", "PlayAgain" and "NextLevel". Once LevelComplete.levelCompleted is set,
 * it counts three figures up by one per frame in sequence: trip value, then damage cost, then trip
 * income, each starting 10 below its target. When the last figure reaches its target it sets
 * CoinsScript.totalCoinsOfPlayer_Flag, which triggers one interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteUI : MonoBehaviour
{
    public Camera camera;
    public GameObject Coins;
    private CoinsScript coin_Script;

    private Transform levelCompleteScreen;
    private Transform homeBtn;
    private Transform retryBtn;
    private Transform nextLevelBtn;

    Touch[] myTouch;
    int TouchCount;

    public Sprite[] homeBtn_Sprite;
    public Sprite[] retryBtn_Sprite;
    public Sprite[] nextLevelBtn_Sprite;

    public Text TripValue_Text;
    public Text DamageCost_Text;
    public Text TripIncome_Text;
    public Text timeTaken_Text;

    /// <summary>
    /// The values currently displayed, which climb one per frame toward their CoinsScript targets.
    /// </summary>
    private int TripValue_Intermediate;
    private int DamageCost_Intermediate;
    private int TripIncome_Intermediate;

    /// <summary>
    /// These flags chain the stages. Each is set when the previous count reaches its target and is
    /// never cleared here, so finished stages keep re-checking and stay at their target.
    /// </summary>
    bool TripValue_Flag;
    bool DamageCost_Flag;
    bool TripIncome_Flag;

    private UnityAdvertisement Ads;

    private bool adAlreadyCalled;
    /// <summary>
    /// Make sure each stage's starting value is computed only on its first frame.
    /// </summary>
    private bool tripValueOnce, damageCostOnce, tripIncomeOnce;
    private string mins, secs;

    // Use this for initialization
    void Start()
    {
        levelCompleteScreen = transform.GetChild(0);
        // The buttons are children 0, 1 and 2 of the screen's first child.
        homeBtn = levelCompleteScreen.GetChild(0).GetChild(0);
        retryBtn = levelCompleteScreen.GetChild(0).GetChild(1);
        nextLevelBtn = levelCompleteScreen.GetChild(0).GetChild(2);
        coin_Script = Coins.gameObject.GetComponent<CoinsScript>();

        transform.localScale = Vector3.zero;
        adAlreadyCalled = false;
        tripValueOnce = false;
        damageCostOnce = false;
        tripIncomeOnce = false;

        // Deactivating the button removes its collider from the raycast, so NextLevel cannot push
        // levelIndex past 9 from this screen.
        if (LevelSelection.levelIndex >= 9)
        {
            nextLevelBtn.gameObject.SetActive(false);
        }

        Ads = UnityAdvertisement.GetInstance();
    }

    // Update is called once per frame
    void Update()
    {
        touchDetection();
        if (LevelComplete.levelCompleted)
        {
            // Set every frame after completion, so the first stage always runs.
            TripValue_Flag = true;
            LevelCompleteTexts();
        }
    }

    void touchDetection()
    {
        if (Input.touchCount > 0)
        {
            TouchCount = Input.touchCount;

            myTouch = Input.touches;

            for (int i = 0; i < TouchCount; i++)
            {
                UIDetection(myTouch[i]);
            }
        }
        else
        {

        }
    }

    void UIDetection(Touch myTouch)
    {
        Ray ray = camera.ScreenPointToRay(myTouch.position);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            if (hit.collider.gameObject.name.Equals("Home"))
            {
                // Home and NextLevel reset CPReset.maxAds; PlayAgain does not.
                CPReset.maxAds = 0;
                CPReset.damageCheck = false;
                TerrainDetector.isHalfLife = false;
                HomeButton_Function(myTouch);
            }
            else if (hit.collider.gameObject.name.Equals("PlayAgain"))
            {
                CPReset.damageCheck = false;
                TerrainDetector.isHalfLife = false;
                RetryButton_Function(myTouch);
            }
            else if (hit.collider.gameObject.name.Equals("NextLevel"))
            {
                CPReset.maxAds = 0;
                CPReset.damageCheck = false;
                TerrainDetector.isHalfLife = false;
                NextLevelButton_Function(myTouch);
            }
        }
    }

    void HomeButton_Function(Touch myTouch)
    {
        if (myTouch.phase == TouchPhase.Began)
        {
            homeBtn.gameObject.GetComponent<SpriteRenderer>().sprite = homeBtn_Sprite[1];
        }
        else if (myTouch.phase == TouchPhase.Ended)
        {
            Time.timeScale = 1f;
            if (!AudioController.audioMute)
            {
                AudioListener.volume = 0f;
            }
            homeBtn.gameObject.GetComponent<SpriteRenderer>().sprite = homeBtn_Sprite[0];
            LoadingScreen.loadSceneName = "LevelSelection";
            Application.LoadLevel("LoadingScene");
            Resources.UnloadUnusedAssets();
        }
    }

    void RetryButton_Function(Touch myTouch)
    {
        if (myTouch.phase == TouchPhase.Began)
        {
            retryBtn.gameObject.GetComponent<SpriteRenderer>().sprite = retryBtn_Sprite[1];
        }
        else if (myTouch.phase == TouchPhase.Ended)
        {
            Time.timeScale = 1f;
            if (!AudioController.audioMute)
            {
                AudioListener.volume = 0f;
            }
            retryBtn.gameObject.GetComponent<SpriteRenderer>().sprite = retryBtn_Sprite[0];
            // Invoke runs on scaled time, so the half-second delay only elapses because timeScale
            // was set to 1 on the line above.
            Invoke("RetryGame", 0.5f);
        }
    }

    void RetryGame()
    {
        Time.timeScale = 1f;
        if (!AudioController.audioMute)
        {
            AudioListener.volume = 0f;
        }
        LoadingScreen.loadSceneName = Application.loadedLevelName;
        Application.LoadLevel("LoadingScene");
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Unlike the other buttons, this acts on any touch phase and shows no pressed sprite, so the
    /// scene load starts on the first frame of contact.
    /// </summary>
    void NextLevelButton_Function(Touch myTouch)
    {
        LevelComplete.levelCompleted = false;
        Time.timeScale = 1f;
        if (!AudioController.audioMute)
        {
            AudioListener.volume = 0f;
        }
        LevelSelection.levelIndex++;
        LoadingScreen.loadSceneName = "BusGameScene";
        Application.LoadLevel("LoadingScene");
        Resources.UnloadUnusedAssets();
    }

    void LevelCompleteTexts()
    {
        if (LevelComplete.levelCompleted && TripValue_Flag)
        {
            if (!tripValueOnce)
            {
                // Example: a level income of 250 starts the display at 240, reaches 250 after ten
                // frames, and then sets DamageCost_Flag. This array needs an entry at levelIndex.
                TripValue_Intermediate = coin_Script.totalIncomeOfLevel[LevelSelection.levelIndex] - 10;
                tripValueOnce = true;
            }

            // This stage has no clamp at zero, so a target of 5 starts the display at -5.
            if (TripValue_Intermediate < coin_Script.totalIncomeOfLevel[LevelSelection.levelIndex] && tripValueOnce)
            {
                TripValue_Intermediate++;
            }
            else
            {
                DamageCost_Flag = true;
            }
        }

        if (LevelComplete.levelCompleted && DamageCost_Flag)
        {
            if (!damageCostOnce)
            {
                // Clamped at zero. A DamageCost of 7 gives -3, clamped to 0, so the count takes
                // seven frames. A DamageCost of 0 moves straight on to the income stage.
                DamageCost_Intermediate = coin_Script.DamageCost - 10;
                damageCostOnce = true;
                if (DamageCost_Intermediate <= 0)
                {
                    DamageCost_Intermediate = 0;
                }
            }

            if (DamageCost_Intermediate < coin_Script.DamageCost && damageCostOnce)
            {
                DamageCost_Intermediate++;
            }
            else
            {
                TripIncome_Flag = true;
            }
        }

        if (LevelComplete.levelCompleted && TripIncome_Flag)
        {
            if (!tripIncomeOnce)
            {
                // Same clamp and pacing, applied to the player's total income.
                TripIncome_Intermediate = coin_Script.totalIncomeOfPlayer - 10;
                tripIncomeOnce = true;
                if (TripIncome_Intermediate <= 0)
                {
                    TripIncome_Intermediate = 0;
                }
            }

            if (TripIncome_Intermediate < coin_Script.totalIncomeOfPlayer && tripIncomeOnce)
            {
                TripIncome_Intermediate++;
            }
            else
            {
                // A static flag, so it stays set after this screen is gone.
                CoinsScript.totalCoinsOfPlayer_Flag = true;
            }
        }

        // Written every frame, so stages that have not started yet show 0.
        TripValue_Text.text = TripValue_Intermediate.ToString();
        DamageCost_Text.text = DamageCost_Intermediate.ToString();
        TripIncome_Text.text = TripIncome_Intermediate.ToString();

        // Same minute and second padding as the game-over screen: 65 seconds shows as " 01 : 05".
        int dispminutes = (int)Timer.timer / 60;
        int dispseconds = (int)Timer.timer % 60;

        if (dispminutes < 10)
        {
            mins = "0" + dispminutes;
        }
        else
        {
            mins = "" + dispminutes;
        }

        if (dispseconds < 10)
        {
            secs = "0" + dispseconds;
        }
        else
        {
            secs = "" + dispseconds;
        }
        timeTaken_Text.text = " " + mins + " : " + secs;

        // adAlreadyCalled limits the interstitial to one showing, even though this check runs
        // every frame.
        if (!adAlreadyCalled && CoinsScript.totalCoinsOfPlayer_Flag)
        {
            Ads.ShowInterstitial();
            adAlreadyCalled = true;
        }
    }
}
