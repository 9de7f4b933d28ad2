/*
 * Runs chapter selection around a globe with six chapters. Start picks a starting index from
 * UIManager.toChapterIndex or from GLOBAL progress, then shows it after 0.6 seconds. Swipes on the
 * globe and prevIndex/nextIndex move the index with wraparound and call chapter again. chapter
 * swaps in locked or unlocked sprites, rotates the globe to that chapter's angles and writes
 * GLOBAL.curChapter. ToLevel stores the index in UIManager.toChapterIndex before leaving, and
 * BackHome clears it.
 */
using UnityEngine;

public class ChapterSelection : MonoBehaviour {
	public GameObject globe;
	public Camera uiCamera;
	public Animation anim;
	public UISprite chapterNum;
	public UISprite chapterDes;
	public UISprite chapterName;
	public UISprite chapterImage;
	public UISprite redtxt;
	public GameObject btn_continue;
	public UISprite[] dots;

	private Vector3 delta = Vector3.zero;
	private Vector3 lastPosition;
	private bool hitGlobe = false;
	private int passed_chapter;
	private int index;

	/// <summary>
	/// Globe Euler angles, one per chapter index 0 to 5; chapter rotates the globe to locations[i].
	/// </summary>
	private Vector3[] locations = new Vector3[6] {
		new Vector3(-31.82881f, -12.05176f, 3.374496f),//1
		new Vector3(14.06985f, 67.05373f, 20.52673f),//2
		new Vector3(22.80415f, 103.3861f, -42.58278f),//3
		new Vector3(40.03665f, 133.0267f, -33.17371f),//4
		new Vector3(19.56964f, 249.1534f, 29.19269f),//5
		new Vector3(-3.66153f, 259.5721f, -36.72537f)//6
	};

	// Use this for initialization
	void Start () {
		uiCamera = GameObject.Find("uiCamera").camera;
		
		chapterDes.gameObject.active = false;
		// Five levels make a chapter, so passed_chapter counts the chapters open. For example,
		// passedLevel 7 gives 7/5+1 = 2, so chapter uses unlocked content for indexes 0 and 1.
		passed_chapter = GLOBAL.passedLevel / 5 + 1;

		globe.renderer.material.mainTexture = (Texture2D) GLOBAL.myLoadedAssetBundle.Load( "3D_Globe_surface_" + passed_chapter );
		
		
		// A nonzero toChapterIndex, left by ToLevel, comes first. A stored 0 falls through to the
		// progress-based choices below.
		if( UIManager.toChapterIndex != 0){
			index = UIManager.toChapterIndex;
		}else if( GLOBAL.passedLevel > 4 && GLOBAL.passedLevel < 30 && (GLOBAL.passedLevel % 5) == 0 ) {
			// passedLevel is a multiple of 5 from 5 to 25 here. The globe is placed at the
			// previous chapter's angles, and index is the newest chapter, so the later RotateTo
			// turns from one to the other. For example, passedLevel 10 gives passed_chapter 3, the
			// globe at locations[1] and index 2.
			globe.transform.localEulerAngles = locations[passed_chapter - 2];
			index = passed_chapter - 1;
		} else {
			// Otherwise the chapter holding curLevel is shown: levels 1 to 5 give 0, and levels 6
			// to 10 give 1.
			index = (GLOBAL.curLevel - 1) / 5;
		}
		Invoke ("startAnim", 0.6f); 
	}

	void startAnim () {
		chapter (index);
	}

	void chapter (int i) {
		SendMessageUpwards ("PlaySfx", "CG_City_Select");	

		chapterDes.gameObject.active = true;

		// Unlocked chapters use sprite names with the one-based i+1. Locked ones use scrambled
		// sprites named with the zero-based i, and the continue button's collider is turned off so
		// it cannot be pressed.
		if ( i < passed_chapter){
			btn_continue.GetComponentInChildren<UISprite>().spriteName = "Btn_continue";
			btn_continue.collider.enabled = true;
			chapterName.spriteName = "unlock_country" + (i + 1);
			redtxt.spriteName = "redtxt_" + (i+1);
			chapterDes.spriteName = "des_chapter" + (i + 1);
			
			chapterImage.gameObject.active = true;
		} else {
			btn_continue.GetComponentInChildren<UISprite>().spriteName = "Btn_continue_lock";
			btn_continue.collider.enabled = false;
			chapterName.spriteName = "locked_country" + (i + 1);
			redtxt.spriteName = "Scrambled-Title-" + i;
			chapterDes.spriteName = "Scambled-Des-" + i;
			
			chapterImage.gameObject.active = false;
		}
		
		GLOBAL.curChapter = i;

		anim.Stop ();
		iTween.RotateTo (globe, locations[i], 1.5f);
		anim.Play ();
		chapterNum.spriteName = "chapter_0" + (i + 1);
		chapterImage.spriteName = "ChapterSelection_image" + (i + 1);

		chapterImage.MakePixelPerfect ();
		chapterName.MakePixelPerfect ();
		chapterDes.MakePixelPerfect ();
		chapterNum.MakePixelPerfect();
		redtxt.MakePixelPerfect();
		// CancelInvoke without an argument drops every pending Invoke on this component. After
		// quick swipes the location sound therefore plays once, 1.4 seconds after the last change.
		CancelInvoke ();
		Invoke ("animStart", 1.4f);

		for(int j=0;j<dots.Length;j++){
			UISprite dot = dots[j];
			if(j == i) {
				dot.spriteName = "dot2";
			} else {
				dot.spriteName = "dot1";
			}
		}
	}

	void animStart () {
		SendMessageUpwards ("PlaySfx", "CG_Location_Found");
	}


	void Update () {
		// Escape on Android leaves at once and skips the swipe handling for that frame.
		if( Application.platform == RuntimePlatform.Android && Input.GetKey (KeyCode.Escape) ) {
			BackHome();	
			return;	
		}
		// A swipe counts only when the press starts on the globe's collider, cast from the UI
		// camera up to 1000 units.
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (globe.collider.Raycast (ray, out hit, 1000)) {
				hitGlobe = true;
				lastPosition = Input.mousePosition;
			}
		}

		if (Input.GetMouseButtonUp (0) && hitGlobe) {
			// Screen movement is scaled by 0.1. A release more than 40 pixels left of the press
			// goes to the next chapter, and more than 40 pixels right goes to the previous one.
			// Smaller moves do nothing.
			delta = (Input.mousePosition - lastPosition) * 0.1f;
			hitGlobe = false;
			
			if(delta.x < -4) {
				nextIndex();
			}
			if(delta.x > 4) {
				prevIndex();
			}
			
	
		}
		
	}
	
	public void prevIndex () {
		index--;
		
		// Going below 0 wraps to 5, the last of the six chapters.
		if(index < 0) {
			index = 5;
		}
		
		chapter (index);
	}
	
	public void nextIndex () {
		
		index ++;
		// Going past 5 wraps back to 0.
		if(index == 6) {
			index = 0;
		}
		
		chapter (index);
	}
	
	public void BackHome() {

		// Once cleared, the next visit picks its chapter from progress again.
		UIManager.toChapterIndex = 0;
		UIManager.BackHome ();
	}
	
	public void ToLevel() {
		UIManager.toChapterIndex = index;
		UIManager.ToLevel ();
	}
	
}
