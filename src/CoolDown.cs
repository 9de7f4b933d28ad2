using UnityEngine;

/// <summary>
/// On each launch button: its fade and its cool-down, after which its GLOBAL button is ready again.
/// </summary>
public class CoolDown : MonoBehaviour {
	public float coolDownTime;
	private GLOBAL.AirplaneButton button;

	public void SetAlpha(float alpha){
		renderer.material.color = new Color(0.5f, 0.5f, 0.5f, alpha);
	}

	public void Reloading(GLOBAL.AirplaneButton btn){
		button = btn;
		button.key = false;
		CancelInvoke("Reloaded");
		Invoke("Reloaded", coolDownTime);
	}

	void Reloaded(){
		button.key = true;
	}
}
