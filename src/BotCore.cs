/*
 * Instantiates the prefab Core_ plus core as a child and centres it on this object. It loads from
 * the shell folder in the GUI scene, and from the in-game folder elsewhere, where the sprite is
 * also made pixel-perfect.
 */
using UnityEngine;

public class BotCore : MonoBehaviour {
	public string core;
	// Use this for initialization
	void Start () {
		GameObject go;
		if( Application.loadedLevelName == "GUI" ) {
			go = (GameObject) Instantiate( Resources.Load( "GUI/Prefabs/CoreInShell/Core_" + core ) );
			go.transform.parent = transform;
		} else {
			go = (GameObject) Instantiate( Resources.Load( "GUI/Prefabs/CoreInGame/Core_" + core ) );
			go.transform.parent = transform;
			go.GetComponent<UISprite>().MakePixelPerfect();
		}

		go.transform.localPosition = Vector3.zero;
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
