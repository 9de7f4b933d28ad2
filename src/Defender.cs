/*
 * Moves a defender along one path of waypoints from Lines, fades it in and, at a set stop, runs an
 * action that depends on defenderType: fading out, staying briefly, dropping a black hole or
 * pausing spawners. Start sets speed and health per type. For every type but DefenderDefault,
 * Start also launches an invisible DefenderDefault tracer that runs the same path and leaves
 * tracing_point markers. Update drives the alpha fade states in deadStatus and the waypoint
 * movement, while OnTriggerEnter trades health with attackers, damages spawners and ends the
 * defender on the CPU. White hats share GLOBAL.attackerPauseStatusNumber, so overlapping pauses
 * resume spawners only after the last one ends.
 */
using UnityEngine;

public class Defender : MonoBehaviour{

	/// <summary>
	/// Picks the speed and health in Start and the branch taken in Update and OnTriggerEnter;
	/// DefenderDefault is the tracer type spawned by FunTracingPoint.
	/// </summary>
	public enum DefenderTypes{DefenderDefault, DefenderBasic, DefenderShield, DefenderBlackHole, DefenderWhiteHat, DefenderSpeeder, DefenderBlocker,DefenderClearCache,DefenderBitBucket,DefenderCircuitBreaker,DefenderCounterHack,DefenderSonar,DefenderFlicker};
	public DefenderTypes defenderType;
	/// <summary>
	/// Waypoints of the path being followed, taken from Lines.lines_script.line in Start; index is
	/// the next waypoint to reach.
	/// </summary>
	public Transform[] line1;
	public int index;
	/// <summary>
	/// A negative value makes Start pick a random path.
	/// </summary>
	public int lineIndex;
	/// <summary>
	/// Once true, Update no longer moves the defender along the path; LockNearestAttack also sets
	/// it so a sonar can home in instead.
	/// </summary>
	public bool arrived;
	public int speed;
	
	public int life;
	public Renderer child_renderer;

	/// <summary>
	/// Reaching waypoint stopNumber arms stopKey, and the type-specific action fires once the
	/// defender is more than stopDistance away from that waypoint.
	/// </summary>
	public int stopNumber;
	public float stopDistance;

	private GameObject tracePointLaunch;
	private GameObject effect;
	private GameObject trail;
	private GameObject lockedAttack;
	private GameObject attackerBeenControlled;

	private bool sonarLocked = false;

	private float deltaSpeed;

	/// <summary>
	/// Fade state read in Update: 0 idle, 1 fading in, 2, 4 and 6 fading out, 3 and 5 fading back
	/// in; finishing state 6 destroys the object.
	/// </summary>
	public int deadStatus;
	private float deadSpeed;
	private float initAlpha;
	private float lifeDuration;

	/// <summary>
	/// While true, Update and OnTriggerEnter defer to TrackAnimationStop; only the BitBucket
	/// capture sets it.
	/// </summary>
	private bool animationStop = false;
	private bool stopKey;
	private int health;
	
	private int targetLineIndex;

	private Vector3 colliderPoint;
	
	private Animation childAnimation;

	/// <summary>
	/// trail is detached in Dead so it outlives the defender; effect is spawned on spawner hits.
	/// </summary>
	void Awake() {
		if(transform.Find("trail")) {
			trail = transform.Find("trail").gameObject;
		}

		effect = Resources.Load("Prefabs/GuardEffect03") as GameObject;
	}

