/*
 * Holds the state every scene reads and writes, as static fields that outlive scene loads, with
 * helpers for sound, music, score, effects and the launch buttons. Launch buttons are tracked in
 * arrays indexed by slot: buttonNames, airplaneButtons and activationButtons, which Main.Awake
 * fills in the same order from the objects it finds, and superKeys, offset by 3 for slots 3 to 6.
 * An AirplaneButton's key is cleared by CoolDown.Reloading and set again when its cool-down ends,
 * or at once by SetBasicBtnCoolDown and ResetAirplaneSuperButton. The texture arrays load through
 * Resources when the class is first used.
 */
using UnityEngine;
using System.Collections;

public enum AndroidDeviceType {Android_Other, IPadAir, SAMSUNGTAB2, GOOGLE_7INCH_TABLET, Phone1080x1920, Phone480x800, Phone720x1280};

/// <summary>
/// State and helpers shared by every scene.
/// </summary>
public class GLOBAL {

	/// <summary>
	/// A launch button: key is true while it is ready to launch.
	/// </summary>
	public class AirplaneButton {
		public bool key;
		public GameObject gameobject;
	}

	public static AndroidDeviceType androidDeviceType = AndroidDeviceType.Android_Other;
	public static bool isDebug;
	public static bool isSound = true;
	public static bool isMusic = true;
	/// <summary>
	/// Highest level won; LevelSelection opens levels up to one past it, and Main saves it under
	/// passed_level.
	/// </summary>
	public static int passedLevel;
	public static int curLevel = 1;
	/// <summary>
	/// Zero-based: LevelSelection numbers a level as curChapter * 5 + its index + 1.
	/// </summary>
	public static int curChapter;
	public static bool keyComplete;
	public static bool isWin;
	public static AssetBundle myLoadedAssetBundle;
	public static AudioSource BG_MUSIC;

	public static bool isGameRealStart;
	public static bool isGameRealEnd;
	public static bool isFinishAni_intro;
	public static bool isWaveRule = true;
	/// <summary>
	/// Main.Awake starts a level at 100, and its Update ends the level as lost at 0 or less.
	/// </summary>
	public static int cpuHealth;
	public static int cpuEnergy;
	/// <summary>
	/// Seconds left, 120 at the start; it stops at 0, and on a win each whole second left adds 10
	/// to preScore.
	/// </summary>
	public static float level_time_total;
	public static int preScore;
	/// <summary>
	/// Main.Awake counts the level's Spawners here; the level is won when it reaches 0 with the CPU
	/// still above 0.
	/// </summary>
	public static int spawnerSum;
	public static int attackerSum;
	public static int attackerPauseStatusNumber;
	/// <summary>
	/// 1 while the CPU cool-down fills after the intro, 0 once it is full.
	/// </summary>
	public static int coolDownFinishStatus;
	/// <summary>
	/// 1 holds level 1's spawners for its instruction; Main.Awake sets it only on level 1 while the
	/// saved level1InstrAniStatus is 0.
	/// </summary>
	public static int level1InstrAniStatus;
	public static int level2InstrAniStatus;
	public static float enemyRate = 8f;
	public static Camera main_camera;

	public static bool isParticleOn = true;
	public static bool isCoreAniOn = true;
	public static bool isCoreCoverOn = true;
	public static bool pathDebug;
	public static bool optionClicked;

	public static GameObject preGameobject;
	public static Transform preTransform;
	public static float preFloat;
	public static int preInt;
	public static string preString;

	/// <summary>
	/// Entries are null for buttons a level lacks, so callers check each with as GameObject before
	/// use.
	/// </summary>
	public static ArrayList activationButtons = new ArrayList();
	public static ArrayList activationDefenders = new ArrayList();
	public static int curSelectLaunchButtonNumber;
	public static string curSelectLaunchDefender = "defender_basic";
	public static AirplaneButton btnAirplane1 = new AirplaneButton();
	public static AirplaneButton btnAirplane2 = new AirplaneButton();
	public static AirplaneButton btnAirplane3 = new AirplaneButton();
	public static AirplaneButton btnAirplaneS1 = new AirplaneButton();
	public static AirplaneButton btnAirplaneS2 = new AirplaneButton();
	public static AirplaneButton btnAirplaneS3 = new AirplaneButton();
	public static AirplaneButton btnAirplaneS4 = new AirplaneButton();

