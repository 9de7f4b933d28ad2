/*
 * Loads the expansion (OBB) asset bundle and then opens the LOADING scene. Start asks
 * GooglePlayDownloader for the main OBB path. If a path exists, it loads the bundle, or goes
 * straight to LOADING when GLOBAL.myLoadedAssetBundle is already set; otherwise it starts a fetch.
 * While wwwSuccesskey is false, Update polls for the path each frame and starts loadOBB once the
 * path appears.
 */
using System;
using System.Collections;
using UnityEngine;

public class DownloadObbExample : MonoBehaviour {

	private bool OBBFetched = false;

	private String mainPath, patchPath;



	private bool wwwError=false,wwwSuccess=false,wwwIsLoading=false;

	private string abName="UNKNOWN";

	private WWW www;
	private bool wwwSuccesskey=false;
	private string expPath;

	private bool internet_key;

	// Use this for initialization
	void Start () {
		internet_key = true;
		expPath = GooglePlayDownloader.GetExpansionFilePath();
		mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
		if(mainPath!=null){
			wwwSuccesskey=true;
            internet_key = true;
			if(GLOBAL.myLoadedAssetBundle!=null){
				Application.LoadLevel("LOADING");
			}else{
				StartCoroutine("loadOBB");
			}
		}else{
			fun_start();		
		}	
	}

	void fun_start(){

		wwwSuccesskey = false;

		if (mainPath == null) {

			wwwSuccesskey=false;
			GooglePlayDownloader.FetchOBB();
		} else {
			wwwSuccesskey=true;
			internet_key = true;
			StartCoroutine("loadOBB");
		}
	}
	
	void Update () {
		if (!internet_key) {
			fun_start();		
		}
		if (!wwwSuccesskey) {
			
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			if(mainPath!=null){
				StartCoroutine("loadOBB");
				wwwSuccesskey=true;
            }
		} 
	}

	IEnumerator loadOBB(){
        // Reads expansion.unity3d from inside the OBB through a jar:file URL, passing 9 as the
        // cache version. On success the bundle is stored in GLOBAL.myLoadedAssetBundle before the
        // scene changes.
        www = WWW.LoadFromCacheOrDownload("jar:file://"+mainPath+"!/expansion.unity3d", 9);

		wwwIsLoading=true;		
		yield return www;
		if(www.error!=null){
			Debug.Log(www.error);			
			wwwError=true;
	

		}else{
			abName=www.assetBundle.mainAsset.name;	
			wwwIsLoading=false;
			wwwSuccess=true;

			GLOBAL.myLoadedAssetBundle=www.assetBundle;

			Application.LoadLevel("LOADING");

		}     

	}


}
