/*
 * Shows a start button for the ball that fades in behind a slowly turning light. FixedUpdate
 * drives the timing state (step, allow, alpha, angle). Update hit-tests touches, or the mouse in
 * the editor, only once allow is set and the game is not paused. OnGUI draws using the scale that
 * Update picks for hover and press feedback, and a press hands off to the ball and controller
 * before the button removes itself.
 */
using UnityEngine;

[System.Serializable]
public class ball_start_s : MonoBehaviour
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

	/// <summary>
	/// Set to 1 by the first touch that begins anywhere and never cleared. Before that, touches are
	/// not hit-tested at all.
	/// </summary>
	private int activate;

	private float alpha;

	private int step;

	private int allow;



	public Texture2D light_texture;	
	 	 

	private float angle;




	 
	/// <summary>
	/// Sizes the button from the screen. On 1280×720 the width is 435.2 and the height 432, x is
	/// 640−217.6=422.4 and y is 72. Screen.width/2 is integer division, so an odd width puts the
	/// centre half a pixel to the left.
	/// </summary>
	public virtual void Start()
	{
		y=Screen.height*0.1f;
		
		width=Screen.width*0.34f;
		height=Screen.height*0.6f;
	
		x=(Screen.width/2)-(width/2);
		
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
	
	public virtual  void  FixedUpdate (){
		
		angle+=1;

		// step stops at 40, so allow turns on at step 31. Alpha then rises 0.05 per fixed step and
		// reaches full opacity after about 20 steps.
		if(step<40)
		{
			step++;
		}
		
		if(step>30)
		{
			allow=1;
			
			if(alpha<1)
				alpha+=0.05f;
		}



	}
	
	public virtual  void  Update (){
		if(allow==1)
		{
			// Input is ignored while Time.timeScale is anything but 1, so the button cannot be
			// pressed while the game is paused.
			if(Time.timeScale==1)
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
										// Returning keeps the hover or held scale. A mouse outside
										// the rectangle falls through to the reset below.
										return;
										
									}
								}
							}
						}
						scale=1;
					}
					
				}
			}
		}
	}



	 

	public virtual   void  OnGUI (){

		if(allow==1)
		{
			// The light turns by angle degrees and is drawn at 1.3 times the button scale about
			// the same centre, so it shows around the button's edges.
			GUIUtility.RotateAroundPivot(angle,new Vector2(x+width/2,y+height/2));
			GUIUtility.ScaleAroundPivot(new Vector2(scale*1.3f,scale*1.3f),new Vector2(x+width/2,y+height/2));
			
			GUI.DrawTexture (new Rect(x,y,width,height),light_texture);
			
			
			
			
			// Clearing the matrix drops the rotation, so the button itself is drawn upright and
			// only scaled.
			GUI.matrix = Matrix4x4.identity;


			GUI.color=new Color(1,1,1,alpha);
			GUIUtility.ScaleAroundPivot(new Vector2(scale,scale),new Vector2(x+width/2,y+height/2));
			
			
			
			GUI.DrawTexture (new Rect(x,y,width,height),button_image);
		}
	

	}
	

	public virtual  void  press (){
		// GameObject.Find returns null when no object has the name, so the cloned ball and the
		// controller must both exist when this runs.
		GameObject.Find ("ball(Clone)").SendMessage("push");
		GameObject.Find ("controller").SendMessage ("reset_rel");
		Destroy (gameObject);
	}
	

}
