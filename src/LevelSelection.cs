using UnityEngine;

/// <summary>
/// The chapter's five levels; a level up to one past passedLevel loads, a locked one does nothing.
/// </summary>
public class LevelSelection : MonoBehaviour {
	public GameObject[] levels;

	void Start () {
		foreach(GameObject go in levels){
			UIEventListener.Get(go).onClick += clickLevel;
		}
	}

	public void clickLevel(GameObject go){
		int level = GLOBAL.curChapter * 5 + System.Array.IndexOf(levels, go) + 1;
		if(level <= GLOBAL.passedLevel + 1){
			GLOBAL.curLevel = level;
			UIManager.ToLevelLoader();
			Application.LoadLevel("level" + GLOBAL.curLevel);
		}
	}

	public void ToChapter(){
		UIManager.ToChapter();
	}
}
