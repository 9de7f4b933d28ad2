/*
 * Runs the sound and music toggles, backed by GLOBAL.isSound and GLOBAL.isMusic. Each On or Off
 * method sets its flag and swaps both buttons' sprites, so the active choice shows its tapped
 * look. Start replays the stored state through the same methods while start_key is false, so that
 * first pass plays no click and skips GLOBAL.MUSIC_Key.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

	public UIImageButton btnSoundOn;
	public UIImageButton btnSoundOff;

	public UIImageButton btnMusicOn;
	public UIImageButton btnMusicOff;

	/// <summary>
	/// Stays false only while Start syncs the buttons, which tells the toggle methods to skip the
	/// click and the music switch.
	/// </summary>
	bool start_key;

	// Use this for initialization
	void Start () {
		start_key = false;
		if(GLOBAL.isMusic){
			MusicOn();
		}
		else{
			MusicOff();
		}

		if(GLOBAL.isSound){
			SoundOn();
		}
		else{
			SoundOff();
		}
		start_key = true;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SoundOn(){
		GLOBAL.isSound = true;
		btnSoundOn.normalSprite = "Btn_on_tap";
		// The child sprite is set along with normalSprite, so the visible look changes at once
		// rather than waiting on the button.
		btnSoundOn.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_on_tap";

		btnSoundOff.normalSprite = "Btn_off";
		btnSoundOff.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_off";

		if(start_key){
			SendMessageUpwards("PlaySfx", "CG_Btn_Click");
		}
	}

	public void SoundOff(){
		GLOBAL.isSound = false;
		btnSoundOn.normalSprite = "Btn_on";
		btnSoundOn.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_on";
		
		btnSoundOff.normalSprite = "Btn_off_tap";
		btnSoundOff.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_off_tap";

		if(start_key){
			SendMessageUpwards("PlaySfx", "CG_Btn_Click");
		}
	}

	public void MusicOn(){
		GLOBAL.isMusic = true;
		if(start_key){
			// Only a user tap applies the music state; during Start the flag is already in effect,
			// so it is not re-applied.
			GLOBAL.MUSIC_Key(GLOBAL.isMusic);
			SendMessageUpwards("PlaySfx", "CG_Btn_Click");
		}

		btnMusicOn.normalSprite = "Btn_on_tap";
		btnMusicOn.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_on_tap";
		
		btnMusicOff.normalSprite = "Btn_off";
		btnMusicOff.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_off";
	}

	public void MusicOff(){
		GLOBAL.isMusic = false;
		if(start_key){
			GLOBAL.MUSIC_Key(GLOBAL.isMusic);
			SendMessageUpwards("PlaySfx", "CG_Btn_Click");
		}
		btnMusicOn.normalSprite = "Btn_on";
		btnMusicOn.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_on";
		
		btnMusicOff.normalSprite = "Btn_off_tap";
		btnMusicOff.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_off_tap";
	}

	public void BackHome(){
		UIManager.BackHome();
	}

	public void Credits(){
		UIManager.ToCredits();
	}
}
