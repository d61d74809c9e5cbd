/*
 * Draws a return button in the lower-left corner and loads the menu_base scene when it is tapped
 * or, on Windows, clicked. Update waits five frames, then arms touch handling on the first new
 * touch and tests every touch against the mask rectangle, while the mouse is tested against the
 * drawn rectangle. OnGUI applies the scale chosen there around the button centre as press
 * feedback.
 */
using System;
using UnityEngine;

[Serializable]
public class button_return_s : MonoBehaviour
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
	public virtual void Start()
	{
		// On a 1000x500 screen the button spans x 18 to 198 and y about 390 to 492.
		x = Screen.width * 0.018f;
		y = Screen.height * 0.7799971f;
		width = Screen.width * 0.18f;
		height = Screen.height * 0.2040001f;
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
			// With no touches the scale resets to 1; activation stays on once the first touch has
			// begun.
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
					// A touch inside raises the scale to 1.1, but only a touch in its Began phase
					// calls press, so holding a finger down does not reload the scene on every
					// frame.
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
								// Returning here keeps the scale reset below from cancelling the
								// hover or press size.
								return;
							}
						}
					}
				}
				scale = 1;
			}
		}
	}

	public virtual void OnGUI()
	{
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + width / 2, y + height / 2));
		GUI.DrawTexture(new Rect(x, y, width, height), button_image);
	}

	public virtual void press()
	{
		Application.LoadLevel("menu_base");
	}
}
