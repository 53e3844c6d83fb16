/*
 * Runs an enemy's gunfire against the player. Callers invoke Fire repeatedly: it spaces shots by
 * shootingDelay and starts the Reload coroutine once the clip is empty. Each shot goes through
 * FireOneShot, which plays the fire animation and sound, spends a bullet, and raycasts from
 * EyeHeightPosition toward the player, damaging the player on a hit. Fire, FireOneShot and Reload
 * share bulletsLeft, lastShootingTime and the reloading flag.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttack1 : MonoBehaviour {
			
	public ParticleEmitter bulletTracer;
		
	public Transform Player;
	public AudioClip  	fireSound;
	public AudioClip  	reloadSound;
    private float lastShootingTime;
	public GameObject 	bloodSplatter;
	public Transform 	forward;
	[HideInInspector]
	public bool 		reloading;
	AnimationController anim;
	public float attackRange = 50f;
	public float damage = 60f;
	public float shootingDelay = 0.83f;
	public float bulletsLeft = 30;
	public float bulletsperclip = 30;
	public GameObject muzzle;
	public LayerMask mask = 3; 
	public bool delayBeforeReload = false;
	bool isFirstFire=true;
	// Use this for initialization
	void Start () {
		Player = (Player==null) ?  GameObject.FindGameObjectWithTag("FPSCamera").transform : Player;
		anim = GetComponent<AnimationController>();	
	}
    
	public void Fire(bool sniper = false)
    {
        if (sniper==false)
        {
            
            // The first call only starts the timer, so the first shot comes at least shootingDelay
            // later. A first call at 10.0 s with the default 0.83 fires at 10.83 s or after.
            if (isFirstFire)
            {
                lastShootingTime = Time.time;
                isFirstFire = false;
            }

            if (Time.time - lastShootingTime >= shootingDelay && bulletsLeft > 0)
            {
                lastShootingTime = Time.time;
                muzzle.SetActive(true);
                FireOneShot();
                Invoke("MuzzleOff", 0.1f);
            }
            else if (bulletsLeft <= 0 && !reloading)
            {
                StartCoroutine("Reload");
            }
        }
        else
        {
            
            if (isFirstFire)
            {
                lastShootingTime = Time.time;
                isFirstFire = false;
            }

            if (Time.time - lastShootingTime >= shootingDelay && bulletsLeft > 0)
            {
                lastShootingTime = Time.time;
                muzzle.SetActive(true);
                FireOneShot();
                Invoke("MuzzleOff", 0.1f);
            }
            else if (bulletsLeft <= 0 && !reloading)
            {
                StartCoroutine("Reload");
            }
        }
	}
	
	IEnumerator Reload(){
		if (reloading){yield return false;}
		reloading = true;		

		// Unless delayBeforeReload is set, the lock is lifted so the reload animation can be
		// played. The controller is then locked for the whole 2.2 s wait and unlocked when the
		// clip is refilled.
		if (!delayBeforeReload){
			anim.locked = false;
			anim.UpdateAnimation(AnimationType.reload);
		}

		anim.locked = true;
		
		if (reloadSound)
			PlaySound.PlayClipAtPoint(reloadSound, transform.position, 1f);

		yield return new WaitForSeconds(2.2f);
		bulletsLeft = bulletsperclip;
        // Restarting the timer here means the first shot after a reload waits a full
        // shootingDelay.
        lastShootingTime = Time.time;
        anim.locked = false;
		reloading = false;
	}
	
	public void FireOneShot(){
		anim.UpdateAnimation(AnimationType.fire);
		if (fireSound)
			PlaySound.PlayClipAtPoint(fireSound, transform.position, 1f);
		bulletsLeft--;		
		RaycastHit hit;
		Vector3 toTarget = Player.position - EyeHeightPosition();
		
		if (Physics.Raycast(EyeHeightPosition(), toTarget, out hit, attackRange, mask))
		{	
			Debug.DrawLine(EyeHeightPosition(), hit.point, Color.red);
			EmitFireParticle();

            if (hit.collider.tag == "Player")
            {
                hit.collider.gameObject.GetComponent<FPSPlayer>().ApplyDamage(damage);
                if (bloodSplatter)
                    Instantiate(bloodSplatter, transform.position, Quaternion.identity);
            }
            else if (hit.collider.name == "Cube")
            {
                // A hit on a collider named "Cube" destroys that collider's parent at once and
                // fires again. This spends another bullet and casts a fresh ray now that the
                // object is gone.
                DestroyImmediate(hit.collider.transform.parent.gameObject);
                FireOneShot();
            }
		}
	}
    void EmitFireParticle() {
        bulletTracer.Emit();
  	}
	
	void MuzzleOff(){muzzle.SetActive(false);}
	
	public Vector3 EyeHeightPosition()
	{
		// The offset is added in world axes, so it does not turn with the enemy. An enemy at
		// (0,0,0) aims from (0,2.6,0.25) whichever way it faces.
		return transform.position + new Vector3(0,2.6f,0.25f);
	}

	void RayCastDetection() {
		RaycastHit hit;
		Physics.Raycast(transform.position, transform.forward, out hit);
		Vector3 inDirection = hit.point - transform.position;
		Vector3 reflected = Vector3.Reflect(inDirection, hit.normal);
		Debug.DrawLine(transform.position, hit.point, Color.green);
		Debug.DrawRay (hit.point, reflected, Color.red);
	}
}
