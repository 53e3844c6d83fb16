/*
 * Keeps a bomb count between zero and the total and exposes it through a static instance. Each
 * frame the count is written as "count / total" to an optional text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour {

    public static Inventory instance;
    [SerializeField]
    public int bombs { get; private set; }
    
    public Text counter;

    public int bomb = -1;
    public int total = 6;

    // Use this for initialization
    void Awake () {
        bombs = 0;
        // A value of -1 means no starting count was set in the Inspector, so bombs stays at zero.
        if (bomb != -1) {
        bombs = bomb;
        }
        instance = this;
	}
	
	// Update is called once per frame
	void Update() {
        if(counter){
            counter.text = bombs+" / "+total;
        }

    }

    public void AddBomb()
    {
        if (bombs < total)
        {
            bombs++;
        }
    }

    public void RemoveBomb()
    {
        if (bombs > 0)
        {
            bombs--;
        }
    }

}
