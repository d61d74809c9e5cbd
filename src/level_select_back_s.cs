/*
 * Fills the whole screen with a background texture at GUI depth 10, so GUI drawn at lower depths
 * appears over it.
 */
using System;
using UnityEngine;

[Serializable]
public class level_select_back_s : MonoBehaviour
{
	public Texture2D image;
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		GUI.depth = 10;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), image);
	}
}
