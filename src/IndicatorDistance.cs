/*
 * Shows or hides a marker's renderer each frame. While the shared map flag is set the renderer is
 * on; otherwise it is on only within 250 units of the player, measured on the horizontal plane.
 * The marker is then turned toward a point high above the origin.
 */
using UnityEngine;

public class IndicatorDistance : MonoBehaviour {

	public Transform player;
	public static bool isShowingMap = false;
	private float activeDistance = 250;

	// Use this for initialization
	void Start () {
		player = GameReferences.instance.fpsPlayer.transform;
		isShowingMap = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isShowingMap){
			if(GetComponent<SpriteRenderer>()){
				GetComponent<SpriteRenderer>().enabled = isShowingMap;
			}else{
				GetComponent<ParticleRenderer>().enabled = isShowingMap;
			}
		}else{
			if(GetComponent<SpriteRenderer>()){
				// Distance ignores height by using the player's y. Sprites measure from the
				// parent's position, particle renderers from this object's own position.
				GetComponent<SpriteRenderer>().enabled = (Vector3.Distance(new Vector3(transform.parent.position.x,player.position.y,transform.parent.position.z), player.position) < activeDistance);
			}else{
				GetComponent<ParticleRenderer>().enabled = (Vector3.Distance(new Vector3(transform.position.x,player.position.y,transform.position.z), player.position) < activeDistance);
			}
		}
		transform.LookAt(new Vector3(0,1000,0));
	}
}
