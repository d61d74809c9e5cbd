/*
 * Runs the level loop. Start reads the level number from the scene name and counts the barriers.
 * Each FixedUpdate fades in from black, picks music, respawns the platform and ball when no
 * tag_ball object remains, and counts the bonus timer down. It also drifts and shakes the camera
 * and ends the level once only barriers are left. platform_s reads bonus_index and writes quake.
 * OnGUI draws the fade and the life icons.
 */
using UnityEngine;

[System.Serializable]
public class controller_s : MonoBehaviour {

private int rel;
public GameObject ball;
public GameObject button_ball_start;
private int one_create;
private int step;
public int life;
public GameObject platform;
public GameObject platform_end;
public int bonus_rel;
public int bonus_index;
public int bonus_time;
public ball_s ball_s;
private GameObject my_camera;
public float quake;
public Texture2D level_completed_image;
public Texture2D star_image;
private int completed_rel;
private int start_completed;
public GameObject level_completed;
public int life_down;
public int curr_level;
public int one_lose;
public GameObject lose_text;
public Texture2D ball_image;
private float ball_x;
private float ball_y;
private float ball_width;
private float ball_height;
private int i;
public int barrier_count;
private GameObject[] all_blocks;
private string level_name;
public Texture2D black;
private float black_alpha = 1.0f;
private int start_step;
public GameObject ready_text;
public GameObject go_text;
public AudioClip[] mus;
private float mus_enabled;
private int mus_rel;
private int bonus_count;
	// Use this for initialization
	public void Start () {
		// Music is handled only when this parses to exactly 1; other scripts read the same
		// preference.
		this.mus_enabled = UnityScript.Lang.UnityBuiltins.parseFloat(PlayerPrefs.GetString("music"));
		Instantiate(this.ready_text, Vector3.zero, Quaternion.Euler(0,0,0));
		Instantiate(this.go_text, Vector3.zero, Quaternion.Euler(0,0,0));
		this.level_name = Application.loadedLevelName;
		// Names longer than 6 characters use their last two characters: "level12" gives 12, while
		// "level3" gives 3.
		if (this.level_name.Length > 6)
			this.curr_level = (int)UnityScript.Lang.UnityBuiltins.parseFloat(this.level_name.Substring(this.level_name.Length - 2,2));
		else
			this.curr_level = (int)UnityScript.Lang.UnityBuiltins.parseFloat(this.level_name.Substring(this.level_name.Length - 1,1));
		print("level: " + this.curr_level.ToString());
		// Each respawn raises this, so starting at -1 leaves it at 0 after the first spawn.
		this.life_down = -1;
		this.my_camera = GameObject.Find("camera");
		if (PlayerPrefs.GetString("easy") == "1"){
			// The easy flag is cleared at once, so the 15 lives apply to this scene load only.
			PlayerPrefs.SetString("easy", "0");
			this.life = 15;
		}
		// Life icons are sized from the screen and stacked upward from the bottom-left corner.
		this.ball_width = Screen.width*0.07f;
		this.ball_height = Screen.height*0.12f;
		this.ball_x = 0;
		this.ball_y = Screen.height - this.ball_height;
		// Completion later compares the tag_block count with barrier_count, so the level ends when
		// only barriers remain.
		this.all_blocks	= GameObject.FindGameObjectsWithTag("tag_block");
		this.i = 0;
		while (this.i < this.all_blocks.Length) {
			if (this.all_blocks[this.i].name == "barrier")
				this.barrier_count++;
			this.i++;
		}
	}
	
