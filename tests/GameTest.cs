using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Resets the static state and the saved values, builds scenes with example's builders and runs
/// frames, as the start does.
/// </summary>
public abstract class GameTest {
	protected StringWriter log = new StringWriter ();

	protected GameTest () {
		PlayerPrefs.DeleteAll ();
		Time.time = 0f;
		Time.timeScale = 1f;
		Engine.loading = null;
		Application.isQuitting = false;
		AudioListener.volume = 1f;
		GameManager.GameOver = GameManager.MissionDone = GameManager.MissionStart = GameManager.ObjectiveMission = false;
		GameManager.IsTutorial = GameManager.HeadShotToggle = GameManager.HaveGrenade = GameManager.IsRefill = false;
		GameManager.EnemiesLeft = GameManager.MissionObjectivesLeft = 0;
		CameraMov.IsStory = CameraMov.IsSurvival = false;
		truckAi.ReachedDestination = false;
		WeaponsManagement.ammos = 0;
		UnityPurchasing.paid = false;
		AdmobAd.instance = null;
		typeof (Purchaser).GetField ("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		Scenes.Register ();
		Console.SetError (log);
	}

	// Loads the scene and runs its first frame, as the start does.
	protected static void Load (int scene) {
		Engine.LoadScene (scene);
		Engine.Frame ();
	}

	// Saves the mission number, as the mission browser does, and loads its scene.
	protected static void LoadMission (int missionNo, int scene = 1) {
		PlayerPrefs.SetInt ("MissionNo", missionNo);
		Load (scene);
	}

	protected static void Wait (float seconds) {
		Engine.Run (seconds);
	}

	protected static GameObject Obj (string name) {
		return Commands.Find (name);
	}

	protected static T Get<T> (string name) where T : class {
		return Commands.Find (name).GetComponent<T> ();
	}

	protected static string Text (string name) {
		return Get<Text> (name).text;
	}

	protected static bool Shown (string name) {
		return Commands.Find (name).activeInHierarchy;
	}

	protected static int Coins () {
		return PlayerPrefs.GetInt ("CoinsCount", 0);
	}
}
