/*
 * Once PlayWinAnimation is called, fills the child sprite over about one second, then calls
 * Main.ImplementGotoCompletePage.
 */
using UnityEngine;

public class PanelWin : MonoBehaviour {

	private bool keyWinAnimation;
	
	private UIFilledSprite winText;
	
	void Awake () {
		winText = GetComponentInChildren<UIFilledSprite>();
	}
	
	// Use this for initialization
	void Start () {
		keyWinAnimation = false;
		winText.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(keyWinAnimation){
			if(winText.fillAmount < 1){
				winText.fillAmount += Time.deltaTime;
			}else{
				// Cleared first so the page change is called only once per play.
				keyWinAnimation = false;
				Main.ImplementGotoCompletePage();	
			}
		}
	}
	
	public void PlayWinAnimation(){
		keyWinAnimation = true;
	}
}
