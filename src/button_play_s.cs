/*
 * Acts as a play button. A tap, or a mouse click on Windows, loads the scene for the mission
 * chosen in the level_selecter object, unless that mission is past the highest unlocked one. Start
 * sizes the button from the screen, makes sure the saved level_clear progress string exists and
 * parses it once. A touch only counts as a tap when it ends within 20 fixed steps of beginning and
 * moves less than a quarter of the button width, so swipes across the button are ignored. Once
 * loading starts, OnGUI covers the screen with a background and a loading label in the
 * bottom-right corner.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class button_play_s : MonoBehaviour
{
	public Texture2D button_image;
	[HideInInspector]
	public float touch_x;
	[HideInInspector]
	public float touch_y;
	[HideInInspector]
	public float width;
	[HideInInspector]
	public float height;
	[HideInInspector]
	public float mask_width;
	[HideInInspector]
	public float mask_height;
	[HideInInspector]
	public float x;
	[HideInInspector]
	public float y;
	[HideInInspector]
	public float mask_x;
	[HideInInspector]
	public float mask_y;
	private float scale = 1;
	private float test_x;
	private float test_y;
	private float test_width;
	private float test_height;
	private int time;
	private int i;
	private float mouse_x;
	private float mouse_y;
	private int activate;
	/// <summary>
	/// Counted up in FixedUpdate and reset when a touch begins on the button, so it measures how
	/// long the touch lasts.
	/// </summary>
	private int touch_time;
	private float x_on_began;
	private float y_on_began;
	private float level_clear;
	private int loading;
	public Texture2D back_image;
	public Texture2D loading_text;
	private float loading_x;
	private float loading_y;
	private float loading_width;
	private float loading_height;
	public virtual void Start()
	{
		x = Screen.width * 0.3400003f;
		y = Screen.height * 0.2f;
		width = Screen.width * 0.3120003f;
		height = Screen.height * 0.5300003f;
		loading_width = Screen.width * 0.2f;
		loading_height = Screen.height * 0.04f;
		// Anchored so the loading label's bottom-right corner meets the screen's; on a 1000x500
		// screen it sits at 800,480 with size 200x20.
		loading_x = Screen.width - loading_width;
		loading_y = Screen.height - loading_height;
		mask_width = width;
		mask_height = height;
		mask_x = x;
		mask_y = y;
		if (mask_width != width)
		{
			float difference = mask_width - width;
			mask_x -= difference / 2;
		}
		if (mask_height != height)
		{
			float difference = mask_height - height;
			mask_y -= difference / 2;
		}
		// On first run there is no saved value; storing "0" gives parseFloat a number to read.
		if (PlayerPrefs.GetString("level_clear") == string.Empty)
		{
			PlayerPrefs.SetString("level_clear", "0");
		}
		// Read only here, so a change to level_clear saved during this scene is not seen by press.
		level_clear = UnityBuiltins.parseFloat(PlayerPrefs.GetString("level_clear"));
	}

	public virtual void FixedUpdate()
	{
		touch_time += 1;
	}

	public virtual void Update()
	{
		if (time < 5)
		{
			time += 1;
		}
		if (time == 5)
		{
			mouse_x = Input.mousePosition.x;
			mouse_y = Screen.height - Input.mousePosition.y;
			for (i = 0; i < Input.touchCount; i++)
			{
				touch_x = Input.GetTouch(i).position.x;
				touch_y = Screen.height - Input.GetTouch(i).position.y;
				if (touch_x > mask_x && touch_x < mask_x + mask_width && touch_y > mask_y && touch_y < mask_y + mask_height)
				{
					if (Input.GetTouch(i).phase == TouchPhase.Began)
					{
						touch_time = 0;
						x_on_began = touch_x;
						y_on_began = touch_y;
					}
					// Both axes are compared against width/4; with a 400 pixel wide button a tap
					// must drift under 100 pixels and end fewer than 20 fixed steps after it
					// began.
					if (Input.GetTouch(i).phase == TouchPhase.Ended && touch_time < 20 && Mathf.Abs(x_on_began - touch_x) < width / 4 && Mathf.Abs(y_on_began - touch_y) < width / 4)
					{
						press();
					}
				}
			}
			// Mouse input works only in the Windows player and editor; hover sets scale 1.05,
			// holding sets 1.1, and the return skips the reset below.
			if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
			{
				if (Screen.height - Input.mousePosition.y > y)
				{
					if (Screen.height - Input.mousePosition.y < y + height)
					{
						if (Input.mousePosition.x > x)
						{
							if (Input.mousePosition.x < x + width)
							{
								scale = 1.05f;
								if (Input.GetMouseButton(0))
								{
									scale = 1.1f;
								}
								if (Input.GetMouseButtonDown(0))
								{
									press();
								}
								return;
							}
						}
					}
				}
				scale = 1;
			}
		}
	}

	public virtual void press()
	{
		level_selecter_s level_selecter = GameObject.Find("level_selecter").GetComponent("level_selecter_s") as level_selecter_s;
		// Loads only when current_mission is at most level_clear; with level_clear 3, missions 1
		// to 3 load scene1 to scene3 while mission 4 does nothing.
		if (!(level_clear < level_selecter.current_mission))
		{
			loading = 1;
			Application.LoadLevel("scene" + level_selecter.current_mission.ToString());
		}
	}

	public virtual void OnGUI()
	{
		// Depth 0 draws this above GUI drawn at larger depths, such as the level select background
		// at 10.
		GUI.depth = 0;
		if (loading == 1)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), back_image);
			GUI.DrawTexture(new Rect(loading_x, loading_y, loading_width, loading_height), loading_text);
		}
	}
}
