/*
 * Runs the mission 1 tutorial when GameManager.IsTutorial is set. Start shows the first control
 * and pointer and hides the rest, and Update watches player input. The first use of each control
 * advances to the next pointer, hint text and control after a delay. The steps are turn, walk,
 * zoom, fire, swap, crouch and sprint; after sprinting, Disable and ZombieKilltext show and then
 * hide a closing hint.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	public FPSPlayer player;
	public GameObject[] texts;
	public GameObject[] Cf2Controls, Pointers, Extras;
	public AudioClip[] SoundsGuide;
	GameObject AmmoText;
	public VisibleBody VBody;
	public InputControl Inputs;
	public FPSRigidBodyWalker FpsWalker;
	public Ironsights IronSightsComponent;
	/// <summary>
	/// controlId indexes Cf2Controls and PointerId indexes Pointers and texts; both only increase.
	/// </summary>
	int controlId, PointerId;
	/// <summary>
	/// One flag per step, so each step advances the tutorial only once.
	/// </summary>
	bool TouchToggle, walkToggle, ZoomToggle, FireToggle, SwapToggle, CrouchToggle,RunToggle;
	// Use this for initialization
	void Start () {
		texts[0].gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("MissionNo", 1) == 1 && GameManager.IsTutorial) {
			AmmoText = GameObject.Find ("AmmoText(Clone)");
			Invoke ("DisableText", 3f);
			// Leaves only Cf2Controls[0] and Pointers[0] visible; Pointers needs at least as many
			// entries as Cf2Controls.
			for (int i = 0; i < Cf2Controls.Length - 1; i++) {
				Cf2Controls [i + 1].gameObject.SetActive (false);
				if (i == 0) {
					Pointers [i].gameObject.SetActive (true);
				}
				Pointers [i + 1].gameObject.SetActive (false);
			}
			
		}

	}
	void DisableText(){
		AmmoText.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt ("MissionNo", 1) == 1 && GameManager.IsTutorial) {
			// The else-if chain lets at most one step trigger per frame. The turn step fires once
			// smoothedTurn passes ±0.4; for example, 0.5 triggers it.
			if ((VBody.smoothedTurn > 0.4f || VBody.smoothedTurn < -0.4f) && !TouchToggle) {
				TouchToggle = true;
				Invoke ("DisablePointers", 3f);
				Invoke ("EnableNextControl", 3f);
			} else if ((Mathf.Abs (FpsWalker.inputY) > 0.1f || Mathf.Abs (FpsWalker.inputY) < -0.1f) && !walkToggle) {
				walkToggle = true;
				Invoke ("DisablePointers", 2f);
				Invoke ("EnableNextControl", 2f);
			} else if ((Inputs.zoomPress || Inputs.zoomHold) && !ZoomToggle) {
				ZoomToggle = true;
				Invoke ("DisablePointers", 2f);
				Invoke ("EnableNextControl", 2f);
			} else if ((Inputs.firePress || Inputs.fireHold) && !FireToggle) {
				FireToggle = true;
				Invoke ("DisablePointers", 2f);
				Invoke ("EnableNextControl", 2f);
			} else if (Inputs.selectNextPress && !SwapToggle) {
				SwapToggle = true;
				Invoke ("DisablePointers", 2f);
				Invoke ("EnableNextControl", 2f);
			} else if (Inputs.crouchHold && !CrouchToggle) {
				CrouchToggle = true;
				Invoke ("DisablePointers", 2f);
				Invoke ("EnableNextControl", 2f);
			} else if (Inputs.sprintHold && !RunToggle) {
				RunToggle = true;
				Invoke ("DisablePointers", 2f);
				Invoke ("EnableNextControl", 2f);
			}
		}
	}
	void DisablePointers(){
		// Hides the current pointer, advances PointerId, then hides the previous hint text and
		// shows texts[PointerId], so texts and Pointers advance together.
		Pointers [PointerId].gameObject.SetActive (false);
		PointerId++;
		for (int i = 0; i < Pointers.Length; i++) {
			texts [PointerId-1].gameObject.SetActive (false);
			texts [PointerId].gameObject.SetActive (true);
		}
	}
	void EnableNextControl(){
		// RunToggle marks the last step, so instead of showing another control, the closing hint
		// is scheduled 5 seconds later.
		if (RunToggle) {
			Invoke ("Disable", 5f);
		} else {
			controlId++;
			Cf2Controls [controlId].gameObject.SetActive (true);
			Pointers [PointerId].gameObject.SetActive (true);
		}

	}
	public void Disable(){
		// Swaps texts[7] for texts[8] and hides it 5 seconds later; texts needs at least nine
		// entries.
		texts [7].gameObject.SetActive (false);
		texts [8].gameObject.SetActive (true);
		Invoke ("ZombieKilltext", 5f);
	}
	public void ZombieKilltext(){
		texts [8].gameObject.SetActive (false);
	}
}
