/*
 * Plays an intro fade in 53 steps, one step per LateUpdate call, so its speed follows the frame
 * rate. Each scene element gets its own overlapping window of frames in which its alpha rises: the
 * background, the button backdrop, the cpu pieces, the cool-down objects, the spawners and the
 * tracing background. Awake caches renderers by scene object name, and Start calls FadeIn, which
 * switches to vertex-color shaders, zeroes the alphas and sets frameNumber to 1. LateUpdate then
 * counts frameNumber up, and at 53 it restores the Unlit shaders and sets
 * GLOBAL.isFinishAni_intro.
 */
using UnityEngine;

public class AniIntro : MonoBehaviour {

	/// <summary>
	/// aniKey gates all of LateUpdate; isFadeIn decides whether frameNumber counts up or down.
	/// </summary>
	private bool aniKey,isFadeIn;
	private int frameNumber;
	/// <summary>
	/// Resting z of BTN_BG, so that the bob during frames 5-12 ends back at this value.
	/// </summary>
	private float transZButtonBG;
	private Renderer rendererBackground;
	private Renderer rendererButtonBG;
	private Renderer rendererCpuRoot;
	private Renderer rendererCpuCore;
	private UIFilledSprite spriteCoolDownCpu;
	/// <summary>
	/// The S1-S4 objects are looked up only when frameNumber reaches 21; until then they are null
	/// and their SetAlpha calls are skipped.
	/// </summary>
	private GameObject coolDown1,coolDown2,coolDown3,coolDownS1,coolDownS2,coolDownS3,coolDownS4;
	private Renderer rendererBGTracing;
	private Material materialLineCenter;

	void Awake () {		
		rendererBackground=GameObject.Find("background").renderer;
		rendererButtonBG=GameObject.Find("BTN_BG").renderer;
		rendererCpuRoot=GameObject.Find("cpu_root").renderer;
		rendererCpuCore=GameObject.Find("cpu_core").renderer;
		spriteCoolDownCpu=GameObject.Find("sprite_cool_down_cpu").GetComponent<UIFilledSprite>(); 
		coolDown1=GameObject.Find("cool_down_1");
		coolDown2=GameObject.Find("cool_down_2");
		coolDown3=GameObject.Find("cool_down_3");
		rendererBGTracing=GameObject.Find("_bgtracing").renderer;
		materialLineCenter=Resources.Load("Materials/per_line_center") as Material;
		transZButtonBG=rendererButtonBG.gameObject.transform.localPosition.z;		
	}
	
	void Start () {				
		FadeIn();		
	}
		
	/// <summary>
	/// Each call applies every window that contains the current frameNumber, then steps frameNumber
	/// once at the end.
	/// </summary>
	void LateUpdate () {

		if(!aniKey){
			return;}		

		// Alpha rises linearly across each window; for example, the background at frame 5 gets
		// 5/10 = 0.5 and reaches 1 at frame 10.
		if(frameNumber>=1 && frameNumber<=10){
			rendererBackground.material.color=new Color(.5f, .5f, .5f, (float)frameNumber/10);		
		}
		if(frameNumber>=5 && frameNumber<=12){
			// Frame 9 gives the button backdrop (9-5)/8 = 0.5 alpha.
			rendererButtonBG.material.color=new Color(.5f, .5f, .5f, (float)(frameNumber-5)/8);
			// Frames 5-8 push the backdrop 0-3 units along z and frames 9-12 bring it back, so at
			// frame 12 it is at transZButtonBG again.
			if(frameNumber<=8){
				rendererButtonBG.transform.localPosition=new Vector3(8.2f, -10, transZButtonBG+(frameNumber-5)*1.0f);								
			}
			else{
				rendererButtonBG.transform.localPosition=new Vector3(8.2f, -10, transZButtonBG+(12-frameNumber)*1.0f);								
			}	
		}

		if(frameNumber>=10 && frameNumber<=15){
			rendererCpuRoot.material.color=new Color(.5f, .5f, .5f, (float)(frameNumber-10)/6);
		}

		if(frameNumber>=14 && frameNumber<=20){
			spriteCoolDownCpu.alpha=(float)(frameNumber-14)/7;
		}

		if(frameNumber>=17 && frameNumber<=28){
			rendererCpuCore.material.color=new Color(.5f, .5f, .5f, (float)(frameNumber-17)/12);
		}		
		
		if(frameNumber>=19 && frameNumber<=24){
			// The null guards skip objects that Find did not locate; SetAlpha is handled by
			// whatever components those objects carry.
			if(coolDown2)
				coolDown2.SendMessage("SetAlpha",(float)(frameNumber-19)/6);
		}
		
		if(frameNumber>=21 && frameNumber<=26){
			if(frameNumber==21){
				coolDownS1=GameObject.Find("cool_down_s1");
				coolDownS2=GameObject.Find("cool_down_s2");
				coolDownS3=GameObject.Find("cool_down_s3");
				coolDownS4=GameObject.Find("cool_down_s4");
			}
			if(coolDown1)
				coolDown1.SendMessage("SetAlpha",(float)(frameNumber-21)/6);
			if(coolDown3)
				coolDown3.SendMessage("SetAlpha",(float)(frameNumber-21)/6);
		}

		if(frameNumber>=23 && frameNumber<=28){
			if(coolDownS1)
				coolDownS1.SendMessage("SetAlpha",(float)(frameNumber-23)/6);
			if(coolDownS4)
				coolDownS4.SendMessage("SetAlpha",(float)(frameNumber-23)/6);
		}
		
		if(frameNumber>=25 && frameNumber<=30){
			if(coolDownS2)
				coolDownS2.SendMessage("SetAlpha",(float)(frameNumber-25)/6);
			if(coolDownS3)
				coolDownS3.SendMessage("SetAlpha",(float)(frameNumber-25)/6);
		}

		// Spawner alpha is (frame-24)/10, reaching 1 at frame 34 and growing past it until the
		// window ends at 53.
		if(frameNumber>=24 && frameNumber<=53){	
			foreach(GameObject spawner in Main.mainSelf.spawnerArr){
				if(spawner)
					spawner.SendMessage("SetAlpha",(float)(frameNumber-24)/10);
			}
		}
		if(frameNumber>=24 && frameNumber<=53){
			rendererBGTracing.enabled=true;
			materialLineCenter.color=new Color(.5f, .5f, .5f, (float)(frameNumber-24)/10);

			// Up to frame 33, red and alpha climb from 0.1 to 1 (frame 33 gives 1, 1, 1, 1). After
			// that, red falls from 0.95 at frame 34 to 0 at frame 53 while green settles at 0.5,
			// so the tracing background flashes white and then turns to (0, 0.5, 1).
			if(frameNumber<=33)
				rendererBGTracing.material.color=new Color((float)(frameNumber-23)/10, (float)(frameNumber-23)/20+0.5f, 1f, (float)(frameNumber-23)/10);
			else
				rendererBGTracing.material.color=new Color((float)(53-frameNumber)/20, (float)(53-frameNumber)/40+0.5f, 1f, 1);
		}

		// frameNumber steps after drawing, and reaching 53 stops the animation at once, so the
		// last frame a fade-in draws is 52.
		if (isFadeIn) {
			if (frameNumber<53) {
				frameNumber++;
				if (frameNumber==53) {
					aniKey = false;
					SetMaterials(false);
					GLOBAL.isFinishAni_intro=true;					
				}
			}
		} else if (frameNumber>1) {
			// Fade-out counts down to 1 and leaves aniKey set, so frame 1 keeps being reapplied.
			frameNumber--;
		}
					
	}
	
