/*
 * Unless triggered is set, aims this object at a target and tells each active child's TextureScale
 * to fire.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
	public bool triggered;
	void GoFire (Transform other){
		if(triggered == false){
			gameObject.transform.LookAt(other);
			foreach(Transform child in transform){
				if(child.gameObject.active){
					child.GetComponent<TextureScale>().SendMessage("Fire");
				}
			}
		}
	}
}