	void Start () {
		// With particles off, the blue flame child is removed for every type except Blocker and
		// Default.
		if(GLOBAL.isParticleOn ==false & defenderType != DefenderTypes.DefenderBlocker & defenderType != DefenderTypes.DefenderDefault){
			if(transform.Find("Flame_blue")) {
				GLOBAL.preGameobject = transform.Find("Flame_blue").gameObject;
				Destroy(GLOBAL.preGameobject);
			}
		}
		if(lineIndex < 0) {
			line1 = (Transform[])Lines.lines_script.line[Random.Range(0, Lines.lines_script.line.Count)];
		} else {
			line1 = (Transform[])Lines.lines_script.line[lineIndex];
		}
		lifeDuration = speed * 4;
		// Every type starts fading in, except DefenderDefault, which the switch resets to 0 so the
		// tracer keeps the alpha of 0 set below and stays invisible.
		deadStatus = 1;
		switch(defenderType){
		case DefenderTypes.DefenderDefault:
			speed = 150;
			deadStatus = 0;
			break;
		case DefenderTypes.DefenderBasic:
			if (speed > 1) {
				speed *= 2;
			} else {
				speed = Random.Range(10,20);
				speed *= 2;
			}
			speed = Random.Range(20,30);
			health = 2;
			break;
		case DefenderTypes.DefenderShield:
			health = 6;
			speed = 15;
			break;
		case DefenderTypes.DefenderSpeeder:
			health = 1;
			speed = 40;
			break;
		case DefenderTypes.DefenderBlocker:
			health = 100;
			speed = 15;
			break;
		case DefenderTypes.DefenderClearCache:
			health = 100;
			speed = 20;
			break;
		case DefenderTypes.DefenderWhiteHat:
			health = 100;
			speed = 30;
			break;
		case DefenderTypes.DefenderBlackHole:
			health = 100;
			speed = 4;
			break;
		case DefenderTypes.DefenderBitBucket:
			health = 1;
			speed = Random.Range(10,30);
			break;
		case DefenderTypes.DefenderCircuitBreaker:
			health = 100;
			speed = Random.Range(20,30);
			break;
		case DefenderTypes.DefenderCounterHack:
			health = 100;
			speed = Random.Range(10,20);
			break;
		case DefenderTypes.DefenderSonar:
			health = 2;
			speed = 10;
			sonarLocked = false;
			// Sonar launches its tracer here because the common block below excludes it, so each
			// non-default type launches exactly one tracer, each with its own sound.
			FunTracingPoint();
			GLOBAL.PlayFX("CG_Sonar_Launch",false);
			break;
		case DefenderTypes.DefenderFlicker:
			health = 1;
			speed = 40;
			break;
		}
		///////////////////////////////////////////////
		if(defenderType != DefenderTypes.DefenderDefault & defenderType != DefenderTypes.DefenderSonar) {
			FunTracingPoint();
			GLOBAL.PlayFX("CG_Bot_Launch_DEFENSE",false);
		}

		// Types with no health case, such as DefenderDefault, get 1.
		if(health < 1)
			health = 1;
		animationStop = false;
		stopKey = false;
		lifeDuration /= speed;
		// deadSpeed keeps the launch speed so the fade rate stays tied to it after Update cuts
		// speed; with deadSpeed 20 the alpha step is 0.4 in state 2, 0.8 in state 4 and 1.2 in
		// state 6.
		deadSpeed = speed;
		childAnimation = gameObject.GetComponentInChildren<Animation>();
		if(child_renderer == null) {
			child_renderer = gameObject.GetComponentInChildren<Renderer>();
		}
		
		if(child_renderer != null){
			// Alpha starts at 0; Update adds 0.08 per frame, reaching 1 after 13 frames, then
			// switches to Unlit/Transparent.
			child_renderer.material.shader = Shader.Find("Mobile/Transparent/Vertex Color");
			child_renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
		}
		if(defenderType == DefenderTypes.DefenderSonar){
			// Sonar carries a radar child that points back toward it through tgo.parent.
			GameObject t = Instantiate(Resources.Load("Prefabs/radar") as GameObject,transform.position,Quaternion.identity) as GameObject;
			t.transform.parent = transform;
			t.transform.localPosition = new Vector3(0,1,0);
			t.transform.localEulerAngles = new Vector3(0,180,0);
			Radar tgo = t.GetComponent<Radar>();
			tgo.parent = gameObject;
		}
	}

