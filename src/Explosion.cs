/*
 * Destroys the effect after timer seconds, or once CPU health reaches zero.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	public float timer;
	
	void Start () {
		Destroy(gameObject, timer);
	}
	
	void Update () {
		if (GLOBAL.cpuHealth <= 0) {
			Destroy (gameObject);
		}
	}
}
