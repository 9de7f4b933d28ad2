/*
 * Sends the user back to a screen chosen by backLevel, either when this object is clicked or, on
 * Android, when Escape is held. Both paths use the same switch: 0 home, 1 how-to-play, 2 home or
 * in-game UI, 3 settings.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {
	public int backLevel = 0;
	
	private int delay_number ;
	
	// Use this for initialization
	void Start () {
		delay_number = 0;
		UIEventListener.Get (this.gameObject).onClick += onClick;
	}
	
	// Update is called once per frame
	void Update () {
		// delay_number is 0 after Start, so the Escape check first runs on the twelfth Update,
		// when the value has reached 11. A key still held from the previous screen is ignored
		// until then.
		if( delay_number > 10)
			checkTouchBack ();
		
		delay_number ++;
	}

	void checkTouchBack(){
		// GetKey is true on every frame the key is held, so the navigation call repeats each frame
		// until release. Any backLevel outside 0 to 3 does nothing.
		if( Application.platform == RuntimePlatform.Android && Input.GetKey (KeyCode.Escape) ) {
			switch ( backLevel ) {
				case 0: 
					UIManager.BackHome();
					break;
				case 1: 
					UIManager.ToHowToPlay();
					break;
				case 2:
					if( Application.loadedLevelName == "GUI" )
						UIManager.BackHome();
					else
						UIManager.InGameUI();
					break;
				case 3:
					UIManager.ToSettings();
					break;
			}
		}
	}
	
	void onClick (GameObject go) {
		switch ( backLevel ) {
			case 0: 
				UIManager.BackHome();
				break;
			case 1: 
				UIManager.ToHowToPlay();
				break;
			case 2:
				// Level 2 goes home when the GUI scene is loaded and to the in-game UI in any
				// other scene.
				if( Application.loadedLevelName == "GUI" )
					UIManager.BackHome();
				else
					UIManager.InGameUI();
				break;
			case 3:
				UIManager.ToSettings();
				break;
			}
	}
}
