/*
 * Shows the lose banner near the top of the screen, fading and growing it in, and after 100 fixed
 * steps spawns the retry and easy-retry buttons. Start increments the stored lose count, which the
 * easy-retry button reads to decide whether to offer easy mode. The banner destroys itself when
 * the number of objects tagged tag_block equals the controller's barrier_count.
 */
using System;
using UnityEngine;

[Serializable]
public class lose_text_s : MonoBehaviour
{
	public Texture2D button_image;

	[HideInInspector]
	public float width;

	[HideInInspector]
	public float height;

	[HideInInspector]
	public float x;

	[HideInInspector]
	public float y;

	private float scale = 0.7f;

	private float alpha;

	public Texture2D black;

	private float black_alpha;

	private int step;

	public GameObject button_try_again;

	public GameObject button_try_again_easy;

	private controller_s controller_s;

	public virtual void Start()
	{
		x = Screen.width * 0.2940002f;
		y = Screen.height * 0.05f;
		width = Screen.width * 0.4300005f;
		height = Screen.height * 0.194f;
		// Looks up the controller object by name; FixedUpdate reads barrier_count from it every
		// step.
		controller_s = GameObject.Find("controller").GetComponent("controller_s") as controller_s;
		if(Equals(PlayerPrefs.GetInt("lose_count"),string.Empty))
		{
			PlayerPrefs.SetInt("lose_count",0);
		}
		// Each loss increments the count, so the third loss since it was last cleared is the first
		// to exceed 2.
		PlayerPrefs.SetInt("lose_count",PlayerPrefs.GetInt("lose_count") + 1);
	}

	public virtual void FixedUpdate()
	{
		if(GameObject.FindGameObjectsWithTag("tag_block").Length == controller_s.barrier_count)
		{
			Destroy(gameObject);
		}
		// Banner alpha rises 0.01 per step, and scale grows from 0.7 to 1 in about 30 steps.
		alpha += 0.01f;
		if(scale < 1.0f)
		{
			scale += 0.01f;
		}
		step++;
		// At step 60 an ad is requested with probability one half. At step 100 both retry buttons
		// are created once, because step keeps counting past 100.
		if(step == 60 && UnityEngine.Random.value > 0.5f)
		{
			AdBuddizBinding.ShowAd();
		}
		if(step == 100)
		{
			Instantiate(button_try_again,Vector3.zero,Quaternion.Euler(0f,0f,0f));
			Instantiate(button_try_again_easy,Vector3.zero,Quaternion.Euler(0f,0f,0f));
		}
	}

	public virtual void OnGUI()
	{
		GUI.color = new Color(1.0f,1.0f,1.0f,alpha);
		GUIUtility.ScaleAroundPivot(new Vector2(scale,scale),new Vector2(x + width / 2,y + height / 2));
		GUI.DrawTexture(new Rect(x,y,width,height),button_image);
		GUI.color = new Color(1.0f,1.0f,1.0f,black_alpha);
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),black);
	}
}