	/// <summary>
	/// true selects Mobile/Transparent/Vertex Color for the fade, false selects Unlit/Transparent
	/// afterwards; only the four renderers and materialLineCenter change shader.
	/// </summary>
	void SetMaterials(bool isCanChangeColor){
		if (isCanChangeColor) {
			rendererBackground.material.shader=Shader.Find("Mobile/Transparent/Vertex Color");		
			rendererButtonBG.material.shader=Shader.Find("Mobile/Transparent/Vertex Color");		
			rendererCpuRoot.material.shader=Shader.Find("Mobile/Transparent/Vertex Color");		
			rendererCpuCore.material.shader=Shader.Find("Mobile/Transparent/Vertex Color");	
			materialLineCenter.shader=Shader.Find("Mobile/Transparent/Vertex Color");		
		} else {
			rendererBackground.material.shader=Shader.Find("Unlit/Transparent");		
			rendererButtonBG.material.shader=Shader.Find("Unlit/Transparent");		
			rendererCpuRoot.material.shader=Shader.Find("Unlit/Transparent");		
			rendererCpuCore.material.shader=Shader.Find("Unlit/Transparent");		
			materialLineCenter.shader=Shader.Find("Unlit/Transparent");					
		}
	}

	/// <summary>
	/// Puts every faded element at alpha 0 and hides the tracing renderer, so the first LateUpdate
	/// starts from a blank screen.
	/// </summary>
	void FadeIn(){
		SetMaterials(true);		
		aniKey=true;	
		isFadeIn=true;	
		frameNumber=1;
		rendererBackground.material.color=new Color(.5f, .5f, .5f, 0);		
		rendererButtonBG.material.color=new Color(.5f, .5f, .5f, 0);
		rendererCpuRoot.material.color=new Color(.5f, .5f, .5f, 0);
		spriteCoolDownCpu.alpha=0;	
		rendererCpuCore.material.color=new Color(.5f, .5f, .5f, 0);
		if(coolDown1)
			coolDown1.SendMessage("SetAlpha",0f);
		if(coolDown2)
			coolDown2.SendMessage("SetAlpha",0f);
		if(coolDown3)
			coolDown3.SendMessage("SetAlpha",0f);
		foreach(GameObject spawner in Main.mainSelf.spawnerArr){
			if(spawner)
				spawner.SendMessage("SetAlpha",0f);
		}	
		rendererBGTracing.enabled=false;
		materialLineCenter.color=new Color(.5f, .5f, .5f, 0);
	}
	
	/// <summary>
	/// Runs the windows backward from 53 without first resetting colors, unlike FadeIn.
	/// </summary>
	void FadeOut(){
		SetMaterials(true);		
		aniKey=true;	
		isFadeIn=false;
		frameNumber=53;			
	}
}
