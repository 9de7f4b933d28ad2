/*
 * Moves this object to local position (0, -33, 0) on Android_Other devices.
 */
using UnityEngine;

public class AnchorTop : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if(GLOBAL.androidDeviceType == AndroidDeviceType.Android_Other){
			
			transform.localPosition=-Vector3.up*33;
		}
	}
}
