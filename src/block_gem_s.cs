using UnityEngine;

[System.Serializable]
public class block_gem_s : MonoBehaviour {
	public GameObject ef;
	public int hp;
	public GameObject gem_ef1;
	public GameObject gem_ef2;
	public GameObject glass;
	public Texture[] texture;
	public GameObject sound_gem_break;
	float mus_enabled;
	public void Start() 
	{
		// The "music" preference is parsed as a float, so it must hold a number or Start throws;
		// sounds play only when it equals exactly 1.
		mus_enabled = float.Parse(PlayerPrefs.GetString("music"));
		glass.transform.localScale = new Vector3(1, 1, 1);
	}
	public void FixedUpdate() 
	{
		ef.transform.Rotate(0, 0, 0.3f);
		// Destruction waits for the next physics step, so a block hit twice in one frame plays the
		// break effect once per hit that leaves hp at or below 0.
		if (hp <= 0)
			Destroy(this.gameObject);
	}
	public void hp_down(int value) 
	{
		hp -= value;
		if (hp > 0){
			Instantiate(gem_ef1, this.transform.position + new Vector3(0, 0, -0.5f), Quaternion.Euler(0, 0, 0));
			// Health left picks the crack texture, so texture needs at least hp entries; with hp
			// 3 after a hit of 1, hp is 2 and texture[1] is shown.
			glass.renderer.material.mainTexture = texture[hp-1];
		}
		else{
			if (mus_enabled == 1) Destroy(Instantiate(sound_gem_break, Vector3.zero, Quaternion.Euler(0, 0, 0)), 1);
			Instantiate(gem_ef2, this.transform.position + new Vector3(0, 0, -0.5f), Quaternion.Euler(0, 0, 0));
		}
	}
}
