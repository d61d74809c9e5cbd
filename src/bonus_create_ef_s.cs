/*
 * Spins and grows a flash whose tint alpha falls by 0.01 from 0.7, so it is destroyed after about
 * 70 fixed steps.
 */
using UnityEngine;

[System.Serializable] public class bonus_create_ef_s : MonoBehaviour{ 

	float alpha=0.7f;

public void Start (){

}

public void FixedUpdate (){
	transform.Rotate(0,0,transform.localScale.x*2);
	transform.localScale=transform.localScale+new Vector3(0.1f,0.1f,0.1f);
	alpha-=0.01f;
	if(alpha<=0){
		Destroy(gameObject);
	}
	renderer.material.SetColor ("_TintColor", new Color(1,1,1, alpha));
}

}
