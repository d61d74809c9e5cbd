/*
 * Exit button drawn in the top-right corner, one eighth of the screen wide and one fifth tall,
 * which shows an ad and quits about 80 fixed steps after a press. Update ignores input for its
 * first five frames, then tests touches against the mask rectangle and, on Windows players or the
 * editor, the mouse against the drawn rectangle, enlarging the button as feedback. OnGUI scales
 * around the button's centre before drawing.
 */
using UnityEngine;

[System.Serializable] public class button_exit_s : MonoBehaviour{ 

	public Texture2D button_image;
	[HideInInspector] public float touch_x;
	[HideInInspector] public float touch_y;

	[HideInInspector] public float width; // placed width
	[HideInInspector] public float height;// placed height

	[HideInInspector] public float mask_width; // test width
	[HideInInspector] public float mask_height;// test height

	[HideInInspector] public float x; //x coord
	[HideInInspector] public float y; //y coord

	[HideInInspector] public float mask_x; //x coord
	[HideInInspector] public float mask_y; //y coord

	float scale=1;
	
	float test_x;
	float test_y;
	
	float test_width;
	float test_height;
	
	int time;
	int i;

	float mouse_x;
	float mouse_y;

	int activate;

	int was_click;

public void Start (){
	Application.targetFrameRate = 60;

	width=Screen.width/8;
	height=Screen.height/5;
	y=0;
	x=Screen.width-width;

	mask_width=width;
	mask_height=height;
	
	mask_x=x;
	mask_y=y;

	// If the hit area differs from the drawn size, it is shifted by half the difference so both
	// stay centred; e.g. a mask 120 wide over a width of 100 moves mask_x left by 10.
	if(mask_width!=width){
		float w = mask_width-width;
		mask_x=mask_x-(w/2);
	}
	
	if(mask_height!=height){
		float h = mask_height-height;
		mask_y=mask_y-(h/2);
	}
}

public void Update (){

		if(time<5)time++;

		if(time==5){
		 		
		mouse_x=Input.mousePosition.x;
	    // Input positions start at the bottom of the screen and GUI rectangles at the top, so y is
	    // flipped.
	    mouse_y=Screen.height-Input.mousePosition.y;

	    // activate is set by the first touch that begins and is never cleared afterward.
	    if(Input.touchCount>0){ if(Input.GetTouch(0).phase == TouchPhase.Began) activate=1;}
		else{ scale=1; }

		if(activate==1){
		for(i=0;i<Input.touchCount;++i) {
		     	touch_x=Input.GetTouch(i).position.x;
		     	touch_y=Screen.height-Input.GetTouch(i).position.y;

				if(touch_x > mask_x && touch_x < mask_x + mask_width && touch_y > mask_y && touch_y < mask_y + mask_height){
					scale=1.1f;
					print("pressed");
					if(Input.GetTouch(i).phase == TouchPhase.Began)press();
				}

		}
		}	    


	    if(Application.platform==RuntimePlatform.WindowsPlayer || Application.platform==RuntimePlatform.WindowsEditor){
				if(Screen.height-Input.mousePosition.y > y && Screen.height-Input.mousePosition.y < y + height && Input.mousePosition.x > x && Input.mousePosition.x < x + width){
					scale=1.05f;
					if(Input.GetMouseButton(0))scale=1.1f;
					if(Input.GetMouseButtonDown(0))press();
				}
				else{
				    scale=1;
				}
	    }
	}
}

public void FixedUpdate(){
 // The count starts only after press has raised it to 1, leaving time for the ad before quitting.
 if(was_click>0) was_click++;

 if(was_click>=80)Application.Quit();
}

public void OnGUI() {
				GUIUtility.ScaleAroundPivot (new Vector2 (scale, scale), new Vector2 ((x+width/2), (y+height/2)));
				GUI.DrawTexture(new Rect(x,y,width,height), button_image);
}

public void press (){
	AdBuddizBinding.ShowAd();
	was_click++;
}
}
