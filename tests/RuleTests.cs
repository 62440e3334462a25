/*
 * Checks in-game rules in BusGameScene by sending collision and trigger messages straight to scene
 * objects: the once-a-run health offer, the checkpoint reward, coin floors, route text, and engine
 * and brake sounds. Hit delivers a batch of collisions and then runs one frame so the game reacts
 * to them.
 */
using Lean;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class RuleTests : GameTest
{
	static void Hit(string other, int times)
	{
		for (int i = 0; i < times; i++)
			Find("DamageBody").SendMessage("OnCollisionEnter", new Collision(Find(other)));
		Host.Frames(1);
	}

	[Fact]
	public void HealthIsOfferedOnceARunWhenAnAdIsReadyAndHealthIsLow()
	{
		Load("BusGameScene");
		// Fifty-one wall hits with no ad ready leave the offer hidden; once an ad is ready it
		// shows on the next frame, and after dismissal ten more hits do not bring it back.
		Hit("Wall", 51);
		Assert.False(UI_Script.increaseHealthShow);
		Advertisement.ready = true;
		Host.Frames(1);
		Assert.True(UI_Script.increaseHealthShow);
		UI_Script.increaseHealthShow = false;
		Hit("Wall", 10);
		Assert.False(UI_Script.increaseHealthShow);

		// A fresh load resets the once-a-run limit, and the half-life zone plus one hit is enough
		// to trigger the offer.
		Load("BusGameScene");
		Find("Bus").SendMessage("OnTriggerEnter", Find("HalfLifeZone").collider);
		Hit("Wall", 1);
		Assert.True(UI_Script.increaseHealthShow);
		Assert.Equal(0.4975f, Get<Image>("HealthMeter").fillAmount, 3);
	}

	static void CrashAfterCheckpoint()
	{
		Load("BusGameScene");
		Find("Bus").SendMessage("OnTriggerEnter", Find("Checkpoint_001").collider);
		Hit("Water", 1);
		Host.Frames(1);
	}

	[Fact]
	public void CheckpointRewardIsOfferedFromLevelThreeAndItsCloseEndsTheRun()
	{
		Advertisement.ready = true;
		// At index 1 no reward appears and game over shows at once; at index 2 the reward shows
		// and game over is hidden by zero scale.
		LevelSelection.levelIndex = 1;
		CrashAfterCheckpoint();
		Assert.False(Find("RewardUI").activeSelf);
		Assert.Equal(Vector3.one, Find("GameOverUI").transform.localScale);

		LevelSelection.levelIndex = 2;
		LeanLocalization.Instance.SetLanguage("German");
		CrashAfterCheckpoint();
		Assert.True(Find("RewardUI").activeSelf);
		Assert.Equal(Vector3.zero, Find("GameOverUI").transform.localScale);
		Find("GameOver").SendMessage("ShoeCPRewardVideo");
		Assert.Equal("rewardedVideo", Advertisement.lastShown);
		Assert.Equal("Bitte warten...", Get<Text>("RespawnText").text);
		Assert.False(Find("RewardUI").activeSelf);

		CrashAfterCheckpoint();
		Assert.True(Find("RewardUI").activeSelf);
		// Closing the offer clears the checkpoint, shows a plain video ad and brings game over
		// back.
		Find("GameOver").SendMessage("ShoeCPRewardVideoClose");
		Assert.False(CheckPoints.isCheckpointReached);
		Assert.Equal("video", Advertisement.lastShown);
		Assert.Equal(Vector3.one, Find("GameOverUI").transform.localScale);
	}

	[Fact]
	public void CoinsNeverGoBelowZero()
	{
		PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", 500);
		Load("BusGameScene");
		// With damage costing far more than the 500 saved, finishing leaves the run income at 0
		// and the saved total unchanged, while a water crash drops the saved total to 0 but no
		// lower.
		Get<BusMovement>("Bus").BusDamage_Cost = 1000;
		Hit("Wall", 100);
		Find("Finish").SendMessage("OnTriggerEnter", Find("Bus").collider);
		Host.Frames(1);
		Assert.Equal(0, Get<CoinsScript>("Coins").totalIncomeOfPlayer);
		Assert.Equal(500, PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"));

		Load("BusGameScene");
		Get<BusMovement>("Bus").BusDamage_Cost = 1000;
		Hit("Water", 1);
		Assert.Equal(0, PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"));
	}

	[Fact]
	public void RouteIsPaddedToTwoDigits()
	{
		// The route shows index plus one, padded to two digits after a space: 4 gives 05, 9 gives
		// 10.
		LevelSelection.levelIndex = 4;
		Load("BusGameScene");
		Assert.Equal(" 05", Get<Text>("RouteText").text);
		LevelSelection.levelIndex = 9;
		Load("BusGameScene");
		Assert.Equal(" 10", Get<Text>("RouteText").text);
	}

	[Fact]
	public void EngineClipFollowsHealthAndReverse()
	{
		Load("BusGameScene");
		AudioSource engine = Get<AudioSource>("Bus");
		Assert.Equal("busEngine", engine.clip.name);
		Hit("Wall", 81);
		Host.Frames(1);
		Assert.Equal("busEngineFaulty", engine.clip.name);
		PullLeverDown();
		Host.Frames(1);
		Assert.Equal("busEngineReverse", engine.clip.name);
	}

	static void HoldBrake()
	{
		Touch(1, TouchPhase.Began, "BrakePad");
		Host.Frames(3);
	}

	static void LetGoOfBrake()
	{
		Touch(1, TouchPhase.Ended, "BrakePad");
		Host.Frames(2);
	}

	[Fact]
	public void BrakeClipPlaysOnceEachTimeBrakingStartsWhileTheBusMoves()
	{
		Load("BusGameScene");
		AudioSource sound = Get<AudioSource>("BusSound");
		Tap("GasPad");
		HoldBrake();
		Assert.Null(sound.lastOneShot);
		LetGoOfBrake();

		// At zero wheel rpm braking is silent; at 200 rpm the clip plays once, the cleared
		// lastOneShot shows that holding does not replay it, and releasing then pressing again
		// does.
		Get<WheelCollider>("WheelRL").rpm = 200;
		HoldBrake();
		Assert.Equal("brake", sound.lastOneShot.name);
		sound.lastOneShot = null;
		Host.Frames(3);
		Assert.Null(sound.lastOneShot);
		LetGoOfBrake();
		HoldBrake();
		Assert.Equal("brake", sound.lastOneShot.name);
	}
}
