/*
 * Holds a barrier while the controller's bonus index is 8; after it changes, tells the main ball
 * once to slow down, then slides down and destroys itself below y -2.
 */
using UnityEngine;

[System.Serializable] public class bonus7_barrier_s : MonoBehaviour{ 

	controller_s controller_s;
	int end;
	int one_set;

public void Start (){
	controller_s = GameObject.Find("controller").GetComponent("controller_s") as controller_s;
}

public void FixedUpdate (){

	if(controller_s.bonus_index!=8){
				end++;
		if(one_set==0){
			one_set=1;
			if(GameObject.Find("ball(Clone)")!=null)GameObject.Find("ball(Clone)").SendMessage("low_speed");
		}
	}

	// Once the bonus ends, end grows by two per step, so sliding starts after about 15 steps.
	if(end>0){
	     end++;
		if(end>30){
			Vector3 pos = transform.position;
			pos.y=pos.y-0.1f;
			transform.position = pos;
			if(transform.position.y < -2){
				Destroy(gameObject);
			}
		}
	}
}

}
