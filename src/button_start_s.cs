/*
 * Title-screen start button that fades in and opens level selection. Start sets the "easy"
 * preference and places the button, and FixedUpdate raises alpha after a delay. Update runs the
 * delayed touch and editor mouse hit test, and OnGUI draws with the current alpha and press scale.
 */
using UnityEngine;

[System.Serializable]
public class button_start_s : MonoBehaviour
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
	
	private float scale=1;
	
	private float test_x;
	private float test_y;
	private float test_width;
	private float test_height;
	

	private int time;

	private int i;

	private float mouse_x;
	private float mouse_y;

	private int activate;

	private float alpha;

	private int step;


	public virtual void Start()
	{
		// Runs each time the button starts, so the "easy" preference is set back to "1" on every
		// start.
		PlayerPrefs.SetString("easy","1");

		width=Screen.width*0.34f;
		height=Screen.height*0.6f;
		
		x=(Screen.width/2)-(width/2);
		// On 1280×720 the button is 435.2 by 432 with x 422.4 and y 176.4, so it reaches down to y
		// 608.4.
		y=Screen.height*0.245f;
		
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
		
	}
	
	public virtual void Update ()
	{
		//Added to reduce lag/possible crash of Android Launch
		if(time<5)
		{
			time++;
		}
		
		// There is no wait for the fade. From the fifth frame the button can be pressed even while
		// it is still transparent.
		if(time==5)
		{
			mouse_x=Input.mousePosition.x;
			//For mouse, Fliped Y 
			mouse_y=Screen.height-Input.mousePosition.y;
			
			
			if(Input.touchCount>0)
			{
				
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					activate=1;
				}
				
			}
			else
			{
				
				scale=1;
				
			}
			
			
			if(activate==1)
			{
				for (i=0; i<Input.touchCount; i++)
				{
					//Check if the touch hit the button
					
					touch_x=(Input.GetTouch(i).position.x);
					
					touch_y=(Screen.height-Input.GetTouch(i).position.y);
					
					
					
					if(touch_x>mask_x&&touch_x<mask_x+mask_width)
					{
						if(touch_y>mask_y&&touch_y<mask_y+mask_height)
						{
							scale=1.1f;
							print("pressed");
							
							if(Input.GetTouch(i).phase == TouchPhase.Began)
							{
								press();
							}
						}
					}
					
				}
			}
			
			if(Application.platform==RuntimePlatform.WindowsEditor||Application.platform==RuntimePlatform.OSXEditor)
			{
				
				
				
				
				
				if(Screen.height-Input.mousePosition.y>y)
				{
					if(Screen.height-Input.mousePosition.y<y+height)
					{
						if(Input.mousePosition.x>x)
						{
							if(Input.mousePosition.x<x+width)
							{
								
								
								scale=1.05f;
								
								if(Input.GetMouseButton(0))
									scale=1.1f;
								
								if(Input.GetMouseButtonDown(0))
								{
									press ();
								}
								return;
								
							}
						}
					}
				}
				scale=1;
			}
			
		}
	}
	
	public virtual  void  FixedUpdate (){
		
		step++;
		// After 30 fixed steps alpha rises 0.01 per step, so full opacity takes about 100 more
		// steps. step itself keeps counting with no cap.
		if(step>30)
		{
			if(alpha<1)
				alpha+=0.01f;
		}
	}
	
	
	
	 
	public virtual  void  OnGUI (){

		// GUI.color tints the texture, so its alpha fades the whole button in.
		GUI.color=new Color(1,1,1,alpha);
		GUIUtility.ScaleAroundPivot(new Vector2(scale,scale),new Vector2(x+width/2,y+height/2));
		
		

		GUI.DrawTexture (new Rect(x,y,width,height),button_image);
		
		
	}
	
	
	
	
	
	
	
	
	public virtual  void  press (){

		Application.LoadLevel("level_select");
	}
	


}
