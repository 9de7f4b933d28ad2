/*
 * Runs the in-game overlay. After the intro, each frame shows the level time, a padded score and a
 * time bar tied to GLOBAL.level_time_total against 120 seconds, with flashes at 60, 30 and 10.
 * pause freezes time and shows the menu. The restart, music, sound and quit handlers highlight one
 * button through redBtn and open one box through showBox. showBots pauses the game to show bot
 * panels from a stack one at a time, and play moves through them until resume runs.
 */
using UnityEngine;

public class InGame : MonoBehaviour {

	public GameObject uiBtns;

	public UISprite btn_resume;
	public UISprite btn_restart;
	public UISprite btn_howtoplay;
	public UISprite btn_music;
	public UISprite btn_sound;
	public UISprite btn_quit;

	public GameObject box_quit;
	public GameObject box_restart;
	public GameObject box_music;
	public GameObject box_sound;
	public GameObject playBtn;
	public GameObject black;
	public GameObject prize;

	public UILabel time;
	public UILabel score;

	public UIFilledSprite timeBar;
	public UIImageButton quiYesBtn;
	public UISprite combo;
	public UISprite timerFlash;
	public UILabel purchasedText;
	public UIImageButton btnSoundOn;
	public UIImageButton btnSoundOff;
	public UIImageButton btnMusicOn;
	public UIImageButton btnMusicOff;
	/// <summary>
	/// Names of bot panels still to show. showBots replaces it with the caller's stack, and play
	/// pops one name per press.
	/// </summary>
	System.Collections.Stack botsName = new System.Collections.Stack();
	private GameObject curr_box;
	private GameObject cur_content;
	private UISprite curr_btn;

	/// <summary>
	/// Set each frame to 1 - level_time_total/120: 0 at 120 seconds, 1 at 0.
	/// </summary>
	private float k ;
	/// <summary>
	/// Starts at 0 and fills the time bar over half a second before the bar follows the time.
	/// </summary>
	private float fillAmount;
	/// <summary>
	/// Flashes left in the current countdown sequence. While it is nonzero, the time thresholds
	/// cannot start a new sequence.
	/// </summary>
	private int flashTimes;
	private int comboNum;
	/// <summary>
	/// While true, resume leaves the game paused.
	/// </summary>
	private bool botShowing;
	/// <summary>
	/// Kept false while music() sets the buttons to match GLOBAL.isMusic, so that step does not
	/// call GLOBAL.MUSIC_Key. It is true afterwards.
	/// </summary>
	bool start_key = false;
	
	/// <summary>
	/// Combo level now recorded: 0 before any combo, 1 after a reset.
	/// </summary>
	int show_combo_int = 0 ;
	
	public static InGame ingame_self;

	void Start () {
		ingame_self = this ;
		// resume plays its click sound only once more than one second has passed since the level
		// loaded.
		resume ();
	}
		
	
	void OnEnable () {
		box_quit.SetActiveRecursively(false);
		box_restart.SetActiveRecursively(false);
		box_music.SetActiveRecursively(false);
		box_sound.SetActiveRecursively(false);
		playBtn.SetActiveRecursively(false);
	}
	
