/*
 * Detaches from its parent, then follows and spins at the parent's position, and is destroyed once
 * the parent is gone. The first unlocked attacker to enter its trigger is marked locked and handed
 * to the parent's LockNearestAttack, and the radar then shrinks away.
 */
using UnityEngine;

public class Radar : MonoBehaviour {
	

	public GameObject parent;
	private bool deadStatus;
	private float deadSpeed;
	
	void Start () {
		name = "radar";
		deadSpeed = 0.5f;
		deadStatus = false;
		transform.parent = null;
	}
	// Update is called once per frame
	void Update () {
		
		if(Time.timeScale == 0)
			return;		
			
		if(parent == null){
			Destroy(gameObject);
			return;
		}
		if(deadStatus){
			// From scale 1 it drops to 0.5, then sits below 0.6 and is destroyed on the next
			// frame.
			if(transform.localScale.x > deadSpeed + 0.1f){
				transform.localScale = new Vector3(transform.localScale.x-deadSpeed, 1, transform.localScale.x-deadSpeed);
			}else{
				Destroy(gameObject);
			}
		}
		transform.position = parent.transform.position;
		transform.RotateAround(Vector3.up, 0.1f);
	}
			
	void OnTriggerEnter(Collider other){
		if(deadStatus)
			return;		
		if(other.tag == "attacker"){
			if(parent == null)
				return;
			Attacker tempAtt = other.GetComponent<Attacker>();
			if(tempAtt.isLocked)
				return;
			tempAtt.isLocked = true;
			parent.SendMessage("LockNearestAttack",other.gameObject);
			deadStatus = true;
		}
	}
}
