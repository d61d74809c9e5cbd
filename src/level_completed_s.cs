/*
 * Runs the level completion sequence: plays a sound, spawns an effect and the star display, fades
 * in a banner, then fades to black, saves progress and loads the next scene. Start reads the
 * controller's current level and lost lives: no lives lost gives three stars, one gives two, and
 * more gives one. FixedUpdate counts steps. The screen darkens after step 270, and at step 350 the
 * star count, the last completed level and any higher level_clear are stored and a scene loads.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class level_completed_s : MonoBehaviour
{
	public Texture2D button_image;
	[HideInInspector]
	public float width;
	[HideInInspector]
	public float height;
	[HideInInspector]
	public float x;
	[HideInInspector]
	public float y;
	private float alpha;
	private float scale = 0.5f;
	public GameObject final_exp;
	public GameObject completed_star;
	public Texture2D black;
	private float black_alpha;
	private int step;
	private int curr_level;
	private int star_count;
	private controller_s controller_s;
	private GameObject my_camera;
	private int next_level;
	public GameObject sound_complete;
	private float mus_enabled;
	public virtual void Start()
	{
		PlayerPrefs.SetInt("was_completed", 1);
		mus_enabled = UnityBuiltins.parseFloat(PlayerPrefs.GetString("music"));
		if (mus_enabled == 1)
		{
			Instantiate(sound_complete, Vector3.zero, Quaternion.Euler(0, 0, 0));
		}
		this.controller_s = GameObject.Find("controller").GetComponent("controller_s") as controller_s;
		next_level = this.controller_s.curr_level + 1;
		// The next level is capped at 19, so finishing level 19 keeps 19 rather than 20.
		if (next_level == 20)
		{
			next_level = 19;
		}
		print(next_level);
		if (this.controller_s.life_down == 0)
		{
			star_count = 3;
		}
		if (this.controller_s.life_down == 1)
		{
			star_count = 2;
		}
		if (this.controller_s.life_down > 1)
		{
			star_count = 1;
		}
		x = Screen.width * 0.09199996f;
		y = Screen.height * 0.18f;
		width = Screen.width * 0.8259965f;
		height = Screen.height * 0.1299999f;
		my_camera = GameObject.Find("camera");
		// The effect spawns near the camera; the following line hands star_count to the new star
		// display through SendMessage and set_count.
		Instantiate(final_exp, my_camera.transform.position + new Vector3(1, 1, 0), final_exp.transform.rotation);
		((GameObject)Instantiate(completed_star, Vector3.zero, Quaternion.Euler(0, 0, 0))).SendMessage("set_count", star_count);
	}

	public virtual void FixedUpdate()
	{
		// Scale and alpha both rise 0.01 per fixed step, so the banner grows from half size over
		// about 50 steps and fades in over about 100.
		if (scale < 1)
		{
			scale += 0.01f;
		}
		if (alpha < 1)
		{
			alpha += 0.01f;
		}
		step += 1;
		if (step > 270)
		{
			black_alpha += 0.03f;
		}
		if (step == 350)
		{
			// curr_level is set only through set_level and defaults to 0.
			PlayerPrefs.SetString("star_level" + curr_level.ToString(), star_count.ToString());
			float level_clear = UnityBuiltins.parseFloat(PlayerPrefs.GetString("level_clear"));
			PlayerPrefs.SetString("last_completed", next_level.ToString());
			// level_clear only ever rises: finishing level 3 when 5 is unlocked gives next_level
			// 4, which leaves it at 5.
			if (!(next_level <= level_clear))
			{
				PlayerPrefs.SetString("level_clear", next_level.ToString());
			}
			// When the next level is 6, the rate-me scene loads instead of level select.
			if (next_level == 6)
			{
				Application.LoadLevel("scene_rateme");
			}
			else
			{
				Application.LoadLevel("level_select");
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, alpha);
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width / 2, y + height / 2));
		GUI.DrawTexture(new Rect(x, y, width, height), button_image);
		// The black overlay is drawn from step 200, but its alpha only starts rising after step
		// 270 and reaches 1 at about step 304.
		if (step > 200)
		{
			GUI.color = new Color(1, 1, 1, black_alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black);
		}
	}

	public virtual void set_level(int value)
	{
		curr_level = value;
	}
}