	void Update () {
		
		// Keys A to F run sample calls before the intro check. A queues three bot names, B to E
		// show combos 1, 3, 4 and 5, and F shows an earned-bots banner.
		if ( Input.GetKeyDown( KeyCode.A )){
			System.Collections.Stack sta = new System.Collections.Stack();
			sta.Push("Attacker_BlendedBlitz");
			sta.Push("Defender_Reboot");
			sta.Push("Defender_PortBlocking");
			showBots( sta );
			print("show fake bots");
		}
		
		if ( Input.GetKeyDown( KeyCode.B )){
			showCombo( 1 );
		}
		
		if ( Input.GetKeyDown( KeyCode.C )){
			showCombo( 3 );
		}

		if ( Input.GetKeyDown( KeyCode.D )){
			showCombo( 4 );
		}

		if ( Input.GetKeyDown( KeyCode.E )){
			showCombo( 5 );
		}
		if ( Input.GetKeyDown( KeyCode.F )){
			showEarnedBots( "PING", 40 );
		}

		// Nothing below runs until GLOBAL.isFinishAni_intro is set.
		if( !GLOBAL.isFinishAni_intro )
			return;

		// The time is cast to whole seconds before dividing. For example, 95.7 becomes 95, shown
		// as 01:35.
		int min = (int) GLOBAL.level_time_total / 60 ;
		int sec = (int) GLOBAL.level_time_total % 60 ;

		time.text =  string.Format("{0:00}",min) + ":" + string.Format("{0:00}",sec) ;

		score.text = ScoreUpdate( GLOBAL.preScore ) ;

		// At 90 seconds k is 0.25, so the bar shows 0.75. In the first half second fillAmount
		// rises by twice deltaTime per frame; after that the bar shows 1 - k.
		k = 1 - (GLOBAL.level_time_total / 120);
		if( fillAmount < 1 ) {
			fillAmount += Time.deltaTime * 2 ; 
			timeBar.fillAmount = fillAmount;
		} else {
			timeBar.fillAmount = 1 - k;
		}

		// The colour blends from light blue to yellow over the first half of k, then from yellow
		// to red. Color.Lerp clamps, so k outside 0 to 1 stays at the end colours.
		if(k < 0.5f) {
			timeBar.color = Color.Lerp (new Color( 0 , 0.5f, 1f , 1f), Color.yellow, k / 0.5f);
		} else {
			timeBar.color = Color.Lerp (Color.yellow, Color.red, (k - 0.5f) / 0.5f );
		}

		// A threshold starts flashes only when none are running. The first timerflash call drops
		// flashTimes to 2 or 10 at once, so later frames in the same second do not start the
		// sequence again. 3 gives three flashes one second apart, and 11 gives eleven.
		if(( int )GLOBAL.level_time_total == 60 && flashTimes == 0) {
			flashTimes = 3;
			timerflash ();
		}
		if(( int )GLOBAL.level_time_total == 30 && flashTimes == 0) {
			flashTimes = 3;
			timerflash ();
		}
		if(( int )GLOBAL.level_time_total == 10 && flashTimes == 0) {
			flashTimes = 11;
			timerflash ();
		}
	}

	/// <summary>
	/// Pads the score to nine digits as 000,000,000 and wraps the leading padding in the colour
	/// tags [493f3b] and [-]. updata counts the padding characters, plus one for each comma passed.
	/// For example, 12345 has 5 digits, so updata goes from 4 to 5 and the result is
	/// [493f3b]000,0[-]12,345. A score longer than nine characters gives an empty string.
	/// </summary>
	string ScoreUpdate( int n) {
		string str = n + string.Empty;
		if ( str.Length > 9 ) {
			return string.Empty;
		}
		int updata = 9 - str.Length;
		if ( updata >= 3 )
			updata ++;
		if ( updata >= 7 )
			updata ++;
		string tmp = string.Format("{0:000,000,000}",n);
		tmp = tmp.Insert( updata , "[-]");
		tmp = tmp.Insert( 0 , "[493f3b]");
		return tmp;
	}

	/// <summary>
	/// Freezes game time, shows the dim layer and menu buttons, and removes any button highlight.
	/// </summary>
	private void pause () {
		Time.timeScale = 0 ;
		black.active = true;
		uiBtns.SetActiveRecursively (true);
		redBtn (null);
	}

	/// <summary>
	/// While bot panels are showing, only the sound may play and the game stays paused. play calls
	/// this again after the last panel.
	/// </summary>
	public void resume () {
		if ( Time.timeSinceLevelLoad > 1 )
			SendMessageUpwards ("PlaySfx", "CG_Btn_Back_Click");	
		
		if ( !botShowing) {
			Time.timeScale = 1;
			black.active = false;
			uiBtns.SetActiveRecursively (false);
			showBox (null);
		}
	}
	
