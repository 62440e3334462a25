/*
 * Drives BusGameScene through the stub host, checking how the game responds to pad, wheel and
 * lever touches, collision and trigger messages, game over, level finish, the map, weather and the
 * countdown. Tests set static inputs such as LevelSelection.levelIndex or saved coins before
 * loading, then either send messages straight to objects or feed touches and advance whole frames
 * of 0.02 s with Host.Frames. SendMessage runs its handler at once, so its effects can be asserted
 * without a frame; work done in Update, Invoke or a coroutine needs frames.
 */
using Lean;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : GameTest
{
	[Fact]
	public void PadsWheelAndLeverDriveTheWheelColliders()
	{
		Load("BusGameScene");
		WheelCollider front = Get<WheelCollider>("WheelFL"), rear = Get<WheelCollider>("WheelRL");
		Touch(0, TouchPhase.Began, "GasPad");
		// A finger that began stays down as Stationary after each frame, so the pad counts as held
		// for all three frames until an Ended touch arrives.
		Host.Frames(3);
		Assert.True(BusMovement.accelerate);
		Assert.True(rear.motorTorque > 0);
		Assert.Equal(rear.motorTorque, Get<WheelCollider>("WheelRR").motorTorque);
		Touch(0, TouchPhase.Ended, "GasPad");
		// An Ended touch is seen for one frame and then dropped by the host, so two frames let the
		// release reach the pad's script.
		Host.Frames(2);
		Assert.False(BusMovement.accelerate);

		Touch(1, TouchPhase.Began, "BrakePad");
		Host.Frames(3);
		Assert.True(BusMovement.braked);
		Assert.True(front.brakeTorque > 0);
		Touch(1, TouchPhase.Ended, "BrakePad");
		Host.Frames(1);

		Touch(2, TouchPhase.Began, "Wheel", 0, 100);
		Host.Frames(1);
		// Moving finger 2 by 100 to the right gives it a Moved delta of (100, 0), which should
		// count as negative wheel rotation and a positive steer angle.
		Touch(2, TouchPhase.Moved, "Wheel", 100, 100);
		Host.Frames(2);
		Assert.True(ControlScript.TotalWheelRotated < 0);
		Assert.True(front.steerAngle > 0);
		Touch(2, TouchPhase.Ended, "Wheel", 100, 100);
		Host.Frames(1);

		PullLeverDown();
		Assert.True(ControlScript.reverseOn);
		Touch(0, TouchPhase.Began, "GasPad");
		Host.Frames(2);
		Assert.True(rear.motorTorque < 0);
		rear.rpm = -200;
		Host.Frames(1);
		Assert.Equal(0, rear.motorTorque);

		rear.rpm = 300;
		Host.Frames(1);
		// 6.28 × 0.55 × 300 × 60 / 1000 = 62.172, which rounds to a CarSpeed of 62, the speed at
		// which gear index 1 is expected.
		Assert.Equal(Mathf.Round(6.28f * 0.55f * 300 * 60 / 1000), BusMovement.CarSpeed);
		Assert.Equal(1, Get<BusMovement>("Bus").gearIndex);

		// The lever stays under its own finger while another presses gas, and the gas finger lets
		// go of the pad where it lifts off it.
		Touch(0, TouchPhase.Ended, "GasPad");
		Host.Frames(1);
		Touch(3, TouchPhase.Began, "ReverseLever");
		Host.Frames(1);
		Touch(0, TouchPhase.Began, "GasPad");
		Host.Frames(1);
		Assert.Equal(-1.22f, Find("ReverseLever").transform.localPosition.y, 2);
		Touch(0, TouchPhase.Ended, "GasPad", -400, 0);
		Host.Frames(1);
		Assert.False(BusMovement.accelerate);
	}

	[Fact]
	public void CollisionsLowerHealthAndTheMeterWaterEndsTheRunTunnelsToggle()
	{
		Load("BusGameScene");
		// A hit on the road leaves health full, while 20 wall hits below bring damage to 180 and
		// the meter to 0.9.
		Find("DamageBody").SendMessage("OnCollisionEnter", new Collision(Find("Road")));
		Host.Frames(1);
		Assert.Equal(1, Get<Image>("HealthMeter").fillAmount);
		for (int i = 0; i < 20; i++)
			Find("DamageBody").SendMessage("OnCollisionEnter", new Collision(Find("Wall")));
		Host.Frames(1);
		Assert.Equal(180, DamageMetre.currentDamage, 2);
		Assert.Equal("impact", Get<AudioSource>("BusSound").lastOneShot.name);
		Assert.Equal(0.9f, Get<Image>("HealthMeter").fillAmount, 3);

		// A second entry into the tunnel flips the flag back, so entering toggles it rather than
		// setting it.
		Find("DamageBody").SendMessage("OnTriggerEnter", Find("Tunnel").collider);
		Assert.True(WeatherManager.inTunnel);
		Find("DamageBody").SendMessage("OnTriggerEnter", Find("Tunnel").collider);
		Assert.False(WeatherManager.inTunnel);

		Find("DamageBody").SendMessage("OnCollisionEnter", new Collision(Find("Water")));
		Host.Frames(2);
		Assert.Equal(0, DamageMetre.currentDamage);
		Assert.True(GameOver.gameOver);
		Assert.Equal("engineBreakDown", Get<AudioSource>("BusSound").lastOneShot.name);
	}

	[Fact]
	public void CheckpointSavesPlaceAndShowsTheNoticeForThreeSeconds()
	{
		LevelSelection.levelIndex = 7;
		LeanLocalization.Instance.SetLanguage("Italian");
		Load("BusGameScene");
		Find("Bus").SendMessage("OnTriggerEnter", Find("Wall").collider);
		Assert.False(CheckPoints.isCheckpointReached);
		Assert.Equal("", Get<Text>("CheckpointText").text);

		Find("Bus").SendMessage("OnTriggerEnter", Find("Checkpoint_002").collider);
		Assert.True(CheckPoints.isCheckpointReached);
		Assert.Equal(7, PlayerPrefs.GetInt("LevelIndexerCheckPoint"));
		Assert.Equal(200, CheckPoints.CheckpointPosition.z, 3);
		Assert.Equal(270, CheckPoints.CheckpointRotation.y, 2);
		Assert.Equal("Il checkpoint è raggiunto", Get<Text>("CheckpointText").text);
		// 151 frames of 0.02 s come to 3.02 s of game time at a time scale of 1, just past the
		// three seconds the notice is shown.
		Host.Frames(151);
		Assert.Equal("", Get<Text>("CheckpointText").text);

		LevelSelection.levelIndex = 2;
		Find("Bus").SendMessage("OnTriggerEnter", Find("Checkpoint_002").collider);
		Assert.Equal(90, CheckPoints.CheckpointRotation.y, 2);
	}

	/// <summary>
	/// Lifts all four wheels off the ground and stops the bus, then runs two frames for the game to
	/// react.
	/// </summary>
	static void TurnOver()
	{
		foreach (string wheel in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" })
			Get<WheelCollider>(wheel).isGrounded = false;
		Get<Rigidbody>("Bus").velocity = Vector3.zero;
		Host.Frames(2);
	}

	[Fact]
	public void TurningOverEndsTheRunAndHomeLeadsToTheMainMenu()
	{
		PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", 150);
		Load("BusGameScene", 130);
		TurnOver();
		Assert.True(GameOver.gameOver);
		Assert.Equal("explosion", Get<AudioSource>("BusSound").lastOneShot.name);
		// 150 coins less the damage cost of 100 shown below leaves the 50 saved after the run
		// ends.
		Assert.Equal(50, PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"));
		Assert.Equal(Vector3.one, Find("GameOverUI").transform.localScale);
		Assert.Equal(Vector3.zero, Find("UI").transform.localScale);
		// With timeScale at 0 the host adds nothing to Time.time and skips FixedUpdate, so the
		// game stays frozen until timeScale is back at 1, as checked after Home.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("video", Advertisement.lastShown);
		Assert.Equal("100", Get<Text>("DamageCost").text);
		Assert.Equal(" 00 : 02", Get<Text>("TimeTaken").text);

		Tap("PlayAgain");
		// The tap loads LoadingScene at once; a load asked for inside a frame waits for that
		// frame's end, so BusGameScene is in place after one frame.
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Host.Frames(1);
		Assert.Equal("BusGameScene", Application.loadedLevelName);

		Host.Frames(1);
		TurnOver();
		Tap("Home");
		Host.Frames(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FinishPaysIncomeLessDamageCountsUpAndShowsOneInterstitial()
	{
		LevelSelection.levelIndex = 2;
		PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", 1000);
		// The bus shows up a frame after the scene starts, as one spawned at runtime does.
		Application.LoadLevel("BusGameScene");
		// Start runs in the first frame, when no object carries the Bus tag; the tag returns
		// before the second frame.
		Find("Bus").tag = "Untagged";
		Host.Frames(1);
		Find("Bus").tag = "Bus";
		Host.Frames(1);
		for (int i = 0; i < 20; i++)
			Find("DamageBody").SendMessage("OnCollisionEnter", new Collision(Find("Wall")));
		Find("Finish").SendMessage("OnTriggerEnter", Find("Bus").collider);
		Host.Frames(1);
		Assert.Equal(3, MountainRideMemoryHandler.GetLevelCrossed());
		// 1000 saved coins plus the trip income of 190, which is the trip value of 200 less the
		// damage cost of 10, both checked below.
		Assert.Equal(1190, PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"));
		Assert.Equal(190, PlayerPrefs.GetInt("mountainRide_highestIncomeEarnOfLevel2"));
		Assert.Equal(Vector3.one, Find("LevelCompleteUI").transform.localScale);

		Host.Frames(40);
		Assert.Equal("200", Get<Text>("TripValue").text);
		Assert.Equal("10", Get<Text>("TripDamageCost").text);
		Assert.Equal("190", Get<Text>("TripIncome").text);
		Assert.Equal("video", Advertisement.lastShown);
		// Clearing the last ad shown and running five more frames checks that the interstitial is
		// shown only once.
		Advertisement.lastShown = null;
		Host.Frames(5);
		Assert.Null(Advertisement.lastShown);

		Touch(0, TouchPhase.Began, "NextLevel");
		// The next level loads from inside a frame, at that frame's end, with the level index
		// raised by one.
		Host.Frames(2);
		Assert.Equal(3, LevelSelection.levelIndex);
		Assert.Equal("BusGameScene", Application.loadedLevelName);
	}

	[Fact]
	public void MapMarkerAndCentreOfMassFollowTheBusAndTheMapIsSquare()
	{
		Load("BusGameScene");
		Find("CentreOfMass").transform.localPosition = new Vector3(0, -0.5f, 1);
		// The marker is expected at the bus's x and z divided by 100 (250 to 2.5, -400 to -4),
		// turned by 360 - 30 = 330 degrees about z.
		Find("Bus").transform.position = new Vector3(250, 1, -400);
		Find("Bus").transform.eulerAngles = new Vector3(0, 30, 0);
		Host.Frames(1);
		Transform marker = Find("BusMarker").transform;
		Assert.Equal(2.5f, marker.localPosition.x, 3);
		Assert.Equal(-4, marker.localPosition.y, 3);
		Assert.Equal(330, marker.localEulerAngles.z, 2);
		Assert.Equal(new Vector3(0, -0.5f, 1), Get<Rigidbody>("Bus").centerOfMass);
		Assert.Equal(1, Get<Camera>("MapCamera").aspect);
	}

	static void EnterBothGarages()
	{
		Load("BusGameScene");
		Find("Bus").SendMessage("OnTriggerEnter", Find("Garage1").collider);
		Find("Bus").SendMessage("OnTriggerEnter", Find("Garage2").collider);
		Host.Frames(1);
		Assert.True(GarageDetector.enableRepair);
	}

	[Fact]
	public void RepairIsEnabledOnlyInsideBothGarageTriggers()
	{
		EnterBothGarages();
		Find("Bus").SendMessage("OnTriggerExit", Find("Garage1").collider);
		Host.Frames(1);
		Assert.False(GarageDetector.enableRepair);
		// Running the helper again loads a fresh scene and checks that repair turns back on after
		// it went off.
		EnterBothGarages();
	}

	[Fact]
	public void SnowAndRainShowOnTheBusOutsideTunnels()
	{
		Load("BusGameScene");
		Get<WeatherManager>("Level").snow = true;
		Get<WeatherManager>("Level").rain = true;
		Host.Frames(2);
		Assert.True(Find("Snow").activeSelf);
		Assert.True(Find("Rain").activeSelf);
		Find("DamageBody").SendMessage("OnTriggerEnter", Find("Tunnel").collider);
		Host.Frames(2);
		Assert.False(Find("Snow").activeSelf);
		Assert.False(Find("Rain").activeSelf);
	}

	[Fact]
	public void CountdownShowsAndRestoresTimeOrPauses()
	{
		Load("BusGameScene");
		Time.timeScale = 0;
		Find("CountDown").SendMessage("ActivateCountDown");
		Assert.True(Get<SpriteRenderer>("CountDown").enabled);
		Assert.Equal("CountDown", Get<Animator>("CountDown").lastTrigger);
		Find("CountDown").SendMessage("DeactivateCountDown");
		Assert.False(Get<SpriteRenderer>("CountDown").enabled);
		Assert.Equal(1, Time.timeScale);
		Find("CountDown").SendMessage("ForceDeactivateCountDown");
		Assert.Equal("ForceStop", Get<Animator>("CountDown").lastTrigger);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void OnlyThisLevelsBusStandShows()
	{
		LevelSelection.levelIndex = 4;
		Load("BusGameScene");
		// For level index 4, only BusStand5 of the ten stands may be active.
		for (int i = 1; i <= 10; i++)
			Assert.Equal(i == 5, Find("BusStand" + i).activeSelf);
	}
}
