/*
 * Moves the truck's rigidbody toward target[current] each frame until it arrives or
 * ReachedDestination is set, then makes it kinematic.
 */
using UnityEngine;

public class truckAi : MonoBehaviour {
	public static bool ReachedDestination = false;

	public Transform[] target;
	public float speed;
	int current;

	void Start()
	{
		// Static fields outlive scene loads, so the flag is cleared here.
		ReachedDestination =false;
	}
	// Update is called once per frame
	void Update () {
		if (ReachedDestination != true) {
			if (transform.position != target [current].position) {
				Vector3 p = Vector3.MoveTowards (transform.position, target [current].position, speed * Time.deltaTime);
				GetComponent<Rigidbody> ().MovePosition (p);
			} else {
				GetComponent<Rigidbody> ().isKinematic = true;
			}
		} else {
			GetComponent<Rigidbody> ().isKinematic = true;
		}
	}
}
