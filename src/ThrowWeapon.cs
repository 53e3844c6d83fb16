/*
 * Drops a weapon when Die is received. It hides disableWeapon, shows otherObject and wireless, and
 * spawns a copy of weapon that is tossed upward with an 18-unit impulse. When applyForce is set,
 * an extra 8-unit forward impulse is added. The copy is destroyed after 30 s.
 */
using UnityEngine;

public class ThrowWeapon : MonoBehaviour {

	public GameObject weapon;
	public GameObject otherObject, wireless;
	public GameObject disableWeapon;
	public bool applyForce;

	void Die()
	{
		if (disableWeapon)
			disableWeapon.SetActive(false);

		if (otherObject)
			otherObject.SetActive(true);

		if (wireless)
			wireless.SetActive(true);
		
		GameObject go = (GameObject)Instantiate(weapon, transform.position + new Vector3(0,5,0), transform.rotation );
		if (go){
			go.transform.position = transform.position;
			go.SetActive (true);
			go.GetComponent<Rigidbody>().velocity = Vector3.zero;
			go.GetComponent<Rigidbody>().AddForce(go.transform.up * 18f, ForceMode.Impulse);

            if (go.GetComponent<Rigidbody>() && applyForce)
                go.GetComponent<Rigidbody>().AddForce(go.transform.forward * 8f, ForceMode.Impulse);
		}
		
		Destroy (go, 30f);

	}
}
