/*
 * Once PlayLoseAnimation is called, fills the child sprite over about one second, then calls
 * Main.ImplementGotoCompletePage.
 */
using UnityEngine;

public class PanelLose : MonoBehaviour {

	private bool keyLoseAnimation;
	
	private UIFilledSprite loseText;
	
	void Awake () {
		loseText = GetComponentInChildren<UIFilledSprite>();
	}
	
	// Use this for initialization
	void Start () {
		keyLoseAnimation = false;
		loseText.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(keyLoseAnimation){
			if(loseText.fillAmount < 1){
				loseText.fillAmount += Time.deltaTime;
			}else{
				// Cleared first so the page change is called only once per play.
				keyLoseAnimation = false;
				Main.ImplementGotoCompletePage();	
			}
		}
	}
	
	public void PlayLoseAnimation(){
		keyLoseAnimation = true;
	}
}
