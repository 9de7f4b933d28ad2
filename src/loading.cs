/*
 * Runs the startup splash. Start restores the passed level from PlayerPrefs, clearing all prefs
 * when passed_level is missing, and resets the completion, sound and music flags. It marks desktop
 * runs as debug, then the anim coroutine fades through the loading sprites and loads the GUI scene
 * after 6 seconds of waits.
 */
using UnityEngine;
using System.Collections;

public class loading : MonoBehaviour {

	public UISprite sprite;

	// Use this for initialization
	void Start () {
		// A missing key is treated as a first run, so any other stored values are wiped.
		if(PlayerPrefs.HasKey("passed_level") == false){
			GLOBAL.passedLevel = 0;
			PlayerPrefs.DeleteAll();
		}
		else{
			GLOBAL.passedLevel = PlayerPrefs.GetInt("passed_level");
		}
		GLOBAL.CheckAndLoginGameCenter();
		GLOBAL.keyComplete = false;
		GLOBAL.isSound = true;
		GLOBAL.isMusic = true;
		
		check_platform();

		StartCoroutine("anim");
	}
	
	// Update is called once per frame
	void Update () {
		GLOBAL.CheckScreenOrientation();
	}

	void check_platform(){
		if(SystemInfo.deviceType == DeviceType.Desktop){
			GLOBAL.isDebug = true;
		}
		else{
			GLOBAL.isDebug = false;
		}
	}

	/// <summary>
	/// Waits of 1, 2, 1 and 2 seconds add up to 6 seconds before GUI loads.
	/// </summary>
	IEnumerator anim(){
		TweenColor.Begin(sprite.gameObject, 1, Color.clear);
		yield return new WaitForSeconds(1);
		sprite.spriteName = "Loading2";
		TweenColor.Begin(sprite.gameObject, 1, Color.white);
		yield return new WaitForSeconds(2);
		TweenColor.Begin(sprite.gameObject, 1, Color.clear);
		yield return new WaitForSeconds(1);
		sprite.spriteName = "Loading3";
		TweenColor.Begin(sprite.gameObject, 1, Color.white);
		yield return new WaitForSeconds(2);
		Application.LoadLevel("GUI");
	}
}
