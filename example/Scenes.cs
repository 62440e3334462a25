/*
 * Builds each scene's objects in code and registers the builders with Host under their scene
 * names. Small helpers make the pieces: named objects at a local position under a parent,
 * touchable buttons with box colliders, solid or trigger boxes, named placeholder assets and
 * orthographic cameras. The scene builders put these together and fill in the components' public
 * fields. The UI, the two end panels and the map each sit at a height of their own with a camera
 * there. ScreenPoint uses those cameras to turn an object's position into screen coordinates for
 * touches.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes that the game's scripts expect, in place of Unity's scene files: the objects
/// and components that the scripts use, with the names, tags and child order they look up, the
/// inspector fields set, and blank placeholder sprites, clips and textures.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The heights where the on-screen controls and the two end panels sit, well away from the road
	/// and from each other, each seen by an orthographic camera of its own: a touch on one panel's
	/// button is then not a touch on the button of the same name in another.
	/// </summary>
	const float UiHeight = 1000, GameOverHeight = 2000, LevelCompleteHeight = 3000;

	/// <summary>Where OBJECT shows on the screen, through the orthographic camera that sees it.</summary>
	public static Vector3 ScreenPoint(GameObject g)
	{
		// Cameras are tried in Host.Hierarchy() order, skipping perspective ones; the first whose
		// 1280 by 720 screen holds the point in front of it wins. Example: GasPad sits at world
		// (7, 997, 0). The UI camera at (0, 1000, -10), with no rotation, half-height 5 and aspect
		// 16:9, maps it to x = (7 / 8.89 + 1) / 2 × 1280 ≈ 1144 and y = (-3 / 5 + 1) / 2 × 720 =
		// 144.
		foreach (GameObject o in Host.Hierarchy()) {
			Camera camera = o.GetComponent<Camera>();
			if (camera == null || !camera.orthographic) continue;
			Vector3 p = camera.WorldToScreenPoint(g.transform.position);
			if (p.z > 0 && p.x >= 0 && p.x <= Camera.pixelWidth && p.y >= 0 && p.y <= Camera.pixelHeight) return p;
		}
		throw new ArgumentException("no on-screen camera shows " + g.name + ": give X Y");
	}

	public static void Register()
	{
		// Splash, MainMenu and LevelSelection get Empty, so loading them creates no objects.
		Host.Register("LanguageSelection", LanguageSelection);
		Host.Register("Splash", Empty);
		Host.Register("MainMenu", Empty);
		Host.Register("LevelSelection", Empty);
		Host.Register("LoadingScene", LoadingScene);
		Host.Register("BusSelection", BusSelection);
		Host.Register("BusGameScene", BusGameScene);
	}

	static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		GameObject g = new GameObject(name);
		// The parent is set first so that the localPosition that follows is measured from it.
		g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Make(string name, Transform parent) { return Make(name, parent, 0, 0, 0); }

	/// <summary>An object that a touch or a ray can hit.</summary>
	static GameObject Button(string name, Transform parent, float x, float y, float width, float height, string tag = "Untagged")
	{
		GameObject g = Make(name, parent, x, y, 0);
		g.tag = tag;
		// A depth of 1 along z gives rays from an unrotated orthographic camera, which travel
		// along z, a face to hit. An object under a zero-scaled parent gets a zero-sized box,
		// which BoxCollider.Enter rejects.
		g.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
		return g;
	}

	/// <summary>A box in the world that the bus can touch.</summary>
	static GameObject Box(string name, string tag, float x, float y, float z, bool isTrigger)
	{
		GameObject g = Make(name, null, x, y, z);
		g.tag = tag;
		BoxCollider box = g.AddComponent<BoxCollider>();
		// Every box starts as a 4-unit cube; callers such as the road resize it afterwards.
		box.size = new Vector3(4, 4, 4);
		box.isTrigger = isTrigger;
		return g;
	}

	static T Asset<T>(string name) where T : UnityEngine.Object, new()
	{
		T asset = new T();
		asset.name = name;
		return asset;
	}

	static T[] Assets<T>(string name, int count) where T : UnityEngine.Object, new()
	{
		T[] assets = new T[count];
		// Names are numbered from 1: Assets<Sprite>("gasPad", 5) gives gasPad1 to gasPad5, which
		// is what "show" prints for a sprite.
		for (int i = 0; i < count; i++) assets[i] = Asset<T>(name + (i + 1));
		return assets;
	}

	static Text Label(string name, Transform parent)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	static Camera OrthographicCamera(string name, float height)
	{
		// The camera sits 10 units in front of the panel at the same height, so the panel's origin
		// lands at the middle of its screen, (640, 360).
		Camera camera = Make(name, null, 0, height, -10).AddComponent<Camera>();
		camera.orthographic = true;
		return camera;
	}

	public static void Empty()
	{
	}

	public static void LoadingScene()
	{
		// This is the scene's only object; its LoadingScreen.Start moves straight on to another
		// scene.
		Make("Loading", null).AddComponent<LoadingScreen>();
	}

	public static void LanguageSelection()
	{
		GameObject screen = Make("LanguageSelection", null);
		LanguageSelectionScreen script = screen.AddComponent<LanguageSelectionScreen>();
		script.rememberMeToggle = Make("RememberMe", screen.transform).AddComponent<Toggle>();
	}

	public static void BusSelection()
	{
		Transform[] buses = new Transform[5];
		// Buses are lined up 50 units apart along x, from Bus1 at 0 to Bus5 at -200.
		for (int i = 0; i < buses.Length; i++) buses[i] = Make("Bus" + (i + 1), null, -50 * i, 0, 0).transform;
		Make("BusSelection", null).AddComponent<BusSelection>().Buses = buses;

		GameObject bars = Make("PropertyBar", null);
		foreach (string stat in new[] { "SpeedBar", "AccelerationBar", "HandlingBar" })
			Make(stat, bars.transform).AddComponent<Image>().fillAmount = 0;
		BusPropertyBar barScript = bars.AddComponent<BusPropertyBar>();
		// Each stat array holds five values, one per bus built above; the bars start at fill 0.
		barScript.Speed = new float[] { 60, 75, 90, 105, 120 };
		barScript.Acceleration = new float[] { 200, 250, 300, 350, 400 };
		barScript.Handling = new float[] { 300, 350, 400, 450, 500 };

		GameObject holder = Make("CameraHolder", null);
		GameObject garageCamera = Make("GarageCamera", holder.transform, 0, 3, -10);
		garageCamera.AddComponent<Camera>();
		garageCamera.AddComponent<CameraLookAt>().target = Make("CameraTarget", null, 0, 1, 0).transform;

		GameObject panel = Make("PurchasePanel", null);
		Make("LeftArrow", panel.transform);
		Make("RightArrow", panel.transform);
		Make("SelectButton", panel.transform).AddComponent<ButtonScaleAnim>();
		Text price = Label("Price", panel.transform);
		GameObject rewardedButton = Make("RewardedVideoButton", panel.transform);
		Make("BuyButton", panel.transform);
		Make("Lock", panel.transform);
		BusPurchaseController purchase = panel.AddComponent<BusPurchaseController>();
		purchase.busPrice = price;
		purchase.rewardedVideoButton = rewardedButton;
		panel.AddComponent<ShowToast>().toastText = Label("Toast", panel.transform);

		Make("InternetPing", null).AddComponent<internetping>();
		Make("CameraButton", null).AddComponent<CameraButtonHighlight>();
	}

	public static void BusGameScene()
	{
		// The road is 20 wide and 400 long, and centring its 1-unit-tall box half a unit down puts
		// its top face at y = 0.
		Box("Road", "Road", 0, -0.5f, 0, false).GetComponent<BoxCollider>().size = new Vector3(20, 1, 400);
		BuildBus();

		// On-screen controls, seen by the orthographic UI camera.
		GameObject controls = Make("Controls", null, 0, UiHeight, 0);
		Button("GasPad", controls.transform, 7, -3, 2, 3, "GasPad").AddComponent<SpriteRenderer>();
		Button("BrakePad", controls.transform, 4.5f, -3, 2, 3, "BrakePad").AddComponent<SpriteRenderer>();
		Button("Wheel", controls.transform, -5.5f, -2, 4, 4, "Wheel");
		// The lever hangs under ReverseHolder, so its world position adds both offsets: (-1.5,
		// 1000 - 2.5 + 1.22, 0) = (-1.5, 998.72, 0).
		GameObject lever = Button("ReverseLever", Make("ReverseHolder", controls.transform, -1.5f, -2.5f, 0).transform, 0, 1.22f, 1, 1, "ReverseButton");
		Make("ReverseBlink", lever.transform);
		ControlScript control = controls.AddComponent<ControlScript>();
		control.camera = OrthographicCamera("UICamera", UiHeight);
		control.gasPad_Sprite = Assets<Sprite>("gasPad", 5);
		control.gasPad_Sprite_Down = Assets<Sprite>("gasPadDown", 5);
		control.brakePad_Sprite = Assets<Sprite>("brakePad", 5);
		control.brakePad_Sprite_Down = Assets<Sprite>("brakePadDown", 5);
		control.reverseButtonSprite = Assets<Sprite>("reverse", 5);
		control.driveButtonSprite = Assets<Sprite>("drive", 5);

		// The health meter, coins and checkpoint notice.
		GameObject ui = Make("UI", null, 0, UiHeight, 0);
		GameObject health = Make("Health", ui.transform, -7, 3, 0);
		Make("HealthFrame", health.transform);
		GameObject meter = Make("HealthMeter", health.transform);
		meter.AddComponent<Image>();
		meter.AddComponent<DamageMetre>();
		Make("TopBlink", health.transform, 0, 10.45f, 0);
		GameObject coins = Make("Coins", ui.transform, 6, 4, 0);
		coins.AddComponent<Text>();
		CoinsScript coinsScript = coins.AddComponent<CoinsScript>();
		coinsScript.routeText = Label("RouteText", ui.transform);
		coinsScript.totalIncomeOfLevel = new int[] { 100, 150, 200, 250, 300, 350, 400, 450, 500, 600 };
		Label("CheckpointText", ui.transform);

		BuildGameOver(ui, coins);
		BuildLevelComplete(coins);

		// The map and its camera sit at -UiHeight, far from every UI camera's view.
		GameObject map = Make("CityMap", null, 0, -UiHeight, 0);
		Make("MapImage", map.transform);
		Make("BusMarker", map.transform);
		Camera mapCamera = OrthographicCamera("MapCamera", -UiHeight);
		mapCamera.gameObject.AddComponent<AspectRatio_Map>();
		map.AddComponent<CityMap>().camera_Map = mapCamera;

		GameObject level = Make("Level", null);
		level.AddComponent<Timer>();
		level.AddComponent<WeatherManager>();
		level.AddComponent<CPReset>();

		GameObject stands = Make("BusStands", null);
		GameObject[] standObjects = new GameObject[10];
		for (int i = 0; i < standObjects.Length; i++) {
			// Ten stands 30 units apart along z, from 0 to 270, all inactive, so "show" and
			// Physics.Raycast skip them until a script activates one.
			standObjects[i] = Make("BusStand" + (i + 1), stands.transform, 5, 0, 30 * i);
			standObjects[i].SetActive(false);
		}
		stands.AddComponent<BusStand>().BusStand_Object = standObjects;

		GameObject banner = Make("StartBanner", null, 0, 5, 20);
		banner.AddComponent<Renderer>();
		banner.AddComponent<BusStartFinishTextureLocalize>().localizedTex = Assets<Texture>("banner", 6);
		banner.AddComponent<BusStartTextureLocalize>().startTexture = Assets<Texture>("start", 6);

		GameObject countDown = Make("CountDown", ui.transform);
		// A disabled SpriteRenderer is left out of "show" output, so the countdown appears only
		// once something enables it.
		countDown.AddComponent<SpriteRenderer>().enabled = false;
		countDown.AddComponent<Animator>();
		countDown.AddComponent<CountDown>();

		// Three triggers, Checkpoint_001 to Checkpoint_003, at z = 100, 200 and 300, each turned
		// 90 degrees about y.
		for (int i = 1; i <= 3; i++) Box("Checkpoint_00" + i, "Untagged", 0, 1, 100 * i, true).transform.eulerAngles = new Vector3(0, 90, 0);
		Box("Garage1", "Garrage", 10, 1, 50, true);
		Box("Garage2", "Garrage", 10, 1, 54, true);
		Box("HalfLifeZone", "HalfLife", -10, 1, 150, true);
		Box("Tunnel", "Tunnel", 0, 1, 250, true);
		Box("Water", "Water", -20, -2, 300, false);
		Box("Wall", "Untagged", 20, 1, 20, false);
		Box("Finish", "Untagged", 0, 1, 380, true).AddComponent<LevelComplete>();
	}

	static void BuildBus()
	{
		GameObject root = Make("BusRoot", null);
		GameObject body = Make("Bus", root.transform, 0, 1, 0);
		body.tag = "Bus";
		body.AddComponent<Rigidbody>();
		body.AddComponent<BoxCollider>().size = new Vector3(2.5f, 3, 10);
		body.AddComponent<AudioSource>();

		// DamageBody sits where the body does, with a box 0.1 larger on each axis.
		GameObject damage = Make("DamageBody", root.transform, 0, 1, 0);
		damage.AddComponent<Rigidbody>();
		damage.AddComponent<BoxCollider>().size = new Vector3(2.6f, 3.1f, 10.1f);
		damage.AddComponent<DamageOnCollision>().impactForce = 0.5f;

		GameObject sound = Make("BusSound", root.transform);
		sound.AddComponent<AudioSource>();
		OneShotAudioPlay oneShot = sound.AddComponent<OneShotAudioPlay>();
		oneShot.explosionSound = Asset<AudioClip>("explosion");
		oneShot.engineBreakDownSound = Asset<AudioClip>("engineBreakDown");
		oneShot.brakeSound = Asset<AudioClip>("brake");
		oneShot.impactSound = Asset<AudioClip>("impact");

		BusMovement bus = body.AddComponent<BusMovement>();
		WheelCollider[] wheels = new WheelCollider[4];
		Transform[] meshes = new Transform[4];
		string[] names = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
		for (int i = 0; i < 4; i++) {
			// Even indexes go on the left (x = -1) and the first two at the front (z = 3.5); i =
			// 3, WheelRR, gives x = 1, z = -3.5.
			float x = i % 2 == 0 ? -1 : 1, z = i < 2 ? 3.5f : -3.5f;
			wheels[i] = Make(names[i], body.transform, x, -0.5f, z).AddComponent<WheelCollider>();
			wheels[i].radius = 0.55f;
			wheels[i].isGrounded = true;
			meshes[i] = Make(names[i] + "_Mesh", body.transform, x, -0.5f, z).transform;
		}
		bus.WheelFL = wheels[0]; bus.WheelFR = wheels[1]; bus.WheelRL = wheels[2]; bus.WheelRR = wheels[3];
		bus.WheelFL_Trans = meshes[0]; bus.WheelFR_Trans = meshes[1]; bus.WheelRL_Trans = meshes[2]; bus.WheelRR_Trans = meshes[3];
		bus.CentreOfMass = Make("CentreOfMass", body.transform, 0, -0.5f, 0).transform;
		bus.snowObject = Make("Snow", body.transform);
		bus.rainObject = Make("Rain", body.transform);
		Make("SteeringWheelModel", body.transform, -0.8f, 1, 4.5f).tag = "SteeringWheel";
		// global:: is needed because inside Scenes the name BusSelection would find the method
		// BusSelection() before the class. The index is read once, when the scene is built, so a
		// later change does not reach this bus.
		bus.BusIndex = global::BusSelection.BusIndex;
		bus.totalDamage_Allowed = 200;
		bus.BusDamage_Cost = 100;
		bus.busEngine = Asset<AudioClip>("busEngine");
		bus.busEngine_reverse = Asset<AudioClip>("busEngineReverse");
		bus.busEngineFaulty = Asset<AudioClip>("busEngineFaulty");
		body.AddComponent<CheckPoints>();
		body.AddComponent<GarageDetector>();
		body.AddComponent<TerrainDetector>();
	}

	static void BuildGameOver(GameObject ui, GameObject coins)
	{
		GameObject panel = Make("GameOverUI", null, 0, GameOverHeight, 0);
		// The panel starts at scale zero, which zeroes its buttons' collider boxes.
		// BoxCollider.Enter then rejects them, so no touch can press this Home or PlayAgain until
		// something scales the panel up.
		panel.transform.localScale = Vector3.zero;
		GameObject screen = Make("GameOverScreen", panel.transform);
		Button("Home", screen.transform, -3, 2, 2, 1.5f).AddComponent<SpriteRenderer>();
		Button("PlayAgain", screen.transform, 3, 2, 2, 1.5f).AddComponent<SpriteRenderer>();
		GameObject texts = Make("GameOverTexts", panel.transform);
		Label("DamageCost", Make("DamageCostRow", texts.transform).transform);
		Label("TimeTaken", texts.transform);
		GameOverUI script = panel.AddComponent<GameOverUI>();
		script.camera = OrthographicCamera("GameOverCamera", GameOverHeight);
		script.Coins = coins;
		script.homeBtn_Sprite = Assets<Sprite>("home", 2);
		script.retryBtn_Sprite = Assets<Sprite>("retry", 2);

		GameObject gameOver = Make("GameOver", null);
		GameObject reward = Make("RewardUI", null);
		// RewardUI starts inactive, so "show" and raycasts skip it.
		reward.SetActive(false);
		GameOver over = gameOver.AddComponent<GameOver>();
		over.GameOverUI = panel.transform;
		over.UI = ui;
		over.RewardUI = reward;
		over.respawnText = Label("RespawnText", gameOver.transform);
	}

	static void BuildLevelComplete(GameObject coins)
	{
		// Unlike the game-over panel, this one keeps scale one, so its three buttons at x = -4, 0
		// and 4 can be hit while its camera sees them.
		GameObject panel = Make("LevelCompleteUI", null, 0, LevelCompleteHeight, 0);
		GameObject buttons = Make("Buttons", Make("LevelCompleteScreen", panel.transform).transform);
		Button("Home", buttons.transform, -4, 0, 2, 1.5f).AddComponent<SpriteRenderer>();
		Button("PlayAgain", buttons.transform, 0, 0, 2, 1.5f).AddComponent<SpriteRenderer>();
		Button("NextLevel", buttons.transform, 4, 0, 2, 1.5f).AddComponent<SpriteRenderer>();
		LevelCompleteUI script = panel.AddComponent<LevelCompleteUI>();
		script.camera = OrthographicCamera("LevelCompleteCamera", LevelCompleteHeight);
		script.Coins = coins;
		script.homeBtn_Sprite = Assets<Sprite>("home", 2);
		script.retryBtn_Sprite = Assets<Sprite>("retry", 2);
		script.nextLevelBtn_Sprite = Assets<Sprite>("next", 2);
		script.TripValue_Text = Label("TripValue", panel.transform);
		script.DamageCost_Text = Label("TripDamageCost", panel.transform);
		script.TripIncome_Text = Label("TripIncome", panel.transform);
		script.timeTaken_Text = Label("TripTime", panel.transform);
	}
}
