/*
 * Block with integer hit points that shakes its mesh when damaged and, once hp reaches zero or
 * below, spawns a break effect, sometimes a bonus, and removes itself. hp_down starts the shake
 * and spawns a hit effect while the block survives; FixedUpdate decays the shake and handles
 * destruction.
 */
using UnityEngine;


[System.Serializable] public class wooden_block_s : MonoBehaviour{
    public int hp;
    public GameObject end_ef;
    public GameObject ef;
    public GameObject mesh;
    public GameObject bonus;
    controller_s controller_s;
    float shake;
    Vector2 coord;
    int shake_rel;

public void Start (){
	coord.x=transform.position.x;
	coord.y=transform.position.y;

	Vector3 scale = transform.localScale;
	scale.z = transform.localScale.z-0.2f;
	transform.localScale = scale;

	controller_s = GameObject.Find("controller").GetComponent("controller_s") as controller_s;
}

public void FixedUpdate (){
	if(hp<=0){
		Destroy(gameObject);
		Instantiate(end_ef,transform.position,Quaternion.Euler(0,0,0));
		// A bonus drops only when the controller's bonus_rel counter is above 1100, and resetting
		// it to 0 makes the next drop wait for it to build up again.
		if(controller_s.bonus_rel>1100){
			controller_s.bonus_rel=0;
			Instantiate(bonus,transform.position,bonus.transform.rotation);
		}
		Destroy(gameObject);
	}

	if(shake>0){
		// Starting at 0.1 and falling 0.01 per step, the shake lasts about ten steps.
		shake-=0.01f;
		Vector3 pos = mesh.transform.position;
		pos.x=pos.x-(shake);
		pos.x=pos.x+(Random.value*(shake*2));
		pos.y=pos.y-(shake);
		pos.y=pos.y+(Random.value*(shake*2));
		mesh.transform.position = pos;
	    shake_rel++;
		// Every fourth shaking step the mesh snaps back to its saved start position so the random
		// offsets do not add up into drift.
		if(shake_rel==4){ 
		  shake_rel=0;
		  pos = mesh.transform.position;
		  pos.x=coord.x;
		  pos.y=coord.y;
		  mesh.transform.position = pos;
		}
	}

	if(shake<0){
	 shake=0;
	 Vector3 rest = mesh.transform.position;
	 rest.x=coord.x;
	 rest.y=coord.y;
	 mesh.transform.position = rest;
	}

}

public void hp_down (int value){
	shake=0.1f;
	hp=hp-value;
	if(hp>0) Instantiate(ef,transform.position,Quaternion.Euler(0,0,0));
}
}
