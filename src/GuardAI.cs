/*
 * Drives a guard enemy. It stays idle until a 10-unit forward raycast hits a collider tagged
 * "Player". Once active, it acts only while the game status is Playing: it walks toward the player
 * while the distance is between attackDistance and listenDistance. Once it comes inside
 * attackDistance it stops chasing for good, turns to the player and fires through EnemyAttack1.
 * Die deactivates the guard and sets isDead, and after that GotActive refuses to reactivate it.
 */
using UnityEngine;

public class GuardAI : MonoBehaviour
{
    /// <summary>
    /// Serialized, so a guard can be placed already active.
    /// </summary>
    [SerializeField] bool isActive = false;
    
    bool isDead = false;
    public Transform Player;

    CharacterController controller;
    AnimationController anim;
    UnityEngine.AI.NavMeshAgent navMeshAgent;

    bool canChase = true;

    public float chaseSpeed = 2f, attackDistance = 10f, listenDistance = 20f;

    private void Start()
    {
        //init
        Player = GameReferences.instance.fpsPlayer.transform;
        controller = this.GetComponent<CharacterController>();
        anim = this.GetComponent<AnimationController>();
        navMeshAgent = this.GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    void Update()
    {
        if (LevelControl.instance.currentGameStatus == GameStatus.Playing)
        {
            if (isActive && !isDead)
            {
                float distance = GetDistance();
                // An active guard farther than listenDistance does nothing.
                if (distance < listenDistance)
                {
                    // With the defaults, a guard at 15 units chases. At 8 units it clears canChase
                    // and fires, and from then on it keeps firing from where it stands even if the
                    // player moves back out to 15.
                    if (distance > attackDistance && canChase)
                    {
                        chase();
                    }
                    else
                    {
                        canChase = false;
                        RotateTowards(Player.position);
                        this.GetComponent<EnemyAttack1>().Fire(false);
                    }
                }
            }
            else
            {
                if (CanSeePlayer() && !isDead)
                {
                    GotActive();
                }
            }
        }
    }

    public void GotActive()
    {
        if (isDead) return;
        isActive = true;
    }

    public void GotDeactive()
    {
        isActive = false;
    }

    void Die()
    {
        GotDeactive();
        isDead = true;
    }

    void chase()
    {
        // The Lerp factor of deltaTime turns the guard gradually. SimpleMove takes speed per
        // second, applies gravity and ignores the vertical part of the vector.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Player.position - transform.position), Time.deltaTime * 1f);
        controller.SimpleMove(transform.forward * chaseSpeed);
    }

    void chase_Nav()
    {
        // The agent branch runs only when the straight-line distance is no more than the agent's
        // remaining path distance.
        if (Vector3.Distance(Player.position, transform.position) <= navMeshAgent.remainingDistance)
        {
            if (navMeshAgent.remainingDistance > attackDistance && navMeshAgent.remainingDistance < listenDistance)
            {
                navMeshAgent.destination = Player.position;
                anim.UpdateAnimation(AnimationType.walk);
            }
            else
            {
                navMeshAgent.destination = Player.position;
                navMeshAgent.Stop();
                // Each pass through this branch triples listenDistance, e.g. 20 becomes 60, then
                // 180.
                listenDistance *= 3;
                RotateTowards(Player.position);
                this.GetComponent<EnemyAttack>().Fire();
            }
            // The path is cleared when the remaining distance is infinite, almost zero, or when
            // the path is incomplete.
            if (navMeshAgent.remainingDistance == Mathf.Infinity || navMeshAgent.remainingDistance <= 0.03f || navMeshAgent.pathStatus != UnityEngine.AI.NavMeshPathStatus.PathComplete)
            {
                navMeshAgent.destination = Player.position;
                navMeshAgent.ResetPath();
            }
        }
    }

    void GoOutOfSight()
    {
    }

    float GetDistance()
    {
        return Vector3.Distance(Player.position, transform.position);
    }

    public bool CanSeePlayer()
    {
        RaycastHit raycast;
        // Only a collider straight ahead within 10 units of the pivot counts, so a player behind
        // or beside the guard is not seen.
        if (Physics.Raycast(transform.position, transform.forward, out raycast, 10)
            && raycast.collider.tag == "Player")
        {
            return true;
        }
        return false;
    }

    bool MoveTowards(Vector3 position)
    {
        Vector3 direction = position - transform.position;
        // Height is ignored, so the 0.5 arrival check and the turn use only horizontal distance.
        direction.y = 0;
        if (direction.magnitude < 0.5f)
        {
            //has reached destination
            return true;
        }
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 3 * Time.deltaTime);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        // Speed scales with how well the guard already faces the target: straight ahead gives full
        // speed, 90° or more gives 0, so it turns before it walks.
        float forwardSpeed = Vector3.Dot(forward, direction.normalized);
        forwardSpeed = Mathf.Clamp01(forwardSpeed);
        direction = forward * chaseSpeed * forwardSpeed;
        controller.SimpleMove(direction);
        return false;
    }

    void RotateTowards(Vector3 position)
    {
        Vector3 direction = position - transform.position;

        if (direction.magnitude < 0.01)
            return;
        // The factor is 20 × deltaTime, e.g. about 0.33 of the remaining turn per frame at 60 fps;
        // pitch and roll are then zeroed.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 2 * Time.deltaTime * 10);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }

    void OnAnimatorMoves()
    {
        // Above 3 the run animation plays and above 0.2 the walk animation plays; slower speeds
        // leave the animation unchanged.
        if (navMeshAgent.desiredVelocity.magnitude > 3)
        {
            anim.UpdateAnimation(AnimationType.run);
        }

        else
        {
            if (navMeshAgent.desiredVelocity.magnitude > 0.2f)
            {
                anim.UpdateAnimation(AnimationType.walk);
            }
        }
    }
}
