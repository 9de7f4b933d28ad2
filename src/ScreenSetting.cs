/*
 * Sets the UI root's manual height and both cameras' orthographic size from fields picked by
 * GLOBAL.androidDeviceType, and checks screen orientation every frame.
 */
using UnityEngine;


public class ScreenSetting : MonoBehaviour {
	
	public  UIRoot root;
	public  int manualHeight_800x1132;
	public  int manualHeight_480x800;
	public  int manualHeight_720x1280;
	
	private Camera mainCamera;
	private Camera uiGameCamera;
	public int cameraSize_800x1132;
	public int cameraSize_480x800;
	public int cameraSize_720x1280;
	
	void Start () {
		// In the LOADING, GUI and Export scenes the cameras stay unassigned, so the camera-size
		// fields must be 0 there.
		if(Application.loadedLevelName != "LOADING"
		&& Application.loadedLevelName != "GUI"
		&& Application.loadedLevelName != "Export")
		{
			mainCamera = GameObject.Find("Main Camera").camera;		
			uiGameCamera = GameObject.Find("uiGameCamera").camera;
		}
		// Any other device type leaves height and camera size as they were.
		switch(GLOBAL.androidDeviceType)
		{
		// The 1080x1920 device type uses the 800x1132 fields.
		case AndroidDeviceType.Phone1080x1920:
			SetManualHeight(manualHeight_800x1132);
			SetCameraSize(cameraSize_800x1132);
			break;
		case AndroidDeviceType.Phone480x800:
			SetManualHeight(manualHeight_480x800);
			SetCameraSize(cameraSize_480x800);
			break;				
		case AndroidDeviceType.Phone720x1280:
			SetManualHeight(manualHeight_720x1280);
			SetCameraSize(cameraSize_720x1280);
			break;
		}		
	}	
	
	void Update () {
		GLOBAL.CheckScreenOrientation();
	}
	
	void SetManualHeight(int toNumber){
		// Zero leaves the current value unchanged.
		if(toNumber != 0)
			root.manualHeight = toNumber;
	}
	void SetCameraSize(int toNumber){
		if(toNumber != 0){
			mainCamera.orthographicSize = toNumber;
			uiGameCamera.orthographicSize = toNumber;
		}
	}
}
