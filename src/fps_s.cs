using UnityEngine;

[System.Serializable]
public class fps_s : MonoBehaviour {

public GUIStyle current_font;                           // The current GUIStyle state.
public float updateInterval = 0.5f;                 // How often should the number update?
private float accum;                                    // FPS accumulated over the interval
private int frames;                                     // Frames drawn over the interval
private float timeleft;                                 // Left time for current interval
private string fps_text;                                // fps text
private int step;
public float fps_verefy;
public int verefy_enabled = 1;
private float curr_fps;

	// Use this for initialization
	public void Start () {
	
		
	}
	
	// Update is called once per frame
	public void Update () {
	
	this.timeleft-= Time.deltaTime;
        // Sums each frame's instantaneous rate, so the shown value is the mean rate over the
        // interval, e.g. 30 frames at 1/60 s give 60.
        this.accum += Time.timeScale/Time.deltaTime;
        ++this.frames;

        // Interval ended - update fps number
        if (this.timeleft <= 0.0)
        {
			this.curr_fps = this.accum/this.frames;
			this.fps_text = "fps:" + this.curr_fps.ToString("f0");
			this.timeleft = this.updateInterval;
			this.accum = 0;
			this.frames = 0;
        }
		if (Input.GetKeyDown("f12")){
		}
	// Until the first interval ends curr_fps is 0, so fps_verefy falls; below 23 fps it falls by
	// 0.3 per frame, otherwise it rises by 0.1.
	if (this.verefy_enabled == 1){
        if (this.curr_fps < 23)
			this.fps_verefy-= 0.3f;
		else
			this.fps_verefy+= 0.1f;
	}
	}
	
	public void OnGUI () {
		
	}
}
