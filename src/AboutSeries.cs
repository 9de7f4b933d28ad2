/*
 * Drives an about screen. Each time the screen is enabled, its scroll bar goes back to the top.
 * Its buttons play a click sound through an ancestor's PlaySfx receiver, then show a full-screen
 * trailer, open a web page or go home through UIManager.
 */
using UnityEngine;

public class AboutSeries : MonoBehaviour {
	public UIScrollBar scrollBar;

	public AboutSeries(){}
	
	void Start () {
	
	}

	void OnEnable(){
		scrollBar.scrollValue = 0;
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlayVideo() {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		
		// The trailer plays in landscape and portrait is set again afterwards. Which movie file is
		// used depends on GLOBAL.androidDeviceType, which ExportSetting sets from the screen
		// height.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if ( GLOBAL.androidDeviceType == AndroidDeviceType.GOOGLE_7INCH_TABLET )
			Handheld.PlayFullScreenMovie ("CybergeddonTRL_640x360.mp4", Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.Fill);
		else
			Handheld.PlayFullScreenMovie ("CybergeddonTRL_400x240.mp4", Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.Fill);
		Screen.orientation = ScreenOrientation.Portrait;

	}
	
	public void Website() {
		SendMessageUpwards ("PlaySfx", "CG_Btn_Click");	
		Application.OpenURL ("http://series-site.example");
	}
	
	public void BackHome() {
		UIManager.BackHome ();
	}
}