	/// <summary>
	/// The count is wrapped in a red colour tag. The banner slides to local y 400 in half a second,
	/// then back to y 700 after a three-second delay.
	/// </summary>
	public void showEarnedBots(string name, int num) {
		purchasedText.text = "[db2816]x" + num +"[-] " + name;
		iTween.MoveTo(prize, iTween.Hash("y", 400, "time", 0.5f,"islocal",true));
		iTween.MoveTo(prize, iTween.Hash("y", 700, "time", 0.5f,"islocal",true,"delay",3f));
	}

	public void showCombo(int n) {
		
		// When the same level of 2 or more repeats, the hide is only moved to 2.5 seconds from
		// now; the check below then returns without animating.
		if (show_combo_int == n && n != 1 ) {
			CancelInvoke ("delay_hidden_Combo");
			Invoke ("delay_hidden_Combo", 2.5f);
		}

		
		// Level 1 is recorded without display. After a 1, a level of 2 or more animates again even
		// if it was shown just before.
		if ( n == 1 && show_combo_int != 1) {
			show_combo_int = 1 ;
			return;
		}
		
		if (show_combo_int == n || n < 2) {
			return;
		}
		show_combo_int = n ;
		comboNum = n;
		// The sprite jumps to local x -100. A 0.4-second tween from 0 to 7 then calls
		// onComboUpdate to step through the frames.
		iTween.MoveTo(combo.gameObject, iTween.Hash("x", -100, "time", 0f,"isLocal",true));
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",7,"time",0.4f,"onupdate","onComboUpdate"));
		CancelInvoke ("delay_hidden_Combo");
		Invoke ("delay_hidden_Combo",2.5f);
		SendMessageUpwards ("PlaySfx", "CG_Btn_Combo_ACTIVE");	
	}
	
	private void delay_hidden_Combo () {
		iTween.MoveTo(combo.gameObject, iTween.Hash("x", 100, "time", 0.5f,"isLocal",true));
	}
	
	void onComboUpdate( float val ){
		// The frame is the floor of the tween value. For example, val 3.6 with comboNum 4 selects
		// combo bonus_x4_00003.
		int a = Mathf.FloorToInt(val);
		combo.spriteName = "combo bonus_x" + comboNum + "_0000" + a;
	}

	public void timerflash () {
		// Each call uses one flash and schedules the next one a second later in scaled time. A
		// call that finds 0 ends the chain without flashing.
		if(flashTimes > 0){
			flashTimes --;
			Invoke ("timerflash", 1);
		}else{
			return;
		}
			
		SendMessageUpwards ("PlaySfx", "CG_CountDown");	
		timerFlash.GetComponent<TweenColor>().Reset();
		timerFlash.GetComponent<TweenColor>().Play(true);
	}

	public void showBot(string name) {
		// Stores 1 in PlayerPrefs under the bot's name.
		PlayerPrefs.SetInt (name, 1);
		playBtn.SetActiveRecursively(true);
		cur_content = (GameObject) Instantiate( Resources.Load( "GUI/Prefabs/" + name ) );
		cur_content.transform.parent = transform;
		cur_content.transform.localScale = Vector3.one;

		pause ();
		// pause shows the menu buttons, so they are hidden again here, leaving the play button
		// over the panel.
		uiBtns.SetActiveRecursively (false);
	}
		
	/// <summary>
	/// The stack gives the last pushed name first, so key A shows Defender_PortBlocking first. An
	/// empty stack makes Pop throw InvalidOperationException.
	/// </summary>
	public void showBots(System.Collections.Stack names) {
		botShowing = true;
		botsName = names;

		string str = botsName.Pop() as string;

		showBot (str);
	}
		
	private void play () {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		// botShowing is cleared before resume so that resume unpauses the game. UnloadUnusedAssets
		// then frees assets that are no longer referenced.
		if (botsName.Count == 0)
		{
			botShowing = false;
			playBtn.SetActiveRecursively(false);
			Destroy (cur_content);
			resume();
		} else {
			Destroy (cur_content);
			string str = botsName.Pop() as string;
			showBot (str);
		}
		Resources.UnloadUnusedAssets ();
		
	}
	
