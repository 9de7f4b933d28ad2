/*
 * Fades a black cover sprite to opaque on PlayGameEnd, adding Time.deltaTime to its alpha each
 * Update, so the fade takes about one second.
 */
using UnityEngine;

public class AnigGameEnd : MonoBehaviour {

	private GameObject blackIntroCover;		
	private UISprite sprite;		
	private bool gameEndKey;
	void Awake(){
		blackIntroCover=GameObject.Find("black_intro_cover");			
		sprite=blackIntroCover.GetComponent<UISprite>();
	}
	
	void Start(){					
		gameEndKey=false;
		blackIntroCover.SetActive(false);				
	}

	void Update(){
		if(gameEndKey){			
			if(sprite.alpha<1){
				sprite.alpha+=Time.deltaTime;		
			}else{
				gameEndKey=false;
			}
		}
	}
	
	public void PlayGameEnd(){
		blackIntroCover.SetActive(true);					
		gameEndKey=true;
		sprite.alpha=0;

	}
}
