/*
 * Ten seconds after starting, sends IncreaseEnemyRate to ancestors, then destroys its object.
 */
using UnityEngine;

public class PBEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("destroy", 10.0f);
	}
	
	private void destroy(){
		SendMessageUpwards("IncreaseEnemyRate");
		Destroy(gameObject);
	}
}
