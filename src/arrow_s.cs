/*
 * Keeps an indicator one unit below the camera at the platform's x while the camera is above y 2,
 * and otherwise parks it at (-100, -100).
 */
using UnityEngine;

[System.Serializable]
public class arrow_s : MonoBehaviour {

	private GameObject my_camera;
	private GameObject platform;
	// Use this for initialization
	public void Start () {
	
		my_camera = GameObject.Find("camera");
	}
	
	public void FixedUpdate () {
	
		if (platform != null)
		{		
			Vector3 arrow_pos = transform.position;
			if (my_camera.transform.position.y > 2)
			{
				arrow_pos.y = my_camera.transform.position.y - 1;			
				arrow_pos.x = platform.transform.position.x;
			}		
			else
			{
				arrow_pos.y =  -100;
				arrow_pos.x = -100;
			}
			transform.position = arrow_pos;
		}
	}
	
	/// <summary>
	/// platform_s.Start sends this after renaming itself, so FixedUpdate stays idle until a
	/// platform exists.
	/// </summary>
	public void set_platform()
	{
		platform = GameObject.Find("platform");
	
	}
}
