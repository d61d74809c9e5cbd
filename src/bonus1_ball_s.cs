/*
 * Moves an extra ball that bounces inside the corner markers and off blocks, damaging each block
 * it touches, and destroys itself once the controller's bonus time reaches zero. Each fixed step
 * moves along x, checks blocks and side walls, then moves along y and checks blocks again; moving
 * one axis at a time decides which direction flips on a hit. The block list is captured once in
 * Start, so blocks destroyed later are skipped as null. The loop index and the two distances are
 * fields shared with coll_with_block.
 */
using UnityEngine;

[System.Serializable] public class bonus1_ball_s : MonoBehaviour{ 
	public GameObject mesh2;
	public controller_s controller_s;
	float angle;
	float speed;
	float dir_x=1;
	float dir_y=1;
	GameObject corner_left;
	GameObject corner_right;
	GameObject corner_top;
	GameObject my_camera;
	GameObject platform;
	float coord_in_platform;
	GameObject[] all_blocks;
	int i;
	float block_x;
	float block_y;

public void Start(){
	// The start angle falls between 230 and 310 degrees, where the sine is negative; because the
	// step is subtracted, the ball first moves upward, e.g. 270 gives a straight upward step of
	// 0.08.
	angle = 230;
	angle+= (Random.value*80);

	corner_left =GameObject.Find("corner_left");
	corner_right =GameObject.Find("corner_right");
	corner_top =GameObject.Find("corner_top");

	my_camera =GameObject.Find("camera");
	platform =GameObject.Find("platform");

	all_blocks=GameObject.FindGameObjectsWithTag("tag_block");

	controller_s = GameObject.Find("controller").GetComponent("controller_s") as controller_s;
	speed=0.080f;
}
public void FixedUpdate(){

Vector3 pos = transform.position;
// Position is subtracted, so dir_x or dir_y of -1 flips that axis.
pos.x=pos.x-(Mathf.Cos(angle*Mathf.Deg2Rad)*speed*dir_x);
transform.position = pos;
verefy_on_x();
pos = transform.position;
pos.y=pos.y-(Mathf.Sin(angle*Mathf.Deg2Rad)*speed*dir_y);
transform.position = pos;
verefy_on_y();

//verefy x,y max
if(transform.position.y > corner_top.transform.position.y){
if(dir_y==1)dir_y=-1;
else dir_y=1;
}
// Below y 0 the direction is forced to 1, which with the fixed start angle sends the ball upward
// again.
if(transform.position.y<0){
dir_y=1;
}

	transform.Rotate(10,10,10);
	mesh2.transform.Rotate(-5,-5,-5);

	// bonus_time is shared with the controller, so the ball lives only as long as the active
	// bonus.
	if(controller_s.bonus_time<=0){
		Destroy(gameObject);
	}
}


public void verefy_on_x (){

			i=0;
			while(i<all_blocks.Length){
			if(all_blocks[i]!=null){
				block_x = Mathf.Abs(all_blocks[i].transform.position.x - transform.position.x);
				block_y = Mathf.Abs(all_blocks[i].transform.position.y - transform.position.y);
				      coll_with_block("x");
				}
			i++;
	  }
		// After the flip the step is applied again in the new direction, pushing the ball back
		// inside so it does not stay past the wall and flip again on the next step.
		if(transform.position.x > corner_right.transform.position.x){
			if(dir_x==1)dir_x=-1;
			else dir_x=1;
			Vector3 pos = transform.position;
			pos.x=pos.x-(Mathf.Cos(angle*Mathf.Deg2Rad)*speed*dir_x);
			transform.position = pos;
		}

		if(transform.position.x < corner_left.transform.position.x){
			if(dir_x==1)dir_x=-1;
			else dir_x=1;		
			Vector3 pos = transform.position;
			pos.x=pos.x-(Mathf.Cos(angle*Mathf.Deg2Rad)*speed*dir_x);
			transform.position = pos;
		}
}
public void verefy_on_y (){
			i=0;
			while(i<all_blocks.Length){
			if(all_blocks[i]!=null){
				block_x = Mathf.Abs(all_blocks[i].transform.position.x - transform.position.x);
				block_y = Mathf.Abs(all_blocks[i].transform.position.y - transform.position.y);
				      coll_with_block("y");
				}
			i++;
	  }
}
/// <summary>
/// Relies on i, block_x and block_y set by the caller. Each block type has its own half-size box:
/// simple blocks 0.3 by 0.15, gems 0.4 by 0.4, wooden 0.5 by 0.3. A hit flips the axis being
/// checked, steps back along it and sends one point of damage.
/// </summary>
public void coll_with_block(string x_or_y){
			if(all_blocks[i].name=="block1" || all_blocks[i].name=="block1_2" || all_blocks[i].name=="block1_3" ) if(block_x<0.3f && block_y<0.15f){

				if(x_or_y=="x"){if(dir_x==1)dir_x=-1;else dir_x=1;Vector3 p=transform.position;p.x=p.x-(Mathf.Cos(angle*Mathf.Deg2Rad)*speed*dir_x);transform.position=p;}
				else{		   if(dir_y==1)dir_y=-1;else dir_y=1;Vector3 p=transform.position;p.y=p.y-(Mathf.Sin(angle*Mathf.Deg2Rad)*speed*dir_y);transform.position=p;}

				all_blocks[i].SendMessage("hp_down",1);	
			}

			if(all_blocks[i].name=="block_gem" || all_blocks[i].name=="block_gem2" || all_blocks[i].name=="block_gem3" ) if(block_x<0.4f && block_y<0.4f){

				if(x_or_y=="x"){if(dir_x==1)dir_x=-1;else dir_x=1;Vector3 p=transform.position;p.x=p.x-(Mathf.Cos(angle*Mathf.Deg2Rad)*speed*dir_x);transform.position=p;}
				else{		   if(dir_y==1)dir_y=-1;else dir_y=1;Vector3 p=transform.position;p.y=p.y-(Mathf.Sin(angle*Mathf.Deg2Rad)*speed*dir_y);transform.position=p;}

				all_blocks[i].SendMessage("hp_down",1);	

			}

			if(all_blocks[i].name=="wooden_block") if(block_x<0.5f && block_y<0.3f){
				if(x_or_y=="x"){if(dir_x==1)dir_x=-1;else dir_x=1;Vector3 p=transform.position;p.x=p.x-(Mathf.Cos(angle*Mathf.Deg2Rad)*speed*dir_x);transform.position=p;}
				else{		   if(dir_y==1)dir_y=-1;else dir_y=1;Vector3 p=transform.position;p.y=p.y-(Mathf.Sin(angle*Mathf.Deg2Rad)*speed*dir_y);transform.position=p;}
				all_blocks[i].SendMessage("hp_down",1);	
			}
}
}
