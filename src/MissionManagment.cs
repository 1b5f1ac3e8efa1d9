/*
 * Drives a mission-select screen. Start reads the selected mission and the unlocked count from
 * PlayerPrefs, and the Next and Previous buttons call NextMission and PreviousMission to move
 * missionNo between 1 and that count. Update redraws the picture, title, description and reward
 * for the current mission every frame, and also writes that mission's EnemiesLeft, ObjectivesLeft
 * and RewardAmount to PlayerPrefs. StartMission saves the chosen number under "MissionNo" and
 * starts AsynchronousLoad, which shows the loading screen and tracks the scene load. Mission 7 is
 * held at SniperPanel unless weapon 6 is bought.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Sprites;

public class MissionManagment : MonoBehaviour{
	public Text[] Tips;
	public GameObject SniperPanel;
	public Image PicStory;
	public Sprite[] MissionsPics;
	public Button Next, Previous;
	public Text MissionDescription, RewardAmount, MissionNo, MissionTitle;
	/// <summary>
	/// The mission currently shown, kept within 1..NoOfMissionsUnlocked by NextMission and
	/// PreviousMission; Update's switch handles 1 to 10 and leaves the screen as it was for any
	/// other value.
	/// </summary>
	int missionNo = 1;
	int NoOfMissionsUnlocked = 1;
	public Text LoadingText;
	public GameObject LoadingScreen;
	public Slider loadingslider;

	void Start(){

		// All tips start hidden; DisplayTips shows them one at a time once a mission is started.
		for(int i =0;i<Tips.Length;i++){
			Tips [i].gameObject.SetActive (false);
		}
		MissionTitle.gameObject.SetActive (true);
		// Both keys default to 1, so a fresh save shows only mission 1 with both arrow buttons
		// disabled.
		missionNo = PlayerPrefs.GetInt ("MissionNo", 1);
		NoOfMissionsUnlocked = PlayerPrefs.GetInt ("NoOfMissionsUnlocked", 1);

	}
	/// <summary>
	/// MissionTitle is hidden and shown along with this component, so the title does not stay on
	/// screen while the panel is off.
	/// </summary>
	void OnDisable(){
		MissionTitle.gameObject.SetActive (false);
	}
	void OnEnable(){
		MissionTitle.gameObject.SetActive (true);
	}
	void Update(){
		Debug.Log (NoOfMissionsUnlocked);
		// Button states follow the position in the unlocked range: for mission 1 of 1 both are
		// off, for 5 of 5 only Previous is on, for 1 of 5 only Next is on, and for 3 of 5 both are
		// on.
		if (missionNo == 1 && NoOfMissionsUnlocked==1) {
			Next.interactable = false;
			Previous.interactable = false;
		} else if (missionNo == NoOfMissionsUnlocked) {
			Next.interactable = false;
			Previous.interactable = true;
		} else if (missionNo == 1) {
			Previous.interactable = false;
			Next.interactable = true;
		} else {
			Next.interactable = true;
			Previous.interactable = true;
		}
		MissionNo.text = ""+missionNo;
		// Each case uses MissionsPics[missionNo - 1], so the array needs ten sprites. The
		// PlayerPrefs values are rewritten every frame for the shown mission, so the ones in place
		// when StartMission loads the level belong to the selected mission.
		switch(missionNo){
		case 1:
			PicStory.sprite = MissionsPics [missionNo - 1];
			MissionDescription.text = "This is a tutorial Mission.";

			MissionTitle.text = "TUTORIAL";

			PlayerPrefs.SetInt ("EnemiesLeft", 5);
			PlayerPrefs.SetInt ("ObjectivesLeft", 0);
			PlayerPrefs.SetInt ("RewardAmount", 0);

			RewardAmount.text = "0";
			break;
		case 2:
			PicStory.sprite = MissionsPics [missionNo - 1];
			MissionDescription.text ="Zombie virus broke into\nyour village.You are a\nsoldier and your task is\nto save innocent lives\nfrom zombies.";

			MissionTitle.text = "THE BEGINNING";

			PlayerPrefs.SetInt ("EnemiesLeft", 5);
			PlayerPrefs.SetInt ("ObjectivesLeft", 0);
			PlayerPrefs.SetInt ("RewardAmount", 1000);

			RewardAmount.text = "1000";
			break;
		case 3:
			// While mission 3 is shown, weapon 1 is marked as bought under "WeaponBought1".
			PlayerPrefs.SetInt ("WeaponBought" + 1, 1);
			PicStory.sprite = MissionsPics [missionNo - 1];
			MissionDescription.text = "You Have Killed the first\ngroup of zombies. Now\nthere are more to come.\nKill them all.";

			MissionTitle.text = "ANOTHER WAVE";

			PlayerPrefs.SetInt ("EnemiesLeft", 5);
			PlayerPrefs.SetInt ("ObjectivesLeft", 0);
			PlayerPrefs.SetInt ("RewardAmount", 2500);

			RewardAmount.text = "2500";
			break;
		case 4:
			PicStory.sprite = MissionsPics [missionNo - 1];
			MissionDescription.text = "Zombies are not going to\nstop. Kill them all. Use\nExplosive Barrels to\nfight against groups\nof them.";

			MissionTitle.text = "FIGHT AGAINST GROUPS";

			PlayerPrefs.SetInt ("EnemiesLeft", 7);
			PlayerPrefs.SetInt ("ObjectivesLeft", 0);
			PlayerPrefs.SetInt ("RewardAmount", 5000);

			RewardAmount.text = "5000";
			break;
		case 5:
			PicStory.sprite = MissionsPics [missionNo - 1];
			MissionDescription.text = "Clear the road, kill\nthe zombies across the\nroad.";

			MissionTitle.text = "CLEARING THE ROAD";

			PlayerPrefs.SetInt ("EnemiesLeft", 8);
			PlayerPrefs.SetInt ("ObjectivesLeft", 0);
			PlayerPrefs.SetInt ("RewardAmount", 7500);

			RewardAmount.text = "7500";
			break;
		case 6:
			PicStory.sprite = MissionsPics [missionNo - 1];

			MissionTitle.text = "BOW AND ARROW";

			MissionDescription.text = "This time, you have to use\nyour archery skills to\nkill the zombies.";

			PlayerPrefs.SetInt ("EnemiesLeft", 7);
			PlayerPrefs.SetInt ("ObjectivesLeft", 0);
			PlayerPrefs.SetInt ("RewardAmount", 10000);

			RewardAmount.text = "10000";
			break;
		case 7:
			PicStory.sprite = MissionsPics [missionNo - 1];
			MissionDescription.text = "Save the Civilians life.\nSnipe down the zombies\nbefore they kill him.";

			MissionTitle.text = "CIVILIANS LIFE";

			PlayerPrefs.SetInt ("EnemiesLeft", 5);
			PlayerPrefs.SetInt ("ObjectivesLeft", 0);
			PlayerPrefs.SetInt ("RewardAmount", 12500);

			RewardAmount.text = "12500";
			break;
		case 8:
			PicStory.sprite = MissionsPics [missionNo - 1];
			MissionDescription.text = "Locate and Use your\nstealth skills to kill\nzombies.";

			MissionTitle.text = "SNEAKING AROUND";

			PlayerPrefs.SetInt ("EnemiesLeft", 7);
			PlayerPrefs.SetInt ("ObjectivesLeft", 0);
			PlayerPrefs.SetInt ("RewardAmount", 15000);

			RewardAmount.text = "15000";
			break;
		case 9:
			PicStory.sprite = MissionsPics [missionNo - 1];
			MissionDescription.text = "Clear the Village\naccompanied by zombies.";

			MissionTitle.text = "CLEARING THE TOWN";

			PlayerPrefs.SetInt ("EnemiesLeft", 18);
			PlayerPrefs.SetInt ("ObjectivesLeft", 0);
			PlayerPrefs.SetInt ("RewardAmount", 17500);

			RewardAmount.text = "17500";
			break;
		case 10:
			PicStory.sprite = MissionsPics [missionNo - 1];
			MissionDescription.text = "This is the end. Be a one\nman army and finish\nthem all. Don't forget to\nuse grenades to gain\nadvantage against\ntheir numbers.";

			MissionTitle.text = "THE END";

			PlayerPrefs.SetInt ("EnemiesLeft", 30);
			PlayerPrefs.SetInt ("ObjectivesLeft", 0);
			PlayerPrefs.SetInt ("RewardAmount", 20000);

			RewardAmount.text = "20000";
			break;
		
		}
	}
	public void NextMission(){
		// Stops at the unlocked count, so a locked mission can't be selected.
		if (missionNo < NoOfMissionsUnlocked) {
			missionNo = missionNo + 1;
		}
	}
	public void PreviousMission(){
		if (missionNo > 1) {
			missionNo = missionNo - 1;
		}
	}
	public void StartMission(){

		// Mission 7 needs weapon 6. Without it, SniperPanel is shown and no scene loads, though
		// MissionNo has already been saved.
		if (missionNo == 7) {
			PlayerPrefs.SetInt ("MissionNo", missionNo);
			if (PlayerPrefs.GetInt ("WeaponBought" + 6, 0) != 1) {
				SniperPanel.gameObject.SetActive (true);
			} else{
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen("Mission number " + missionNo + " playing");
				}
				StartCoroutine(AsynchronousLoad(1));
			}
		} else {
			PlayerPrefs.SetInt ("MissionNo", missionNo);
			// Missions 8 and 9 load build scene 2; every other mission loads scene 1.
			if (missionNo==8 || missionNo == 9) {
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen(" Night Mission number " + missionNo + " playing");
				}
				// Starts the tip rotation, which keeps rescheduling itself while the scene loads;
				// the mission 7 path shows no tips.
				Invoke ("DisplayTips", 0f);
				StartCoroutine(AsynchronousLoad(2));
			} else {
				
				if (GoogleAnalytics.instance) {
					GoogleAnalytics.instance.LogScreen("Mission number " + missionNo + " playing");
				}
				Invoke ("DisplayTips", 0f);
				StartCoroutine(AsynchronousLoad(1));
			}
		}
	}
	void DisplayTips(){
		// Reschedules itself first, so a new random tip appears every 5 seconds until this object
		// goes away with the old scene. Tips must hold at least one entry.
		Invoke ("DisplayTips", 5f);
		// Picks one index, shows that tip and hides the rest; the same tip can be picked twice in
		// a row.
		int p = Random.Range (0, Tips.Length);
		Tips [p].gameObject.SetActive (true);
		for (int i = 0; i < Tips.Length; i++) {
			if (p != i) {
				Tips [i].gameObject.SetActive (false);
			}
		}
	}
	IEnumerator AsynchronousLoad (int sceneIndex) {
		LoadingScreen.gameObject.SetActive (true);
		AsyncOperation ao = SceneManager.LoadSceneAsync(sceneIndex);
		while (!ao.isDone) {
			// Unity reports load progress only up to 0.9 before scene activation, so dividing by
			// 0.9 and clamping maps the load onto 0..1. For example, a raw 0.45 shows as 50%.
			float progress = Mathf.Clamp01 (ao.progress / 0.9f);
			Debug.Log ("Loading progress: " + (progress * 100) + "%");
			loadingslider.value = progress;
			LoadingText.text = Mathf.RoundToInt (progress * 100)+"%";
			// Yields once per frame so the slider and text update during the load; the loop ends
			// when the new scene replaces this one.
			yield return null;
		}
	}
}
