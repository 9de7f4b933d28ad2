using UnityEngine;
using System.Collections;

/// <summary>
/// One in every level scene: sets the level state, runs the CPU cool-down and the clock, selects
/// launch buttons, counts combos and ends the level.
/// </summary>
public class Main : MonoBehaviour {
	public static Main mainSelf;
	public GameObject[] spawnerArr;

	private static string[] superDefenders = {"defender_circuit_breaker", "defender_counter_hack", "defender_sonar", "defender_flicker"};

	private UIFilledSprite spriteCoolDownCpu;
	private float coolDownCpuTime;
	private int combo;
	private float lastKillTime;

	void Awake () {
		mainSelf = this;
		Object[] spawners = FindObjectsOfType(typeof(Spawner));
		spawnerArr = new GameObject[spawners.Length];
		for(int i = 0; i < spawners.Length; i++){
			spawnerArr[i] = ((Spawner)spawners[i]).gameObject;
		}
		GLOBAL.spawnerSum = spawnerArr.Length;
		GLOBAL.cpuHealth = 100;
		GLOBAL.cpuEnergy = 100;
		GLOBAL.level_time_total = 120;
		GLOBAL.preScore = 0;
		GLOBAL.isGameRealStart = true;
		GLOBAL.isGameRealEnd = false;
		GLOBAL.isFinishAni_intro = false;
		GLOBAL.isWin = false;
		GLOBAL.attackerPauseStatusNumber = 0;
		GLOBAL.coolDownFinishStatus = 1;
		// Level 1's instruction holds its spawners until a trace reaches one, on the first play only.
		if(GLOBAL.curLevel == 1 && PlayerPrefs.GetInt("level1InstrAniStatus") == 0){
			GLOBAL.level1InstrAniStatus = 1;
		}else{
			GLOBAL.level1InstrAniStatus = 0;
		}
		GLOBAL.main_camera = Camera.main;
		spriteCoolDownCpu = GameObject.Find("sprite_cool_down_cpu").GetComponent<UIFilledSprite>();

		GLOBAL.activationDefenders = new ArrayList();
		GLOBAL.activationDefenders.Add("defender_basic");
		GLOBAL.activationDefenders.Add("defender_blocker");
		GLOBAL.activationDefenders.Add("defender_speeder");
		GLOBAL.activationButtons = new ArrayList();
		for(int i = 0; i < GLOBAL.buttonNames.Length; i++){
			GameObject button = GameObject.Find(GLOBAL.buttonNames[i]);
			GLOBAL.activationButtons.Add(button);
			GLOBAL.airplaneButtons[i].gameobject = button;
			GLOBAL.airplaneButtons[i].key = true;
			if(button){
				GLOBAL.SetBasicBtnCoolDown(i, SlotDefender(i));
			}
		}
		SelectSlot(0, (string)GLOBAL.activationDefenders[0]);
		// A super button shows only while its bought count is above 0 (Sonar: once unlocked).
		for(int i = 3; i < GLOBAL.buttonNames.Length; i++){
			GameObject button = GLOBAL.activationButtons[i] as GameObject;
			if(button && PlayerPrefs.GetInt(GLOBAL.superKeys[i - 3]) <= 0){
				button.SetActiveRecursively(false);
			}
		}

		if(audio){
			GLOBAL.BG_MUSIC = audio;
			GLOBAL.MUSIC_Key(GLOBAL.isMusic);
		}
	}

	void Update () {
		if(GLOBAL.isGameRealEnd || !GLOBAL.isFinishAni_intro)
			return;
		// The CPU cool-down fills over 3 s; then the first attacker launches and touches count.
		if(GLOBAL.coolDownFinishStatus == 1){
			coolDownCpuTime += Time.deltaTime;
			spriteCoolDownCpu.fillAmount = coolDownCpuTime / 3;
			if(coolDownCpuTime >= 3){
				GLOBAL.coolDownFinishStatus = 0;
			}
			return;
		}
		GLOBAL.level_time_total -= Time.deltaTime;
		if(GLOBAL.level_time_total < 0){
			GLOBAL.level_time_total = 0;
		}
		if(GLOBAL.cpuHealth <= 0){
			GLOBAL.isWin = false;
			GotoCompletePage();
		}else if(GLOBAL.spawnerSum <= 0){
			GLOBAL.isWin = true;
			if(GLOBAL.curLevel > GLOBAL.passedLevel){
				GLOBAL.passedLevel = GLOBAL.curLevel;
				PlayerPrefs.SetInt("passed_level", GLOBAL.passedLevel);
			}
			GLOBAL.preScore += (int)GLOBAL.level_time_total * 10;
			GotoCompletePage();
		}
	}

	/// <summary>
	/// A kill within 2 s of the last one raises the combo, at most 5; a combo of 2 or more scores
	/// 50 times the combo.
	/// </summary>
	public void UpdateComboi(){
		if(combo > 0 && Time.time - lastKillTime <= 2){
			if(combo < 5)
				combo++;
		}else{
			combo = 1;
		}
		lastKillTime = Time.time;
		if(InGame.ingame_self){
			InGame.ingame_self.showCombo(combo);
		}
		if(combo >= 2){
			GLOBAL.preScore += 50 * combo;
		}
	}

	/// <summary>
	/// The texture's name less its "_mode" ending is the defender to launch.
	/// </summary>
	public void TouchActivationButtons(string buttonName, Texture texture){
		SelectSlot(System.Array.IndexOf(GLOBAL.buttonNames, buttonName), texture.name.Substring(0, texture.name.LastIndexOf('_')));
	}

	public void CheckIsActiveButtonsSuper(string buttonName){
		int slot = System.Array.IndexOf(GLOBAL.buttonNames, buttonName);
		if(PlayerPrefs.GetInt(GLOBAL.superKeys[slot - 3]) <= 0){
			(GLOBAL.activationButtons[slot] as GameObject).SetActiveRecursively(false);
			// After this launch, which still takes the selected super defender.
			Invoke("SelectFirstSlot", 0);
		}
	}

	void SelectFirstSlot(){
		SelectSlot(0, (string)GLOBAL.activationDefenders[0]);
	}

	public static void GotoCompletePage(){
		GLOBAL.isGameRealEnd = true;
		if(GLOBAL.isWin){
			((PanelWin)FindObjectOfType(typeof(PanelWin))).PlayWinAnimation();
		}else{
			((PanelLose)FindObjectOfType(typeof(PanelLose))).PlayLoseAnimation();
		}
		((AnigGameEnd)FindObjectOfType(typeof(AnigGameEnd))).PlayGameEnd();
	}

	public static void ImplementGotoCompletePage(){
		GLOBAL.keyComplete = true;
		Time.timeScale = 1;
		Application.LoadLevel("GUI");
	}

	string SlotDefender(int slot){
		if(slot < 3)
			return (string)GLOBAL.activationDefenders[slot];
		return superDefenders[slot - 3];
	}

	void SelectSlot(int slot, string defender){
		GLOBAL.curSelectLaunchButtonNumber = slot;
		GLOBAL.curSelectLaunchDefender = defender;
		for(int i = 0; i < GLOBAL.activationButtons.Count; i++){
			if(GLOBAL.activationButtons[i] as GameObject){
				GLOBAL.SetActiveButtonsTexture(i, SlotDefender(i), i == slot ? 0 : 1);
			}
		}
	}
}
