/*
 * Shows the image for the current bonus index, rising and stretching mostly sideways while its
 * alpha fades to zero over about 100 fixed steps; the array needs an entry at each index used.
 */
using UnityEngine;

[System.Serializable] public class bonus_text_s : MonoBehaviour{ 

	public Texture2D[] bonus_text_image;
	controller_s controller_s;
	float alpha=1;

public void Start (){
	controller_s = GameObject.Find("controller").GetComponent("controller_s") as controller_s;
	renderer.material.mainTexture=bonus_text_image[controller_s.bonus_index];
}

public void FixedUpdate (){
	Vector3 pos = transform.position;
	pos.y=pos.y+0.04f;
	transform.position = pos;
	alpha-=0.01f;
	renderer.material.SetColor ("_Color", new Color(1,1,1, alpha));

	transform.localScale = transform.localScale+new Vector3(0.2f,0.02f,0.02f);

	if(alpha<=0){
		Destroy(gameObject);
	}
}

}
