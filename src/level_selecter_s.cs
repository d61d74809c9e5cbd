/*
 * Runs a horizontal level carousel: one card per entry of all_mission_image, each with its title,
 * earned stars and a lock icon when it lies past the cleared level. Start seeds missing progress
 * preferences, makes the last completed level the centred card and starts music. Update changes
 * the selection from the A/D keys or horizontal swipes and slides the strip toward it. OnGUI draws
 * every card and grows the selected one. Stars and cleared progress are read once in Start, so the
 * display shows the values present at scene load.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class level_selecter_s : MonoBehaviour
{
	private int i;

	public string my_text;

	private int total_elements;

	public Texture2D[] all_mission_image;

	public Texture2D blocked;

	private float blocked_width;

	private float blocked_height;

	public Texture2D back;

	private float[] all_image_width;

	private float[] all_image_height;

	private float[] scale;

	public int current_mission;

	private float mission_image_width;

	private float mission_image_height;

	private float start_x;

	private float drawed_x;

	private float drawed_y;

	private float touch_x;

	private float touch_y;

	private string now_clear;

	private float selecter_y;

	public Texture2D star_0;

	public Texture2D star_1;

	public Texture2D star_2;

	public Texture2D star_3;

	private float[] all_stars;

	private float star_y;

	public GameObject sound_mission_select;

	private float pre_miss;

	public GUIStyle font;

	public GameObject sound_selecter;

	private float mus_enable;

	private int mus_rel;

	public level_selecter_s()
	{
		// Fixes the level count at 21; the size arrays, scales and star counts are all sized from
		// it.
		total_elements = 21;
		all_mission_image = new Texture2D[total_elements];
		blocked_width = Screen.width / 6;
		blocked_height = Screen.height / 6;
		all_image_width = new float[total_elements];
		all_image_height = new float[total_elements];
		scale = new float[total_elements];
		mission_image_width = Screen.width / 2;
		mission_image_height = Screen.height / 2;
		start_x = Screen.width / 2 - mission_image_width / 2;
		selecter_y = Screen.height * 0.22f;
		all_stars = new float[total_elements];
	}

	public virtual void Start()
	{
		// Entering the selector clears the easy-mode flag and the lose count that the retry
		// buttons use.
		PlayerPrefs.SetString("easy","0");
		PlayerPrefs.SetInt("lose_count",0);
		Application.targetFrameRate = 40;
		// Star preferences are seeded with "0" for every level only when the first level's entry
		// is missing.
		if(PlayerPrefs.GetString("star_level0") == string.Empty)
		{
			for(i = 0; i < total_elements; i++)
			{
				PlayerPrefs.SetString("star_level" + i.ToString(),"0");
			}
		}
		mission_image_width = Screen.width / 3;
		mission_image_height = Screen.height / 1.7f;
		now_clear = PlayerPrefs.GetString("level_clear");
		if(now_clear == string.Empty)
		{
			now_clear = "0";
			PlayerPrefs.SetString("level_clear","0");
		}
		if(PlayerPrefs.GetString("last_completed") == string.Empty)
		{
			PlayerPrefs.SetString("last_completed","0");
		}
		// The last completed level becomes the selection, clamped to the final card; for example,
		// a stored 25 becomes 20.
		current_mission = (int)UnityBuiltins.parseFloat(PlayerPrefs.GetString("last_completed"));
		if(current_mission > total_elements - 1)
		{
			current_mission = total_elements - 1;
		}
		// Centres the selected card: card i's left edge is drawed_x + i*cardWidth. On a 1200 px
		// wide screen the card is 400 wide, so mission 2 gives 400 - 800 = -400, and card 2 lands
		// at 400..800.
		start_x = Screen.width / 2 - mission_image_width / 2;
		start_x -= current_mission * mission_image_width;
		// drawed_x starts on the target so the strip does not slide in on load.
		drawed_x = start_x;
		for(i = 0; i < all_mission_image.Length; i++)
		{
			all_image_width[i] = mission_image_width;
			all_image_height[i] = mission_image_height;
			scale[i] = 1.0f;
			all_stars[i] = UnityBuiltins.parseFloat(PlayerPrefs.GetString("star_level" + i.ToString()));
		}
		star_y = selecter_y * 1.15f;
		// pre_miss tracks the last selection so the change sound plays only when the index
		// actually moves.
		pre_miss = current_mission;
		mus_enable = UnityBuiltins.parseFloat(PlayerPrefs.GetString("music"));
		if(mus_enable == 1.0f)
		{
			audio.Play();
		}
		// After a completed level, an ad is requested about half the time, and the flag is cleared
		// so this happens once.
		if(PlayerPrefs.GetInt("was_completed") == 1)
		{
			PlayerPrefs.SetInt("was_completed",0);
			if(UnityEngine.Random.value > 0.5f)
			{
				AdBuddizBinding.ShowAd();
			}
		}
	}

	public virtual void Update()
	{
		// A and D step the selection, clamped to the first and last card.
		if(Input.GetKeyDown("a") && current_mission > 0)
		{
			current_mission--;
		}
		if(Input.GetKeyDown("d") && current_mission < all_mission_image.Length - 1)
		{
			current_mission++;
		}
		foreach(Touch touch in Input.touches)
		{
			// Touches in the bottom seventh of the screen are ignored for swiping; touch y counts
			// up from the bottom.
			if(touch.position.y > Screen.height / 7)
			{
				if(touch.phase == TouchPhase.Began)
				{
					touch_x = touch.position.x;
				}
				// A drag of more than 10 px from the recorded start moves one card. touch_x is
				// then zeroed so the same drag cannot move again until a new start is recorded; 0
				// doubles as 'no start'.
				if(touch.phase == TouchPhase.Moved && touch_x != 0)
				{
					if(touch_x < touch.position.x)
					{
						if(touch.position.x - touch_x > 10 && current_mission > 0)
						{
							current_mission--;
							touch_x = 0f;
						}
					}
					if(touch_x > touch.position.x)
					{
						if(touch_x - touch.position.x > 10 && current_mission < all_mission_image.Length - 1)
						{
							current_mission++;
							touch_x = 0f;
						}
					}
				}
			}
		}
		start_x = Screen.width / 2 - mission_image_width / 2;
		start_x -= current_mission * mission_image_width;
		// The strip moves 25.3 px per frame toward start_x and clamps on arrival. Arrival
		// re-records the touch start so a continuing drag can step another card. When the strip is
		// already on target, the else branch subtracts and then clamps straight back.
		if(drawed_x < start_x)
		{
			drawed_x += 25.3f;
			if(drawed_x > start_x)
			{
				drawed_x = start_x;
				foreach(Touch touch in Input.touches)
				{
					touch_x = touch.position.x;
				}
			}
		}
		else
		{
			drawed_x -= 25.3f;
			if(drawed_x < start_x)
			{
				drawed_x = start_x;
				foreach(Touch touch in Input.touches)
				{
					touch_x = touch.position.x;
				}
			}
		}
		// Plays the selection sound as a spawned clone that is destroyed after 2 seconds.
		if(pre_miss != current_mission)
		{
			pre_miss = current_mission;
			if(mus_enable == 1.0f)
			{
				Destroy(Instantiate(sound_selecter,transform.position,Quaternion.Euler(0f,0f,0f)),2f);
			}
		}
	}

	public virtual void FixedUpdate()
	{
		// On the 30th fixed step, music is started if it is enabled and not already playing;
		// mus_rel keeps counting past 30, so this check succeeds at most once.
		mus_rel++;
		if(((mus_rel == 30 && mus_enable == 1.0f) && !audio.isPlaying))
		{
			audio.Play();
		}
	}

	public virtual void OnGUI()
	{
		GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
		GUI.depth = 2;
		i = 0;
		while(i < all_mission_image.Length)
		{
			float mission_x = drawed_x + i * mission_image_width;
			// The selected card grows by 0.01 per OnGUI call up to about 1.1, and the others
			// shrink toward 0.9. OnGUI can run several times per frame, so the rate follows GUI
			// events rather than time.
			if(i == current_mission)
			{
				if(scale[i] < 1.1f)
				{
					scale[i] += 0.01f;
				}
			}
			else if(scale[i] > 0.9f)
			{
				scale[i] -= 0.01f;
			}
			GUIUtility.ScaleAroundPivot(new Vector2(scale[i],scale[i]),new Vector2(mission_x + mission_image_width / 2,selecter_y + mission_image_height / 2));
			GUI.DrawTexture(new Rect(mission_x,selecter_y,all_image_width[i],all_image_height[i]),all_mission_image[i]);
			GUI.Label(new Rect(mission_x,selecter_y,all_image_width[i],all_image_height[i] * 0.9f),"LEVEL " + (i + 1).ToString(),font);
			// A star count of 1 to 3 picks the matching star strip; any other value draws nothing.
			if(all_stars[i] != 0)
			{
				if(all_stars[i] == 1)
				{
					GUI.DrawTexture(new Rect(mission_x + all_image_width[i] * 0.18f,star_y,all_image_width[i] * 0.67f,all_image_height[i] / 5),star_1);
				}
				if(all_stars[i] == 2)
				{
					GUI.DrawTexture(new Rect(mission_x + all_image_width[i] * 0.18f,star_y,all_image_width[i] * 0.67f,all_image_height[i] / 5),star_2);
				}
				if(all_stars[i] == 3)
				{
					GUI.DrawTexture(new Rect(mission_x + all_image_width[i] * 0.18f,star_y,all_image_width[i] * 0.67f,all_image_height[i] / 5),star_3);
				}
			}
			// A card is locked when its index exceeds the cleared level number; the lock is drawn
			// as a square of side blocked_width.
			if(!(UnityBuiltins.parseFloat(now_clear) >= i))
			{
				GUI.DrawTexture(new Rect(
					mission_x + mission_image_width / 2 - blocked_width / 2,
					selecter_y + mission_image_height / 2 - blocked_height,blocked_width,blocked_width),blocked);
			}
			// Reset after each card so its scale does not carry over to the next one.
			GUI.matrix = Matrix4x4.identity;
			i++;
		}
		GUIUtility.ScaleAroundPivot(new Vector2(1.6f,1.6f),new Vector2(30f,Screen.height - 100));
		GUI.matrix = Matrix4x4.identity;
	}

	public virtual void Main()
	{
		Application.targetFrameRate = 40;
	}
}
