/*
 * Plays mission scenes through GameManager, the weapon scripts and the refill shop, checking how a
 * mission is set up from its saved number and how it ends. The objects for mission N carry the
 * suffix N - 1, so mission 6 places the player at PlayerPos5. Wait crosses timers, GameManager
 * reacts on later frames to static flags such as EnemiesLeft and GameOver, and results are read
 * back from PlayerPrefs, which also carries ammo, coins and unlocks from one load to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest {

	/// <summary>
	/// Looked up on each call, because a restart or reload replaces the GameManager object.
	/// </summary>
	static GameManager Game () {
		return Get<GameManager> ("GameManager");
	}

	static WeaponBehavior Gun (string name) {
		return Get<WeaponBehavior> (name);
	}

	[Fact]
	public void EachMissionIsSetUpAsItsNumberSays () {
		// With no MissionNo saved, scene 1 runs the tutorial: the opening camera plays first, the
		// holder appears between 19.5 and 20.5 seconds, and the player then stands at PlayerPos0.
		Load (1);
		Assert.True (Shown ("camera1"));
		Assert.True (Shown ("Mission0"));
		Wait (19.5f);
		Assert.False (Shown ("TutorialHolder"));
		Wait (1f);
		Assert.True (Shown ("TutorialHolder"));
		Assert.True (GameManager.IsTutorial);
		Assert.False (Shown ("camera1"));
		Assert.True (Shown ("CF"));
		Assert.Equal (Obj ("PlayerPos0").transform.position, Obj ("FPS").transform.position);

		LoadMission (6);
		// Mission 6 starts with the bow as weapon 10 holding 60 rounds and no swap button.
		Engine.Frame ();
		Assert.Equal (Obj ("PlayerPos5").transform.position, Obj ("FPS").transform.position);
		Assert.Equal (Obj ("PlayerPos5").transform.rotation, Obj ("FPS").transform.rotation);
		Assert.True (Gun ("Bow").haveWeapon);
		Assert.Equal (60, Gun ("Bow").ammo);
		Assert.Equal (10, Get<PlayerWeapons> ("PlayerWeapons").currentWeapon);
		Assert.False (Shown ("SwapButton"));

		// Mission 8 uses scene 2, with the light off and the knife as weapon 14.
		LoadMission (8, 2);
		Assert.False (Shown ("light"));
		Assert.True (Gun ("Knife").haveWeapon);
		Assert.Equal (14, Get<PlayerWeapons> ("PlayerWeapons").currentWeapon);

		// Survival takes its enemy count from SurvivalEnemies and hides the restart button.
		CameraMov.IsSurvival = true;
		PlayerPrefs.SetInt ("SurvivalEnemies", 6);
		Load (1);
		Assert.Equal (6, GameManager.EnemiesLeft);
		Assert.True (Shown ("CF"));
		Assert.False (Obj ("RestartButton").activeSelf);
	}

	[Fact]
	public void HudFollowsHealthEnemiesGrenadesAndHeadshots () {
		LoadMission (2);
		// Hit points fill the bar as a fraction of 100, so 35 gives 0.35; the headshot text clears
		// within 0.6 seconds.
		Get<FPSPlayer> ("FPS").hitPoints = 35f;
		GameManager.EnemiesLeft = 3;
		GameManager.HaveGrenade = true;
		GameManager.HeadShotToggle = true;
		Engine.Frame ();
		Assert.Equal (0.35f, Get<Image> ("healthimage").fillAmount, 3);
		Assert.Equal ("35", Text ("HealthText"));
		Assert.Equal ("3", Text ("EnemiesLeftText"));
		Assert.True (Shown ("GrenadeIcon"));
		Assert.True (Shown ("HeadShotText"));
		Wait (0.6f);
		Assert.False (Shown ("HeadShotText"));
	}

	[Fact]
	public void MissionFiveTimerCountsDownAndFailsAtZero () {
		LoadMission (5);
		// Minutes and seconds are shown without zero-padding, so one minute reads "1:0"; at 15.5 s
		// it reads 0:45, and at 60.5 s it reaches 0:0 and fails the mission.
		Assert.True (Shown ("timer"));
		Assert.Equal ("1:0", Text ("TimerText"));
		Wait (15.5f);
		Assert.Equal ("0:45", Text ("TimerText"));
		Assert.False (Shown ("MissionFailedPanel"));
		Wait (45f);
		Assert.Equal ("0:0", Text ("TimerText"));
		Assert.True (Shown ("MissionFailedPanel"));
	}

	[Fact]
	public void CompletingAMissionPaysItsRewardAndUnlocksOnlyFromTheNewest () {
		// Mission 4 is the newest unlocked one, so finishing it unlocks a fifth; its saved 5000
		// reward is added to 100 coins for 5100.
		PlayerPrefs.SetInt ("NoOfMissionsUnlocked", 4);
		PlayerPrefs.SetInt ("MissionNo", 4);
		PlayerPrefs.SetInt ("RewardAmount", 5000);
		PlayerPrefs.SetInt ("CoinsCount", 100);
		Load (1);
		// Zero enemies marks the mission done within half a second, but the panel and payout come
		// about a second later, and the reward is paid only once.
		GameManager.EnemiesLeft = 0;
		Wait (0.5f);
		Assert.True (GameManager.MissionDone);
		Assert.False (Shown ("MissionCompletedPanel"));
		Wait (1f);
		Assert.True (Shown ("MissionCompletedPanel"));
		Assert.Equal (5100, Coins ());
		Assert.Equal (5, PlayerPrefs.GetInt ("NoOfMissionsUnlocked", 0));
		Wait (1f);
		Assert.Equal (5100, Coins ());

		// Replaying older mission 2 still pays its 1000 (6100) but leaves the unlock count at 5.
		PlayerPrefs.SetInt ("MissionNo", 2);
		PlayerPrefs.SetInt ("RewardAmount", 1000);
		Load (1);
		GameManager.EnemiesLeft = 0;
		Wait (1.5f);
		Assert.Equal (6100, Coins ());
		Assert.Equal (5, PlayerPrefs.GetInt ("NoOfMissionsUnlocked", 0));

		// Survival pays 1500 (6100 to 7600), saves SurvivalEnemies as 4 and leaves the unlock
		// count alone.
		CameraMov.IsSurvival = true;
		Load (1);
		GameManager.EnemiesLeft = 0;
		Wait (1.5f);
		Assert.Equal (7600, Coins ());
		Assert.Equal (4, PlayerPrefs.GetInt ("SurvivalEnemies", 0));
		Assert.Equal (5, PlayerPrefs.GetInt ("NoOfMissionsUnlocked", 0));
	}

	[Fact]
	public void GameOverFailsTheMission () {
		LoadMission (3);
		Assert.True (Shown ("Mission2"));
		// GameManager notices the flag on its next frame, shows the failed panel, hides the
		// mission objects and clears MissionStart.
		GameManager.GameOver = true;
		Engine.Frame ();
		Assert.True (Shown ("MissionFailedPanel"));
		Assert.False (Shown ("Mission2"));
		Assert.False (GameManager.MissionStart);
	}

	[Fact]
	public void PauseHoldsTheGameAndTheButtonsLeaveIt () {
		LoadMission (5);
		// Paused time does not count: three paused seconds leave 1:0, and 2.5 seconds after Resume
		// it reads 0:58.
		Game ().Pause ();
		Assert.True (Shown ("PausePanel"));
		Wait (3f);
		Assert.Equal ("1:0", Text ("TimerText"));
		Game ().Resume ();
		Wait (2.5f);
		Assert.Equal ("0:58", Text ("TimerText"));

		// Restart, Home and Quit save the guns' ammo under name-plus-number keys before leaving;
		// Restart builds a new GameManager and Home resets timeScale after the pause.
		Gun ("Pistol").ammo = 7;
		GameManager before = Game ();
		Game ().Restart ();
		Wait (0.2f);
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotSame (before, Game ());
		Assert.Equal (7, PlayerPrefs.GetInt ("PistolAmmo1", 0));

		Gun ("Shotgun").ammo = 3;
		Game ().Pause ();
		Game ().Home ();
		Wait (0.2f);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (3, PlayerPrefs.GetInt ("ShotgunAmmo2", 0));

		Load (1);
		Gun ("MP5").ammo = 9;
		Game ().Quit ();
		Engine.Frame ();
		Assert.True (Application.isQuitting);
		Assert.Equal (9, PlayerPrefs.GetInt ("MP5Ammo3", 0));
	}

	[Fact]
	public void LoadoutRestoresTheBoughtWeaponsAndCarriesAmmoToTheNextMission () {
		// Only weapon 3 is bought, so the MP5 takes its saved ammo, clip and damage while the
		// unbought shotgun ignores its saved 5 and keeps 24; equip 3 selects weapon 4, and a saved
		// grenade count of 4 gives the grenade.
		PlayerPrefs.SetInt ("WeaponBought3", 1);
		PlayerPrefs.SetInt ("MP5Ammo3", 40);
		PlayerPrefs.SetInt ("MP5BulletsPerClip3", 45);
		PlayerPrefs.SetInt ("MP5Damage3", 22);
		PlayerPrefs.SetInt ("ShotgunAmmo2", 5);
		PlayerPrefs.SetInt ("WeaponEquip", 3);
		PlayerPrefs.SetInt ("GernadesCount", 4);
		LoadMission (2);
		Assert.True (Gun ("MP5").haveWeapon);
		Assert.Equal (40, Gun ("MP5").ammo);
		Assert.Equal (45, Gun ("MP5").bulletsPerClip);
		Assert.Equal (22, Gun ("MP5").damage);
		Assert.False (Gun ("Shotgun").haveWeapon);
		Assert.Equal (24, Gun ("Shotgun").ammo);
		Assert.Equal (4, Get<PlayerWeapons> ("PlayerWeapons").currentWeapon);
		Assert.Equal ("70", Text ("AmmoLeft"));
		Assert.True (Gun ("Grenade").haveWeapon);
		Assert.Equal (4, Gun ("Grenade").ammo);
		Assert.True (GameManager.HaveGrenade);

		// Completing mission 2 carries 10 MP5 rounds into mission 1; completing mission 1 with 2
		// rounds leaves the saved 10, and an empty grenade stock means no grenade after the next
		// load.
		Gun ("MP5").ammo = 10;
		GameManager.EnemiesLeft = 0;
		Wait (1.5f);
		LoadMission (1);
		Assert.Equal (10, Gun ("MP5").ammo);
		Gun ("MP5").ammo = 2;
		GameManager.EnemiesLeft = 0;
		Wait (1.5f);
		Assert.Equal (10, PlayerPrefs.GetInt ("MP5Ammo3", 0));
		Gun ("Grenade").ammo = 0;
		Engine.Frame ();
		LoadMission (2);
		Assert.False (Gun ("Grenade").haveWeapon);
	}

	[Fact]
	public void OutOfAmmoPanelOpensOnceAndSwitchingPicksAWeaponWithAmmo () {
		PlayerPrefs.SetInt ("WeaponBought1", 1);
		PlayerPrefs.SetInt ("WeaponBought2", 1);
		LoadMission (2);
		// The panel is not open at 4 s but is by 11 s, and it pauses the game with timeScale 0.
		Gun ("Pistol").ammo = Gun ("Pistol").bulletsLeft = 0;
		Wait (4f);
		Assert.False (Shown ("OutOfAmmoPanel"));
		Wait (7f);
		Assert.True (Shown ("OutOfAmmoPanel"));
		Assert.Equal (0f, Time.timeScale);

		// Switching resumes time, saves WeaponEquip 2 and selects weapon 3.
		Game ().SwitchingWeapon ();
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (2, PlayerPrefs.GetInt ("WeaponEquip", 0));
		Assert.Equal (3, Get<PlayerWeapons> ("PlayerWeapons").currentWeapon);

		Obj ("OutOfAmmoPanel").SetActive (false);
		// Once IsRefill is set, emptying another gun does not reopen the panel.
		Gun ("Shotgun").ammo = Gun ("Shotgun").bulletsLeft = 0;
		Wait (12f);
		Assert.True (GameManager.IsRefill);
		Assert.False (Shown ("OutOfAmmoPanel"));
	}

	[Fact]
	public void FirstAidSpendsAKitForFullHealth () {
		LoadMission (2);
		WeaponsManagement weapons = Get<WeaponsManagement> ("WeaponsManagement");
		Get<FPSPlayer> ("FPS").hitPoints = 40f;
		// With no FAK kits nothing heals; with 2 kits one is spent and health goes to 100.
		weapons.UseFirstAid ();
		Assert.Equal (40f, Get<FPSPlayer> ("FPS").hitPoints);
		PlayerPrefs.SetInt ("FAK", 2);
		weapons.UseFirstAid ();
		Assert.Equal (100f, Get<FPSPlayer> ("FPS").hitPoints);
		Assert.Equal (1, PlayerPrefs.GetInt ("FAK", 0));
	}

	[Fact]
	public void AmmoShopTradesCoinsForTheBoughtWeaponsAmmo () {
		PlayerPrefs.SetInt ("WeaponBought1", 1);
		PlayerPrefs.SetInt ("WeaponBought3", 1);
		// The second slot, whose WeaponBought2 is never set, shows N/A and is disabled; slots are
		// numbered from 1, and one buy in each of the six spends the 55000 coins down to 0.
		PlayerPrefs.SetInt ("CoinsCount", 55000);
		LoadMission (2);
		Obj ("RefillAmmoPanel").SetActive (true);
		Engine.Frame ();
		Assert.Equal ("55000", Text ("totalcoins"));
		Assert.Equal ("60", Text ("BulletsLeftText0"));
		Assert.Equal ("N/A", Text ("BulletsLeftText1"));
		Assert.Equal ("150", Text ("BulletsLeftText2"));
		Assert.False (Get<Button> ("RefillPanels1").interactable);
		Assert.True (Get<Button> ("RefillPanels2").interactable);

		string[] guns = { "Pistol", "Shotgun", "MP5", "AK47", "M4", "Sniper" };
		int[] rounds = { 50, 50, 500, 500, 500, 10 };
		int[] before = System.Array.ConvertAll (guns, g => Gun (g).ammo);
		Refill shop = Get<Refill> ("RefillAmmoPanel");
		for (int i = 0; i < guns.Length; i++) {
			shop.buyAmmo (i + 1);
			Assert.Equal (before [i] + rounds [i], Gun (guns [i]).ammo);
		}
		Assert.Equal (0, Coins ());
		Assert.False (Shown ("NotEnoughCoins"));

		// A further buy with no coins shows the not-enough panel and changes neither ammo nor
		// coins.
		shop.buyAmmo (1);
		Assert.True (Shown ("NotEnoughCoins"));
		Assert.Equal (before [0] + 50, Gun ("Pistol").ammo);
		Assert.Equal (0, Coins ());
	}
}