	void Update () {
		if(Time.timeScale == 0){
			return;
		}

		#region DefenderType DefenderDefault
		if(defenderType == DefenderTypes.DefenderDefault){
			// The tracer drops a marker at its position on every unpaused frame.
			Instantiate(Resources.Load("Prefabs/tracing_point") as GameObject,transform.position,transform.rotation);
		}
		#endregion

		if (animationStop) {
			TrackAnimationStop();
			return;
		}

		#region deadStatus 1 0
		switch(deadStatus){
			//smart-appear
		case 1:
			// The shader check stops the fade-in once the switch to Unlit/Transparent has
			// happened.
			if(child_renderer.material.shader != Shader.Find("Unlit/Transparent")){
				if(child_renderer.material.color.a < 1){
					initAlpha += 0.08f;
					child_renderer.material.color = new Color(0.5f,0.5f,0.5f,initAlpha);
				}else{
					child_renderer.material.shader = Shader.Find("Unlit/Transparent");
					deadStatus = 0;
				}
			}
			break;
			//smart-destroy
		case 2:
		case 4:
		case 6:
			// Each fading frame truncates speed to 60 percent until it is at most 5, then sets it
			// to 5: 30 becomes 18, 10, 6, 3 and then 5.
			if(speed > 5){
				speed = (int)(speed*0.6f);
			}else{
				speed = 5;
			}
			if(child_renderer.material.color.a > 0){
				initAlpha -= 0.01f * deadSpeed * deadStatus;
				child_renderer.material.color = new Color(0.5f,0.5f,0.5f,initAlpha);
			}else{
				// Only the third fade-out ends in destruction; states 2 and 4 move on to a
				// fade-in.
				if(deadStatus == 6)
					Dead(0);
				deadStatus ++;
			}
			break;
		case 3:
		case 5:
			if(speed > 5){
				speed = (int)(speed*0.6f);
			}else{
				speed = 5;
			}
			if(child_renderer.material.color.a < 1){
				initAlpha += 0.01f * deadSpeed * deadStatus;
				child_renderer.material.color = new Color(0.5f,0.5f,0.5f,initAlpha);
			}else{
				deadStatus ++;
			}
			break;
		}
		#endregion

		#region DefenderType DefenderSonar
		switch(defenderType){
		case DefenderTypes.DefenderSonar:
			// The sonar leaves the path and flies straight at the target at 40 units per second.
			if(lockedAttack != null){
				sonarLocked = true;
				transform.LookAt(lockedAttack.transform.position);
				gameObject.transform.Translate(Vector3.forward * Time.deltaTime * 40);
			}
			if(sonarLocked){
				// Once locked, losing the target or finding its collider disabled ends the sonar.
				if(lockedAttack == null || lockedAttack.collider.enabled == false){
					Dead (0);
				}
			}
			break;
		}
		#endregion

		#region arrived
		if(!arrived){

			deltaSpeed = Time.deltaTime*speed;

			gameObject.transform.LookAt(line1[index]);
			
			// Snaps onto the waypoint when it is closer than one frame's step, so the defender
			// never overshoots, then targets the next one.
			if(Vector3.Distance(gameObject.transform.position , line1[index].transform.position) < deltaSpeed){
				transform.position = line1[index].transform.position;
				if(index == stopNumber){
					stopKey = true;
				}
				index ++;
			}else{
				gameObject.transform.Translate(Vector3.forward * deltaSpeed);
			}

			if(stopKey && Vector3.Distance(gameObject.transform.position , line1[stopNumber].transform.position) > stopDistance){
				stopKey = false;
				switch(defenderType){
				case DefenderTypes.DefenderBlocker:
					childAnimation.Play("Get some action");
					arrived = true;
					// The blocker stays at its stop for 10 seconds before it is destroyed.
					Dead (10);
					break;
				case DefenderTypes.DefenderBitBucket:
					arrived = true;
					Dead (10);
					break;
				case DefenderTypes.DefenderDefault:
					arrived = true;
					Dead (0);
					break;
				case DefenderTypes.DefenderBlackHole:
					Instantiate(Resources.Load("Prefabs/black_hole"),new Vector3(transform.position.x,3,transform.position.z),Quaternion.identity);
					Dead (0);
					break;
				case DefenderTypes.DefenderWhiteHat:
					// Only the first active white hat pauses the spawners; the count lets
					// DefenderWhiteHatPauseOver resume them when the last one finishes five
					// seconds later.
					if(GLOBAL.attackerPauseStatusNumber == 0){
						foreach(GameObject g in Main.mainSelf.spawnerArr){
							if(g){
								g.SendMessage("Pause");
							}
						}
					}
					GLOBAL.attackerPauseStatusNumber ++;
					Invoke ("DefenderWhiteHatPauseOver",5);
					arrived = true;
					break;
				case DefenderTypes.DefenderBasic:
				case DefenderTypes.DefenderShield:
				case DefenderTypes.DefenderSpeeder:
				case DefenderTypes.DefenderClearCache:
				case DefenderTypes.DefenderCircuitBreaker:
				case DefenderTypes.DefenderCounterHack:
				case DefenderTypes.DefenderSonar:
					// Starts the fade sequence at state 2; once the last fade-out finishes, the
					// object is destroyed.
					child_renderer.material.shader = Shader.Find("Mobile/Transparent/Vertex Color");
					child_renderer.material.color = new Color(0.5f,0.5f,0.5f,1);
					initAlpha = 1f;
					deadStatus = 2;
					break;
				}
			}
		}
		#endregion
	}
	
