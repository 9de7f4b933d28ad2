/*
 * Spawns randomly chosen attacker prefabs at its own position and acts as a node with five health
 * points. A self-restarting coroutine spawns after random waits scaled by GLOBAL.enemyRate and
 * launchRateMultiple, and Update adds a spawn whenever GLOBAL.coolDownFinishStatus is 0, both
 * through the same GLOBAL gates. Damage lowers health, and the breach bar drains toward health/5.
 * Once the bar reaches 0.1, the node swaps in a redCPU prefab, marks its waypoint dead, scores and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;


public class Spawner : MonoBehaviour {
	
	public GameObject attacker;	
	public bool isAddAttackerBasic;
	public bool isAddAttackerSpeeder;
	public bool isAddAttackerArmored;
	public bool isAddAttackerLineJumper;
	public bool isAddAttackerLineSplitter;
	public bool isAddAttackerInvisibies;
	public bool isAddAttackerRussianDoll;
	public bool isAddAttackerIndestructible;
	
	public ArrayList attackers;
	public GameObject child;
	/// <summary>
	/// Grows by 0.0001 per spawn and is added to z, so spawns get offsets of 0.0001, 0.0002 and so
	/// on.
	/// </summary>
	private float fix;
	
	private float waitTime;
	private int health;
	private float launchRateMultiple;
	private UIFilledSprite breachHealth;
	
	private Transform transPBEffectPoint;
	private GameObject PBEffect;
	
	public WayPoint wayPoint;
	
	void Awake(){
		health = 5;
		launchRateMultiple = 1;		
		breachHealth = transform.Find("breach_health").gameObject.GetComponent<UIFilledSprite>();
		breachHealth.fillAmount = 1;
		transPBEffectPoint = transform.Find("PB_effect_point");
	}
	
	// Use this for initialization
	void Start () {
		// SelectActiveAttackers must run before Init, since both spawn paths read attackers.
		FindNearestWaypoint();
		SelectActiveAttackers();
		Init();				
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.timeScale == 0)
			return;	
		if(!GLOBAL.isGameRealStart)
			return;
		if(GLOBAL.isGameRealEnd)
			return;
		if(GLOBAL.level1InstrAniStatus > 0)
			return;
		if(GLOBAL.level2InstrAniStatus > 0)
			return;
		
		if(GLOBAL.coolDownFinishStatus == 0
		&& GLOBAL.level1InstrAniStatus <= 0  
		&& GLOBAL.level2InstrAniStatus <= 0
		&& GLOBAL.isFinishAni_intro)	
			CreateAttacker();
			
		// Drains one unit per second down to health/5: at health 3 it stops at 0.6, at health 1 at
		// 0.2, and only at health 0 or less does it pass 0.1 and end the node.
		if(breachHealth.fillAmount > 0.1f){
			if(breachHealth.fillAmount > health/5.0f){
				breachHealth.fillAmount -= Time.deltaTime;
			}
		}else{
			GLOBAL.spawnerSum--;			
			// Stops the Create loop; the child is unparented so it stays in the scene with the off
			// texture after this object is destroyed.
			StopAllCoroutines();
			GLOBAL.preGameobject = Instantiate(Resources.Load("Prefabs/redCPU"),transform.position,transform.rotation)as GameObject;
			GLOBAL.preGameobject.name = "redCPU";
			child.transform.parent = null;
			child.renderer.material.mainTexture = Resources.Load("Textures/spawner_off") as Texture2D;
			wayPoint.isDeadSpawner = true;
			GLOBAL.IncreaseScore(name,true,1);//Increase	
			Main.mainSelf.UpdateComboi();
			Destroy(gameObject);
		}
	}
	
	void SelectActiveAttackers(){
		attackers = new ArrayList();
		if(isAddAttackerBasic)
			attackers.Add("attacker_basic");
		if(isAddAttackerSpeeder)
			attackers.Add("attacker_speeder");
		if(isAddAttackerArmored)
			attackers.Add("attacker_armored");
		if(isAddAttackerLineJumper)
			attackers.Add("attacker_line_jumper");
		if(isAddAttackerLineSplitter)
			attackers.Add("attacker_line_splitter");
		if(isAddAttackerInvisibies)
			attackers.Add("attacker_invisibies");
		if(isAddAttackerRussianDoll)
			attackers.Add("attacker_russian_doll");
		if(isAddAttackerIndestructible)
			attackers.Add("attacker_indestructible");
		attackers.TrimToSize();
	}
	
	public void Init(){
		// Makes one spawn after 1 to 4 seconds and starts the timed loop; calling Init while a
		// loop runs starts a second one.
		Invoke("CreateAttacker", Random.value * 3 + 1);
		StartCoroutine(Create());
	}
	
	public void Pause(){
		StopAllCoroutines();		
	}
	
	IEnumerator Create() {		
		
		// An empty list ends the loop for good, since nothing restarts it.
		if(attackers.Count == 0) yield break;
		
		// The lower bound is itself random: with enemyRate 8 it falls between 2 and 4, say 3,
		// giving a wait of 3 to 8 seconds, or 6 to 16 after DecreaseEnemyRate.
		waitTime = Random.Range(Random.Range(GLOBAL.enemyRate/4.0f, GLOBAL.enemyRate/2.0f), GLOBAL.enemyRate)*launchRateMultiple;	
		
		yield return new WaitForSeconds(waitTime);
		
		CreateAttacker ();
		StartCoroutine(Create());
	}
	
	void CreateAttacker(){		
		if(!GLOBAL.isFinishAni_intro)
			return;
    	if(!GLOBAL.isWaveRule)
			return;	
		if(GLOBAL.attackerSum > 200)
			return;
		if(!GLOBAL.isGameRealStart)
			return;		
		if(GLOBAL.coolDownFinishStatus > 0)
			return;
		if(GLOBAL.level1InstrAniStatus > 0)
			return;
		if(GLOBAL.level2InstrAniStatus > 0)
			return;	
		if(attackers.Count == 0)
			return;
		// CreateAttacker only skips on positive values, so -1 stops Update's per-frame spawning
		// but not the timed loop.
		GLOBAL.coolDownFinishStatus = -1;			
		
	    GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/"+attackers[Random.Range(0,attackers.Count)]) as GameObject, gameObject.transform.position, Quaternion.identity);
		Attacker tempAttacker = (Attacker)go.GetComponent("Attacker");
		tempAttacker.speed = 10;
		fix += 0.0001f;
		go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.z + fix);
		GLOBAL.PlayFX("CG_Bot_Launch_THREAT");
	}
	
	void Damage(int v){
		if(GLOBAL.isGameRealStart){
			health -= v;
		}
		if(health > 0){
			GLOBAL.PlayFX("CG_Explosion_NODE");
		}else{
			GLOBAL.PlayFX("CG_Node_Destroyed");
		}
	}	
	
	/// <summary>
	/// PB_effect is parented under the effect point, so a PBEffect on it reaches this spawner with
	/// IncreaseEnemyRate after ten seconds, undoing the doubling.
	/// </summary>
	private void DecreaseEnemyRate(){	
		launchRateMultiple *= 2;
		GLOBAL.preGameobject = Resources.Load("Prefabs/PB_effect") as GameObject;
			PBEffect = Instantiate(GLOBAL.preGameobject,transPBEffectPoint.position,transPBEffectPoint.rotation)as GameObject;
			PBEffect.transform.parent = transPBEffectPoint;
	}	
	
	public void IncreaseEnemyRate(){		
		launchRateMultiple /= 2;
	}
	
	private void FindNearestWaypoint() {
		GameObject[] allGameObjects = GameObject.FindGameObjectsWithTag("wayPoint"); 
		GameObject closestGameObject = null; 
		float distance = Mathf.Infinity;
		Vector3 position = transform.position;
		foreach (GameObject go in allGameObjects) { 
			Vector3 diff = (go.transform.position - position); 
			float curDistance = diff.sqrMagnitude; 
			// Squared distances keep the same order as true distances; the scene needs at least
			// one wayPoint-tagged object.
			if (curDistance < distance) {
				closestGameObject = go; 
				distance = curDistance; 
			}
		}
		wayPoint = closestGameObject.GetComponent<WayPoint>();
	}
	
	public void SetAlpha(float alpha){
		breachHealth.alpha = alpha;
		child.renderer.material.color = new Color(0.5f,0.5f,0.5f,alpha);
	}
}
