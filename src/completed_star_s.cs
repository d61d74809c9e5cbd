/*
 * Animates up to three stars flying in from below the screen; the count arrives through set_count.
 * FixedUpdate waits 100 steps, then advances step and starts the stars at steps 10, 50 and 90. A
 * star sound plays for each shown star when the saved music setting is 1. Each star eases toward
 * its target by a tenth of the remaining distance per step. The targets shift apart as more stars
 * arrive, so one star ends centred, two sit side by side and three sit in a row one width apart.
 * OnGUI draws all three rectangles every frame.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class completed_star_s : MonoBehaviour
{
	public Texture2D star_image;
	private int step;
	private int star_count;
	private float star1_x;
	private float star1_y;
	private float star2_x;
	private float star2_y;
	private float star3_x;
	private float star3_y;
	private float width;
	private float height;
	private float star1_target_x;
	private float star1_target_y;
	private float star2_target_x;
	private float star2_target_y;
	private float star3_target_x;
	private float star3_target_y;
	private float star_target_x;
	private float star_target_y;
	private int step2;
	public GameObject sound_star;
	private float mus_enabled;
	public virtual void Start()
	{
		// Any value other than 1 keeps the star sounds off.
		mus_enabled = UnityBuiltins.parseFloat(PlayerPrefs.GetString("music"));
		star1_x = -width;
		star1_y = Screen.height + height;
		star2_x = (Screen.width / 2) - (width / 2);
		star2_y = Screen.height + height;
		star3_x = Screen.width + width;
		star3_y = Screen.height + height;
		// Screen.width / 5 is integer division, so a 1001 pixel screen gives a 200 pixel star;
		// every target starts at the screen centre.
		width = Screen.width / 5;
		height = Screen.height / 3.5f;
		star_target_x = (Screen.width / 2) - (width / 2);
		star_target_y = (Screen.height / 2) - (height / 2);
		star1_target_x = (Screen.width / 2) - (width / 2);
		star1_target_y = (Screen.height / 2) - (height / 2);
		star2_target_x = (Screen.width / 2) - (width / 2);
		star2_target_y = (Screen.height / 2) - (height / 2);
		star3_target_x = (Screen.width / 2) - (width / 2);
		star3_target_y = (Screen.height / 2) - (height / 2);
	}

	public virtual void FixedUpdate()
	{
		step2 += 1;
		// Nothing moves for the first 100 fixed steps; step counts from there.
		if (step2 > 100)
		{
			step += 1;
			if (step == 10)
			{
				if (star_count > 0 && mus_enabled == 1)
				{
					Instantiate(sound_star, Vector3.zero, Quaternion.Euler(0, 0, 0));
				}
			}
			if (step == 50)
			{
				if (star_count > 1)
				{
					if (mus_enabled == 1)
					{
						Instantiate(sound_star, Vector3.zero, Quaternion.Euler(0, 0, 0));
					}
				}
			}
			if (step == 90)
			{
				if (star_count > 2)
				{
					if (mus_enabled == 1)
					{
						Instantiate(sound_star, Vector3.zero, Quaternion.Euler(0, 0, 0));
					}
				}
			}
			if (step > 10)
			{
				if (star_count > 0)
				{
					// Moving by a tenth of the gap each step is exponential easing: a star 100
					// pixels away moves 10, then 9, then 8.1.
					star1_x -= (star1_x - star1_target_x) / 10;
					star1_y -= (star1_y - star1_target_y) / 10;
				}
			}
			if (step > 50)
			{
				if (star_count > 1)
				{
					// Between steps 51 and 69, stars one and two split to half a width either side
					// of centre.
					if (step < 70)
					{
						star2_target_x = star_target_x + (width / 2);
						star1_target_x = star_target_x - (width / 2);
					}
					star2_x -= (star2_x - star2_target_x) / 10;
					star2_y -= (star2_y - star2_target_y) / 10;
				}
			}
			if (step > 90)
			{
				if (star_count > 2)
				{
					// With three stars the row spreads to one width apart, with star one left of
					// centre and star three right of it.
					star1_target_x = star_target_x - width;
					star2_target_x = star_target_x;
					star3_target_x = star_target_x + width;
					star3_x -= (star3_x - star3_target_x) / 10;
					star3_y -= (star3_y - star3_target_y) / 10;
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(star1_x, star1_y, width, height), star_image);
		GUI.DrawTexture(new Rect(star2_x, star2_y, width, height), star_image);
		GUI.DrawTexture(new Rect(star3_x, star3_y, width, height), star_image);
	}

	/// <summary>
	/// Called by SendMessage from level_completed_s right after this object is created.
	/// </summary>
	public virtual void set_count(int value)
	{
		star_count = value;
	}
}
