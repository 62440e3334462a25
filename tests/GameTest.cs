using System.Linq;
using Lean;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared PlayerPrefs and the statics that a fresh start of the game has,
/// loads scenes with the host's builders and acts as the host does.
/// </summary>
public abstract class GameTest
{
	static GameTest() { Scenes.Register(); }

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Advertisement.ready = false;
		Advertisement.lastShown = null;
		LevelSelection.levelIndex = 0;
		UI_Script.increaseHealthShow = false;
		ControlScript.TotalWheelRotated = 0;
		CPReset.maxAds = 0;
		LeanLocalization.Instance.SetLanguage("English");
	}

	protected static void Load(string scene, int frames = 1)
	{
		Application.LoadLevel(scene);
		Host.Frames(frames);
	}

	protected static GameObject Find(string name) { return Host.Hierarchy().First(g => g.name == name); }

	protected static T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }

	/// <summary>A finger on OBJECT where it shows on the screen, moved by dx, dy pixels.</summary>
	protected static void Touch(int finger, TouchPhase phase, string name, float dx = 0, float dy = 0)
	{
		Vector3 p = Scenes.ScreenPoint(Find(name));
		Host.Touch(finger, phase, new Vector2(p.x + dx, p.y + dy));
	}

	/// <summary>A tap: began, then ended on the next frame.</summary>
	protected static void Tap(string name)
	{
		Touch(0, TouchPhase.Began, name);
		Host.Frames(1);
		Touch(0, TouchPhase.Ended, name);
		Host.Frames(1);
	}

	/// <summary>Pulls the reverse lever down and lets go.</summary>
	protected static void PullLeverDown()
	{
		Touch(3, TouchPhase.Began, "ReverseLever");
		Host.Frames(1);
		Touch(3, TouchPhase.Moved, "ReverseLever", 0, -250);
		Host.Frames(1);
		Touch(3, TouchPhase.Ended, "ReverseLever", 0, -250);
		Host.Frames(2);
	}
}
