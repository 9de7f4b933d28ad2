/*
 * Keeps one UI panel at a time under a shared root. Start copies the scene's root and panel into
 * static fields and stores itself in self, so the static methods work only after Start has run.
 * Every To method goes through showPanel, which plays a click, destroys the old panel and
 * instantiates the named prefab from Resources. In the GUI scene, Start also picks the first
 * panel.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	public GameObject cur_root;
	public GameObject cur_panel;
	
	public static GameObject root;
	public static GameObject panel;
	public static int level = 1;

	public static int toChapterIndex;
	public static bool toChapterSelection;

	public AudioClip[] audioClips;

	private static UIManager self;
	
	void Awake(){
		// Runs before any Start: registers this AudioSource as the background music and applies a
		// muted setting at once.
		if(Application.loadedLevelName == "GUI"){
			GLOBAL.BG_MUSIC = gameObject.audio;
			if(!GLOBAL.isMusic){
				GLOBAL.MUSIC_Key(false);
			}

		}
	}

	// Use this for initialization
	void Start () {
		self = this;
		root = cur_root;
		panel = cur_panel;
		if(Application.loadedLevelName == "GUI"){
			// A completed level takes precedence. Otherwise a panel is chosen only when none was
			// assigned, and chapter selection wins when it was requested.
			if(GLOBAL.keyComplete == true){
				ToLevelComplete();
			}
			else if(cur_panel == null){
				if(toChapterSelection == true){
					// The flag is cleared so the request applies to one scene load only.
					toChapterSelection = false;
					ToChapter();
				}
				else{
					BackHome();
				}
			}
		}
	}

	public static void InGameUI(){
		distoryPanel();
	}
	
	public static void BackHome(){
		showPanel("Panel_MainMenu");
	}
	public static void ToChapter(){
		showPanel("Panel_ChapterSelection");
	}
	public static void ToAbout(){
		showPanel("Panel_About");
	}
	public static void ToLevelUp(){
		showPanel("Panel_LevelUp");
	}
	public static void ToSettings(){
		showPanel("Panel_Settings");
	}
	public static void ToHowToPlay(){
		showPanel("Panel_HowToPlay");
	}
	public static void ToLevel(){
		showPanel("Panel_LevelSelection");
	}
	public static void ToLevelComplete(){
		showPanel("Panel_LevelComplete");
	}
	public static void ToLevelLoader(){
		GLOBAL.isGameRealStart = false;
		showPanel("Panel_LevelLoader");
	}

	public static void distoryPanel(){
		if(panel){
			Destroy(panel);
		}
		panel = null;
		Resources.UnloadUnusedAssets();
	}

	public static void ToCredits(){
		showPanel("Panel_Credits");
	}
	public static void ToGameEnd(){
		showPanel("Panel_GameEnd");
	}
	public static void ToProtectCore(){
		showPanel("Panel_ProtectTheCore");
	}
	public static void ToGameTips(){
		showPanel("Panel_GameTips");
	}

	public static void showPanel(string name){
		self.PlaySfx("CG_Btn_Click");
		if(panel){
			Destroy(panel);
		}
		panel = (GameObject)Instantiate(Resources.Load("GUI/Prefabs/" + name));
		// After parenting, the position and scale are reset so the panel sits at the root's origin
		// at scale 1.
		panel.transform.parent = root.transform;
		panel.transform.localPosition = Vector3.zero;
		panel.transform.localScale = Vector3.one;
		// Runs after the old panel is destroyed so its assets can be freed.
		Resources.UnloadUnusedAssets();
	}

	public void BGMon(){
		audio.Play();
	}
	public void BGMoff(){
		audio.Stop();
	}
	/// <summary>
	/// Plays the first clip whose name matches; an unknown name plays nothing, and no clip plays
	/// while sound is off.
	/// </summary>
	public void PlaySfx(string name){
		if(!GLOBAL.isSound){
			return;
		}
		foreach(AudioClip ac in audioClips){
			if(ac.name == name){
				audio.PlayOneShot(ac);
				break;
			}
		}
	}
	public void BTN_replay(){
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("level" + GLOBAL.curLevel);
	}
	public void BTN_continue(){
		// Acts only when the current level has been passed. Level 30 ends the game, and levels 5,
		// 10 through 25 return to chapter selection. Otherwise, for example, level 7 loads
		// "level8".
		Resources.UnloadUnusedAssets();
		// check passed level
		if(GLOBAL.curLevel <= GLOBAL.passedLevel){
			if(GLOBAL.curLevel == 30){
				ToGameEnd();
			}
			else{
				if(GLOBAL.curLevel % 5 == 0){
					ToChapter();
				}
				else{
					GLOBAL.curLevel++;
					Application.LoadLevel("level" + GLOBAL.curLevel);
				}
			}
		}
	}
}
