/*
 * Shows a pause button in the top-left corner. When it is pressed by touch, or by mouse on
 * Windows, it either pauses the game or, if the controller reports a loss, returns to level
 * selection. Update waits five frames, then tests touches against the mask rectangle and the mouse
 * against the drawn rectangle. It sets scale for hover and press feedback, which OnGUI applies
 * around the button centre. Pausing sets Time.timeScale to 0, which also stops Update from
 * reacting, and spawns the menu and continue button prefabs; no_pause clears the dim overlay flag.
 */
using System;
using UnityEngine;

[Serializable]
public class button_pause_s : MonoBehaviour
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
	public Texture2D black;
	private float black_alpha;
	private int pause;
	public GameObject button_continue;
	public GameObject button_menu;
	/// <summary>
	/// Found in Start through the scene object named controller; press reads its one_lose flag.
	/// </summary>
	private controller_s controller_s;
	public virtual void Start()
	{
		// Position and size are fractions of the screen, so a 1280x720 screen gives a button about
		// 140.8 by 132.5 pixels at the origin.
		x = Screen.width * 0;
		y = Screen.height * 0;
		width = Screen.width * 0.1099999f;
		height = Screen.height * 0.184f;
		// The touch mask starts as a copy of the drawn rectangle; the steps below shift it by half
		// of any size difference so a larger mask stays centred on the button.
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
		this.controller_s = GameObject.Find("controller").GetComponent("controller_s") as controller_s;
	}

	public virtual void Update()
	{
		// Input is ignored unless the game runs at normal speed, so the button cannot be pressed
		// again while paused.
		if (Time.timeScale == 1)
		{
			// The counter stops at 5, so input handling begins on the fifth frame and runs every
			// frame after.
			if (time < 5)
			{
				time += 1;
			}
			if (time == 5)
			{
				mouse_x = Input.mousePosition.x;
				mouse_y = Screen.height - Input.mousePosition.y;
				// Touch handling is armed by the first new touch and stays armed; with no touches
				// the scale falls back to 1.
				if (Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						activate = 1;
					}
				}
				else
				{
					scale = 1;
				}
				if (activate == 1)
				{
					for (i = 0; i < Input.touchCount; i++)
					{
						touch_x = Input.GetTouch(i).position.x;
						touch_y = Screen.height - Input.GetTouch(i).position.y;
						// Touch y is flipped to GUI space, with its origin at the top, before the
						// strict bounds test, so a touch exactly on an edge does not count.
						if (touch_x > mask_x && touch_x < mask_x + mask_width && touch_y > mask_y && touch_y < mask_y + mask_height)
						{
							scale = 1.1f;
							print("pressed");
							if (Input.GetTouch(i).phase == TouchPhase.Began)
							{
								press();
							}
						}
					}
				}
				// Mouse hover enlarges the button to 1.05 and holding it to 1.1; the early return
				// keeps the reset to 1 below from undoing that.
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
	}

	public virtual void OnGUI()
	{
		GUI.depth = 10;
		GUI.color = new Color(1, 1, 1, 1);
		// Scaling about the button centre makes the press feedback grow in place rather than from
		// the corner.
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width / 2, y + height / 2));
		GUI.DrawTexture(new Rect(x, y, width, height), button_image);
		// While paused, a half-transparent black texture dims the screen over the button.
		if (pause == 1)
		{
			GUI.color = new Color(1, 1, 1, 0.5f);
			GUI.DrawTexture(new Rect(x, y, Screen.width, Screen.height), black);
		}
	}

	public virtual void press()
	{
		// After a loss the button leaves for level selection instead of pausing.
		if (this.controller_s.one_lose == 1)
		{
			Application.LoadLevel("level_select");
		}
		else
		{
			pause = 1;
			Time.timeScale = 0;
			Instantiate(button_menu, Vector3.zero, Quaternion.Euler(0, 0, 0));
			Instantiate(button_continue, Vector3.zero, Quaternion.Euler(0, 0, 0));
		}
	}

	/// <summary>
	/// Clears only the overlay flag; Time.timeScale is not changed here.
	/// </summary>
	public virtual void no_pause()
	{
		pause = 0;
	}
}
