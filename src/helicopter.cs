using UnityEngine;

public class helicopter : MonoBehaviour {
	public float HorizontalSpeed;
	public float VerticalSpeed ;
	public float Amplitude;

	public Vector3 tempPos ;
	// Use this for initialization
	void Start () {
		tempPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Added once per frame, not scaled by deltaTime, so the drift depends on frame rate.
		tempPos.x += HorizontalSpeed;
		// Y is set absolutely, swinging between -Amplitude and Amplitude, not around the start
		// height.
		tempPos.y = Mathf.Sin (Time.realtimeSinceStartup * VerticalSpeed) * Amplitude;
		transform.position = tempPos;
	}
}
