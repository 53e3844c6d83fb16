/*
 * Handles an enemy's shooting, driven by EnemyAI.Attack calling Fire each frame. EnemyCover's
 * coverStatus decides what Fire does: fire rate-limited shots, reload when Safe, or hide when the
 * clip is empty. Each shot raycasts from eye height toward the player. A hit on the player applies
 * damage, and a hit on an "Act_Col_Enemy" collider destroys that collider's parent. The Reload
 * coroutine refills the clip after 1.5 s and sets coverStatus back to Fire 0.5 s later.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttack : MonoBehaviour {

	float 				lastShootingTime;
	public float 		damage					= 60;
	public float		bulletsLeft 			= 30;
	public float 		bulletsPerClip			= 30;	
	public float 		attackRange 			= 50;
	public float		shootingDelay			= 0.83f;

	public ParticleEmitter 		bulletTracer;
	public GameObject			muzzle;
	public GameObject			bloodSplatter;
	
	public AudioClip 			fireSound;
	public AudioClip 			reloadSound;

	public LayerMask 	mask 						= 3;
	
	bool				reloading;
	bool 				isFirstFire 				= true;

	Transform 			Player;

	EnemyAI				enemyAI;
	EnemyCover			enemyCover;
	
	void Start(){
		enemyAI = GetComponent<EnemyAI>();
		enemyCover = GetComponent<EnemyCover>();
		Player = Player == null? GameReferences.instance.fpsPlayer.transform : Player;
	}
	
	public void Fire(){

		if(enemyCover.coverStatus != CoverStatus.Busy){
			
			if(enemyCover.coverStatus == CoverStatus.Fire && bulletsLeft>0){
				enemyAI.LookTowardsPlayer();
				// Starting the timer here delays the first shot by a full shootingDelay. Example:
				// first call at t=5 with a delay of 0.83, so the first shot fires at t≥5.83.
				if(isFirstFire){
					lastShootingTime = Time.time;
					isFirstFire = false;
					enemyAI.anim.UpdateAnimation(AnimationType.fire);
				}
				
				if(Time.time-lastShootingTime>=shootingDelay){
					lastShootingTime = Time.time;
					muzzle.SetActive(true);
					FireOneShot();
					// The muzzle object is only shown for 0.1 s per shot.
					Invoke("MuzzleOff", 0.1f);
				}	
				
			}else if(bulletsLeft <= 0 && enemyCover.coverStatus == CoverStatus.Safe){
				if(!reloading)
					StartCoroutine("Reload");
			}else if(bulletsLeft<=0){
				enemyCover.HideUnderCover();
			}
		}
	}
	
	IEnumerator Reload(){
		if(reloading)
			yield break;
		
		reloading = true;
		// The animation is unlocked to switch to reload and then locked again; it stays locked
		// until the refill.
		enemyAI.anim.locked = false;
		enemyAI.anim.UpdateAnimation(AnimationType.reload);
		enemyAI.anim.locked = true;
		
		if(reloadSound)
			PlaySound.PlayClipAtPoint(reloadSound, transform.position, 1.0f);
		
		yield return new WaitForSeconds(1.5f);
			
		
		bulletsLeft = bulletsPerClip;
		lastShootingTime = Time.time;
		enemyAI.anim.locked = false;
		reloading = false;
		
		// coverStatus is set back to Fire only after this extra 0.5 s pause.
		yield return new WaitForSeconds(0.5f);
		enemyCover.coverStatus = CoverStatus.Fire;
		
	}
	
	public void FireOneShot(){
		enemyAI.anim.UpdateAnimation(AnimationType.fire);
		if(fireSound)
			PlaySound.PlayClipAtPoint(fireSound, transform.position, 1.0f);
		
		// A bullet is spent even when the raycast hits nothing.
		bulletsLeft--;
		
		RaycastHit hit;
		
		// The aim targets the player's transform position from the eye point, limited by
		// attackRange and mask.
		Vector3 enemyDirection = Player.position -EyeHeightPosition() ;
		if(Physics.Raycast (EyeHeightPosition(), enemyDirection , out hit, attackRange , mask )) {
			Debug.DrawLine(EyeHeightPosition(), hit.point, Color.red);
			EmitFireParticle();
			
			if( hit.collider.tag == "Player"){
				hit.collider.gameObject.GetComponent<FPSPlayer>().ApplyDamage(damage);
				if(bloodSplatter)
					Instantiate( bloodSplatter, 
                                transform.position, 
                                Quaternion.identity);
			}
			//Column Implementation
			else if(hit.collider.tag =="Act_Col_Enemy")
					Destroy(hit.collider.transform.parent.gameObject);
		}
	
	}
	
	
	void EmitFireParticle() {
		bulletTracer.Emit();
		// EnemyAI.Fired on this GameObject receives this message; DontRequireReceiver avoids an
		// error when no component handles it.
		SendMessage("Fired",SendMessageOptions.DontRequireReceiver);
	}
	
	public Vector3 EyeHeightPosition(){
		return transform.position + enemyAI.GetEyeHeight();
	}
	
	void MuzzleOff(){
		muzzle.SetActive(false);
	}
	
	void RayCastDetection(){
		RaycastHit hit;
		// Draws the forward hit and its reflected direction as debug lines in the Scene view.
		Physics.Raycast(transform.position,transform.forward, out hit);	
		
		Vector3 dir = hit.point - transform.position;
		Vector3 refVec = Vector3.Reflect( dir, hit.normal);
		
		Debug.DrawLine( transform.position, hit.point, Color.green);
		Debug.DrawRay( hit.point, refVec, Color.red);
	}
}
