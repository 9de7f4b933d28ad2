/*
 * Sets GLOBAL.androidDeviceType from the screen height in Awake, so it is set before Start methods
 * run. Heights other than 1232, 800 and 1280 leave the value unchanged.
 */
using UnityEngine;

public class ExportSetting : MonoBehaviour {
	public ExportSetting(){}

	void Awake () {
		switch (Screen.height){
			case 1232:
				GLOBAL.androidDeviceType = AndroidDeviceType.IPadAir;
				break;
			case 800:
				GLOBAL.androidDeviceType = AndroidDeviceType.SAMSUNGTAB2;		
				break;
			case 1280:
				GLOBAL.androidDeviceType = AndroidDeviceType.GOOGLE_7INCH_TABLET;
				break;	
		}
	}
}
