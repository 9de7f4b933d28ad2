/*
 * Plays a flipbook by loading one texture per frame from GLOBAL.myLoadedAssetBundle, named
 * texture_global_name plus a zero-padded frame number.
 */
using UnityEngine;

public class FramerateAnimation : MonoBehaviour {
	public string texture_global_name;
	public int max_frame;
	private int sumLevel;
	private int i;
	// Use this for initialization
	void Start () {
		i = 0;
		// sumLevel is the digit count of max_frame and sets the padded width: max_frame 45 gives
		// 2, so frame 7 loads the name plus "07".
		if(max_frame < 10){
			sumLevel = 1;
		}else if (max_frame < 100 && max_frame >= 10){
			sumLevel = 2;
		}else {
			sumLevel = 3;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.timeScale == 0){
			return;
		}
		if(!GLOBAL.isGameRealStart){
			return;
		}
		if(!GLOBAL.isCoreAniOn){
			return;
		}
		if(i < 10){
			switch(sumLevel){
			case 1:
				renderer.material.mainTexture = (Texture2D) GLOBAL.myLoadedAssetBundle.Load(texture_global_name + string.Empty + i);
				break;
			case 2:
				renderer.material.mainTexture = (Texture2D) GLOBAL.myLoadedAssetBundle.Load(texture_global_name + "0" + i);
				break;
			case 3:
				renderer.material.mainTexture = (Texture2D) GLOBAL.myLoadedAssetBundle.Load(texture_global_name + "00" + i);
				break;
			}
		}else if (i < 100 && i >= 10){
			switch(sumLevel){
			case 2:
				renderer.material.mainTexture = (Texture2D) GLOBAL.myLoadedAssetBundle.Load(texture_global_name + string.Empty + i);
				break;
			case 3:
				renderer.material.mainTexture = (Texture2D) GLOBAL.myLoadedAssetBundle.Load(texture_global_name + "0" + i);
				break;
			}
		}else{
			switch(sumLevel){
			case 3:
				renderer.material.mainTexture = (Texture2D) GLOBAL.myLoadedAssetBundle.Load(texture_global_name + string.Empty + i);
				break;
			}
		}
		// Frames run up to max_frame inclusive; resetting to 0 and then incrementing makes the
		// next frame 1, so frame 0 appears only on the first pass.
		if(i == max_frame){
			i = 0;
		}
		i++;
	}
}
