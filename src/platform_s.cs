/*
 * Controls the paddle. Start renames it "platform", notifies the arrow, finds the controller,
 * caches the blocks and the top bound, and drops it one unit. For 40 steps it eases toward y 0.03.
 * After that it follows the pointer horizontally, clamped to the walls, and applies the
 * controller's bonus_index. Bonus 3 narrows the bounds and shows the side pieces. Bonus 4 shows
 * hammers that, on hitting a wall, shake the camera and may damage blocks. Bonus 6 fires shots.
 * destruct replaces it with platform_end.
 */
using UnityEngine;

[System.Serializable]
public enum AAMode {
	FXAA2,
	FXAA3Console,
	FXAA1PresetA,
	FXAA1PresetB,
	NFAA,
	SSAA,
	DLAA,
}

[System.Serializable]
public enum BloomScreenBlendMode {
	Screen = 0,
	Add = 1,
}

[System.Serializable]
public enum BokehDestination {
	Background = 1,
	Foreground = 2,
	BackgroundAndForeground = 3,
}

[System.Serializable]
public enum ColorCorrectionMode {
	Simple = 0,
	Advanced = 1,
}

[System.Serializable]
public class platform_s : MonoBehaviour {
private float pos_me;
private float mouse_x;
private float sens = 2;
private GameObject my_camera;
public GameObject platform_end;
public GameObject hammer_left;
public GameObject hammer_right;
public GameObject mini_platform_left;
public GameObject mini_platform_right;
private controller_s controller_s;
public GameObject stick1;
public GameObject stick2;
private int make_quake1;
private int make_quake2;
public GameObject[] all_blocks;
private int for_hammer;
private int i;
public GameObject shot_ef1;
public GameObject shot_ef2;
public GameObject shot_ef3;
private int shot_rel;
public GameObject shot;
private float max_y;
private GameObject curr_bullet;
private int step;
private float mus_enabled;
public GameObject sound_exp;
public GameObject sound_platform_start;
public GameObject sound_crusher;
public GameObject sound_shot;
	// Use this for initialization
	public void Start () {
		this.my_camera = GameObject.Find("camera");
		// The rename has to happen before the message below, because set_platform, the controller
		// and other scripts find this object by that name.
		this.gameObject.name = "platform";
		GameObject.Find("arrow").SendMessage("set_platform");
		this.controller_s = GameObject.Find("controller").GetComponent("controller_s") as controller_s;
		this.all_blocks = GameObject.FindGameObjectsWithTag("tag_block");
		// Each shot receives this height through set_top.
		this.max_y = GameObject.Find("corner_top").transform.position.y;
		Vector3 start_pos = this.transform.position;
		// The platform starts one unit low, and the easing branch in FixedUpdate lifts it toward y
		// 0.03.
		start_pos.y-=1;
		this.transform.position = start_pos;
		this.mus_enabled =  UnityScript.Lang.UnityBuiltins.parseFloat(PlayerPrefs.GetString("music"));
		// Each sound object is spawned only when the music preference is 1 and is destroyed after
		// a few seconds.
		if (this.mus_enabled == 1){
			var start_mus = Instantiate(this.sound_platform_start, Vector3.zero, Quaternion.Euler(0,0,0));
			Destroy(start_mus, 3);
		}
	}
	
