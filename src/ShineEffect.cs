/*
 * Animates one random child at a time. The child appears at a random scale between 0.3 and 0.7,
 * grows toward full size, shrinks toward zero, and is then hidden while another child is picked.
 */
using UnityEngine;

public class ShineEffect : MonoBehaviour
{
	Transform[] objs;
	int currentIndex;
	float Speed;
	Vector3 scaleLerp = Vector3.one;
	void Start ()
	{
		objs = new Transform[transform.childCount];
		for(int i=0; i< transform.childCount;i++){
			objs[i] = transform.GetChild(i);

		}
		NextTarget();	
		
	}
	void Update ()
	{
		// Each phase ends once the scale is within 0.5 of its target, not when it reaches the
		// target exactly.
		float dist = Vector3.Distance(objs[currentIndex].localScale,scaleLerp);
		if(dist > 0.5f)
			objs[currentIndex].localScale = Vector3.Lerp(objs[currentIndex].localScale,scaleLerp,Time.deltaTime*Speed*0.5f);
		else if(scaleLerp == Vector3.zero){
			NextTarget();
		}else{
			scaleLerp = Vector3.zero;
			Speed = Random.Range(5f,10f);
		}
	}
	
	public void NextTarget(){
		
		objs[currentIndex].gameObject.SetActive(false);
		int tempIndex = Random.Range(0,objs.Length);
		// Needs at least two children, since a new index must differ from the current one.
		while(tempIndex == currentIndex){
			tempIndex = Random.Range(0,objs.Length);
		}
		currentIndex = tempIndex;
		scaleLerp = Vector3.one;
		Speed = Random.Range(2f,5f);
		objs[currentIndex].localScale = Vector3.one * Random.Range(0.3f,0.7f);
		objs[currentIndex].gameObject.SetActive(true);
	}
}
