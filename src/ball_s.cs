/*
 * Moves a ball among tagged blocks each physics step, and plays sounds only when the music
 * preference equals 1. After a short settling phase it moves on x and then on y by angle and
 * speed. After each axis it tests the blocks, and after x the side walls too, so a bounce flips
 * only the axis that made contact. It also bounces off the top corner and the platform, and it
 * moves the camera to follow. When it falls below the hole it destroys itself and messages the
 * platform. Bonus behaviour is driven by controller_s.bonus_index, which is read every step, and
 * blocks created after Start are seen only after refresh_array.
 */
using UnityEngine;

[System.Serializable]
public class ball_s : MonoBehaviour {
	public GameObject block1_ef;
	public GameObject block1_ef2;
	public GameObject block1_ef3;
	public GameObject mesh2;
	public GameObject ef1;
	public GameObject ef2;
    /// <summary>
    /// Travel angle in degrees. The x step is -cos(angle)*speed*dir_x and the y step is
    /// -sin(angle)*speed*dir_y.
    /// </summary>
    float angle;
    /// <summary>
    /// Stays at zero until push, low_speed or the bomb countdown sets it, so until then the ball
    /// does not move and does not accelerate.
    /// </summary>
    float speed;
    /// <summary>
    /// Sign of ±1, multiplied into each axis step and flipped on bounces.
    /// </summary>
    float dir_x = 1;
    float dir_y = 1;
    GameObject corner_left;
    GameObject corner_right;
    GameObject corner_top;
    GameObject my_camera;
    GameObject platform;
    public controller_s controller_s;
    /// <summary>
    /// Horizontal distance between the ball and the platform centre, used both for the hit test and
    /// for the bounce angle.
    /// </summary>
    float coord_in_platform;
    [HideInInspector]
    public GameObject[] all_blocks;
    /// <summary>
    /// Shared loop index. coll_with_block reads all_blocks[i], so it works only when called inside
    /// a loop that has just set i.
    /// </summary>
    int i;
    /// <summary>
    /// Absolute x offset to the current block, set by the loop before coll_with_block runs.
    /// </summary>
    float block_x;
    float block_y;
	public GameObject bonus2_ef1;
	public GameObject bonus2_ef2;
	public GameObject bonus2_ef3;
	public GameObject bonus2_ef4;
	/// <summary>
	/// Scales block hit boxes: 1.5 under bonus 2, otherwise 1.
	/// </summary>
	float bonus2_add;
	public GameObject bonus_bomb;
	float bonus_bomb_rot;
	public GameObject bonus5_ef;
	public GameObject bonus5_text;
	/// <summary>
	/// Steps counted while bonus 5 is active, which drives the countdown.
	/// </summary>
	int bonus5_time;
	public GameObject bonus_bomb_exp;
	/// <summary>
	/// Rises to 40 and stops there. During the first 30 steps the ball only settles, and from step
	/// 31 on it moves.
	/// </summary>
	int step;
	public GameObject sound_block_exp;
	public GameObject sound_gem;
	float mus_enabled;
	public GameObject sound_wood;
	public GameObject sound_wood2;
	public GameObject sound_bonus_exp;
	public GameObject sound_wooden;
	public void Start() 
    {
	    // Picks an angle in [230, 310] degrees. There -sin(angle) is positive, so with dir_y 1 the
	    // first movement is upward.
	    angle = 230;
	    angle += Random.value*80;
	    
	    corner_left = GameObject.Find("corner_left");
	    corner_right = GameObject.Find("corner_right");
	    corner_top = GameObject.Find("corner_top");
	    my_camera = GameObject.Find("camera");
	    platform = GameObject.Find("platform");
	    all_blocks = GameObject.FindGameObjectsWithTag("tag_block");
		// Registers this component on the controller so other code can reach the ball through
		// controller_s.ball_s.
		controller_s = GameObject.Find("controller").GetComponent("controller_s") as controller_s;
		controller_s.ball_s = gameObject.GetComponent("ball_s") as ball_s;
		Vector3 pos = this.transform.position;
		pos.y = pos.y - 1;
		this.transform.position = pos;
		bonus_bomb.renderer.enabled = false;
		mus_enabled = float.Parse(PlayerPrefs.GetString("music"));
    }
	public void FixedUpdate() 
	{
		if (step < 40) step++;
		if (step > 30){
		    //move
		    if (speed > 0){
			    // Speed grows in bands and stops growing at 0.3. For example, from 0.06 it gains
			    // 0.00005 per step and needs about 800 steps to reach 0.1. Bonuses 7 and 8 then
			    // overwrite it every step.
			    if (speed < 0.1f) speed += 0.00005f;
			    if (speed >= 0.1f && speed < 0.2f) speed += 0.00002f;
			    if (speed >= 0.2f && speed < 0.3f) speed += 0.000002f;
			    if (controller_s.bonus_index == 7) speed = 0.05f; //bonus - low speed
			    if (controller_s.bonus_index == 8) speed = 0.2f;
		    }
		    
		    Vector3 pos;
		    
			pos = this.transform.position;
			// x moves first and is checked before y moves, so a block hit is charged to the axis
			// that crossed into the block.
			pos.x -= Mathf.Cos(angle*Mathf.PI/180)*speed*dir_x;
			this.transform.position = pos;

			verefy_on_x();

			pos = this.transform.position;
			pos.y -= Mathf.Sin(angle*Mathf.PI/180)*speed*dir_y;
			this.transform.position = pos;
			verefy_on_y();

		    // Above the top corner dir_y is set, not flipped, so the ball keeps heading down even
		    // if it stays above the corner for several steps.
		    if (transform.position.y > corner_top.transform.position.y){
		    	if (mus_enabled == 1) Destroy(Instantiate(sound_wood, Vector3.zero, Quaternion.Euler(0, 0, 0)), 1);
		        dir_y = -1;
		    }
		    
			pos = my_camera.transform.position;
			// The camera closes one seventh of the gap to ball y minus 0.6. For example, with the
			// camera at 5 and the ball at 1.6 it moves down 4/7, about 0.571. It is then held at y
			// 1 or above.
			pos.y -= (my_camera.transform.position.y - (transform.position.y )+0.6f) /7;
			my_camera.transform.position = pos;

		    if (my_camera.transform.position.y < 1){
		    	pos = my_camera.transform.position;
		    	pos.y = 1;
		    	my_camera.transform.position = pos;
		    }
		        
		    //if ball at hole
		    if (transform.position.y < -3){
		        // Unity defers Destroy to the end of the frame, so the rest of this step still
		        // runs.
		        Destroy(this.gameObject);
		        
		        GameObject.Find("platform").SendMessage("destruct");
		    }
		    
		    if (transform.position.y < 0.4f){
		        
		    	// The platform band is y between 0 and 0.4. dir_y is set to 1 rather than flipped,
		    	// so repeated hits while inside the band keep sending the ball up.
		    	if (transform.position.y > 0){
			        coord_in_platform = Mathf.Abs(platform.transform.position.x - transform.position.x);
			        
				    // The normal platform catches within 0.6 of its centre. Under bonus 3 it
				    // catches within 1.2.
				    if (controller_s.bonus_index != 3){ //bonus -wide
					    if (coord_in_platform < 0.6f){
					        dir_y = 1;
					        dir_x = -1;
					        if (mus_enabled == 1 && speed > 0)
								Destroy(Instantiate(sound_wood, Vector3.zero, Quaternion.Euler(0, 0, 0)), 1);
					        // The offset sets the angle. At 0.3 right of centre the angle is 300
					        // and dir_x is -1, so the x step is +cos(300)*speed = +0.5*speed and
					        // the ball leaves to the right. A hit at the same offset to the left
					        // gives 240 and leaves to the left.
					        if (transform.position.x > platform.transform.position.x)
					            angle = 270+coord_in_platform*100;
					        else angle = 270-coord_in_platform*100;
					    }
					} else {
						if (coord_in_platform < 1.2f){
					    if (coord_in_platform < 0.6f){
				        	dir_y = 1;
					        dir_x = -1;
					        if (mus_enabled == 1 && speed > 0)
								Destroy(Instantiate(sound_wood, Vector3.zero, Quaternion.Euler(0, 0, 0)), 1);
					        if (transform.position.x > platform.transform.position.x)
					            angle = 270+coord_in_platform*100;
					        else angle = 270-coord_in_platform*100;
					    }
					    else{
					    	if (mus_enabled == 1 && speed > 0)
								Destroy(Instantiate(sound_wood, Vector3.zero, Quaternion.Euler(0, 0, 0)), 1);
					        dir_y = 1;
					    }
						}
					}
			    }
		    }
		    transform.Rotate(10, 10, 10);
		    // ef1 is held at zero rotation while the ball spins every step.
		    ef1.transform.rotation = Quaternion.Euler(0, 0, 0);
		    mesh2.transform.Rotate(-5, -5, -5);
		    
		    // Bonus 2 effects are switched on or off every step to match the controller.
		    if (controller_s.bonus_index == 2){
				bonus2_ef1.particleEmitter.emit = true;
				bonus2_ef2.particleEmitter.emit = true;
				bonus2_ef3.renderer.enabled = true;
				bonus2_ef4.renderer.enabled = true;
			}
		    else{
				bonus2_ef1.particleEmitter.emit = false;
				bonus2_ef2.particleEmitter.emit = false;
				bonus2_ef3.renderer.enabled = false;
				bonus2_ef4.renderer.enabled = false;
			}
			// Bomb bonus. The ball mesh is hidden and the bomb shown. One digit counts down every
			// 50 steps, from 5 at step 1 to 0 at step 250.
			if (controller_s.bonus_index == 5){
					bonus5_time++;
					bonus_bomb.renderer.enabled = true;
					bonus5_ef.renderer.enabled = true;
					this.renderer.enabled = false;
					mesh2.renderer.enabled = false;
					// Integer division: the spin increment grows by 1 every 15 steps, so at step
					// 45 it adds 3 degrees.
					bonus_bomb_rot +=bonus5_time/15;
					this.transform.rotation = Quaternion.Euler(0, 0, 0);
					bonus5_ef.transform.rotation = Quaternion.Euler(0, -180, bonus_bomb_rot);
					bonus_bomb.transform.rotation = Quaternion.Euler(0, -180, bonus_bomb_rot);
					bonus5_text.transform.rotation = Quaternion.Euler(0, 0, 0);
					bonus5_text.transform.localPosition = new Vector3(0, 0, -0.2f);
					bonus5_text.renderer.enabled = true;
					if (bonus5_time == 1) bonus5_text.GetComponent<TextMesh>().text = "5";
					if (bonus5_time == 50) bonus5_text.GetComponent<TextMesh>().text = "4";
					if (bonus5_time == 100) bonus5_text.GetComponent<TextMesh>().text = "3";
					if (bonus5_time == 150) bonus5_text.GetComponent<TextMesh>().text = "2";
					if (bonus5_time == 200) bonus5_text.GetComponent<TextMesh>().text = "1";
					if (bonus5_time == 250) bonus5_text.GetComponent<TextMesh>().text = "0";
					// At step 300 the bomb goes off. It resets the controller's bonus, sets speed
					// to 0.04, damages nearby blocks and sends the ball up.
					if (bonus5_time == 300){
						bonus5_text.renderer.enabled = false;
						speed = 0.04f;
						bonus5_time = 0;
						controller_s.bonus_index = 0;
						controller_s.bonus_time = 0;
						Instantiate(bonus_bomb_exp, this.transform.position + new Vector3(0, 0, -0.5f), Quaternion.Euler(0, 0, 0));
            			controller_s.quake = 0.2f;
						// Overwrites the shared i, which is harmless here because no block loop is
						// running.
						bomb_exp();
						dir_y = 1;
						if (mus_enabled == 1) Destroy(Instantiate(sound_bonus_exp, Vector3.zero, Quaternion.Euler(0, 0, 0)), 3);
					}
			}
			else{
					bonus_bomb.renderer.enabled = false;
					this.renderer.enabled = true;
					mesh2.renderer.enabled = true;
					bonus5_ef.renderer.enabled = false;
			}
		}
		else{
		    Vector3 pos;
			pos = this.transform.position;
			pos.y -= (this.transform.position.y - 0.45f)/15;
			this.transform.position = pos;
		}
	}
	/// <summary>
	/// Launch. A nonzero speed starts movement and acceleration in FixedUpdate, and the particle
	/// emitters are swapped.
	/// </summary>
	public void push() 
	{
		speed = 0.06f;
	    ef1.particleEmitter.emit = false;
	    ef2.particleEmitter.emit = true;
	}
	/// <summary>
	/// Tests every remaining block on x, then the side walls. On a wall it flips dir_x and at once
	/// repeats the x step with the new sign, which moves the ball back by this step's distance
	/// instead of leaving it past the wall.
	/// </summary>
	public void verefy_on_x() 
	{
	    for (i = 0; i < all_blocks.Length; i++){
	        if (all_blocks[i] != null){
	            block_x = Mathf.Abs(all_blocks[i].transform.position.x - this.transform.position.x);
	            block_y = Mathf.Abs(all_blocks[i].transform.position.y - this.transform.position.y);
	            
	            coll_with_block("x");
	        }
	    }
	    if (transform.position.x > corner_right.transform.position.x){
	    	if (mus_enabled == 1) Destroy(Instantiate(sound_wood, Vector3.zero, Quaternion.Euler(0, 0, 0)), 1);
	        if (dir_x == 1) dir_x = -1;
	        else dir_x = 1;
	        
			Vector3 pos;
			pos = this.transform.position;
			pos.x -= Mathf.Cos(angle*Mathf.PI/180)*speed*dir_x;
			this.transform.position = pos;
	    }
	    if (transform.position.x < corner_left.transform.position.x){
	    	if (mus_enabled == 1) Destroy(Instantiate(sound_wood, Vector3.zero, Quaternion.Euler(0, 0, 0)), 1);
	        if (dir_x == 1) dir_x = -1;
	        else dir_x = 1;
	        
			Vector3 pos;
			pos = this.transform.position;
			pos.x -= Mathf.Cos(angle*Mathf.PI/180)*speed*dir_x;
			this.transform.position = pos;
	    }
	}
	/// <summary>
	/// Tests blocks only. The top wall is handled in FixedUpdate.
	/// </summary>
	public void verefy_on_y() 
	{
	    for (i = 0; i < all_blocks.Length; i++){
	        if (all_blocks[i] != null){
	            block_x = Mathf.Abs(all_blocks[i].transform.position.x - this.transform.position.x);
	            block_y = Mathf.Abs(all_blocks[i].transform.position.y - this.transform.position.y);
	            coll_with_block("y");
	        }
        }
	}
	/// <summary>
	/// Uses all_blocks[i], block_x and block_y from the calling loop. Each recognised name has a
	/// half-size box. For example, block1 uses 0.38 by 0.17, or 0.57 by 0.255 under bonus 2. On
	/// contact it flips the axis named by x_or_y and moves back by one step. Objects with any other
	/// name are ignored.
	/// </summary>
	public void coll_with_block(string x_or_y) 
	{
		if (controller_s.bonus_index == 2) bonus2_add = 1.5f;
		else bonus2_add = 1;
	    if (all_blocks[i].name == "block1" || all_blocks[i].name == "block1_2" || all_blocks[i].name == "block1_3"){
	        if (block_x < 0.38f*bonus2_add && block_y < 0.17f*bonus2_add){
	        	if (mus_enabled == 1) Destroy(Instantiate(sound_block_exp, Vector3.zero, Quaternion.Euler(0, 0, 0)), 1);
		        if (x_or_y == "x"){
			        if (dir_x == 1) dir_x = -1;
			        else dir_x = 1;
			        
				Vector3 pos;
				pos = this.transform.position;
				pos.x -= Mathf.Cos(angle*Mathf.PI/180)*speed*dir_x;
				this.transform.position = pos;
				} else {
					if (dir_y == 1) dir_y = -1;
			        else dir_y = 1;
			        
				Vector3 pos;
				pos = this.transform.position;
				pos.y -= Mathf.Sin(angle*Mathf.PI/180)*speed*dir_y;
				this.transform.position = pos;
				}
			    
				// Damage is sent by message, 3 under bonus 2 and otherwise 1.
				if (controller_s.bonus_index == 2) all_blocks[i].SendMessage("hp_down", 3);
				else all_blocks[i].SendMessage("hp_down", 1);
	        }
	    }
	    if (all_blocks[i].name == "block_gem" || all_blocks[i].name == "block_gem2" || all_blocks[i].name == "block_gem3"){
	        if (block_x < 0.4f*bonus2_add && block_y < 0.4f*bonus2_add){
	        	if (mus_enabled == 1) Destroy(Instantiate(sound_gem, Vector3.zero, Quaternion.Euler(0, 0, 0)), 1);
		        if (x_or_y == "x"){
			        if (dir_x == 1) dir_x = -1;
			        else dir_x = 1;
			        
				Vector3 pos;
				pos = this.transform.position;
				pos.x -= Mathf.Cos(angle*Mathf.PI/180)*speed*dir_x;
				this.transform.position = pos;
				} else {
					if (dir_y == 1) dir_y = -1;
			        else dir_y = 1;
			        
				Vector3 pos;
				pos = this.transform.position;
				pos.y -= Mathf.Sin(angle*Mathf.PI/180)*speed*dir_y;
				this.transform.position = pos;
				}
			    
			    if (controller_s.bonus_index == 2) all_blocks[i].SendMessage("hp_down", 3);
				else all_blocks[i].SendMessage("hp_down", 1);
	        }
	    }
	    if (all_blocks[i].name == "wooden_block"){
	        if (block_x < 0.6f*bonus2_add && block_y < 0.3f*bonus2_add){
	        	if (mus_enabled == 1) Destroy(Instantiate(sound_wooden, Vector3.zero, Quaternion.Euler(0, 0, 0)), 1);
		        if (x_or_y == "x"){
			        if (dir_x == 1) dir_x = -1;
			        else dir_x = 1;
			        
				Vector3 pos;
				pos = this.transform.position;
				pos.x -= Mathf.Cos(angle*Mathf.PI/180)*speed*dir_x;
				this.transform.position = pos;
				} else {
					if (dir_y == 1) dir_y = -1;
			        else dir_y = 1;
			        
				Vector3 pos;
				pos = this.transform.position;
				pos.y -= Mathf.Sin(angle*Mathf.PI/180)*speed*dir_y;
				this.transform.position = pos;
				}
			    
				if (controller_s.bonus_index == 2) all_blocks[i].SendMessage("hp_down", 3);
				else all_blocks[i].SendMessage("hp_down", 1);
	        }
	    }
	    // Barriers keep a fixed box, ignore bonus 2 and take no damage.
	    if (all_blocks[i].name == "barrier"){
	        if (block_x < 0.85f && block_y < 0.3f){
	        	if (mus_enabled == 1) Destroy(Instantiate(sound_wood, Vector3.zero, Quaternion.Euler(0, 0, 0)), 1);
		        if (x_or_y == "x"){
			        if (dir_x == 1) dir_x = -1;
			        else dir_x = 1;
			        
				Vector3 pos;
				pos = this.transform.position;
				pos.x -= Mathf.Cos(angle*Mathf.PI/180)*speed*dir_x;
				this.transform.position = pos;
				} else {
					if (dir_y == 1) dir_y = -1;
			        else dir_y = 1;
			        
				Vector3 pos;
				pos = this.transform.position;
				pos.y -= Mathf.Sin(angle*Mathf.PI/180)*speed*dir_y;
				this.transform.position = pos;
				}
	        }
	    }
	}
	/// <summary>
	/// Area damage around the ball. Simple blocks within 2.5 by 1.7 take 3, gems within 3 by 3 take
	/// 5, and wooden blocks within 3 by 2 take 3. Barriers are untouched.
	/// </summary>
	public void bomb_exp() 
	{
	    for (i = 0; i < all_blocks.Length; i++){
	        if (all_blocks[i] != null){
	            block_x = Mathf.Abs(all_blocks[i].transform.position.x - this.transform.position.x);
	            block_y = Mathf.Abs(all_blocks[i].transform.position.y - this.transform.position.y);
	            if (all_blocks[i].name == "block1" || all_blocks[i].name == "block1_2" || all_blocks[i].name == "block1_3"){
	                if (block_x < 2.5f && block_y < 1.7f)
	                    all_blocks[i].SendMessage("hp_down", 3);
	            }
	            if (all_blocks[i].name == "block_gem" || all_blocks[i].name == "block_gem2" || all_blocks[i].name == "block_gem3"){
	                if (block_x < 3f && block_y < 3)
	                    all_blocks[i].SendMessage("hp_down", 5);
	            }
	            if (all_blocks[i].name == "wooden_block"){
	                if (block_x < 3 && block_y < 2)
	                    all_blocks[i].SendMessage("hp_down", 3);
	            }
	        }
	    }
	}
	public void refresh_array() 
	{
	    // Rebuilds the block list so blocks created after Start take part in collisions.
	    all_blocks = GameObject.FindGameObjectsWithTag("tag_block");
	}
	/// <summary>
	/// Also starts a resting ball, because any speed above zero enables movement.
	/// </summary>
	public void low_speed() 
	{
		speed = 0.05f;
		dir_y = 1;
	}
	public void low_speed2() 
	{
		// Caps speed at 0.1 and leaves lower speeds, including zero, as they are.
		if (speed > 0.1f) speed = 0.1f;
		dir_y = 1;
	}
}
