/*
 * Drives the main menu and its panels through their public handlers, then checks the saved values,
 * the static mode flags and which objects are shown. Coins, unlocks and the chosen mission travel
 * only through PlayerPrefs, so a test sets keys before loading, and runs frames with Engine.Frame
 * or Wait so that per-frame updates and timed scene loads land before it asserts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {

	/// <summary>
	/// The extra frame lets the panel's scripts run once after activation, so its texts and buttons
	/// are filled in before a test reads them.
	/// </summary>
	static void OpenMissionBrowser () {
		Load (0);
		Obj ("MissionPanel").SetActive (true);
		Engine.Frame ();
	}

	[Fact]
	public void SoundSwitchMutesSwapsTheIconsAndTheMissionStartsMuted () {
		Load (0);
		CameraMov menu = Get<CameraMov> ("CameraMov");
		menu.ToggleSound ();
		Assert.Equal (0f, AudioListener.volume);
		Assert.False (Shown ("SoundOn"));
		Assert.True (Shown ("SoundOff"));
		Assert.Equal (1, PlayerPrefs.GetInt ("music", 0));
		menu.ToggleSound ();
		Assert.Equal (1f, AudioListener.volume);
		Assert.True (Shown ("SoundOn"));
		Assert.Equal (0, PlayerPrefs.GetInt ("music", 0));
		// The saved "music" key is 1 while muted; the third toggle mutes again and volume is
		// forced back to 1, so the last check proves the mission scene re-applies the saved mute
		// on load.
		menu.ToggleSound ();
		AudioListener.volume = 1f;
		Load (1);
		Assert.Equal (0f, AudioListener.volume);
	}

	[Fact]
	public void SurvivalIsBoughtOnceThenEnteredFree () {
		Load (0);
		CameraMov menu = Get<CameraMov> ("CameraMov");
		// With no coins saved, the buy fails: the not-enough panel opens and neither the flag nor
		// the Survival key changes.
		menu.BuyCheck ();
		Assert.True (Shown ("buypanel"));
		menu.BuySurvivalMode ();
		Assert.True (Shown ("NotEnoughCoins"));
		Assert.False (CameraMov.IsSurvival);
		Assert.Equal (0, PlayerPrefs.GetInt ("Survival", 0));

		// 2500 coins minus the 1500 left means survival costs 1000; a later BuyCheck enters free
		// because the Survival key is set.
		PlayerPrefs.SetInt ("CoinsCount", 2500);
		menu.BuySurvivalMode ();
		Assert.Equal (1500, Coins ());
		Assert.Equal (1, PlayerPrefs.GetInt ("Survival", 0));
		Assert.True (CameraMov.IsSurvival);
		Assert.True (Shown ("WeaponsMenu"));
		Assert.False (Shown ("Menu"));

		menu.BuyCheck ();
		Assert.Equal (1500, Coins ());
		Assert.True (CameraMov.IsSurvival);
	}

	[Fact]
	public void NextMissionReopensTheMenuAtWeaponSelection () {
		// Finishing mission 3 saves 4 as the next mission and reopens scene 0 at weapon selection;
		// the wait covers the scene load.
		LoadMission (3);
		Get<GameManager> ("GameManager").NextMission ();
		Wait (0.2f);
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (4, PlayerPrefs.GetInt ("MissionNo", 0));
		Assert.True (CameraMov.IsStory);
		Assert.True (Shown ("WeaponsMenu"));
		Assert.True (Shown ("MainWeapons"));
		Assert.False (Shown ("Menu"));
		Assert.False (Shown ("ModePanel"));
	}

	[Fact]
	public void RateUsOpensTheAddress () {
		// Standard output is swapped for a buffer and restored before the assert, so a failure
		// leaves the console as it was.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Load (0);
		Get<CameraMov> ("CameraMov").Rateus ("market://details?id=zombie.game");
		Console.SetOut (console);
		Assert.Contains ("market://details?id=zombie.game", output.ToString ());
	}

	[Fact]
	public void MissionBrowserPagesWithinTheUnlockedMissionsAndSavesTheShownOne () {
		// Three unlocked missions bound paging to 1..3: Previous at 1 and Next at 3 change
		// nothing, and each button's interactable state follows the bound.
		PlayerPrefs.SetInt ("NoOfMissionsUnlocked", 3);
		OpenMissionBrowser ();
		MissionManagment browser = Get<MissionManagment> ("MissionPanel");
		Assert.True (Shown ("MissionTitle"));
		Assert.False (Get<Button> ("Previous").interactable);
		Assert.True (Get<Button> ("Next").interactable);
		browser.PreviousMission ();
		Engine.Frame ();
		Assert.Equal ("1", Text ("MissionNo"));

		browser.NextMission ();
		browser.NextMission ();
		browser.NextMission ();
		Engine.Frame ();
		Assert.Equal ("3", Text ("MissionNo"));
		Assert.False (Get<Button> ("Next").interactable);
		Assert.True (Get<Button> ("Previous").interactable);
		// Showing a mission also saves its reward, enemy count and objective count; mission 3
		// stores 2500, 5 and 0, while mission 1 is the tutorial with a reward of 0.
		Assert.Equal ("ANOTHER WAVE", Text ("MissionTitle"));
		Assert.Equal ("Mission3", Get<Image> ("PicStory").sprite.name);
		Assert.StartsWith ("You Have Killed", Text ("MissionDescription"));
		Assert.Equal ("2500", Text ("RewardAmount"));
		Assert.Equal (2500, PlayerPrefs.GetInt ("RewardAmount", 0));
		Assert.Equal (5, PlayerPrefs.GetInt ("EnemiesLeft", 0));
		Assert.Equal (0, PlayerPrefs.GetInt ("ObjectivesLeft", -1));

		browser.PreviousMission ();
		browser.PreviousMission ();
		Engine.Frame ();
		Assert.Equal ("TUTORIAL", Text ("MissionTitle"));
		Assert.Equal (0, PlayerPrefs.GetInt ("RewardAmount", -1));
		Obj ("MissionPanel").SetActive (false);
		Assert.False (Shown ("MissionTitle"));
	}

	[Fact]
	public void StartingAMissionLoadsItsSceneBehindTheLoadingScreen () {
		// Mission 7 opens the sniper panel and stays in scene 0; mission 1 loads scene 1, and
		// mission 8 loads scene 2.
		PlayerPrefs.SetInt ("NoOfMissionsUnlocked", 9);
		PlayerPrefs.SetInt ("MissionNo", 7);
		OpenMissionBrowser ();
		Get<MissionManagment> ("MissionPanel").StartMission ();
		Wait (0.2f);
		Assert.True (Shown ("SniperPanel"));
		Assert.Equal (0, Application.loadedLevel);

		PlayerPrefs.SetInt ("MissionNo", 1);
		OpenMissionBrowser ();
		Get<MissionManagment> ("MissionPanel").StartMission ();
		// The slider reads 33% after the first frame and 100% after the third, and the scene
		// switches on the fourth.
		Assert.True (Shown ("LoadingScreen"));
		Engine.Frame ();
		Assert.Equal (1, new[] { "Tips0", "Tips1", "Tips2" }.Count (Shown));
		Assert.InRange (Get<Slider> ("loadingslider").value, 0.3f, 0.4f);
		Assert.Equal ("33%", Text ("LoadingText"));
		Engine.Frame ();
		Engine.Frame ();
		Assert.Equal (1f, Get<Slider> ("loadingslider").value);
		Assert.Equal ("100%", Text ("LoadingText"));
		Engine.Frame ();
		Assert.Equal (1, Application.loadedLevel);

		PlayerPrefs.SetInt ("MissionNo", 8);
		OpenMissionBrowser ();
		Get<MissionManagment> ("MissionPanel").StartMission ();
		Wait (0.2f);
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void CoinShopPaysOnlyWhenTheStorePays () {
		Load (0);
		Purchaser shop = Get<Purchaser> ("Purchaser");
		// Without a paying store nothing is added and the failure is written to the error writer
		// the base class installed.
		shop.Buy5000COINS ();
		Assert.Equal (0, Coins ());
		Assert.Contains ("OnPurchaseFailed", log.ToString ());

		// 5000 + 10000 + 25000 + 50000 + 100000 = 190000; the coin label only catches up after a
		// frame.
		UnityPurchasing.paid = true;
		shop.Buy5000COINS ();
		shop.Buy10000COINS ();
		shop.Buy25000COINS ();
		shop.Buy50000COINS ();
		shop.Buy100000COINS ();
		Assert.Equal (190000, Coins ());
		Engine.Frame ();
		Assert.Equal ("190000", Text ("CoinsText"));

		shop.BuySurvivalMode ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Survival", 0));
		shop.BuyNoAds ();
		Assert.Equal (1, PlayerPrefs.GetInt ("NoAds", 0));
		AdmobAd.Instance ().ShowInterstitialAd ();
		Assert.DoesNotContain ("Interstitial", log.ToString ());
	}

	[Fact]
	public void RewardedVideosPayCoins () {
		Load (0);
		// The menu's video pays 200 and the refill panel's pays 2000, giving 2200.
		Get<Purchaser> ("Purchaser").ShowUnityAd ();
		Assert.Equal (200, Coins ());
		LoadMission (2);
		Get<Refill> ("RefillAmmoPanel").ShowUnityAd ();
		Assert.Equal (2200, Coins ());
	}
}
