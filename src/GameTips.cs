/*
 * Holds a label that slideTo fills with one of four fixed tip texts by index. An index outside 0
 * to 3 leaves the label as it was.
 */
using UnityEngine;

public class GameTips : MonoBehaviour {
	public UILabel msg;
	public GameTips(){}

	void Start () {
	
	}

	void Update () {
	
	}

	private void slideTo (int i) {
		switch (i) {
			case 0:
				msg.text = "Each defense has its own unique qualities. Use the correct combination and timing of defenses to eliminate the threats.";
				break;
			case 1:
				msg.text = "The longer you trace on the track, the longer the defense will travel.";
				break;
			case 2:
				msg.text = "Increase your strength by upgrading your line of defense! Visit the Level Up! section to find out how.";
				break;
			case 3:
				msg.text = "For tips on how to fight cybercrime in the real world, check out the latest Selsarex products.";
				break;
		}
	}

}
