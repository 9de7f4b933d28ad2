/*
 * Shows or hides the legal panel on button presses, each with a click sound; the panel starts
 * hidden. BackHome returns to the settings screen, not to the home screen.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	public GameObject legal;
	
	public Credits(){}
	
	// Use this for initialization
	void Start () {
		legal.SetActiveRecursively (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ShowLegal() {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		legal.SetActiveRecursively (true );
	}
	
	public void HideLegal() {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		legal.SetActiveRecursively (false );
	}
	
	public void BackHome() {
		UIManager.ToSettings ();
	}
}