	void OnTriggerEnter (Collider other) {
		if (animationStop) {
			return;
		}

		// FunBitBucketAnimation spawns one of its copies at this point.
		colliderPoint = other.transform.position;

		if(other.gameObject.name == "redCPU") {
			Dead (0);
			return;
		}
		
		if(other.gameObject.tag == "attacker" & defenderType != DefenderTypes.DefenderDefault) {
			bool explosion = true;
			bool destroyDefender = true;
			
			// damage is what is left of this defender and damageTarget what is left of the
			// attacker: defender health 2 against attacker health 3 gives -1, so the defender
			// dies, and 1, so the attacker survives with 1.
			int damage = health - (other.gameObject.GetComponent("Attacker") as Attacker).health;
			int damageTarget = (other.gameObject.GetComponent("Attacker") as Attacker).health - health;
			
			targetLineIndex = (other.gameObject.GetComponent("Attacker") as Attacker).minLinesIndex;
			
			//目标解锁
			(other.gameObject.GetComponent("Attacker") as Attacker).isLocked = false;
			
			// An invisible attacker with health 2 only loses its invisibility on this hit,
			// dropping to health 1 while the defender survives and a point is scored; a sonar
			// kills any invisible attacker outright.
			if((other.gameObject.GetComponent("Attacker") as Attacker).keyInvisibies == true){
				if((other.gameObject.GetComponent("Attacker") as Attacker).health == 2){
					destroyDefender = false;
					(other.gameObject.GetComponent("Attacker") as Attacker).health = 1;
					(other.gameObject.GetComponent("Attacker") as Attacker).keyInvisibies = false;
					(other.gameObject.GetComponent("Attacker") as Attacker).childRenderer.material = Resources.Load("Materials/attacker_invisibies") as Material;
					GLOBAL.IncreaseScore(other.gameObject.name,false,1);
				}
				if(defenderType == DefenderTypes.DefenderSonar){
					explosion = false;
					other.SendMessage("Dead");
					Dead(0);
				}
			}else if((other.gameObject.GetComponent("Attacker") as Attacker).keyIndestructible){
				// Against an indestructible attacker the defender acts only when the attacker's
				// red status is set, except a sonar, which kills it.
				destroyDefender = (other.gameObject.GetComponent("Attacker") as Attacker).keyIndestructibleRedStatus;
				if(defenderType == DefenderTypes.DefenderSonar){
					destroyDefender = false;
					explosion = false;
					other.SendMessage("Dead");
					Dead(0);
				}
			}
			if(destroyDefender){
				//防御机制的类型
		switch(defenderType) {
			//BitBuket extend
			case DefenderTypes.DefenderBitBucket:
				// The captured attacker's scheduled calls are cancelled; TrackAnimationStop then
				// pulls it in and destroys it.
				gameObject.transform.LookAt(other.transform.position);
				other.SendMessage("FunCancelInvoke");
				attackerBeenControlled = other.gameObject;
				childAnimation.Play("Get some action");
				animationStop = true;
				break;
				//防御机制的类型为防火墙 DefenderBlocker
			case DefenderTypes.DefenderBlocker:
				other.SendMessage("Dead");
				break;
			case DefenderTypes.DefenderWhiteHat:
			case DefenderTypes.DefenderCounterHack:
				childAnimation.Play("Get some action");
				childAnimation.CrossFadeQueued("Idle");
				other.SendMessage("Dead");
				break;
			default:
				// Covers the trading types such as Basic, Shield, Speeder and Sonar.
				if(damageTarget <= 0) {
					explosion = false;
					other.SendMessage("Dead");
				} else {
					(other.gameObject.GetComponent("Attacker") as Attacker).health = damageTarget;
					(other.gameObject.GetComponent("Attacker") as Attacker).AttackersHurt();
				}
				
				// explosion was cleared if the attacker died, so the effect plays only when this
				// defender loses to a surviving attacker.
				if(damage <= 0) {
					if(explosion) {
						//爆炸效果
						GLOBAL.CreateFlame(transform,"explosion2");
					}
					Dead(0);
				} else {
					health = damage;
				}
				break;
		}
			}
		} else if (other.gameObject.name == "Spawner") {
			// On spawner contact, CounterHack lowers the enemy rate, CircuitBreaker deals 10
			// damage and other damaging types deal 1; ClearCache, Default and BlackHole deal none,
			// and every type is then destroyed.
			if(defenderType != DefenderTypes.DefenderClearCache && defenderType != DefenderTypes.DefenderDefault && defenderType != DefenderTypes.DefenderBlackHole) {
				if(defenderType == DefenderTypes.DefenderCounterHack){
					other.gameObject.SendMessage("DecreaseEnemyRate");
				}else if (defenderType == DefenderTypes.DefenderCircuitBreaker){
					//related to spawner.cs function
					other.gameObject.SendMessage("Damage", 10);
				}else{
					//related to spawner.cs function
					other.gameObject.SendMessage("Damage", 1);
				}
				if(GLOBAL.isParticleOn){
					Instantiate(effect, new Vector3(other.transform.position.x, -1, other.transform.position.z), other.transform.rotation);
				}
			}else if (defenderType == DefenderTypes.DefenderBlackHole){
				Instantiate(Resources.Load("Prefabs/black_hole"),new Vector3(transform.position.x,3,transform.position.z),Quaternion.identity);
			}
			Dead(0);
		}
	}

#region methods
	/// <summary>
	/// Turns off path-following and gives the sonar branch of Update its homing target.
	/// </summary>
	public void LockNearestAttack(GameObject attack) {
		arrived = true;
		lockedAttack = attack;
	}
	
