/*
 * InstrAniLevel1 spawns the tracing_spawner prefab at PB_effect_point's position.
 */
using UnityEngine;

public class AnimationFunction : MonoBehaviour {
	
	public void InstrAniLevel1(){
		Instantiate(Resources.Load("Prefabs/tracing_spawner") as GameObject, GameObject.Find("PB_effect_point").transform.position, Quaternion.identity);					

	}
}
