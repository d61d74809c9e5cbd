/*
 * Keeps a block's health, which hp_down lowers. Once health is at or below zero, FixedUpdate
 * spawns the break effect for the block's name. If the controller's bonus_rel is over 1200 it
 * resets bonus_rel to 0 and drops a bonus. The block is then destroyed.
 */
using UnityEngine;

[System.Serializable]
public class block_simple_s : MonoBehaviour {
    public float hp;
    public GameObject block_ef1;
    public GameObject block_ef2;
    public GameObject block_ef3;
    public GameObject bonus;
    controller_s controller_s;
	public void Start() 
	{
		this.controller_s = GameObject.Find("controller").GetComponent("controller_s") as controller_s;
	}
	public void FixedUpdate() 
	{
		if (this.hp <= 0){
			if (gameObject.name == "block1")
				Instantiate(block_ef1, transform.position, Quaternion.Euler(0, 0, 0));
			if (gameObject.name == "block1_2")
				Instantiate(block_ef2, transform.position, Quaternion.Euler(0, 0, 0));
			if (gameObject.name == "block1_3")
				Instantiate(block_ef3, transform.position, Quaternion.Euler(0, 0, 0));
			if (this.controller_s.bonus_rel > 1200){
				this.controller_s.bonus_rel = 0;
				Instantiate(bonus, transform.position, bonus.transform.rotation);
			}
	        Destroy(gameObject);
		}
	}
	public void hp_down(float value) 
	{
		this.hp -= value;
	}
}
