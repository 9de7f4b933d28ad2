/*
 * Shows one of three tutorial captions. slideTo has the name and int argument of the message
 * SliderContent sends upward, and an index outside 0 to 2 leaves the text unchanged.
 */
using UnityEngine;

public class ProtectTheCore : MonoBehaviour {
	public UILabel msg;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void slideTo(int i){
		switch (i) {
		case 0:
			msg.text = "The Core is being attacked! Use your defenses to fight off the threats and protect the Core.";
			break;
		case 1:
			msg.text = "To deploy a defense, trace up the track from the Core to the Breach Point or incoming threat. Switch defenses by a simple tap.";
			break;
		case 2:
			msg.text = "Destroy all the Breach Points to complete the level. Earn bonus points by creating combos and beating the level under the time limit.";
			break;
		}
	}
}
