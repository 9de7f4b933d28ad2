/*
 * Runs the how-to-play screen. Start registers a click handler on each bot button and selects the
 * defenses tab. Clicking a bot opens a detail panel made from the prefab named like that button
 * and highlights the button. The previous panel is destroyed and the previous button's highlight
 * is removed, so one panel and one highlight remain. The defenses and threats tabs switch which
 * list is active and which tab sprite shows the tapped state.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour {
	public GameObject[] bots;
	public GameObject cur_content;
	public UISprite cur_btn;
	public GameObject defenses;
	public GameObject threats;
	public UISprite btn_defenses;
	public UISprite btn_threats;

	public HowToPlay(){}

	void Start () {
	
		foreach(GameObject go in bots){
			UIEventListener.Get (go).onClick += clickBtn;
		}
		
		btn_defenses.spriteName = "Btn_howtoplayTable_tap";
		btn_threats.spriteName = "Btn_howtoplayTable";
		
		defenses.SetActiveRecursively(true);
		threats.SetActiveRecursively(false);
	}

	void Update () {
	
	}

	void OnEnable () {

	
	}

	public void clickBtn (GameObject go) {
		
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		
		// The old panel and highlight are cleared before the new ones are made. This keeps one
		// panel and one highlighted button at a time.
		if ( cur_content ) 
			Destroy( cur_content );
		
		if( cur_btn )
			cur_btn.spriteName = "Btn_howtoplaySq";

		cur_btn = go.GetComponent<UISprite>();
		cur_btn.spriteName = "Btn_howtoplaySq_tap";

		// The prefab path is built from the clicked object's name, so each button's name must
		// match a prefab under GUI/Prefabs.
		cur_content = (GameObject) Instantiate( Resources.Load( "GUI/Prefabs/" + go.name ) );
		cur_content.transform.parent = transform;
		// Setting parent keeps world scale by changing localScale, so the scale is set back to one
		// afterwards.
		cur_content.transform.localScale = Vector3.one;
	}
	
	public void clickDefense () {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		btn_defenses.spriteName = "Btn_howtoplayTable_tap";
		btn_threats.spriteName = "Btn_howtoplayTable";
		
		defenses.SetActiveRecursively(true);
		threats.SetActiveRecursively(false);
	}
	
	public void clickThreats () {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		btn_defenses.spriteName = "Btn_howtoplayTable";
		btn_threats.spriteName = "Btn_howtoplayTable_tap";
		
		defenses.SetActiveRecursively(false);
		threats.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// These navigation handlers call UIManager directly and play no click sound here.
	/// </summary>
	public void ToLevelUp() {
		UIManager.ToLevelUp ();
	}
	
	public void ToProtectCore() {
		UIManager.ToProtectCore ();
		
	}
	
	public void ToGameTips() {
		UIManager.ToGameTips ();
		
	}
}
