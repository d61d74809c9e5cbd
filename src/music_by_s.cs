/*
 * Draws a fixed music credit label across the whole screen in the given style; Start and Update do
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class music_by_s : MonoBehaviour
{
	
	public GUIStyle font;
	
	

	 
	 	 
	public virtual void  Start (){
	
	}
	
	public virtual void  Update (){
		
	}


	 
	public virtual   void  OnGUI () {

			GUI.Label(new Rect(0,0,Screen.width,Screen.height),"Music By: Alex Sample",font);
	}
	

}
