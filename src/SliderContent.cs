/*
 * Runs a paged carousel. A press that hits bg starts a drag, and on release a horizontal move of
 * more than 10 pixels pages forward (dragged left) or back (dragged right). move springs slider to
 * the page's offset, highlights the matching dot, hides the arrow at either end and can send
 * slideTo upward. With autoPlay on, rotationTime counts down frames to the next page.
 */
using UnityEngine;

public class SliderContent : MonoBehaviour {
	public int count = 3;
	/// <summary>
	/// Frames before the first automatic page turn; each page change resets it to 180.
	/// </summary>
	public int rotationTime = 240;
	public int space = 600;

	public Camera uiCamera;
	public GameObject bg;
	public GameObject slider;
	public UISprite[] dots;

	public bool autoPlay;
	public bool sendMsg;

	public GameObject arrayLeft;
	public GameObject arrayRight;
	private int index;
	private Vector3 lastPosition;
	private Vector3 delta = Vector3.zero;
	private bool hitted;

	// Use this for initialization
	void Start () {
		uiCamera = GameObject.Find("uiCamera").camera;
		arrayLeft.active = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(bg.collider.Raycast(ray, out hit, 1000)){
				hitted = true;
				lastPosition = Input.mousePosition;
			}
		}
		if(Input.GetMouseButtonUp(0) && hitted){
			// The 0.1 scale makes the threshold of 1 mean 10 pixels. For example, a 50-pixel drag
			// left gives -5 and calls nextIndex.
			delta = (Input.mousePosition - lastPosition) * 0.1f;
			hitted = false;

			if(delta.x < -1){
				nextIndex();
			}
			if(delta.x > 1){
				prevIndex();
			}
		}

		if(autoPlay){
			rotationTime--;
			// Only the exact step to 0 triggers, and nextIndex then resets the count. On the last
			// page it keeps re-moving there every 180 frames.
			if(rotationTime == 0){
				nextIndex();
			}
		}
	}

	public void prevIndex(){
		rotationTime = 180;
		index--;
		if(index < 0){
			index = 0;
		}
		move(index);
	}

	public void nextIndex(){
		rotationTime = 180;
		index++;
		if(index > count - 1){
			index = count - 1;
		}
		move(index);
	}

	private void move(int i){
		// Pages sit space apart, so page 2 with space 600 springs slider to x = -1200.
		SpringPosition.Begin(slider, new Vector3(-space * i, 0, 0), 10);
		for(int j = 0; j < dots.Length; j++){
			UISprite dot = dots[j];
			if(j == i){
				dot.spriteName = "dot2";
			}
			else{
				dot.spriteName = "dot1";
			}
		}
		if(index == 0){
			arrayLeft.active = false;
		}
		else{
			arrayLeft.active = true;
		}
		if(index == count - 1){
			arrayRight.active = false;
		}
		else{
			arrayRight.active = true;
		}
		if(sendMsg){
			SendMessageUpwards("slideTo", i);
		}
	}
}
