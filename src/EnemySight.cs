/*
 * Decides whether an enemy can see the player. The player must be within half of the field-of-view
 * angle of the enemy's forward direction, and a ray from eye height must reach a collider tagged
 * "Player" within sightRange. Each check overwrites playerInSight and, on success,
 * personalLastSighting. distanceFromLastSight runs a check and returns 0 while the player is seen,
 * otherwise the player's distance from that last recorded spot.
 */
using UnityEngine;

public class EnemySight : MonoBehaviour {

	public float				sightRange = 40f;
	public float				fieldOfViewAngle = 110f;
	[HideInInspector]
	public bool					playerInSight;
	[HideInInspector]
	public Vector3				personalLastSighting;
	EnemyAI 					enemyAI;
	
	// Use this for initialization
	void Start () {
		enemyAI = GetComponent<EnemyAI>();
	}
	
	public float distanceFromLastSight(){
		if (isPlayerInsight())
			return 0f;
		else
			return Vector3.Distance(enemyAI.Player.position, personalLastSighting);
    }

   public bool isPlayerInsight()
    {
        playerInSight = false;

        Vector3 direction = enemyAI.Player.position - (transform.position + enemyAI.GetEyeHeight());
		float angle = Vector3.Angle(direction, transform.forward);		
		
		// The angle is compared with half the field of view, so the default 110 allows 55 degrees
		// either side of forward.
		if(angle < fieldOfViewAngle * 0.5f)
		{
			RaycastHit hit;
            if (Physics.Raycast(transform.position + enemyAI.GetEyeHeight(), direction.normalized, out hit, sightRange) && hit.transform.tag == "Player")
            {
				playerInSight = true;
				// This records the hit object's position, not the point where the ray struck.
				personalLastSighting = hit.transform.position;
			}			
		}
		
		return playerInSight;
	}

    public bool isPlayerInsight(float customFOV)
    {
        playerInSight = false;

        Vector3 direction = enemyAI.Player.position - (transform.position + enemyAI.GetEyeHeight());
		float angle = Vector3.Angle(direction, transform.forward);
        if(angle < customFOV * 0.5f)
		{
			RaycastHit hit;
            if (Physics.Raycast(transform.position + enemyAI.GetEyeHeight(), direction.normalized, out hit, sightRange) && hit.transform.tag == "Player")
            {
				playerInSight = true;
				personalLastSighting = hit.transform.position;
			}			
		}
		
		return playerInSight;
	}
}
