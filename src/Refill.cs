/*
 * Shows the coin balance and the ammo of each owned weapon, and sells ammo for coins. Update
 * rereads coins from PlayerPrefs every frame and fills one text and one button per weapon slot.
 * buyAmmo spends from that cached value, saves the new balance, clears GameManager.IsRefill and
 * adds ammo to the weapon's WeaponBehavior. A finished rewarded ad adds 2000 coins in PlayerPrefs,
 * which Update then shows.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class Refill : MonoBehaviour {
	public Text[] BulletsLeftText;
	public Button[] RefillPanels;
	public GameManager gm;
	/// <summary>
	/// Cached balance refreshed in Update; buyAmmo relies on the value read on the last frame.
	/// </summary>
	int coins;
	public GameObject NotEnoughCoins;
	public Text totalcoins;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		coins = PlayerPrefs.GetInt (Inventory.CoinsCountKey,0);
		totalcoins.text = "" + coins;
		// Covers the first gm.Guns.Length - 3 guns, so BulletsLeftText and RefillPanels need that
		// many entries. Slot i matches the key "WeaponBought" + (i + 1); for example, slot 0
		// checks "WeaponBought1".
		for(int i =0;i<gm.Guns.Length -3;i++){
			if(PlayerPrefs.GetInt("WeaponBought"+(i+1),0)==1){
				BulletsLeftText [i].text = "" + gm.Guns [i].GetComponent<WeaponBehavior> ().ammo;
				print( gm.Guns [i].GetComponent<WeaponBehavior> ().ammo);
				print (i);
				RefillPanels [i].interactable = true;
			}else{
				BulletsLeftText[i].text = "N/A";
				RefillPanels [i].interactable = false;
			}
		}

	}
	/// <summary>
	/// weaponId is 1-based and indexes gm.Guns[weaponId - 1]; ids outside 1..6 do nothing. Price
	/// and amount per id: 1 costs 2000 for 50, 2 costs 7500 for 50, 3 costs 5500 for 500, 4 and 5
	/// cost 10000 for 500, and 6 costs 20000 for 10.
	/// </summary>
	public void buyAmmo(int weaponId){
		switch(weaponId){
		case 1:
			if (coins>=2000){
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen("Pistol Ammo buyed ");
				}
			coins -= 2000;
			PlayerPrefs.SetInt (Inventory.CoinsCountKey, coins);
			GameManager.IsRefill = false;
				gm.Guns [weaponId-1].GetComponent<WeaponBehavior>().ammo += 50;
			}else{
				// No coins are spent; only the NotEnoughCoins notice is shown.
				NotEnoughCoins.gameObject.SetActive (true);
			}
			break;
		case 2:
			if (coins>=7500){
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen("Shotgun Ammo buyed ");
				}
				GameManager.IsRefill = false;
			coins -= 7500;
			PlayerPrefs.SetInt (Inventory.CoinsCountKey, coins);
				gm.Guns [weaponId-1].GetComponent<WeaponBehavior>().ammo += 50;
			}else{
				NotEnoughCoins.gameObject.SetActive (true);
			}
			break;
		case 3:
			if (coins>=5500){
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen("Mp5 Ammo buyed ");
				}
				GameManager.IsRefill = false;
			coins -= 5500;
			PlayerPrefs.SetInt (Inventory.CoinsCountKey, coins);
				gm.Guns [weaponId-1].GetComponent<WeaponBehavior>().ammo += 500;
			}else{
				NotEnoughCoins.gameObject.SetActive (true);
			}
			break;
		case 4:
			if (coins>=10000){
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen("Ak47 Ammo buyed ");
				}
				GameManager.IsRefill = false;
			coins -= 10000;
			PlayerPrefs.SetInt (Inventory.CoinsCountKey, coins);
				gm.Guns [weaponId-1].GetComponent<WeaponBehavior>().ammo += 500;
			}else{
				NotEnoughCoins.gameObject.SetActive (true);
			}
			break;
		case 5:
			if (coins>=10000){
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen("m4 Ammo buyed ");
				}
				GameManager.IsRefill = false;
			coins -= 10000;
			PlayerPrefs.SetInt (Inventory.CoinsCountKey, coins);
				gm.Guns [weaponId-1].GetComponent<WeaponBehavior>().ammo += 500;
			}else{
				NotEnoughCoins.gameObject.SetActive (true);
			}
			break;
		case 6:
			if (coins>=20000){
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen("Sniper Ammo buyed ");
				}
				GameManager.IsRefill = false;
			coins -= 20000;
			PlayerPrefs.SetInt (Inventory.CoinsCountKey, coins);
				gm.Guns [weaponId-1].GetComponent<WeaponBehavior>().ammo += 10;
			}else{
				NotEnoughCoins.gameObject.SetActive (true);
			}
			break;
		}
	}
	public void ShowUnityAd(string zone = "rewardedVideo"){

		ShowOptions options = new ShowOptions();
		options.resultCallback =  AdCallbackhanler;

		// Shows the ad only when the zone is ready and the SDK is initialized; otherwise nothing
		// happens and no callback runs.
		if (Advertisement.IsReady (zone) && Advertisement.isInitialized) {
			Advertisement.Show (zone, options);
			Advertisement.Initialize ("YOUR_UNITY_GAME_ID", false);
		}
	}

	void AdCallbackhanler(ShowResult optionsResult){
		switch(optionsResult){
		case ShowResult.Finished:
				// Adds to the stored balance rather than the cached coins field; Update picks up
				// the new total on the next frame.
				PlayerPrefs.SetInt(Inventory.CoinsCountKey,PlayerPrefs.GetInt(Inventory.CoinsCountKey,0)+2000);
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad Skipped");
			break;
		case ShowResult.Failed:
			Debug.Log ("Ad failed");
			break;
		}
	}

}
