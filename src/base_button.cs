/*
 * Centred button whose drawn rectangle is tuned at runtime. Arrow keys move screen fractions for
 * the position, or for the size with Left Shift held, and space prints them as assignment lines in
 * the form used in Start. The hit test uses the rectangle computed in Start, not the tuned one
 * that OnGUI draws, and press only prints a marker.
 */
using UnityEngine;

[System.Serializable]
public class base_button : MonoBehaviour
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
	 
	/// <summary>
	/// Integer division sizes the box. On 1280×720 the width is 256 and the height 90, x is
	/// 640−128=512 and y is 360−45=315.
	/// </summary>
	public virtual void Start()
	{
		width=Screen.width/5;
		height=Screen.height/8;
		
		x=(Screen.width/2)-(width/2);
		y=(Screen.height/2)-(height/2);
		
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
	
	public virtual  void Update ()
	{
		//Added to reduce lag/possible crash of Android Launch
		if(time<5)
		{
			time++;
		}
		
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
			// over takes the place of an early return, so the tuning keys below still run while
			// the mouse is over the button.
			bool over=false;
			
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
							over=true;
							
						}
					}
				}
			}
			if(!over)
				scale=1;
		}
	
			// Each held key changes its fraction by 0.002 per frame, so the speed follows the
			// frame rate. One step is about 2.6 pixels across a 1280-wide screen.
			if(Input.GetKey(KeyCode.LeftShift)==true)
			{
				
				if(Input.GetKey("left"))
					test_width-=0.002f;
				if(Input.GetKey("right"))
					test_width+=0.002f;
				
				if(Input.GetKey("up"))
					test_height-=0.002f;
				if(Input.GetKey("down"))
					test_height+=0.002f;
			}
			else
			{
				if(Input.GetKey("left"))
					test_x-=0.002f;
				if(Input.GetKey("right"))
					test_x+=0.002f;
				
				if(Input.GetKey("up"))
					test_y-=0.002f;
				if(Input.GetKey("down"))
					test_y+=0.002f;
			}
				
				
				if (Input.GetKeyDown ("space")) 
				{
					string test="";
					test+="x=Screen.width*"+test_x+";\n";
					test+="y=Screen.height*"+test_y+";\n";
					test+="width=Screen.width*"+test_width+";\n";
					test+="height=Screen.height*"+test_height+";\n";
					print (test);
				}
	}
		}

	

	public virtual   void  OnGUI (){
	
		// The test fractions start at 0, so the drawn rectangle has no size until the keys grow
		// its width and height.
		GUI.DrawTexture (new Rect(Screen.width*test_x,Screen.height*test_y,Screen.width*test_width,Screen.height*test_height),button_image);
	}
	

	public virtual   void  press (){
	
		print ("!!!!!!!!!!!!!!!!!!");
	}
	

}
