/*
 * Runs an enemy's per-frame behaviour on its NavMeshAgent while the game is Playing and the enemy
 * is alive. An inactive enemy patrols and checks sight through EnemySight, and becomes active when
 * it sees the player or gets within 3 units. An active enemy chases until within attackDistance,
 * then calls Attack, which hands off to EnemyCover and EnemyAttack. The sibling components are
 * fetched in Start, and Start also caches the spawn pose. SetUpRespawn and UpdateRespawn use that
 * cached pose to bring the enemy back.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UnityEngine.AI.NavMeshAgent))]
public class EnemyAI : MonoBehaviour {
	[SerializeField]bool		isActive;
	bool						isDead;
	bool						canChase					= true;
	
	Vector3						eyeHeight					= new Vector3(0.0f,2.6f,0.25f);
	
	public float 				chaseSpeed					= 2;
	public float				attackDistance				= 10;
	public float				listenDistance				= 20;
	
	public LayerMask			mask 						= (LayerMask)(1<<13);
	
	EnemyAttack					enemyAttack;
	EnemyPatrol					enemyPatrol;
	EnemyCover					enemyCover;
	EnemySight					enemySight;
	
	public	GameObject			colliderss;
	
	[HideInInspector]
	public Transform 			Player;
	[HideInInspector]
	public AnimationController 	anim;
	[HideInInspector]
	public UnityEngine.AI.NavMeshAgent		navMeshAgent;
	[HideInInspector]
	public Vector3 				position;
	[HideInInspector]
	public Quaternion 			rotation;
	[HideInInspector]
	public bool					goneOffline;
	
	void Start(){
		navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		Player = GameReferences.instance.fpsPlayer.transform;
		anim = GetComponent<AnimationController>();
		enemyAttack = GetComponent<EnemyAttack>();
		enemyPatrol = GetComponent<EnemyPatrol>();
		enemyCover = GetComponent<EnemyCover>();
		enemySight = GetComponent<EnemySight>();
		CacheTransform();	
	}
	
	void Update () {
		GameStatus status = LevelControl.instance.currentGameStatus;

		if(status == GameStatus.Playing && !isDead){
			float distance = navMeshAgent.remainingDistance;
			// Without this fallback, remainingDistance would be used as the distance to the
			// player; that only holds while the agent's destination is the player. Under 0.5, with
			// no path (Infinity), or while patrolling toward a waypoint, the straight-line
			// distance is used instead.
			if(distance <0.5f || distance == Mathf.Infinity || enemyPatrol.patrol){
				distance = GetDistance();
			}					
			if(isActive){
				if(distance < listenDistance){
					// Once attacking, canChase stays false until UpdateRespawn, so the enemy keeps
					// attacking rather than chasing. With attackDistance 10: at 12 it chases, at 8
					// it attacks, and if the player then moves back to 15 it still attacks.
					if(distance > attackDistance && canChase ){
						chase ();
					}else{
						canChase = false;
						Attack();
					}
				}
			}else{
				if(enemyPatrol.patrol){
					enemyPatrol.DoPatrol();
				}
				bool canSee = CanSeePlayer();
				// Because && binds tighter than ||, this reads as (within attackDistance and seen)
				// or within 3 units; with the else-if, any sighting also activates.
				if(distance < attackDistance && canSee || distance <3.0f) {	
					GotActive();
				}else if(canSee){
					GotActive();
				}
			}
		}
	}
	
	public void GotActive(bool nearbyOnly = false){
		if(!isDead){
			isActive = true;
			enemyPatrol.patrol = false;
			// After activation the enemy keeps reacting to the player out to 200 units instead of
			// the default 20.
			listenDistance = 200;
			if(nearbyOnly)
				StartCoroutine("AlarmNearbyEnemy", 25 );
			else
				StartCoroutine("AlarmNearbyEnemy", 40 );
		}
		// This runs even when isDead is set. With a respawn object the collider object is only
		// disabled, so it still exists to be turned back on.
		if(colliderss){
			if(GetComponent<CharacterDamage>().respawnObject)
				colliderss.SetActive(false);
			else
				Destroy(colliderss, 0.0f);
		}
	}
	
	public void GotDeactive(){
		isActive = false;
	}

	public bool amIActive(){
		return isActive;
	}
	
	void Fired () {
		StartCoroutine("AlarmNearbyEnemy", 10 );
	}
	
	public IEnumerator AlarmNearbyEnemy(float radius ){
		if(PlayerProfile.instance.barrelBullets > 0.0f && PlayerProfile.instance.BarrelBulletsStatusProp){
		}
		yield break;
	}
	
	public void Attack(){
		// findCover is set by chase, so the cover search runs once each time the enemy moves from
		// chasing to attacking.
		if(enemyCover.findCover == true){
			enemyCover.FindAndHideUnderCover();
			MyLogger.log = "Find cover";
			enemyCover.findCover = false;
		}
		enemyAttack.Fire();
	}
	
	public void LookTowardsPlayer(){
		enemyPatrol.RotateTowards( Player.position);
	}
	
	//Respawn Messages
	public void SetUpRespawn(){
		// The enemy is made alive and active at once, and goneOffline stays true until
		// UpdateRespawn runs.
		isDead = false;
		goneOffline = true;
		GotActive();
	}
	
	public void UpdateRespawn(){
		// This restores the pose stored by CacheTransform at Start, and canChase is reset so
		// chasing can happen again.
		transform.position = position;
		transform.rotation = rotation;
		goneOffline = false;
		anim.locked = false;
		canChase = true;
		anim.locked = false;
		anim.UpdateAnimation(AnimationType.idle);
	}
	
	public void CacheTransform(){
		position = transform.position;
		rotation = transform.rotation;
	}
	
	void Die(){
		GotDeactive();
		// isDead stops Update from doing anything and stops GotActive from reactivating the enemy.
		isDead = true;
		navMeshAgent.Stop();
		StartCoroutine("AlarmNearbyEnemy", 10 );
		if(colliderss)
			Destroy(colliderss);
	}
	
	void chase(){
		anim.UpdateAnimation(AnimationType.run);
		navMeshAgent.SetDestination(Player.position);
		// The agent halts at attackDistance, which is the same threshold at which Update switches
		// to Attack.
		navMeshAgent.stoppingDistance  =attackDistance;
		navMeshAgent.speed = chaseSpeed;
		enemyCover.findCover = true;
		enemyCover.ResetCoverPoint();
	}
	
	float GetDistance(){
		 return Vector3.Distance(Player.position, transform.position);
	}
	
	float GetDistanceIngnoringHeight(){
		return Vector3.Distance(Player.position, new Vector3(transform.position.x, Player.position.y, transform.position.z));
	}
	
	public bool CanSeePlayer(){

		return enemySight.isPlayerInsight();
	}
	
	public bool somethingInBetweenPlayer(){
		return enemySight.isPlayerInsight(360.0f);
	}
	
	public float distanceFromLastSight(){
		return enemySight.distanceFromLastSight();
	}
	
	public Vector3 GetEyeHeight(){
		return eyeHeight;
	}
	
	void OnAnimatorMovessss() {
		if(navMeshAgent.velocity.magnitude <0.01f && enemyPatrol.patrol)
			anim.UpdateAnimation(AnimationType.idle);
	}
}
