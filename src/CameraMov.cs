/*
 * Runs the main menu: which panels show, the sound toggle, and buying or entering survival mode.
 * Survival ownership, the coin balance and the mute flag are kept in PlayerPrefs. The static
 * IsStory and IsSurvival flags carry the menu's choice into the gameplay scene. BuyCheck shows the
 * purchase panel to non-owners and sends owners through BuySurvivalMode.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class CameraMov : MonoBehaviour {

	public GameObject ModePanel, buypanel, Menu, TopMenu, backtomenu, WeaponProperties, MainWeapons, WeaponsMenu, NotEnoughCoins;
	public int SurvivalModePrice;
	/// <summary>
	/// Set true by GameManager.NextMission before it loads scene 0, so Start skips the main menu
	/// and opens weapon selection directly.
	/// </summary>
	public static bool IsStory = false;
	private int music;
	public static int Survival;
	/// <summary>
	/// Read by GameManager.Start to choose between survival setup and numbered mission setup.
	/// </summary>
	public static bool IsSurvival;
	public GameObject SoundOn, SoundOff;

	// Use this for initialization
	void Start () {
		
		if(IsStory) {
			Menu.gameObject.SetActive(false);
			WeaponsMenu.gameObject.SetActive(true);
			MainWeapons.gameObject.SetActive(true);
			TopMenu.gameObject.SetActive(true);
			WeaponProperties.gameObject.SetActive(true);
			backtomenu.gameObject.SetActive(true);
			ModePanel.gameObject.SetActive(false);
		}

		if(Advertisement.isSupported){
			Advertisement.Initialize ("YOUR_MENU_UNITY_ADS_GAME_ID", false);
		}
	}

	public void Rateus(string link){
		Application.OpenURL (link);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ToggleSound()
	{
		// The "music" key is 0 for audible and 1 for muted, and GameManager.Start reads the same
		// key. Each call flips the stored value and swaps the on and off icons.
		music = PlayerPrefs.GetInt ("music", 0);
		if (music == 0) {
			AudioListener.volume = 0f;
			SoundOn.SetActive (false);
			SoundOff.SetActive (true);
			PlayerPrefs.SetInt ("music", 1);
		} else {
			AudioListener.volume = 1f;

			SoundOn.SetActive (true);
			SoundOff.SetActive (false);
			PlayerPrefs.SetInt ("music", 0);
		}
	}

	public void BuyCheck()
	{
		// Owners skip the purchase panel and go straight into survival, with no coins taken.
		if (PlayerPrefs.GetInt ("Survival", 0) != 1) {
			buypanel.gameObject.SetActive (true);
		} else {
			BuySurvivalMode ();
		}
	}
	public void BuySurvivalMode()
	{
		// A player who already owns survival falls through to the next branch, so they are never
		// charged twice.
		if (PlayerPrefs.GetInt ("Survival", 0) != 1 && PlayerPrefs.GetInt ("CoinsCount", 0) >= SurvivalModePrice) {
			IsSurvival = true;
			// With 1200 coins and a price of 1000, 200 is stored.
			int temp = PlayerPrefs.GetInt ("CoinsCount", 0) - SurvivalModePrice;
			PlayerPrefs.SetInt ("Survival", 1);
			PlayerPrefs.SetInt ("CoinsCount", temp);
			ModePanel.gameObject.SetActive (false);
			Menu.gameObject.SetActive (false);
			WeaponsMenu.gameObject.SetActive (true);
			MainWeapons.gameObject.SetActive (true);
			TopMenu.gameObject.SetActive (true);
			WeaponProperties.gameObject.SetActive (true);
			backtomenu.gameObject.SetActive (true);
		}  else if (PlayerPrefs.GetInt ("Survival", 0) == 1) {
			IsSurvival = true;
			Menu.gameObject.SetActive (false);
			WeaponsMenu.gameObject.SetActive (true);
			MainWeapons.gameObject.SetActive (true);
			TopMenu.gameObject.SetActive (true);
			WeaponProperties.gameObject.SetActive (true);
			backtomenu.gameObject.SetActive (true);
			ModePanel.gameObject.SetActive (false);
		} else {
			// Not owned and short of coins, so the flag is cleared and survival does not start in
			// the next scene.
			IsSurvival = false;
			NotEnoughCoins.gameObject.SetActive (true);
		}
	}

	public void SurvivalNo()
	{
		IsSurvival = false;
	}

	public void SurvivalYes()
	{
		IsSurvival = true;
	}
}
