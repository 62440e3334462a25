/*
 * Drives the menu scenes as a player would and checks their rules: language persistence under
 * remember-me, the banner texture, the five-bus carousel with its stat bars and garage camera
 * gestures, buying with coins, the rewarded-video button and button pulsing. Each test starts from
 * the base class's cleared saved data and statics.
 */
using Lean;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LanguageIsSavedAndRestoredOnlyWithRememberMe()
	{
		Load("LanguageSelection");
		// Choosing French stores it at once, even before remember-me is turned on, as the storage
		// read shows.
		Find("LanguageSelection").SendMessage("FrenchClicked");
		Assert.Equal("French", LeanLocalization.Instance.CurrentLanguage);
		Assert.Equal("French", MountainRideMemoryHandler.GetLanguageSelected());

		Get<Toggle>("RememberMe").isOn = true;
		Find("LanguageSelection").SendMessage("RememberMeToggle");
		// German is set only in memory, so the reload shows the saved French being restored over
		// it.
		LeanLocalization.Instance.SetLanguage("German");
		Load("LanguageSelection");
		Assert.True(Get<Toggle>("RememberMe").isOn);
		Assert.Equal("French", LeanLocalization.Instance.CurrentLanguage);

		Get<Toggle>("RememberMe").isOn = false;
		Find("LanguageSelection").SendMessage("RememberMeToggle");
		// With remember-me off, a reload falls back to English and the stored language also reads
		// English.
		Load("LanguageSelection");
		Assert.False(Get<Toggle>("RememberMe").isOn);
		Assert.Equal("English", LeanLocalization.Instance.CurrentLanguage);
		Assert.Equal("English", MountainRideMemoryHandler.GetLanguageSelected());

		Find("LanguageSelection").SendMessage("NextScene");
		Assert.Equal("Splash", Application.loadedLevelName);
	}

	[Fact]
	public void BannerShowsTheSavedLanguagesTexture()
	{
		// Only the saved language is set and no language scene runs, so the banner texture comes
		// from storage alone.
		MountainRideMemoryHandler.SetLanguageSelected("German");
		Load("BusGameScene");
		Assert.Equal("banner4", Get<Renderer>("StartBanner").material.mainTexture.name);
	}

	[Fact]
	public void CarouselStepsWithinTheFiveBusesAndSelectLoadsTheRoad()
	{
		Load("BusSelection");
		// Six steps right across five buses: the index stops at 4, the last bus, instead of
		// running past it.
		for (int i = 0; i < 6; i++) {
			BusSelection.moveRight = true;
			Host.Frames(1);
		}
		Assert.Equal(4, BusSelection.BusIndex);
		BusSelection.moveLeft = true;
		Host.Frames(100);
		Assert.Equal(3, BusSelection.BusIndex);
		// With index 3 in front, Bus(i+1) is expected at x = 150 - 50i, so Bus4 (i = 3) sits at 0
		// and Bus1 at 150; the 100 frames let the slide settle.
		for (int i = 0; i < 5; i++)
			Assert.Equal(-50 * i + 150, Find("Bus" + (i + 1)).transform.position.x, 1);

		BusSelection.selectBus = true;
		Host.Frames(1);
		Assert.Equal("BusGameScene", Application.loadedLevelName);
	}

	[Fact]
	public void StatBarsEaseTowardTheFrontBusStats()
	{
		// Sixty frames let each bar finish easing before its fill is compared to three decimals.
		Load("BusSelection", 60);
		Assert.Equal(60f / 150, Get<Image>("SpeedBar").fillAmount, 3);
		BusSelection.moveRight = true;
		Host.Frames(60);
		Assert.Equal(75f / 150, Get<Image>("SpeedBar").fillAmount, 3);
		Assert.Equal(250f / 500, Get<Image>("AccelerationBar").fillAmount, 3);
		Assert.Equal(350f / 700, Get<Image>("HandlingBar").fillAmount, 3);
	}

	[Fact]
	public void GarageCameraSpinsRisesZoomsAndResetsForAnotherBus()
	{
		Load("BusSelection");
		Transform holder = Find("CameraHolder").transform;
		Camera camera = Get<Camera>("GarageCamera");
		// A 50-pixel drag right turns the holder 10 degrees, and the small upward part sets the
		// camera height to 2; a further 200 pixels up brings it to 1.
		Host.Touch(0, TouchPhase.Began, new Vector2(640, 360));
		Host.Frames(1);
		Host.Touch(0, TouchPhase.Moved, new Vector2(690, 380));
		Host.Frames(1);
		Assert.Equal(10, holder.eulerAngles.y, 2);
		Assert.Equal(2, camera.transform.position.y, 2);
		Host.Touch(0, TouchPhase.Moved, new Vector2(690, 580));
		Host.Frames(1);
		Assert.Equal(1, camera.transform.position.y, 2);
		Host.Touch(0, TouchPhase.Moved, new Vector2(740, 580));
		Host.Frames(1);
		// The second finger lands after the drag, and the angle stays at 20, the sum of the two
		// 50-pixel moves.
		Host.Touch(1, TouchPhase.Began, new Vector2(800, 580));
		Host.Frames(2);
		Assert.Equal(20, holder.eulerAngles.y, 2);
		Host.Touch(0, TouchPhase.Ended, new Vector2(740, 580));
		Host.Touch(1, TouchPhase.Ended, new Vector2(800, 580));
		Host.Frames(1);

		// Two new fingers 80 pixels apart start a pinch; spreading to 100 moves the field of view
		// strictly between 30 and 60, and spreading to 600 pins it at 30.
		Host.Touch(0, TouchPhase.Began, new Vector2(600, 360));
		Host.Touch(1, TouchPhase.Began, new Vector2(680, 360));
		Host.Frames(1);
		Host.Touch(1, TouchPhase.Moved, new Vector2(700, 360));
		Host.Frames(1);
		Assert.InRange(camera.fieldOfView, 30.5f, 59.5f);
		Host.Touch(1, TouchPhase.Moved, new Vector2(1200, 360));
		Host.Frames(1);
		Assert.Equal(30, camera.fieldOfView);

		// Switching bus resets the zoom to 60 and turns the holder to a fixed yaw within two
		// frames.
		BusSelection.moveRight = true;
		Host.Frames(2);
		Assert.Equal(60, camera.fieldOfView);
		Assert.Equal(178.93f, holder.eulerAngles.y, 2);
	}

	[Fact]
	public void BuyingTakesThePriceOrToastsWhenCoinsAreShort()
	{
		// 1000 coins cover the second bus at 600, leaving 400 after the purchase.
		PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", 1000);
		Load("BusSelection");
		Assert.False(Find("Lock").activeSelf);
		BusSelection.moveRight = true;
		Host.Frames(2);
		Assert.True(Find("Lock").activeSelf);
		Assert.True(Find("BuyButton").activeSelf);
		Assert.Equal("600", Get<Text>("Price").text);

		Find("PurchasePanel").SendMessage("BuyBus");
		Host.Frames(1);
		Assert.Equal("YES", MountainRideMemoryHandler.GetBus2Purchased());
		Assert.Equal(400, PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"));
		Assert.False(Find("Lock").activeSelf);

		// The third bus costs 1500, more than the 400 left, so the toast appears in Spanish and
		// nothing is bought or deducted; it clears again after 101 frames.
		LeanLocalization.Instance.SetLanguage("Spanish");
		BusSelection.moveRight = true;
		Host.Frames(2);
		Assert.Equal("1500", Get<Text>("Price").text);
		Find("PurchasePanel").SendMessage("BuyBus");
		Assert.Equal("No tienes suficientes monedas...", Get<Text>("Toast").text);
		Assert.Equal("", MountainRideMemoryHandler.GetBus3Purchased());
		Assert.Equal(400, PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"));
		Host.Frames(101);
		Assert.Equal("", Get<Text>("Toast").text);
	}

	[Fact]
	public void RewardedVideoButtonFollowsTheAdAndToastsEachFailure()
	{
		Load("BusSelection");
		Assert.False(Find("RewardedVideoButton").activeSelf);
		// The button's visibility follows Advertisement.ready, read again each frame.
		Advertisement.ready = true;
		Host.Frames(1);
		Assert.True(Find("RewardedVideoButton").activeSelf);
		internetping.connectionStatus = true;
		Find("PurchasePanel").SendMessage("RewardedButton");
		Assert.Equal("rewardedVideo", Advertisement.lastShown);

		// With no ad ready, a lost connection gets its own toast; with a connection, the toast
		// says no video is available.
		Advertisement.ready = false;
		internetping.connectionStatus = false;
		Find("PurchasePanel").SendMessage("RewardedButton");
		Assert.Equal("No internet connection.. please check", Get<Text>("Toast").text);
		internetping.connectionStatus = true;
		Find("PurchasePanel").SendMessage("RewardedButton");
		Assert.Equal("No Rewarded video available at the moment!!!", Get<Text>("Toast").text);
	}

	[Fact]
	public void ButtonsPulseBetweenTheirBoundsUntilTheTutorialIsShown()
	{
		Load("BusSelection");
		Transform select = Find("SelectButton").transform, cameraButton = Find("CameraButton").transform;
		float min = 2, max = 0, cameraMin = 2;
		// Clamping against the running bound acts as a min or max, so 300 frames record the lowest
		// and highest scales seen.
		for (int i = 0; i < 300; i++) {
			Host.Frames(1);
			min = Mathf.Clamp(select.localScale.x, 0, min);
			max = Mathf.Clamp(select.localScale.x, max, 2);
			cameraMin = Mathf.Clamp(cameraButton.localScale.x, 0, cameraMin);
		}
		Assert.Equal(0.95f, min, 2);
		Assert.Equal(1.05f, max, 2);
		Assert.Equal(0.65f, cameraMin, 2);
		Assert.InRange(cameraButton.localScale.x, 0.64f, 0.76f);

		// Once the camera tutorial flag is saved, the camera button stops pulsing and keeps its
		// scale.
		PlayerPrefs.SetString(Constants.cameraTutorialShown, "YES");
		float still = cameraButton.localScale.x;
		Host.Frames(20);
		Assert.Equal(still, cameraButton.localScale.x);
	}
}
