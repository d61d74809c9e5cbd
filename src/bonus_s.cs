/*
 * Falls toward the platform, closing one tenth of the remaining horizontal gap each step, and
 * applies a random bonus once it drops below the platform's height. On pickup it signals the main
 * ball, plays a sound if music is on, spawns a flash parented to the platform and a text effect,
 * then writes bonus_index and bonus_time on the shared controller for other scripts to read.
 * Without a platform it just falls and is destroyed below y -7.
 */
using UnityEngine;

[System.Serializable] public class bonus_s : MonoBehaviour{ 
	public GameObject plane1;
	public GameObject plane2;
	GameObject platform;

	controller_s controller_s;

	public GameObject bonus1_ball;
	GameObject [] all_blocks;
	public GameObject bonus7_barrier;
	public GameObject bonus_create_ef;
	public GameObject bonus_text;

	float mus_enabled;
	public GameObject sound_bonus;

public void Start(){
	platform=GameObject.Find("platform");

	controller_s = GameObject.Find("controller").GetComponent("controller_s") as controller_s;
	// The pickup sound plays only when the stored music setting parses to exactly 1.
	mus_enabled=UnityScript.Lang.UnityBuiltins.parseFloat(PlayerPrefs.GetString("music"));

}

public void FixedUpdate (){
	if(platform!=null){
	plane1.transform.Rotate(0,0,2);
	plane2.transform.Rotate(0,0,-1);
	Vector3 pos = transform.position;
	pos.x=pos.x-((pos.x-platform.transform.position.x)/10);
	transform.position = pos;
	pos = transform.position;
	pos.y=pos.y-0.08f;
	transform.position = pos;
	if(transform.position.y < platform.transform.position.y){	

		if(GameObject.Find("ball(Clone)")!=null)GameObject.Find("ball(Clone)").SendMessage("low_speed2");
		if(mus_enabled==1)Destroy(Instantiate(sound_bonus,Vector3.zero,Quaternion.Euler(0,0,0)),4);

		((GameObject)Instantiate(bonus_create_ef,platform.transform.position,bonus_create_ef.transform.rotation)).transform.parent=platform.transform;
		// The text object reads bonus_index in its own Start, which runs after this method has set
		// the new index below.
		Instantiate(bonus_text,platform.transform.position,bonus_text.transform.rotation);

		// Destroy takes effect at the end of the frame, so the bonus setup below still runs.
		Destroy(gameObject);
	    // Random.value times 9, rounded up, gives an index from 1 to 9, e.g. 0.35 becomes 3.15 and
	    // then 4; only a value of exactly 0 gives 0.
	    controller_s.bonus_index= (int)Mathf.Ceil(Random.value*9);
	    if(controller_s.bonus_index==3)controller_s.bonus_time=800;
	    if(controller_s.bonus_index==8)controller_s.bonus_time=300;

	    if(controller_s.bonus_index!=3 && controller_s.bonus_index!=8)controller_s.bonus_time=500;

	    if(controller_s.bonus_index==1){
	    	Instantiate(bonus1_ball,transform.position,Quaternion.Euler(0,0,0));
	    	Instantiate(bonus1_ball,transform.position,Quaternion.Euler(0,0,0));
	    	Instantiate(bonus1_ball,transform.position,Quaternion.Euler(0,0,0));
	    }

	    if(controller_s.bonus_index==4){
	       all_blocks=GameObject.FindGameObjectsWithTag("tag_block");
	       platform.SendMessage("set_current_block_array",all_blocks);
	    }

	    if(controller_s.bonus_index==8){
	    	Instantiate(bonus7_barrier,new Vector3(0,0,0),Quaternion.Euler(0,0,0));
	    	if(GameObject.Find("ball(Clone)")!=null)GameObject.Find("ball(Clone)").SendMessage("refresh_array");
	    }

	    if(controller_s.bonus_index==9){
	    	controller_s.life=controller_s.life+1;
	    }
	}
	}
	else{
		Vector3 pos = transform.position;
		pos.y=pos.y-0.1f;
		transform.position = pos;

		
		if(transform.position.y < -7){
			Destroy(gameObject);
		} 
	}
}

}
