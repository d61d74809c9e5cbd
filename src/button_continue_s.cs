/*
 * Resume button of the pause screen. Update hit-tests touches, or the mouse in the editor, after a
 * short start delay and sets scale for feedback, and OnGUI draws the texture scaled about its
 * centre. A press removes the menu button, tells the pause button to leave pause, destroys this
 * button and sets Time.timeScale back to 1.
 */
using UnityEngine;

[System.Serializable]
public class button_continue_s : MonoBehaviour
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
	 
	public virtual void Start()
	{
		// Fixed fractions of the screen place it in the upper middle. On 1280×720 it covers x 343
		// to 947 and y 112 to 300 in GUI coordinates, where y grows downward.
		x=Screen.width*0.2680002f;
		y=Screen.height*0.156f;
		
		width=Screen.width*0.4720006f;
		height=Screen.height*0.2600002f;
		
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
	
	public virtual  void  Update (){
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
			
			
			// Scale only drops back to 1 once every finger lifts. A finger that slides out while
			// held keeps the enlarged look.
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
	
	

	 
	public virtual   void  OnGUI ()
	{

		// Depth 0 puts this button under the music toggle, which draws at depth −1.
		GUI.depth=0;
		GUIUtility.ScaleAroundPivot(new Vector2(scale,scale),new Vector2(x+width/2,y+height/2));
		
		
		GUI.DrawTexture (new Rect(x,y,width,height),button_image);
		
		
	}
	
	
	
	
	
	
	public virtual   void  press ()
	{
		// The menu button is looked up by its clone name, and button_pause by name too. Find
		// returns null for a name with no object, so both must exist.
		Destroy (GameObject.Find ("button_menu(Clone)"));
		GameObject.Find ("button_pause").SendMessage("no_pause");

	

		// Destroy takes effect after the current frame, so the time-scale reset on the next line
		// still runs.
		Destroy (gameObject);
		Time.timeScale=1;
	}
	

}
