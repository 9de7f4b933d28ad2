using UnityEngine;

public class FlickerShadow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 30 degrees per frame, so the spin speed depends on frame rate.
		transform.Rotate(Vector3.up*30);
	}
}
