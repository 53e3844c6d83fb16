/*
 * Moves an enemy to a cover point's firing position. UpdateCoverPoint queues a request with
 * EnemiesCoverPointsManager, and the manager answers through SetCoverPoint. coverPointIndex is -1
 * while no point is held. Once a point arrives, GotoFirePoint sends the nav agent there, and
 * BusyMe sets coverStatus to Fire on arrival. ResetCoverPoint and Die release the point's occupied
 * flag so other enemies can claim it.
 */
using UnityEngine;
using System.Collections;

public class EnemyCover : MonoBehaviour
{

	private int coverPointIndex;
	public bool findCover;
	public CoverStatus coverStatus;
	private EnemyAI enemyAI;

	// Use this for initialization
	void Start ()
	{
		enemyAI = GetComponent<EnemyAI> ();
		coverStatus = CoverStatus.None;
		coverPointIndex = -1;
		findCover = true;
	}

	public IEnumerator UpdateCoverPoint ()
	{
		if (EnemiesCoverPointsManager.instance) {
            EnemiesCoverPointsManager.instance.QueueToGetClosestCoverPoint(enemyAI.Player.position, this);
			// Polls every 0.05 s with status Busy until SetCoverPoint stores an index. If every
			// offer is rejected, the polling continues.
			while (coverPointIndex == -1) {
				coverStatus = CoverStatus.Busy;
				yield return new WaitForSeconds (0.05f);
			}
			GotoFirePoint ();
		}
	}

	public void FindAndHideUnderCover ()
	{
		StartCoroutine (UpdateCoverPoint ());
	}

	public void HideUnderCover ()
	{
		coverStatus = CoverStatus.Safe;
	}



	public void GotoFirePoint ()
	{
		if (coverPointIndex != -1) {
			Vector3 dest = EnemiesCoverPointsManager.instance.allPoints [coverPointIndex].firingPoint.position;
			// The lock is saved and restored so the run animation can play without changing the
			// locked state callers set.
			bool lockValue = enemyAI.anim.locked;
			enemyAI.anim.locked = false;
			enemyAI.anim.UpdateAnimation (AnimationType.run);
			enemyAI.anim.locked = lockValue;
			enemyAI.navMeshAgent.destination = dest;
			enemyAI.navMeshAgent.stoppingDistance = 0.1f;
			enemyAI.navMeshAgent.speed = enemyAI.chaseSpeed;
			StartCoroutine (BusyMe (EnemiesCoverPointsManager.instance.allPoints [coverPointIndex].firingPoint.position, CoverStatus.Fire));
		}
	}

	public void ResetCoverPoint ()
	{
		if (coverPointIndex != -1) {
			EnemiesCoverPointsManager.instance.allPoints [coverPointIndex].occupied = false;
			coverPointIndex = -1;
		}
	}

	public void SetCoverPoint (int point)
	{
		// A point already occupied is refused and the current index kept. Otherwise the previous
		// point is freed before the new one is marked occupied.
		if (!EnemiesCoverPointsManager.instance.allPoints [point].occupied) {
			if (coverPointIndex != -1)
				EnemiesCoverPointsManager.instance.allPoints [coverPointIndex].occupied = false;
			coverPointIndex = point;
			EnemiesCoverPointsManager.instance.allPoints [point].occupied = true;
		} else
			MyLogger.log = "Invalid Cover Point!";
	}

	private IEnumerator BusyMe (Vector3 dest, CoverStatus status)
	{
		coverStatus = CoverStatus.Busy;
		dest.y = transform.position.y;
		while (Vector3.Distance (transform.position, new Vector3 (dest.x, transform.position.y, dest.z)) >= 0.8f)
			yield return new WaitForSeconds (0.02f);
		coverStatus = status;
	}

	void Die ()
	{
		ResetCoverPoint ();
	}
	
}
