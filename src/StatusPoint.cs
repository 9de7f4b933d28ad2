using UnityEngine;

public class StatusPoint : MonoBehaviour {
	public int point;
	public UISprite[] points;

	// Use this for initialization
	void Start () {
		// Fills the first point sprites: point 3 with five sprites gives three "point2" and two
		// "point1".
		for(int i = 0; i < points.Length; i++){
			UISprite p = points[i];
			if(i < point){
				p.spriteName = "point2";
			}
			else{
				p.spriteName = "point1";
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
