/*
 * Runs one gameplay round. Start reads PlayerPrefs (mission number, enemy and objective counts,
 * mute flag) and sets up either a numbered story mission or survival. Update refreshes the HUD
 * each frame from FPSPlayer hit points and the public static counters, and it ends the round when
 * both counters reach zero or GameOver is set. The completion and failure handlers may show an ad
 * and update coins and unlocks. The Pause, Home, Restart, NextMission and Quit buttons save ammo
 * through SavePrefs, restore the time scale and reload scenes with AsynchronousLoad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {

	public WeaponsManagement Wm;
	public static bool PreviewDone;
	public static bool GameOver;
	public static bool MissionDone;
	public Text HealthText;
	public static bool MissionStart;
	public static bool ObjectiveMission;
	public float health;
	public Image healthimage;
	public static int EnemiesLeft;
	public static int MissionObjectivesLeft;
	public static bool IsTutorial;
	private int music, graphics;
	public static bool HeadShotToggle;
	public GameObject HeadShotText;
	public Text TimerText;
	/// <summary>
	/// Counts down from 60, but only mission 5 starts the countdown; it is shown as
	/// minutes:seconds.
	/// </summary>
	private int seconds = 60, secondsPerMinute = 60;
	public GameObject RestartButton;
	public GameObject TutorialHolder;
	public bool count;
	public GameObject OutOfAmmoPanel;
	/// <summary>
	/// Set once Refill has scheduled OutAmmo, so the out-of-ammo panel is scheduled only once per
	/// scene.
	/// </summary>
	bool toggle = false;
	public GameObject light;
	int answer;
	public GameObject RunButton;
	public GameObject SwapButton;
	public GameObject GrenadeIcon;
	public static bool HaveGrenade;
	public GameObject MovementPad, timer;
	public GameObject RefillAmmoPanel;
	public GameObject camera1;
	public Text[] BulleftsleftText;
	public GameObject[] Mission;
	public GameObject[] PlayerPos;
	public GameObject FPS;
	public GameObject PlayerWeapons;
	public GameObject[] Guns;
	public GameObject CF;
	public GameObject MissionCompletedPanel;
	public GameObject MissionFailedPanel;
	public GameObject PausePanel;
	public GameObject LoadingScreen;
	public Text LoadingText;
	public Slider loadingslider;
	public Text EnemiesLeftText;
	/// <summary>
	/// Loaded only in story mode, so in survival it stays 0 and the mission-5 checks never match.
	/// </summary>
	private int MissionNo;
	// Use this for initialization

	void Start () {
		GameOver = false;
		MissionDone = false;
		// Refill reschedules itself every 5 seconds from here on, polling IsRefill.
		Invoke ("Refill", 5f);
		if (CameraMov.IsSurvival) {
			RestartButton.gameObject.SetActive (false);
		}

		if(Advertisement.isSupported){
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		}
		camera1.gameObject.SetActive (false);
		MovementPad.gameObject.SetActive (false);

		// Same "music" key as the menu toggle, where 0 means audible.
		music = PlayerPrefs.GetInt ("music", 0);
		if (music == 0) {
			AudioListener.volume = 1f;
		} else {
			AudioListener.volume = 0f;
		}

		MissionObjectivesLeft = PlayerPrefs.GetInt ("ObjectivesLeft", 0);

		CF.gameObject.SetActive (false);
		// A stored objective count above zero marks an objective mission; completion in Update
		// then waits for both this counter and EnemiesLeft to reach zero.
		if (MissionObjectivesLeft > 0) {
			ObjectiveMission = true;
		}
		if (!CameraMov.IsSurvival) {

			EnemiesLeft = PlayerPrefs.GetInt ("EnemiesLeft", 5);
			MissionNo = PlayerPrefs.GetInt ("MissionNo", 1);

			if (MissionNo == 5) {
				Invoke ("TimerEffect", 1f);
			}
			// Only a MissionNo from 1 to Mission.Length activates anything. For example, MissionNo
			// 3 activates Mission[2] and runs case 3.
			for (int j = 0; j < Mission.Length; j++) {
				if (MissionNo == j + 1) {
					MissionStart = true;
					Mission [MissionNo - 1].gameObject.SetActive (true);
					switch (MissionNo) {
					case 1:
						camera1.gameObject.SetActive (true);

						// Mission 1 shows camera1 for 20 seconds before PlayerActivation turns it
						// off and places the player.
						Invoke ("PlayerActivation", 20f);
						break;
					case 2:
						MovementPad.gameObject.SetActive (true);
						{
							Invoke ("PlayerActivation", 0f);
						}
						break;
					case 3:
						MovementPad.gameObject.SetActive (true);
						{
							Invoke ("PlayerActivation", 0f);

						}
						{ 
							Debug.Log ("bre");
						}
						break;
					case 4:
						MovementPad.gameObject.SetActive (true);
						{
							Invoke ("PlayerActivation", 0f);
						}
						break;
					case 5:
						// The mission-5 countdown runs through TimerEffect, scheduled above, with
						// movement and running disabled.
						timer.gameObject.SetActive (true);
						MovementPad.gameObject.SetActive (false);
						RunButton.gameObject.SetActive (false);
						{
							Invoke ("PlayerActivation", 0f);
						}
						break;
					case 6:

						MovementPad.gameObject.SetActive (true);
						SwapButton.gameObject.SetActive (false);
						// Mission 6 gives Guns[8] with 60 rounds and selects player weapon index
						// 10 as the first weapon.
						Guns [8].GetComponent<WeaponBehavior> ().haveWeapon = true;
						Guns [8].GetComponent<WeaponBehavior> ().ammo = 60;
						PlayerWeapons.GetComponent<PlayerWeapons> ().firstWeapon = 10;
						StartCoroutine (PlayerWeapons.GetComponent<PlayerWeapons> ().SelectWeapon (10, false, false));
						Invoke ("PlayerActivation", 0f);
						break;
					case 7:
						Invoke ("PlayerActivation", 0f);
						RunButton.gameObject.SetActive (false);
						break;
					case 8:
						light.gameObject.SetActive (false);
						SwapButton.gameObject.SetActive (false);
						MovementPad.gameObject.SetActive (true);
						Guns [7].GetComponent<WeaponBehavior> ().haveWeapon = true;
						PlayerWeapons.GetComponent<PlayerWeapons> ().firstWeapon = 14;
						StartCoroutine (PlayerWeapons.GetComponent<PlayerWeapons> ().SelectWeapon (14, false, false));

						Invoke ("PlayerActivation", 0f);
						break;
					case 9:
						light.gameObject.SetActive (true);
						MovementPad.gameObject.SetActive (true);
						Invoke ("PlayerActivation", 0f);
						break;
					case 10:
						MovementPad.gameObject.SetActive (true);
						Invoke ("PlayerActivation", 0f);
						break;
					}
				}
			}
		
		} else {
			CF.gameObject.SetActive (true);
			light.gameObject.SetActive (true);
			// Defaults to 2, and each survival win adds 2 in MissionCompleted.
			EnemiesLeft = PlayerPrefs.GetInt ("SurvivalEnemies", 2);
			MissionStart = true;
		}

	}

	
	// Update is called once per frame
	void Update () {
		if (HaveGrenade) 
		{
			GrenadeIcon.gameObject.SetActive (true);
		}
		if (MissionNo == 5) {
			// For example, 75 seconds displays as "1:15".
			TimerText.text = string.Empty + seconds / secondsPerMinute + ":" + seconds % secondsPerMinute;
	
		}

		// The countdown reaching zero is treated as a failure by the GameOver branch below.
		if (seconds == 0 && MissionNo == 5) {
			GameOver = true;
		}
		// One-shot flag: cleared here after the text is shown, and RemoveHeadShot hides the text
		// 0.5 seconds later.
		if (HeadShotToggle == true) {
			Debug.Log ("hg");
			HeadShotText.gameObject.SetActive (true);
			HeadShotToggle = false;
			Invoke ("RemoveHeadShot", 0.5f);
		}
	 
		health=FPS.GetComponentInChildren<FPSPlayer>().hitPoints;
		float barDisplay= FPS.GetComponent<FPSPlayer>().hitPoints;
		// Hit points are treated as out of 100, so 45 fills 0.45 of the bar and the text shows the
		// floor.
		healthimage.fillAmount = barDisplay/100;
		HealthText.text = Mathf.Floor(barDisplay).ToString();
		EnemiesLeftText.text = string.Empty + EnemiesLeft;

		// Both outcomes clear MissionStart, so the completion or failure handler runs only once
		// per round.
		if (MissionStart) {
			
			if (EnemiesLeft == 0 && MissionObjectivesLeft == 0) {
				Invoke ("SavePrefs", 0f);
				
				MissionDone = true;
				MissionStart = false;
				Invoke ("MissionCompleted", 1f);

			}
			if (GameOver) {
				if (!CameraMov.IsSurvival) {
					Invoke ("SavePrefs", 0f);
				// Story failure hides the current mission object, which is indexed as MissionNo -
				// 1.
				Mission [MissionNo - 1].gameObject.SetActive (false);
				MissionStart = false;
				MissionFailed ();
				} else {
					MissionStart = false;
					MissionFailed ();
				}
			}
		}
	}
	private void MissionFailed()
	{
		// Range(0, 5) on ints excludes 5, so n is 0 with a 1-in-5 chance. Only then is a ready
		// Unity ad shown; otherwise showads is used.
		int n = UnityEngine.Random.Range (0, 5);
		if (n == 0) {
			if (Advertisement.isInitialized && Advertisement.IsReady ()) {
				Advertisement.Show();
				Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			} else {
				showads ();
			}
		} else {
			showads ();
		}
		MissionFailedPanel.gameObject.SetActive (true);

	}

	private void MissionCompleted()
	{
		int x = UnityEngine.Random.Range (0, 5);
		if (x == 0) {
			if (Advertisement.isInitialized && Advertisement.IsReady ()) {
				Advertisement.Show();
				Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			} else {
				showads ();
			}
		} else {
			showads ();
		}


		// Adds RewardAmount to the stored coins; for example, 300 + 150 = 450. Survival then adds
		// another 500 below.
		PlayerPrefs.SetInt (Inventory.CoinsCountKey, PlayerPrefs.GetInt (Inventory.CoinsCountKey, 0) + PlayerPrefs.GetInt ("RewardAmount", 0));
		MissionCompletedPanel.gameObject.SetActive (true);
		if (!CameraMov.IsSurvival) {
			// Unlocking advances only when the highest unlocked mission is finished. With 3
			// unlocked and MissionNo 3, the stored value becomes 4; replaying mission 2 changes
			// nothing.
			int unlocked = PlayerPrefs.GetInt ("NoOfMissionsUnlocked", 1);
			if (MissionNo == unlocked) {
				PlayerPrefs.SetInt ("NoOfMissionsUnlocked", MissionNo+1);
			}
		} else {
			PlayerPrefs.SetInt (Inventory.CoinsCountKey, PlayerPrefs.GetInt (Inventory.CoinsCountKey, 0) + 500);
			PlayerPrefs.SetInt ("SurvivalEnemies", PlayerPrefs.GetInt ("SurvivalEnemies", 2)+2);
		}

	}

	IEnumerator AsynchronousLoad (int sceneIndex)
	{
		LoadingScreen.gameObject.SetActive(true);
		AsyncOperation ao = SceneManager.LoadSceneAsync(sceneIndex);
		// Runs once per frame until loading finishes. A raw progress of 0.45 scales to 0.5 and
		// shows "50%".
		while (!ao.isDone) {
			// [0, 0.9] > [0, 1]
			float progress = Mathf.Clamp01(ao.progress / 0.9f);
			Debug.Log("Loading progress: " + (progress * 100) + "%");

			// Update your progress bar.
			loadingslider.value=progress;
			LoadingText.text = Mathf.RoundToInt(progress*100) + "%";

			yield return null;
		}
	}

	public void Pause()
	{
		PausePanel.gameObject.SetActive (true);
		// A time scale of 0 freezes time-driven play. Resume, Home, Restart, yes and
		// SwitchingWeapon set it back to 1.
		Time.timeScale = 0f;
	}


	public void Resume()
	{
		Invoke ("SavePrefs", 0f);
		Time.timeScale = 1f;
	}

	public void Home()
	{
		Invoke ("SavePrefs", 0f);
		Time.timeScale = 1f;
		GameOver = false;
		MissionDone = false;
		MissionStart = false;
		// The static flags keep their values across scene loads, so they are reset before
		// returning to scene 0.
		StartCoroutine (AsynchronousLoad (0));
	}

	private void SavePrefs()
	{
		// Skipped in mission 1. The ammo of Guns[0] to Guns[5] is stored under
		// Inventory.AmmoKeys[i] followed by the slot number 1 to 6, and Guns[6] ammo is stored as
		// the grenade count.
		if (MissionNo != 1) {
			PlayerPrefs.SetInt (Inventory.AmmoKeys [0] + 1, Guns [0].GetComponent<WeaponBehavior> ().ammo);
			PlayerPrefs.SetInt (Inventory.AmmoKeys [1] + 2, Guns [1].GetComponent<WeaponBehavior> ().ammo);
			PlayerPrefs.SetInt (Inventory.AmmoKeys [2] + 3, Guns [2].GetComponent<WeaponBehavior> ().ammo);
			PlayerPrefs.SetInt (Inventory.AmmoKeys [3] + 4, Guns [3].GetComponent<WeaponBehavior> ().ammo);
			PlayerPrefs.SetInt (Inventory.AmmoKeys [4] + 5, Guns [4].GetComponent<WeaponBehavior> ().ammo);
			PlayerPrefs.SetInt (Inventory.AmmoKeys [5] + 6, Guns [5].GetComponent<WeaponBehavior> ().ammo);
			PlayerPrefs.SetInt ("GernadesCount", Guns [6].GetComponent<WeaponBehavior> ().ammo);

		}

	}
	public void Restart()
	{
		Invoke ("SavePrefs", 0f);
		Time.timeScale = 1f;
		GameOver = false;
		MissionDone = false;
		// Reloads the scene currently loaded, by its build index.
		StartCoroutine (AsynchronousLoad ( Application.loadedLevel));
	}

	private void TimerEffect()
	{
		Debug.Log (seconds);
		// Ticks once per second by rescheduling itself and stops at zero, so a run from 60 takes
		// 60 calls.
		seconds = seconds - 1;
		if (seconds>0) {
			Invoke ("TimerEffect", 1f);

		}
	}

	public void Quit()
	{
		int n = UnityEngine.Random.Range (0, 5);
		if (n == 0) {
			if (Advertisement.isInitialized&&Advertisement.IsReady ()) {
				Advertisement.Show();
				Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			} else {
				showads ();
			}
		} else {
			showads ();
		}
	SavePrefs ();
		Application.Quit ();

	}

	public void NextMission()
	{
		if (!CameraMov.IsSurvival) {
			// Makes the menu open weapon selection directly and stores the following mission
			// number before loading scene 0. Survival instead reloads the current scene, where the
			// raised SurvivalEnemies count applies.
			CameraMov.IsStory = true;
			PlayerPrefs.SetInt ("NextLevel", 0);
			PlayerPrefs.SetInt ("MissionNo", MissionNo+1);
			StartCoroutine (AsynchronousLoad (0));
		} else {
			Time.timeScale = 1f;
			GameOver = false;
			MissionDone = false;
			StartCoroutine (AsynchronousLoad (Application.loadedLevel));
		}
	}
	private void RemoveHeadShot()
	{
		HeadShotText.gameObject.SetActive (false);
	}

	private void PlayerActivation()
	{
		CF.gameObject.SetActive (true);
		camera1.gameObject.SetActive (false);
		// Both branches move the player to PlayerPos[MissionNo - 1]; mission 1 also turns on the
		// tutorial.
		if (MissionNo == 1) {
			IsTutorial = true;
			TutorialHolder.gameObject.SetActive (true);
			FPS.transform.position = PlayerPos [MissionNo - 1].transform.position;
			FPS.transform.rotation = PlayerPos [MissionNo - 1].transform.rotation;
		} else {
			FPS.transform.position=PlayerPos[MissionNo-1].transform.position;
			FPS.transform.rotation = PlayerPos [MissionNo - 1].transform.rotation;
		}
	}
	private void RefillAmmo()
	{
		RefillAmmoPanel.SetActive (true);
	}
	private void OutAmmo()
	{
		Time.timeScale = 0f;
		OutOfAmmoPanel.gameObject.SetActive (true);
		Invoke ("SavePrefs", 0f);
	}

	public void SwitchingWeapon()
	{
		IsRefill = false;
		Time.timeScale = 1f;

		// Scans Wm.Weapons, leaving out the last two, for the first weapon that is bought
		// (WeaponBought1 and up), held and loaded. Its 1-based number is stored as WeaponEquip and
		// player weapon number + 1 is selected, so i = 2 gives WeaponEquip 3 and SelectWeapon(4).
		for (int i = 0; i < Wm.Weapons.Length-2; i++) {
			if (PlayerPrefs.GetInt ("WeaponBought" + (i + 1), 0) == 1 && Wm.Weapons [i].GetComponent<WeaponBehavior> ().haveWeapon && Wm.Weapons [i].GetComponent<WeaponBehavior> ().ammo > 0) {
				Debug.Log ("Heelo i am ammo");
				PlayerPrefs.SetInt ("WeaponEquip", i + 1);
				StartCoroutine (Wm.FPSPlayerWeapons.GetComponent<PlayerWeapons> ().SelectWeapon (PlayerPrefs.GetInt ("WeaponEquip", 1) + 1, false, false));
				break;
			}
		}
	}
	private void showads()
	{
		// Shows the AdMob interstitial, then loads the next one.
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	public void yes()
	{
		Time.timeScale = 1f;
	}
	public static bool IsRefill = false;
	public void Refill()
	{
		Invoke ("Refill", 5f);
		// After IsRefill is set, OutAmmo runs 5 seconds later and toggle blocks any repeat
		// scheduling in this scene.
		if (IsRefill == true&&toggle==false) {
			if (!CameraMov.IsSurvival && PlayerPrefs.GetInt ("MissionNo", 1) != 1) {
				Invoke ("OutAmmo", 5f);
				toggle = true;
			} else {
				Invoke ("OutAmmo", 5f);
				toggle = true;
			}
		}
	}
}
