using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out the level's cover points. Requests are served one a frame; each gets the free point
/// nearest the position it gave.
/// </summary>
public class EnemiesCoverPointsManager : MonoBehaviour {
	public static EnemiesCoverPointsManager instance;
	public CoverPoint[] allPoints;
	Queue<KeyValuePair<Vector3, EnemyCover>> requests = new Queue<KeyValuePair<Vector3, EnemyCover>>();

	void Awake () {
		instance = this;
	}

	public void QueueToGetClosestCoverPoint (Vector3 position, EnemyCover enemyCover) {
		requests.Enqueue(new KeyValuePair<Vector3, EnemyCover>(position, enemyCover));
	}

	void Update () {
		if (requests.Count == 0)
			return;
		KeyValuePair<Vector3, EnemyCover> request = requests.Dequeue();
		int closest = -1;
		float closestDistance = Mathf.Infinity;
		for (int i = 0; i < allPoints.Length; i++) {
			float distance = Vector3.Distance(allPoints[i].firingPoint.position, request.Key);
			if (!allPoints[i].occupied && distance < closestDistance) {
				closest = i;
				closestDistance = distance;
			}
		}
		if (closest != -1 && request.Value)
			request.Value.SetCoverPoint(closest);
	}
}

[System.Serializable]
public class CoverPoint {
	public Transform firingPoint;
	public bool occupied;
}