	/// <summary>
	/// By slot: the launch buttons' GameObject names and their GLOBAL buttons. Slots 3 to 6 are the
	/// super defenders, whose bought count (Sonar: unlock) is saved under superKeys[slot - 3].
	/// </summary>
	public static string[] buttonNames = {"cool_down_1", "cool_down_2", "cool_down_3", "cool_down_s1", "cool_down_s2", "cool_down_s3", "cool_down_s4"};
	/// <summary>
	/// Static initializers run in the order written, so the seven buttons above already exist when
	/// this array takes them.
	/// </summary>
	public static AirplaneButton[] airplaneButtons = {btnAirplane1, btnAirplane2, btnAirplane3, btnAirplaneS1, btnAirplaneS2, btnAirplaneS3, btnAirplaneS4};
	public static string[] superKeys = {"Bot_Disinfection", "Bot_PortBlocking", "sonar", "Bot_Ping"};

	// [0] is the ON image, [1] the OFF image.
	public static Texture[] textureDefenderBasic = {Resources.Load("Textures/defender_basic_0") as Texture, Resources.Load("Textures/defender_basic_1") as Texture};
	public static Texture[] textureDefenderBlocker = {Resources.Load("Textures/defender_blocker_0") as Texture, Resources.Load("Textures/defender_blocker_1") as Texture};
	public static Texture[] textureDefenderClearCache = {Resources.Load("Textures/defender_clear_cache_0") as Texture, Resources.Load("Textures/defender_clear_cache_1") as Texture};
	public static Texture[] textureDefenderShield = {Resources.Load("Textures/defender_shield_0") as Texture, Resources.Load("Textures/defender_shield_1") as Texture};
	public static Texture[] textureDefenderSpeeder = {Resources.Load("Textures/defender_speeder_0") as Texture, Resources.Load("Textures/defender_speeder_1") as Texture};
	public static Texture[] textureDefenderWhiteHat = {Resources.Load("Textures/defender_white_hat_0") as Texture, Resources.Load("Textures/defender_white_hat_1") as Texture};
	public static Texture[] textureDefenderBlackHole = {Resources.Load("Textures/defender_black_hole_0") as Texture, Resources.Load("Textures/defender_black_hole_1") as Texture};
	public static Texture[] textureDefenderBitBucket = {Resources.Load("Textures/defender_bit_bucket_0") as Texture, Resources.Load("Textures/defender_bit_bucket_1") as Texture};
	public static Texture[] textureDefenderCircuitBreaker = {Resources.Load("Textures/defender_circuit_breaker_0") as Texture, Resources.Load("Textures/defender_circuit_breaker_1") as Texture};
	public static Texture[] textureDefenderCounterHack = {Resources.Load("Textures/defender_counter_hack_0") as Texture, Resources.Load("Textures/defender_counter_hack_1") as Texture};
	public static Texture[] textureDefenderSonar = {Resources.Load("Textures/defender_sonar_0") as Texture, Resources.Load("Textures/defender_sonar_1") as Texture};
	public static Texture[] textureDefenderFlicker = {Resources.Load("Textures/defender_flicker_0") as Texture, Resources.Load("Textures/defender_flicker_1") as Texture};

	public static void CheckAndLoginGameCenter(){
		// Authentication is asked for only when the player is not signed in yet.
		if(!GameCenterBinding.isPlayerAuthenticated()){
			GameCenterBinding.authenticateLocalPlayer();
		}
	}

	public static void CheckScreenOrientation(){
		if(Screen.orientation != ScreenOrientation.Portrait){
			Screen.orientation = ScreenOrientation.Portrait;
		}
	}

	public static void PlayFX(string name){
		PlayFX(name, true);
	}

	/// <summary>
	/// A sound is a GameObject named after its clip, removed by FX when the clip ends. With once,
	/// nothing new starts while one of that name still plays.
	/// </summary>
	public static void PlayFX(string name, bool once){
		if(!isSound)
			return;
		// GameObject.Find sees only active objects and returns one at most, so with two of that
		// name only the one it returns is checked.
		GameObject playing = GameObject.Find(name);
		if(once && playing && playing.audio && playing.audio.isPlaying)
			return;
		GameObject go = new GameObject(name);
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Resources.Load("Audio/" + name) as AudioClip;
		go.AddComponent<FX>();
		source.Play();
	}

