using UnityEngine;

public class EnemyHit : MonoBehaviour {



	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {
	 
	}

    /// <summary>
    /// Needs a collider and particle collision with messages enabled to be called.
    /// </summary>
    void OnParticleCollision()
    {
        print("Collision");
    }
}
