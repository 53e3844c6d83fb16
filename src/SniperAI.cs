using UnityEngine;

/// <summary>
/// Enemy that wakes up when its parent's forward ray hits the player. It then walks toward the
/// player until within attackDistance and from then on stays in place and fires.
/// </summary>
public class SniperAI : MonoBehaviour {

	[SerializeField]
	private bool isActive, isDead;
	public Transform Player;
	private CharacterController controller;
	private bool canChase = true;
	public float chaseSpeed 	= 2f;
	public float attackDistance = 10f;
	public float listenDistance = 20f;
	void Start () {
		Player 		= Player == null ? GameObject.FindGameObjectWithTag("Player").transform : Player;
		controller 	= GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
		// All behaviour is frozen unless the game is in the Playing state.
		GameStatus status = LevelControl.instance.currentGameStatus;
		if (status == GameStatus.Playing) {
			if (!isDead) {
				float distance = GetDistance();
				// Once the player moves past listenDistance, the sniper stops acting until the player
				// comes back within it; an inactive sniper looks along its ray, and GotActive is
				// ignored while dead.
				if (isActive && distance < listenDistance && !isDead) {
					if (distance > attackDistance && canChase) {
						chase();
					} else {
						// canChase is never reset here, so after one attack the sniper stays put
						// even if the player backs away.
						canChase = false;


						Vector3 point = Player.position;
						if (transform.position.y - point.y > 0) {
							// Aims 1.5 units below the player's position.
							point.y -= 1.5f;
						} else if (transform.position.y - point.y <= 0) {
							point.y -= 1.5f;
						}

						if (Vector3.Distance(transform.position, new Vector3(Player.position.x, transform.position.y, Player.position.z)) < 10f) {
							RotateTowards(point);
							GetComponent<EnemyAttack1>().Fire(false);
						} else {
							RotateTowards(point);
							GetComponent<EnemyAttack1>().Fire(false);
						}
					}
				} else {
					if (CanSeePlayer() && !isDead) {
						GotActive();
					}
				}
			}
		}
	}

	public void GotActive() {
		if (!isDead) {
			isActive = true;
		}
	}

	public void GotDeactive() {
		isActive = false;
	}

	void Die() {
		GotDeactive();
		isDead = true;
	}

	void chase() {
		// The rotation step scales with deltaTime, so the turn toward the player eases in rather
		// than snapping.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Player.position - transform.position), Time.deltaTime);
		controller.SimpleMove(transform.forward * chaseSpeed);
	}

	void chase_Nav() {

	}

	void GoOutOfSight() {

	}

	float GetDistance() {
		return Vector3.Distance(Player.position, transform.position);
	}

	public bool CanSeePlayer() {
		RaycastHit hit;
		// The sight ray starts from the parent transform, reaches 20 units and counts only a first
		// hit on a collider tagged "Player".
		if (Physics.Raycast(transform.parent.position, transform.parent.forward, out hit, 20f)) {
			if (hit.collider.tag == "Player") {
				return true;
			}
			return false;
		} else {
			return false;
		}
	}

	bool MoveTowards(Vector3 position) {
		Vector3 direction = position - transform.position;
		direction.y = 0;

		if (direction.magnitude < 0.5f ) {
			return true;
		}
		
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 3f * Time.deltaTime);
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		
		// Direction in which the object is facing
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		// Direction that the enemy wants to go in, as a normalized vector
		Vector3 targetDir = direction.normalized;
		
		// How aligned they are with each other, in a range of -1 to 1
		float forwardAmount = Vector3.Dot(forward, targetDir);
		// Clamping stops the enemy from moving backwards while it faces away from the target.
		forwardAmount = Mathf.Clamp01(forwardAmount);
		
		// Move in the forward direction by how much the enemy is facing it 
		direction = forward * chaseSpeed * forwardAmount;
		
		// Move the character
		controller.SimpleMove(direction);
		
		return false;
	}

	void RotateTowards(Vector3 position) {
		Vector3 direction = position - transform.position;

		if (direction.magnitude < 0.1f) {
			return;
		}
		
		// Slerp factor is 20 × deltaTime, about 0.33 at 60 fps, so the turn is close to instant.
		// Pitch and roll are then zeroed.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), (2 * Time.deltaTime) * 10);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}

	void OnAnimatorMoves () {

	}
}