	public static void MUSIC_Key(bool on){
		// BG_MUSIC stays null until a level's Main sets it from its AudioSource, so before that
		// this does nothing.
		if(BG_MUSIC){
			if(on){
				BG_MUSIC.Play();
			}else{
				BG_MUSIC.Stop();
			}
		}
	}

	/// <summary>
	/// 10 a hit, 100 a destroyed attacker, 1000 a destroyed Spawner; each times over.
	/// </summary>
	public static void IncreaseScore(string name, bool isDestroyed, int times){
		// IncreaseScore("Spawner", true, 2) adds 2000; any name with isDestroyed false adds 10 per
		// times, Spawner included.
		if(!isDestroyed){
			preScore += 10 * times;
		}else if(name == "Spawner"){
			preScore += 1000 * times;
		}else{
			preScore += 100 * times;
		}
	}

	public static void CreateFlame(Transform at, string prefab){
		if(isParticleOn){
			// The effect spawns at the transform's position, unrotated, and nothing keeps a
			// reference to it.
			Object.Instantiate(Resources.Load("Prefabs/" + prefab), at.position, Quaternion.identity);
		}
	}

	public static void ReloadingAirplane(string buttonName, Transform button){
		// The slot comes from the button's name; a name not in buttonNames gives -1 and the array
		// lookup throws.
		int slot = System.Array.IndexOf(buttonNames, buttonName);
		button.GetComponent<CoolDown>().Reloading(airplaneButtons[slot]);
	}

	/// <summary>
	/// Cool-down seconds by defender: speeder 1, basic 1.5, blocker 3, any other 5.
	/// </summary>
	public static void SetBasicBtnCoolDown(int slot, string defender){
		// The slot's entry must be a GameObject with CoolDown; Main.Awake calls this only for
		// buttons it found.
		CoolDown coolDown = (activationButtons[slot] as GameObject).GetComponent<CoolDown>();
		switch(defender){
		case "defender_speeder":
			coolDown.coolDownTime = 1;
			break;
		case "defender_basic":
			coolDown.coolDownTime = 1.5f;
			break;
		case "defender_blocker":
			coolDown.coolDownTime = 3;
			break;
		default:
			coolDown.coolDownTime = 5;
			break;
		}
		// Cancelling the pending Reloaded and setting key makes the slot ready at once, with the
		// new time applying from the next launch.
		coolDown.CancelInvoke();
		airplaneButtons[slot].key = true;
	}

	/// <summary>
	/// Mode 0 shows the slot selected, 1 not selected.
	/// </summary>
	public static void SetActiveButtonsTexture(int slot, string defender, int mode){
		(activationButtons[slot] as GameObject).renderer.material.mainTexture = Resources.Load("Textures/" + defender + "_" + mode) as Texture;
	}

	public static void ResetAirplaneSuperSum(string buttonName, int sum){
		// cool_down_s1 is slot 3 and saves under superKeys[0]; slots below 3 give a negative
		// index, which throws.
		PlayerPrefs.SetInt(superKeys[System.Array.IndexOf(buttonNames, buttonName) - 3], sum);
	}

	/// <summary>
	/// Shows the super button saved under key again and makes it ready, when a level holds it.
	/// </summary>
	public static void ResetAirplaneSuperButton(string key){
		int slot = System.Array.IndexOf(superKeys, key) + 3;
		// A level with fewer buttons, or none found for that slot, leaves this doing nothing.
		if(slot < activationButtons.Count && activationButtons[slot] as GameObject){
			(activationButtons[slot] as GameObject).SetActiveRecursively(true);
			airplaneButtons[slot].key = true;
		}
	}

	/// <summary>
	/// Level 1's instruction is done: saved, and its spawners go.
	/// </summary>
	public static void SaveLevel1InstrAniStatus(int status){
		// Main.Awake reads this saved value, so once it is not 0 later plays of level 1 skip the
		// hold.
		PlayerPrefs.SetInt("level1InstrAniStatus", status);
		// The in-memory status clears at once whatever value is saved, releasing this play's
		// spawners.
		level1InstrAniStatus = 0;
	}
}