	public void FixedUpdate () {
	
	if (this.mus_enabled == 1){
		this.mus_rel++;
		// The clip is checked every 30 fixed steps and replaced only once the previous one has
		// stopped.
		if (this.mus_rel == 30){
			this.mus_rel = 0;
			if (!this.audio.isPlaying){
				// Ceil(value*5)-1 picks from the first five clips; a value of 0.5 gives index 2, and 0 gives 0.
				this.audio.clip = this.mus[(int)Mathf.Max(Mathf.Ceil(Random.value*5) - 1, 0)];
				this.audio.Play();
			}
		}
	}
	// 50 steps of 0.02 take black_alpha from 1 to 0, and OnGUI stops drawing the overlay at the
	// same count.
	if (this.start_step < 50){
		this.start_step++;
		this.black_alpha-= 0.02f;
	}
	if (this.start_completed == 0){
	this.rel++;
	// Balls are checked every 10 steps. Ten checks in a row with no ball, about 100 steps, trigger
	// a respawn or the loss.
	if (this.rel == 10){
		this.rel = 0;
		var alls = GameObject.FindGameObjectsWithTag("tag_ball");
		if (alls.Length == 0){
			// bonus_rel is also set to 500 on ball loss and to 300 by reset_rel, and it climbs to
			// a 2000 cap.
			this.bonus_rel = 500;
			this.step++;
			if (this.step == 10){
				this.step = 0;
					if (this.life > 0){
						this.life--;
						this.life_down++;
						// Spending a life spawns the start button, the platform and a ball. With
						// no lives left, one_lose makes sure the lose text appears only once.
						Instantiate(this.button_ball_start, Vector3.zero, Quaternion.Euler(0,0,0));
					Instantiate(this.platform, new Vector3(0.04f, -0.1f, 0), this.platform.transform.rotation);	
						Instantiate(this.ball, new Vector3(-0.03412879f, 0.4f, -0.03241045f), Quaternion.Euler(0,0,0));	
					}
					else
					{
						if (this.one_lose == 0){
							this.one_lose = 1;
							Instantiate(this.lose_text, Vector3.zero, Quaternion.Euler(0,0,0));
						}
					}	
			}	
		}
	}
	}
	if (this.bonus_rel < 2000)
		this.bonus_rel++;
	if (this.bonus_time > 0)
		this.bonus_time--;
	// When bonus_time reaches 0 the bonus ends. platform_s acts on the values 3, 4 and 6.
	if (this.bonus_time == 0)
		this.bonus_index = 0;
	if (this.ball_s == null){
		this.bonus_index = 0;
		this.bonus_time = 0;
	}
	// Each step removes a tenth of the camera's x, so an offset of 1.0 becomes 0.9, then 0.81,
	// easing back toward 0.
	Vector3 cam_pos = this.my_camera.transform.position;
	cam_pos.x = my_camera.transform.position.x - my_camera.transform.position.x/10;
	this.my_camera.transform.position = cam_pos;
	// Quake loses 0.01 per step. The offset is uniform in [-quake, +quake] on x and y, so 0.2 from
	// platform_s shakes for 20 steps.
	if (this.quake > 0){
		this.quake-= 0.01f;
		cam_pos = this.my_camera.transform.position;
		cam_pos.x = cam_pos.x - this.quake;
		cam_pos.x = cam_pos.x + Random.value*this.quake*2;
		cam_pos.y = cam_pos.y - this.quake;
		cam_pos.y = cam_pos.y + Random.value*this.quake*2;
		this.my_camera.transform.position = cam_pos;
	}
	if (this.start_completed == 0){
	this.completed_rel++;
	// Completion is tested every 51 steps and only while start_completed is 0.
	if (this.completed_rel > 50){
		this.completed_rel = 0;
		if (GameObject.FindGameObjectsWithTag("tag_block").Length == this.barrier_count){
			this.start_completed = 1;			
	
		}
	}	
	}
	// Once set, start_completed keeps counting, so the block below runs exactly once, on the
	// following step.
	if (this.start_completed > 0)
		this.start_completed++;
	if (this.start_completed == 2){
		var complit_obj = (GameObject)Instantiate(this.level_completed, Vector3.zero, Quaternion.Euler(0,0,0));
		complit_obj.SendMessage("set_level", this.curr_level);
		// With the platform destroyed, arrow_s stops moving the arrow, so pushing it to x -100
		// keeps it off-screen.
		if (GameObject.Find("platform") != null)
			Destroy(GameObject.Find("platform"));
		if (GameObject.Find("ball(Clone)") != null)
			Destroy(GameObject.Find("ball(Clone)"));
		Vector3 arrow_pos = GameObject.Find("arrow").transform.position;
		arrow_pos.x = -100;
		GameObject.Find("arrow").transform.position = arrow_pos;
	}
	}
	
	public void OnGUI () {

		GUI.depth = 20;
		if (this.start_step < 50){
			GUI.color = new Color(1,1,1, this.black_alpha);
			GUI.DrawTexture(new  Rect (0, 0, Screen.width, Screen.height), this.black);
			GUI.color = new Color(1,1,1,1);
			
		}
		this.i = 0;
		// One icon is drawn per life, up to 7: 15 lives still show 7 icons.
		while (this.i < this.life){
			if (this.i < 7)
				GUI.DrawTexture(new  Rect(this.ball_x, this.ball_y - this.ball_height*this.i, this.ball_width, this.ball_height), this.ball_image);
			this.i++;
		}
	}
	
	public void reset_rel () {
		
		this.bonus_rel = 300;
	}	
}
