using UnityEngine;
using System.Collections;

public class Firewall : MonoBehaviour {
	public  static int index = 0;
	public static ArrayList efs;
	// Use this for initialization
	void Start () {
		// The list and index are static, so they are reset per scene. Effects that aren't found are
		// skipped, so Count may be below 5.
		efs = new ArrayList();
		index = 0;
		AddList(GameObject.Find("CollionEffects/collisionEffect0"));
		AddList(GameObject.Find("CollionEffects/collisionEffect1"));
		AddList(GameObject.Find("CollionEffects/collisionEffect2"));
		AddList(GameObject.Find("CollionEffects/collisionEffect3"));
		AddList(GameObject.Find("CollionEffects/collisionEffect4"));
	}
	
	void AddList(GameObject obj){
		if(obj){
			efs.Add(obj);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	public static void GotoNext(Transform obj){
		// Hands out effects round-robin, so repeated hits reuse the oldest one. The list must hold
		// at least one effect.
		GameObject g = (GameObject)efs[index];
		g.GetComponent<Follow>().SendMessage("GoFire", obj);
		index ++;
		if(index >= efs.Count){
			index = 0;
		}
	}
}
