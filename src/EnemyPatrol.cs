/*
 * Walks an enemy around a loop of waypoints with its nav agent. Start takes the waypoints from the
 * children of the object's last child. DoPatrol, called repeatedly, sends the agent to the current
 * waypoint. On arrival it advances to the next one and idles for waypointStayTime. RotateTowards
 * turns the enemy to face a point on the horizontal plane.
 */
using UnityEngine;

public class EnemyPatrol : MonoBehaviour {
			
	public float		waypointStayTime = 2f;
	public float 		patrolSpeed = 2f;
	public bool 		patrol;
	private Transform[] wayPointsArray;
	private int 		index;
    private float 		stopTime;
	
	EnemyAI             enemyAI;

	// Use this for initialization
	void Start () {
		enemyAI = GetComponent<EnemyAI>();
		Transform wayPointsParent = transform.GetChild(transform.childCount-1);
		wayPointsArray = new Transform[wayPointsParent.childCount];
		
		for (int i = 0; i < wayPointsParent.childCount; i++) {
			wayPointsArray[i] = wayPointsParent.GetChild(i);
		}
		// Detaching the container keeps the waypoints fixed in the world while the enemy that
		// owned them moves.
		wayPointsParent.parent = null;
		stopTime = Time.time;
	}
		
	public void DoPatrol(){
        if (wayPointsArray.Length <= 0 || wayPointsArray == null || !wayPointsArray[index])
        {
            patrol = false;
            return;
        }

        if (Time.time > stopTime)
        {
            enemyAI.anim.UpdateAnimation(AnimationType.walk);
            enemyAI.navMeshAgent.destination = wayPointsArray[index].position;
            enemyAI.navMeshAgent.stoppingDistance = 0.1f;
            enemyAI.navMeshAgent.speed = patrolSpeed;
            if (Vector3.Distance(wayPointsArray[index].position, new Vector3(transform.position.x, wayPointsArray[index].position.y, transform.position.z)) < 0.1f)
            {
                // Arrival is measured horizontally within 0.1. The index wraps, so with 3
                // waypoints index 2 goes back to 0, and stopTime holds the enemy idle before the
                // next leg.
                index = ++index % wayPointsArray.Length;
                stopTime = Time.time + waypointStayTime;
            }
        }
        else
        {
            enemyAI.anim.UpdateAnimation(AnimationType.idle);
        }

       
	}
	
	bool MoveTowards(Vector3  position)
	{  
		Vector3 normalPosition  = position-transform.position;
		normalPosition.y = 0;
		
		if (normalPosition.magnitude < 0.5f)
		{
			return true;
		}
		
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(normalPosition), 3*Time.deltaTime);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

		Vector3 forward = transform.TransformDirection (Vector3.forward);
		float dotValue = Vector3.Dot (forward, normalPosition.normalized);
		dotValue = Mathf.Clamp01 (dotValue);

		normalPosition = forward * enemyAI.chaseSpeed * dotValue;
		
		
		return false;
	}

	public void RotateTowards(Vector3 position)
	{
		Vector3 normalPosition  = position-transform.position;
		normalPosition.y = 0;
		
		// Very close targets are skipped, since LookRotation of a near-zero vector gives no usable
		// direction.
		if (normalPosition.magnitude < 0.01f)
			return;
		
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(normalPosition), Time.deltaTime * 10);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}
}