	public void FixedUpdate () {
	
	Vector3 pos;
	// step stops at 42, so after 40 easing steps the control branch runs on every step.
	if (this.step < 42)
		this.step++;
		if (this.step > 40){
	if (Application.platform == RuntimePlatform.WindowsEditor)
	{
	// The pointer and the platform are compared in viewport x from 0 to 1, and the gap times sens
	// moves it: pointer 0.7, platform 0.5 gives +0.4 units, so it closes in instead of jumping.
	// Only the Windows editor and Android with a touch move it.
	this.pos_me = this.my_camera.camera.WorldToViewportPoint(this.transform.position).x;
	this.mouse_x = Input.mousePosition.x/Screen.width;
	pos = this.transform.position;
	pos.x+= (this.mouse_x - this.pos_me)*this.sens;
	this.transform.position = pos;
	}
	if (Application.platform == RuntimePlatform.Android && Input.touchCount > 0)
	{
	this.pos_me = this.my_camera.camera.WorldToViewportPoint(this.transform.position).x;
	this.mouse_x = Input.GetTouch(0).position.x/Screen.width;
	pos = this.transform.position;
	pos.x+= (this.mouse_x - this.pos_me)*this.sens;
	this.transform.position = pos;
	}
	// Bonus 3 clamps x to ±1.8; otherwise the limit is ±2.2.
	if (this.controller_s.bonus_index == 3){
		if (this.transform.position.x < -1.8f){
			pos = this.transform.position;
			pos.x = -1.8f;
			this.transform.position = pos;
		}
		if (this.transform.position.x > 1.8f){
			pos = this.transform.position;
			pos.x = 1.8f;
			this.transform.position = pos;
		}
	}
	else
	{
		if (this.transform.position.x < -2.2f){
			pos = this.transform.position;
			pos.x = -2.2f;
			this.transform.position = pos;
			// make_quake1 latches so each wall contact quakes only once, and it resets when the
			// platform leaves the left wall.
			if (this.make_quake1 == 0 && this.controller_s.bonus_index == 4){
				this.make_quake1 = 1;
				this.controller_s.quake = 0.2f;
				this.for_hammer = 0;
				if (this.mus_enabled == 1){
					var craher_mus = Instantiate(this.sound_crusher, Vector3.zero, Quaternion.Euler(0,0,0));
					Destroy(craher_mus, 3);
				}
				// Only the first three non-null, non-barrier blocks in array order are tried, each
				// hit with a 50% chance, so 0 to 3 blocks lose 1 hp.
				this.i=0;
				while (this.i < this.all_blocks.Length){
					if (this.all_blocks[this.i] != null){
						if (this.all_blocks[this.i].name != "barrier"){
							if (this.for_hammer < 3){
								this.for_hammer++;
								if (Random.value > 0.5f)
									this.all_blocks[this.i].SendMessage("hp_down", 1);
							}
						}
					}
					this.i++;
				}	
			}
		}
		else
			this.make_quake1 = 0;		
		if (this.transform.position.x > 2.2f){
			pos = this.transform.position;
			pos.x = 2.2f;
			this.transform.position = pos;
			// The right wall mirrors the left, using its own latch, make_quake2.
			if (this.make_quake2 == 0 && this.controller_s.bonus_index == 4){
				this.make_quake2 = 1;
				this.controller_s.quake = 0.2f;
				if (this.mus_enabled == 1){
					var craher_mus = Instantiate(this.sound_crusher, Vector3.zero, Quaternion.Euler(0,0,0));
					Destroy(craher_mus, 3);
				}
				this.for_hammer = 0;
				this.i=0;
				while (this.i < this.all_blocks.Length){
					if (this.all_blocks[this.i] != null){
						if (this.all_blocks[this.i].name != "barrier"){
							if (this.for_hammer < 3){
								this.for_hammer++;
								if (Random.value > 0.5f)
									this.all_blocks[this.i].SendMessage("hp_down", 1);
							}
						}
					}
					this.i++;
				}	
			}
		}
		else
			this.make_quake2 = 0;	
	}
	// Renderers are set on every step, so the visuals follow bonus_index as soon as it changes.
	if (this.controller_s.bonus_index == 3){
		this.mini_platform_left.renderer.enabled = true;
		this.mini_platform_right.renderer.enabled = true;
		this.stick1.renderer.enabled = true;
		this.stick2.renderer.enabled = true;
		}
		else
		{
		this.mini_platform_left.renderer.enabled = false;
		this.mini_platform_right.renderer.enabled = false;		
		this.stick1.renderer.enabled = false;
		this.stick2.renderer.enabled = false;
		}
	if (this.controller_s.bonus_index == 4){
		this.hammer_left.renderer.enabled = true;
		this.hammer_right.renderer.enabled = true;
	}
	else
	{
		this.hammer_left.renderer.enabled = false;
		this.hammer_right.renderer.enabled = false;		
	}
	if(this.controller_s.bonus_index == 6){
		this.shot_ef1.renderer.enabled = true;
		this.shot_ef2.renderer.enabled = true;
		this.shot_ef3.renderer.enabled = true;
		this.shot_rel++;
		// Firing while shot_rel exceeds 8 gives one shot every 9 steps, offset -0.2 in z.
		if (this.shot_rel > 8){
			this.shot_rel = 0;
		this.curr_bullet = (GameObject)Instantiate(this.shot, this.transform.position + new Vector3(0, 0, -0.2f), this.shot.transform.rotation);
		this.curr_bullet.SendMessage("set_top", this.max_y);
		// Shots get the current block array, which set_current_block_array can replace.
		this.curr_bullet.SendMessage("set_block_array", this.all_blocks);
			if (this.mus_enabled == 1){
				var shot_mus = Instantiate(this.sound_shot, Vector3.zero, Quaternion.Euler(0,0,0));
				Destroy(shot_mus, 1);
			}
		}
	}
	else
	{
		this.shot_ef1.renderer.enabled = false;
		this.shot_ef2.renderer.enabled = false;
		this.shot_ef3.renderer.enabled = false;		
	}
		}
		else
		{
		pos = this.transform.position;
		// Closes a twentieth of the gap to y 0.03 per step: y -0.97 moves up by 0.05 to -0.92.
		pos.y-= (this.transform.position.y - 0.03f)/20;
		this.transform.position = pos;
		}
	}
	public void destruct () {
		
		// Destroy takes effect at the end of the frame, so the transform is still readable for
		// placing platform_end at the same pose.
		Destroy(this.gameObject);
		Instantiate(this.platform_end, this.transform.position, this.transform.rotation);
		if (this.mus_enabled == 1){
			var sound_exps = Instantiate(this.sound_exp, Vector3.zero, Quaternion.Euler(0,0,0));
			Destroy(sound_exps, 3);
		}
	}
	
	/// <summary>
	/// Replaces the block list that the hammer walks and that later shots receive.
	/// </summary>
	public void set_current_block_array (GameObject[] value) {
		
		this.all_blocks = value;
	}
}
