/*
 * playAgain returns to the chapter screen through UIManager.ToChapter.
 */
using UnityEngine;

public class GameEnd : MonoBehaviour {

	public GameEnd(){}

	void Start () {
	
	}

	void Update () {
	
	}
	
	public void playAgain() {
		UIManager.ToChapter ();
	}
}
