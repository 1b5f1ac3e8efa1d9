// The three scenes, built in code as Unity's scene files would hold them: each object is named after
// the field that holds it (arrays get numbered names), and the panels that open later start inactive.
// Pictures are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// The engine keys each builder by build index, and Engine.LoadScene looks it up there, so this
	/// must run before the first LoadScene. Scene 0 is the menu that the start loads.
	/// </summary>
	public static void Register () {
		Engine.scenes [0] = Menu;
		// Scene 1 holds the day missions, scene 2 the night missions 8 and 9; both are built alike.
		Engine.scenes [1] = Mission;
		Engine.scenes [2] = Mission;
	}

	/// <summary>
	/// The new GameObject enters Engine.objects by itself. While a scene is built, SetActive only
	/// records the flag, so no Awake or OnEnable runs yet. A child under an inactive parent counts
	/// as inactive in the hierarchy even when its own flag is true.
	/// </summary>
	static GameObject Obj (string name, bool active = true, GameObject parent = null) {
		GameObject obj = new GameObject (name);
		obj.SetActive (active);
		if (parent != null) {
			obj.transform.parent = parent.transform;
		}
		return obj;
	}

	static T Add<T> (string name, bool active = true, GameObject parent = null) where T : Component, new () {
		return Obj (name, active, parent).AddComponent<T> ();
	}

	/// <summary>
	/// Panels default to inactive, unlike Obj and Add. Each carries an Image, so the show command
	/// lists it as "fill 1".
	/// </summary>
	static GameObject Panel (string name, bool active = false, GameObject parent = null) {
		return Add<Image> (name, active, parent).gameObject;
	}

	static Text Label (string name, string text, bool active = true, GameObject parent = null) {
		Text label = Add<Text> (name, active, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Names count from zero, so a count of 6 with "BulletsLeftText" gives BulletsLeftText0 to
	/// BulletsLeftText5.
	/// </summary>
	static T[] Many<T> (string name, int count, bool active = true, GameObject parent = null) where T : Component, new () {
		return Enumerable.Range (0, count).Select (i => Add<T> (name + i, active, parent)).ToArray ();
	}

	static GameObject[] Objects<T> (T[] components) where T : Component {
		return components.Select (c => c.gameObject).ToArray ();
	}

	/// <summary>
	/// Every field is assigned here before any script wakes, because LoadScene sends Awake only
	/// after the builder returns.
	/// </summary>
	static void Menu () {
		CameraMov cameraMov = Add<CameraMov> ("CameraMov");
		cameraMov.SurvivalModePrice = 1000;
		cameraMov.Menu = Panel ("Menu", true);
		cameraMov.ModePanel = Panel ("ModePanel");
		cameraMov.buypanel = Panel ("buypanel");
		cameraMov.TopMenu = Panel ("TopMenu");
		cameraMov.backtomenu = Add<Button> ("backtomenu", false).gameObject;
		cameraMov.WeaponProperties = Panel ("WeaponProperties");
		cameraMov.MainWeapons = Panel ("MainWeapons");
		cameraMov.WeaponsMenu = Panel ("WeaponsMenu");
		cameraMov.NotEnoughCoins = Panel ("NotEnoughCoins");
		cameraMov.SoundOn = Panel ("SoundOn", true);
		cameraMov.SoundOff = Panel ("SoundOff");

		GameObject panel = Panel ("MissionPanel");
		MissionManagment missions = panel.AddComponent<MissionManagment> ();
		missions.PicStory = Add<Image> ("PicStory", true, panel);
		// Range (1, 10) yields 1 to 10, so the sprites are Mission1 to Mission10, ten in all.
		missions.MissionsPics = Enumerable.Range (1, 10).Select (i => new Sprite { name = "Mission" + i }).ToArray ();
		missions.Next = Add<Button> ("Next", true, panel);
		missions.Previous = Add<Button> ("Previous", true, panel);
		missions.MissionDescription = Add<Text> ("MissionDescription", true, panel);
		missions.RewardAmount = Add<Text> ("RewardAmount", true, panel);
		missions.MissionNo = Add<Text> ("MissionNo", true, panel);
		missions.MissionTitle = Add<Text> ("MissionTitle", false, panel);
		missions.SniperPanel = Panel ("SniperPanel");
		missions.LoadingScreen = Panel ("LoadingScreen");
		// These sit under the inactive LoadingScreen, so they stay hidden until that panel is
		// switched on.
		missions.loadingslider = Add<Slider> ("loadingslider", true, missions.LoadingScreen);
		missions.LoadingText = Add<Text> ("LoadingText", true, missions.LoadingScreen);
		missions.Tips = new Text[] {
			Label ("Tips0", "Aim for the head.", true, missions.LoadingScreen),
			Label ("Tips1", "Buy ammo before it runs out.", true, missions.LoadingScreen),
			Label ("Tips2", "Grenades clear groups of zombies.", true, missions.LoadingScreen)
		};

		// The coin text is a separate top-level object, not a child of the Purchaser.
		Add<Purchaser> ("Purchaser").CoinsText = Add<Text> ("CoinsText");
		Add<GoogleAnalytics> ("GoogleAnalytics");
	}

	static void Mission () {
		GameObject fps = Obj ("FPS");
		FPSPlayer player = fps.AddComponent<FPSPlayer> ();
		PlayerWeapons playerWeapons = Add<PlayerWeapons> ("PlayerWeapons");
		// ammo, bullets per clip (and in the clip), damage, range, fire rate
		float[][] stats = {
			new float[] { 60, 12, 20, 100, 0.3f }, new float[] { 24, 6, 60, 30, 1 }, new float[] { 150, 30, 15, 150, 0.1f },
			new float[] { 120, 30, 30, 200, 0.12f }, new float[] { 120, 30, 25, 250, 0.1f }, new float[] { 20, 5, 100, 1000, 1.5f },
			new float[] { 0, 1, 100, 20, 1 }, new float[] { 0, 0, 50, 2, 0.5f }, new float[] { 0, 1, 80, 150, 1 }
		};
		string[] gunNames = { "Pistol", "Shotgun", "MP5", "AK47", "M4", "Sniper", "Grenade", "Knife", "Bow" };
		// Each gun is a child of PlayerWeapons and is named after its entry, so a command can
		// reach it by a name such as Pistol.
		WeaponBehavior[] guns = gunNames.Select (n => Add<WeaponBehavior> (n, true, playerWeapons.gameObject)).ToArray ();
		// Row i of stats belongs to gunNames[i], and each clip starts full. For example, the
		// Shotgun gets ammo 24, a clip of 6 with 6 left, damage 60, range 30 and fire rate 1.
		for (int i = 0; i < guns.Length; i++) {
			guns [i].ammo = (int)stats [i] [0];
			guns [i].bulletsPerClip = guns [i].bulletsLeft = (int)stats [i] [1];
			guns [i].damage = (int)stats [i] [2];
			guns [i].range = stats [i] [3];
			guns [i].fireRate = stats [i] [4];
		}
		// Only the pistol starts owned.
		guns [0].haveWeapon = true;

		GameManager gm = Add<GameManager> ("GameManager");
		WeaponsManagement wm = Add<WeaponsManagement> ("WeaponsManagement");
		// WeaponsManagement gets the first seven guns, Pistol to Grenade, while the GameManager
		// gets all nine.
		wm.Weapons = Objects (guns.Take (7).ToArray ());
		wm.FPSPlayerWeapons = playerWeapons.gameObject;
		wm.Fps = fps;
		wm.AmmoLeft = Add<Text> ("AmmoLeft");
		gm.Wm = wm;
		gm.Guns = Objects (guns);
		gm.FPS = fps;
		gm.PlayerWeapons = playerWeapons.gameObject;
		// Mission0 to Mission9 start inactive; the spawn points PlayerPos0 to PlayerPos9 start
		// active.
		gm.Mission = Enumerable.Range (0, 10).Select (i => Obj ("Mission" + i, false)).ToArray ();
		gm.PlayerPos = Enumerable.Range (0, 10).Select (i => Obj ("PlayerPos" + i)).ToArray ();
		for (int i = 0; i < 10; i++) {
			// Spawn points are 10 apart along x, so PlayerPos3 is at (30, 0, 20). The rotation is
			// about a quarter turn about the y axis.
			gm.PlayerPos [i].transform.position = new Vector3 (10 * i, 0, 20);
			gm.PlayerPos [i].transform.rotation = new Quaternion (0, 0.7071f, 0, 0.7071f);
		}
		gm.camera1 = Obj ("camera1");
		gm.light = Obj ("light");
		gm.CF = Obj ("CF");
		gm.MovementPad = Panel ("MovementPad", true, gm.CF);
		gm.RunButton = Add<Button> ("RunButton", true, gm.CF).gameObject;
		gm.SwapButton = Add<Button> ("SwapButton", true, gm.CF).gameObject;
		gm.HealthText = Add<Text> ("HealthText");
		gm.healthimage = Add<Image> ("healthimage");
		gm.EnemiesLeftText = Add<Text> ("EnemiesLeftText");
		gm.HeadShotText = Label ("HeadShotText", "HEADSHOT", false).gameObject;
		gm.GrenadeIcon = Panel ("GrenadeIcon");
		gm.timer = Panel ("timer");
		gm.TimerText = Add<Text> ("TimerText", true, gm.timer);
		gm.PausePanel = Panel ("PausePanel");
		gm.RestartButton = Add<Button> ("RestartButton", true, gm.PausePanel).gameObject;
		gm.MissionCompletedPanel = Panel ("MissionCompletedPanel");
		gm.MissionFailedPanel = Panel ("MissionFailedPanel");
		gm.OutOfAmmoPanel = Panel ("OutOfAmmoPanel");
		gm.LoadingScreen = Panel ("LoadingScreen");
		gm.loadingslider = Add<Slider> ("loadingslider", true, gm.LoadingScreen);
		gm.LoadingText = Add<Text> ("LoadingText", true, gm.LoadingScreen);

		gm.RefillAmmoPanel = Panel ("RefillAmmoPanel");
		Refill refill = gm.RefillAmmoPanel.AddComponent<Refill> ();
		refill.gm = gm;
		refill.totalcoins = Add<Text> ("totalcoins", true, gm.RefillAmmoPanel);
		// Both fields point at the same six Text objects, so a write through either shows in the
		// other.
		refill.BulletsLeftText = gm.BulleftsleftText = Many<Text> ("BulletsLeftText", 6, true, gm.RefillAmmoPanel);
		refill.RefillPanels = Many<Button> ("RefillPanels", 6, true, gm.RefillAmmoPanel);
		refill.NotEnoughCoins = Panel ("NotEnoughCoins", false, gm.RefillAmmoPanel);

		// With its holder inactive, TutorialScript is not woken at load. It wakes only when
		// SetActive switches the holder on, and its hint labels and pointers then follow their own
		// flags.
		gm.TutorialHolder = Obj ("TutorialHolder", false);
		TutorialScript tutorial = gm.TutorialHolder.AddComponent<TutorialScript> ();
		string[] hints = { "Swipe to look around.", "Use the pad to walk.", "Tap the sight to zoom.", "Tap to fire.",
			"Tap to swap weapons.", "Tap to crouch.", "Hold to run.", "Well done.", "Now kill the zombies." };
		tutorial.texts = hints.Select ((h, i) => Label ("texts" + i, h, false, gm.TutorialHolder).gameObject).ToArray ();
		// These buttons sit under CF rather than the tutorial holder, so they are active from the
		// start.
		tutorial.Cf2Controls = Objects (Many<Button> ("Cf2Controls", 7, true, gm.CF));
		tutorial.Pointers = Objects (Many<Image> ("Pointers", 7, false, gm.TutorialHolder));
		// Empty arrays, not null, so a loop over them simply does nothing.
		tutorial.Extras = new GameObject[0];
		tutorial.SoundsGuide = new AudioClip[0];
		tutorial.player = player;
		tutorial.VBody = fps.AddComponent<VisibleBody> ();
		tutorial.Inputs = fps.AddComponent<InputControl> ();
		tutorial.FpsWalker = fps.AddComponent<FPSRigidBodyWalker> ();
		tutorial.IronSightsComponent = fps.AddComponent<Ironsights> ();
		Label ("AmmoText(Clone)", "Ammo");

		// The truck's only waypoint is at (0, 0, 50), which is 50 units ahead of its start at the
		// origin.
		truckAi truck = Add<truckAi> ("Truck");
		truck.gameObject.tag = "truck";
		truck.gameObject.AddComponent<Rigidbody> ();
		truck.gameObject.AddComponent<Collider> ();
		truck.speed = 5;
		truck.target = new Transform[] { Obj ("Waypoint").transform };
		truck.target [0].position = new Vector3 (0, 0, 50);
		Add<colliding> ("Destination").gameObject.AddComponent<Collider> ();

		helicopter heli = Add<helicopter> ("Helicopter");
		heli.transform.position = new Vector3 (0, 0, 30);
		heli.HorizontalSpeed = 0.05f;
		heli.VerticalSpeed = 1;
		heli.Amplitude = 2;

		GameObject map = Obj ("InnerMap");
		// Adding a RectTransform removes the object's Transform. With the default pivot of 0.5, a
		// 200 by 150 rect has local corners from (-100, -75) to (100, 75).
		map.AddComponent<RectTransform> ().sizeDelta = new Vector2 (200, 150);
		map.AddComponent<Image> ();
		map.AddComponent<InnerMap> ();
		GameObject arrow = Obj ("MapArrow");
		// No size is set here, so the arrow's sizeDelta stays zero and all four corners fall on
		// its pivot.
		arrow.AddComponent<RectTransform> ();
		arrow.AddComponent<Image> ();
		arrow.AddComponent<MapArrow> ();
		GameObject markers = Obj ("MarkerGroup");
		markers.AddComponent<RectTransform> ().sizeDelta = new Vector2 (200, 150);
		markers.AddComponent<MarkerGroup> ();
	}
}
