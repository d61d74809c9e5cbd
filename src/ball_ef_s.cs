/*
 * Pins this object's rotation to one fixed Euler angle every physics step.
 */
using UnityEngine;

[System.Serializable]
public class ball_ef_s : MonoBehaviour {
	Quaternion rot;
	public void Start() 
	{
		rot = transform.rotation;
	}
	public void FixedUpdate() 
	{
	    transform.rotation = Quaternion.Euler(1.85466f, 272.4364f, 322.472f);
	}
}