	/// <summary>
	/// Runs five seconds after a defender reaches its stop; the collider is disabled so no trigger
	/// fires before destruction.
	/// </summary>
	void DefenderWhiteHatPauseOver(){
		if(defenderType == DefenderTypes.DefenderWhiteHat){
			GLOBAL.attackerPauseStatusNumber --;

			if(GLOBAL.attackerPauseStatusNumber == 0){
				foreach(GameObject g in Main.mainSelf.spawnerArr){
					if(g){
						g.SendMessage("Init");
					}
				}
			}
			CancelInvoke();
		}
		gameObject.collider.enabled = false;
		Dead (0);
	}

	/// <summary>
	/// Spawns two defender_basic copies, one here and one where the attacker was touched, on the
	/// attacker's path and starting at this defender's waypoint index; Start replaces their 0 speed
	/// with its DefenderBasic value.
	/// </summary>
	void FunBitBucketAnimation () {
		GameObject prefabs = Resources.Load("Prefabs/defender_basic") as GameObject;
		GameObject bitbucket_sweep = Instantiate(prefabs, transform.position, Quaternion.identity) as GameObject;
		bitbucket_sweep.name = "defender";
		Defender script = bitbucket_sweep.GetComponent<Defender>();
		script.lineIndex = targetLineIndex;
		script.speed = 0;
		script.index = index;
		
		bitbucket_sweep = Instantiate(prefabs, colliderPoint, Quaternion.identity) as GameObject;
		bitbucket_sweep.name = "defender";
		script = bitbucket_sweep.GetComponent<Defender>();
		script.lineIndex = targetLineIndex;
		script.speed = 0;
		script.index = index;
	}
	
	/// <summary>
	/// Needs line1 already set by Start, because the tracer's path index is looked up from it; the
	/// speed of 50 is replaced with 150 in the tracer's own Start.
	/// </summary>
	void FunTracingPoint () {
		GameObject prefabs = Resources.Load("Prefabs/defender_default") as GameObject;
		tracePointLaunch = Instantiate(prefabs, transform.position, Quaternion.identity) as GameObject;
		tracePointLaunch.name = "defender";
		Defender script = tracePointLaunch.GetComponent<Defender>();
		script.lineIndex = Lines.lines_script.line.IndexOf(line1);
		script.speed = 50;
		script.index = 0;
		script.stopNumber = stopNumber;
		script.stopDistance = stopDistance;
	}

	/// <summary>
	/// While the capture animation plays, the attacker is pulled toward the BitBucket at 3.5 units
	/// per second until within 1 unit; once it ends, the attacker explodes and the copies are
	/// spawned.
	/// </summary>
	void TrackAnimationStop () {
		switch (defenderType) {
		case DefenderTypes.DefenderBitBucket:
			if (!childAnimation.IsPlaying("Get some action")) {
				if(attackerBeenControlled)
					GLOBAL.CreateFlame(attackerBeenControlled.transform,"explosion2");
				FunBitBucketAnimation();
				Destroy(attackerBeenControlled);
				Dead(0);
			} else {
				if(attackerBeenControlled && Vector3.Distance(transform.position,attackerBeenControlled.transform.position) > 1) {
					attackerBeenControlled.transform.LookAt(transform.position);
					attackerBeenControlled.transform.Translate(Vector3.forward * Time.deltaTime * 3.5f);
				}
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// dead_time is a delay in seconds; the trail is unparented first so it is not destroyed with
	/// the defender.
	/// </summary>
	void Dead (float dead_time) {
		if(trail) {
			trail.transform.parent = null;
		}
		Destroy(gameObject, dead_time);
	}
#endregion
}
