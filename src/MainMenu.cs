/*
 * Handles the main menu buttons. Start plays the splash sound, and the navigation buttons forward
 * to UIManager's static panel switches, which play their own click. The leaderboard button plays
 * its click here before showing the all-time leaderboard.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	// Use this for initialization
	void Start () {
		SendMessageUpwards("PlaySfx", "CG_Splash_PLUS_LevelStart");
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void BackHome(){
		UIManager.BackHome();
	}
	public void ToChapter(){
		UIManager.ToChapter();
	}
	public void ToLevelUp(){
		UIManager.ToLevelUp();
	}
	public void ToAbout(){
		UIManager.ToAbout();
	}
	public void ToHowToPlay(){
		UIManager.ToHowToPlay();
	}
	public void ToSettings(){
		UIManager.ToSettings();
	}

	public void ToGameCenter(){
		SendMessageUpwards("PlaySfx", "CG_Btn_Click");
		GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
	}
}
