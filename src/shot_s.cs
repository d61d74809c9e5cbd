/*
 * Rises 0.1 per fixed step, checks the blocks given through set_block_array every third step, and
 * is destroyed above the height given to set_top, which defaults to 100. On the first block inside
 * its type's box it sends damage and destroys itself.
 */
using UnityEngine;

[System.Serializable] public class shot_s : MonoBehaviour{ 

	float max_y=100;

public void Start (){

}

GameObject[] all_blocks;
int shot_verefy;
int i;
float block_x;
float block_y;

public void FixedUpdate (){
Vector3 pos = transform.position;
pos.y=pos.y+0.1f;
transform.position = pos;
    shot_verefy++; 
    if(shot_verefy==3){
       shot_verefy=0;
       shot_coll();
    }

	if(transform.position.y > max_y)Destroy(gameObject); 
}

public void set_top (float value){
	max_y=value;
}

public void set_block_array (GameObject [] value){
	all_blocks=value;
}

/// <summary>
/// set_block_array must have been called before the third step, since this reads all_blocks
/// directly; null entries from destroyed blocks are skipped.
/// </summary>
public void shot_coll (){

			i=0;
			while(i<all_blocks.Length){
			if(all_blocks[i]!=null){
				block_x = Mathf.Abs(all_blocks[i].transform.position.x - transform.position.x);
				block_y = Mathf.Abs(all_blocks[i].transform.position.y - transform.position.y);

			if(all_blocks[i].name=="block1" || all_blocks[i].name=="block1_2" || all_blocks[i].name=="block1_3" ) if(block_x<0.35f && block_y<0.15f){
				// Simple blocks take float damage, so a shot takes half a point off them.
				all_blocks[i].SendMessage("hp_down",0.5f);
				Destroy(gameObject);
				// Breaking after the first hit means one shot damages at most one block.
				break;
			}

			if(all_blocks[i].name=="block_gem" || all_blocks[i].name=="block_gem2" || all_blocks[i].name=="block_gem3" ) if(block_x<0.4f && block_y<0.4f){
				all_blocks[i].SendMessage("hp_down",1);
				Destroy(gameObject);
				break;
			}

			if(all_blocks[i].name=="wooden_block") if(block_x<0.5f && block_y<0.3f){
				all_blocks[i].SendMessage("hp_down",1);
				Destroy(gameObject);
				break;
			}

			}

			i++;
	  }
}
}