	/// <summary>
	/// Puts the old button back to its normal sprite before highlighting the new one; null only
	/// clears the highlight.
	/// </summary>
	private void redBtn ( UISprite btn ) {
		if( curr_btn ) {
			curr_btn.spriteName = "Btn_ingame";
			curr_btn.MakePixelPerfect();
		}
		curr_btn = btn;
		if( curr_btn ) {
			curr_btn.spriteName = "Btn_ingame_tap";
			curr_btn.MakePixelPerfect();
		}
	}

	private void restart () {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		redBtn (btn_restart);
		showBox (box_restart);
	}

	private void howtoplay () {
		showBox (null);
		UIManager.ToHowToPlay ();
	}

	private void music () {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		start_key = false;
		redBtn (btn_music);
		showBox (box_music);
		// The buttons are set to the current state while start_key is false, so only later presses
		// switch the music.
		if (GLOBAL.isMusic) {
			MusicOn ();
		} else {
			MusicOff ();
		}
		start_key = true;
	}

	private void sound () {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		redBtn (btn_sound);
		showBox (box_sound);
		if (GLOBAL.isSound) {
			SoundOn ();
		} else {
			SoundOff ();
		}
	}

	private void quit () {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		redBtn (btn_quit);
		showBox (box_quit);
	}
	
	/// <summary>
	/// At most one box is open at a time; null closes the current one.
	/// </summary>
	private void showBox ( GameObject box ) {
		if ( curr_box != null ) {
			curr_box.SetActiveRecursively(false);
		}
		
		curr_box = box;
		if ( curr_box != null  ) {
			curr_box.SetActiveRecursively(true);
		} 
	}
	
	private void quitYes() {
		GLOBAL.keyComplete = false;
		UIManager.toChapterSelection = true;
		// Time.timeScale carries across scene loads, so it is set back to 1 here. Without this,
		// the loaded scene would start frozen from the pause.
		Time.timeScale = 1;
		Application.LoadLevel ("GUI");
	}

	private void quitNo () {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");
		showBox ( null );
	}

	private void restartYes() {
		// Reloads the current scene, with time unfrozen for the same reason as quitYes.
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevelName);
	}
	
	private void restartNo () {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");
		showBox ( null );
	}

	
	private void QuitYes () {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		// Shows the tapped sprite on the yes button before leaving the scene.
		quiYesBtn.normalSprite = "Btn_yes_tap";
		quiYesBtn.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_yes_tap";
		quitYes ();
	}

	public void SoundOn() {
		GLOBAL.isSound = true;
		btnSoundOn.normalSprite = "Btn_on_tap";
		btnSoundOn.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_on_tap";
		
		btnSoundOff.normalSprite = "Btn_off";
		btnSoundOff.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_off";
		
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
	}

	public void SoundOff() {
		GLOBAL.isSound = false;
		btnSoundOn.normalSprite = "Btn_on";
		btnSoundOn.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_on";
		
		btnSoundOff.normalSprite = "Btn_off_tap";
		btnSoundOff.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_off_tap";

		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
	}

	public void MusicOn() {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		GLOBAL.isMusic = true;
		// GLOBAL.MUSIC_Key runs only after music() has set start_key.
		if ( start_key == true ) 
			GLOBAL.MUSIC_Key( GLOBAL.isMusic );
		btnMusicOn.normalSprite = "Btn_on_tap";
		btnMusicOn.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_on_tap";
		
		btnMusicOff.normalSprite = "Btn_off";
		btnMusicOff.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_off";

	}

	public void MusicOff() {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		GLOBAL.isMusic = false;
		if ( start_key == true ) 
			GLOBAL.MUSIC_Key( GLOBAL.isMusic );
		btnMusicOn.normalSprite = "Btn_on";
		btnMusicOn.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_on";
		
		btnMusicOff.normalSprite = "Btn_off_tap";
		btnMusicOff.gameObject.GetComponentInChildren<UISprite>().spriteName = "Btn_off_tap";

	}
	
	void OnApplicationPause() {
		// If the game is already paused it is left as it is; otherwise the pause menu opens.
		if ( Time.timeScale == 0 )
			return;
		pause();
	}
}
