/*
 * Destroys its own object on the 101st FixedUpdate call.
 */
using UnityEngine;

[System.Serializable]
public class flare_s : MonoBehaviour {

private int step;
	// Use this for initialization
	public void Start () {
	
	
	}
	
	public void FixedUpdate () {
	
	this.step++;
	if (this.step > 100)
		Destroy(this.gameObject);
	}
}
