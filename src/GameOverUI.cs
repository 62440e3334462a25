/*
 * Runs the game-over screen. Each frame it casts a ray from every active touch through the
 * assigned camera, and a hit on a collider named "Home" or "PlayAgain" clears shared static state
 * and handles that button. While GameOver.gameOver is set, it also rewrites the damage-cost and
 * elapsed-time texts every frame. On release, a button names its destination in
 * LoadingScreen.loadSceneName and then loads "LoadingScene". Start must run first, because it
 * finds the child transforms, texts and CoinsScript by fixed child indices.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour
{
    public Camera camera;
    public GameObject Coins;
    /// <summary>
    /// Taken from the Coins object in Start; its DamageCost is the number shown on this screen.
    /// </summary>
    private CoinsScript coin_Script;

    private Transform gameOverScreen;
    private Transform homeBtn;
    private Transform retryBtn;

    Touch[] myTouch;
    int TouchCount;

    public Sprite[] homeBtn_Sprite;
    public Sprite[] retryBtn_Sprite;

    private Text DamageCost_Text;
    private Text timeTaken_Text;

    private UnityAdvertisement Ads;
    private string mins, secs;
    private bool adAlreadyCalled;

    // Use this for initialization
    void Start()
    {
        // The lookups depend on hierarchy order. Child 0 is the screen, whose children 0 and 1 are
        // the home and retry buttons. Child 1 holds the damage and time texts. Reordering the
        // children breaks them.
        gameOverScreen = transform.GetChild(0);
        homeBtn = gameOverScreen.GetChild(0);
        retryBtn = gameOverScreen.GetChild(1);
        DamageCost_Text = transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>();
        timeTaken_Text = transform.GetChild(1).GetChild(1).GetComponent<Text>();
        coin_Script = Coins.gameObject.GetComponent<CoinsScript>();
        adAlreadyCalled = false;
        Ads = UnityAdvertisement.GetInstance();
    }

    // Update is called once per frame
    void Update()
    {
        touchDetection();
        DamageCost_Func();
    }

    void touchDetection()
    {
        if (Input.touchCount > 0)
        {
            TouchCount = Input.touchCount;

            // Every touch is handled separately, so each finger can hit a button in the same
            // frame.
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
            // Buttons are matched by GameObject name. These static resets run on every touch phase
            // over the button, not only on release.
            if (hit.collider.gameObject.name.Equals("Home"))
            {
                CPReset.maxAds = 0;
                CPReset.damageCheck = false;
                TerrainDetector.isHalfLife = false;
                HomeButton_Function(myTouch);
            }
            else if (hit.collider.gameObject.name.Equals("PlayAgain"))
            {
                // Deletes the stored "LevelIndexerCheckPoint" key and clears the checkpoint and
                // health statics before the retry press is handled.
                PlayerPrefs.DeleteKey("LevelIndexerCheckPoint");
                CPReset.damageCheck = false;
                TerrainDetector.isHalfLife = false;
                CheckPoints.isCheckpointReached = false;
                CPReset.oneHealth = false;
                RetryButton_Function(myTouch);
            }
        }
    }

    /// <summary>
    /// Began shows the pressed sprite at index 1, and Ended restores index 0 and leaves; other
    /// phases do nothing. The sprite array therefore needs at least two entries.
    /// </summary>
    void HomeButton_Function(Touch myTouch)
    {
        if (myTouch.phase == TouchPhase.Began)
        {
            homeBtn.gameObject.GetComponent<SpriteRenderer>().sprite = homeBtn_Sprite[1];
        }
        else if (myTouch.phase == TouchPhase.Ended)
        {
            // Time.timeScale is global and survives scene loads, so it is set back to 1 before
            // leaving.
            Time.timeScale = 1f;
            if (!AudioController.audioMute)
            {
                AudioListener.volume = 0f;
            }
            homeBtn.gameObject.GetComponent<SpriteRenderer>().sprite = homeBtn_Sprite[0];
            LoadingScreen.loadSceneName = "MainMenu";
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
            // Application.loadedLevelName is the current scene, so retry reloads this same level
            // through the loading scene.
            LoadingScreen.loadSceneName = Application.loadedLevelName;
            Application.LoadLevel("LoadingScene");
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Despite its name, this sends the player to "LevelSelection" and not to the current level.
    /// </summary>
    public void RetryGame()
    {
        Time.timeScale = 1f;
        LoadingScreen.loadSceneName = "LevelSelection";
        Application.LoadLevel("LoadingScene");
        Resources.UnloadUnusedAssets();
    }

    void DamageCost_Func()
    {
        if (GameOver.gameOver)
        {
            // The cast happens before the division. For Timer.timer = 125.7, the cast gives 125,
            // so 2 minutes and 5 seconds, displayed as " 02 : 05".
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
            DamageCost_Text.text = coin_Script.DamageCost.ToString();
            timeTaken_Text.text = " " + mins + " : " + secs;
        }
    }
}
