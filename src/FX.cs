using UnityEngine;

public class FX : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Lives exactly as long as its audio clip.
		Destroy(gameObject, audio.clip.length);
	}

}
