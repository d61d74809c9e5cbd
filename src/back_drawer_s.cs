/*
 * Draws a full-screen background texture at GUI depth 10, sets up ad caching at start, resets the
 * completion flag, and erases all saved preferences when F12 is pressed.
 */
using UnityEngine;

[System.Serializable] public class back_drawer_s : MonoBehaviour{ 

	public Texture2D back_image;

public void Start (){

	AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
	AdBuddizBinding.CacheAds();
	PlayerPrefs.SetInt("was_completed",0);

}

public void Update(){
	if(Input.GetKeyDown(KeyCode.F12)) PlayerPrefs.DeleteAll();
}

public void OnGUI (){
			GUI.depth=10;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), back_image);


}


}
