/*
 * On a Fire message, waits delayTime and plays a hit sound, then shrinks the material's texture
 * scale from 1 to 0 and resets hidden; Reset also runs at start.
 */
using UnityEngine;
using System.Collections;

public class TextureScale : MonoBehaviour {

	private float scaleX = 1.0f;
	private float scaleY = 1.0f;
	private float fix = 5.5f;
	
	public float delayTime;
	private bool start;
	public float speed;
	
	void Start () {
		Reset();
	}
	void Fire(){
		StartCoroutine(StartEffect(delayTime));	
	}
	
	void Reset(){
		fix = 5.5f;
		start = false;
		scaleX = 1.0f;
		scaleY = 1.0f;
		renderer.enabled = false;
	}
	
	IEnumerator StartEffect(float waitTime) {		
		Reset();
		yield return new WaitForSeconds(waitTime);
		start = true;	
		GLOBAL.PlayFX("CG_CPU_HIT");
	}
	
	void Update () {
		if(Time.timeScale == 0)
			return;					
		if(start){
			if(scaleX > 0)
			{
				// fix decays 4.4% per frame from 5.5 with a 0.1 floor, so the first step is about
				// 0.037 times speed.
				fix *= 0.956f;
				fix = Mathf.Clamp(fix,0.1f,10f);
				scaleX -= 0.007f * fix * speed;
				scaleY -= 0.007f * fix * speed;				
				if(scaleX < 0.9f && GLOBAL.isCoreCoverOn && renderer.enabled == false)
					renderer.enabled = true;
				renderer.material.mainTextureScale = new Vector2(scaleX,scaleY);
			}else{
		    	renderer.material.mainTextureScale = new Vector2 (0f,0f);
				Reset();
			}
		}
	}
}
