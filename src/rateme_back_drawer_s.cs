/*
 * Draws a full-screen background with a rating request. On start it clears the was_completed
 * preference, so the level selector skips its post-completion ad.
 */
using System;
using UnityEngine;

[Serializable]
public class rateme_back_drawer_s : MonoBehaviour
{
	public Texture2D image;

	public GUIStyle font;

	public GUIStyle font2;

	public virtual void Start()
	{
		PlayerPrefs.SetInt("was_completed",0);
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.depth = 10;
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),image);
		GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
		// The same text is drawn twice, the first copy 2 px lower and to the right in a second
		// style, which gives a shadow under the main label.
		GUI.Label(new Rect(2f,Screen.height * 0.2f + 2,Screen.width,Screen.height),"Please, rate the game on\n google market.\n Thank You!",font2);
		GUI.Label(new Rect(0f,Screen.height * 0.2f,Screen.width,Screen.height),"Please, rate the game on\n google market.\n Thank You!",font);
	}
}
