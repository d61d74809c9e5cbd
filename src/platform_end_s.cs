/*
 * Breaks the platform apart. Start gives each child transform a random sideways drift and an
 * upward speed, puts flares on about half of the children, and spawns platform_exp. FixedUpdate
 * then spins the children and lets them fall under a growing pull, with their flares following,
 * and destroys the whole object at step 100. The per-child arrays have 35 slots, indexed by
 * position in my_children.
 */
using UnityEngine;

[System.Serializable]
public class platform_end_s : MonoBehaviour {

public GameObject flare;
public GameObject exp;
private Component[] my_children ;
private float[] all_move = new float[35];
private float[] all_up = new float[35];
private GameObject[] all_flare = new GameObject[35];
private float grave ;
private int i;
private int step;
public GameObject platform_exp;
	// Use this for initialization
	public void Start () {
	
		this.gameObject.name = "platform_end";
		for (int k = 0; k < all_move.Length; k++)
		{
			// The drift lies in [-0.025, 0.025) per step.
			all_move[k] = -0.025f;
			all_move[k]+= Random.value*0.05f;
		}
		for (int k = 0; k < all_up.Length; k++) {
			// The upward speed lies in [0.06, 0.16) per step.
			all_up[k] = (0.6f + Random.value)/10;
		}
		this.my_children = this.gameObject.GetComponentsInChildren(typeof(Transform));
         this.i=0;
         while (this.i < this.my_children.Length){
         	// A child gets a flare with a 50% chance, and index 0 never gets one.
         	if (Random.value > 0.5f && this.i != 0)
			this.all_flare[this.i] = (GameObject)Instantiate(this.flare, this.my_children[this.i].transform.position, this.my_children[this.i].transform.rotation);
			this.i++;
		}		
		Instantiate(this.platform_exp, this.transform.position, Quaternion.Euler(0,0,0));	
	}
	
	public void FixedUpdate () {
	
	this.step++;
	if (this.step == 100)
		Destroy(this.gameObject);
	// Net vertical motion per step is all_up minus grave: a child with 0.1 rises until grave
	// reaches 0.1 at step 20, then falls faster each step.
	this.grave+= 0.005f;
	this.i=0;
    while (this.i < this.my_children.Length){
		// The root was renamed platform_end in Start, so this check keeps it still while its
		// children fly apart.
		if (this.my_children[this.i].gameObject.name != "platform_end"){
			this.my_children[this.i].transform.Rotate(5, 5, 5);
			Vector3 child_pos = this.my_children[this.i].transform.position;
			child_pos.y = child_pos.y - this.grave;
			child_pos.y = child_pos.y + this.all_up[this.i];
			child_pos.x = child_pos.x + this.all_move[this.i];
			this.my_children[this.i].transform.position = child_pos;
			if (this.all_flare[this.i] != null)
				this.all_flare[this.i].transform.position = this.my_children[this.i].transform.position;
		}
		this.i++;
	}	
	}
}
