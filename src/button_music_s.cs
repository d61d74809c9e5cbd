/*
 * Music on/off toggle in the top-left corner. Start reads the saved "music" preference, writes "1"
 * when it is empty, and plays mus1 when it is 1. Each touch that begins inside the button flips
 * value, the saved preference and playback, and OnGUI picks image_on or image_off from value.
 */
using UnityEngine;

[System.Serializable]
public class button_music_s : MonoBehaviour
{
	public Texture2D image_on;
	public Texture2D image_off;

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

	private int value = 1;

	private int step;

	
	public AudioClip mus1;
	
	 
	 	 
	public virtual void Start ()
	{
	
		// Integer division makes the button 160 by 144 pixels at the origin on a 1280×720 screen.
		width=Screen.width/8;
		height=Screen.height/5;
		
		
		x=0;
		y=0;
		
		mask_width=width;
		mask_height=height;
		
		
		mask_x=x;
		mask_y=y;
		
		if(mask_width!=width)
		{
			float difference=mask_width-width;
			mask_x-=(difference/2);
		}
		
		if(mask_height!=height)
		{
			float difference=mask_height-height;
			mask_y-=(difference/2);
		}
		
	
		if(PlayerPrefs.GetString("music")==string.Empty)
		{
			print("none");
			PlayerPrefs.SetString("music","1");
			value=1;
		}
		else
		{
		// The stored text is parsed as a float and truncated, so "1" gives 1 and "0" gives 0. Text
		// that is not a number makes float.Parse throw.
		value= (int) float.Parse(PlayerPrefs.GetString("music"));	
		}

		if(float.Parse(PlayerPrefs.GetString("music"))==1)
		{
			audio.clip=mus1;
			audio.Play();
		}
	
	}
	public virtual void Update ()
	{
		
		step++;
		if(step>10)
		{
		float mouse_x=Input.mousePosition.x;
		float mouse_y=Screen.height-Input.mousePosition.y;
		
		
		// Scale is reset every frame and raised to 1.1 only by a touch inside the button. There is
		// no mouse path here, so the editor shows no hover.
		scale=1;
				
		for (int i=0; i<Input.touchCount; i++)
					{
						//Check if the touch hit the button
				
						touch_x=(Input.GetTouch(i).position.x);
					
						touch_y=(Screen.height-Input.GetTouch(i).position.y);
						
						if(touch_x>mask_x&&touch_x<mask_x+mask_width)
						{
							if(touch_y>mask_y&&touch_y<mask_y+mask_height)
							{
						scale=1.1f;
						if(Input.GetTouch(i).phase == TouchPhase.Began)
						{

						if(value==0)
						{
								
								value=1;
								PlayerPrefs.SetString("music","1");
								audio.Play();
							}

							else
							{
								
								value=0;
								PlayerPrefs.SetString("music","0");
								audio.Stop();
							}
						}
							}
						}

					}
		
		}
	}

	
	
	
	
	 
	public virtual   void  OnGUI (){
	
		// Depth −1 draws this toggle above GUI drawn at depth 0.
		GUI.depth=-1;

		GUIUtility.ScaleAroundPivot(new Vector2(scale,scale),new Vector2(x+width/2,y+height/2));





		if(value==1)
	GUI.DrawTexture(new Rect(x,y,width,height),image_on);
		else
		GUI.DrawTexture(new Rect(x,y,width,height),image_off);

	}

	
	
	
	
	


	public void pause()
	{
		// Disabling the component stops both Update and OnGUI, so the toggle is hidden and ignores
		// touches until play is called.
		this.enabled=false;
	}

	public void play()
	{
		this.enabled=true;
	}


}
