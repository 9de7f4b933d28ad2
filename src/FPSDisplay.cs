/*
 * Counts frames per second and, in debug mode at normal time scale, draws the last count at top
 * centre; survives scene loads.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour{
	private float timeA;
	public int fps;
	public int lastFPS;
	public GUIStyle textStyle;

	// Use this for initialization
	void Start () {
		timeA = Time.time;
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - timeA <= 1)
		{
			fps++;
		}
		else
		{
			lastFPS = fps + 1;
			timeA = Time.time;
			fps = 0;
		}
	}

	void OnGUI()
	{
        if (!GLOBAL.isDebug) return;
		if(Time.timeScale == 1){
			GUI.Label(new Rect(Screen.width / 2 - 50, Screen.height/100, 100, 100), lastFPS + string.Empty,textStyle);
		}
	}
}
