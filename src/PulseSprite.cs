/*
 * Fades the sprite's alpha from zero to one and back in a loop, changing it by speed per second.
 */
using UnityEngine;

public class PulseSprite : MonoBehaviour {

	private Color c;
	 private bool up = true;
	 public float speed = 2f;
	
	void Start(){
	     c = GetComponent<SpriteRenderer>().color;
		c.a = 0;
		GetComponent<SpriteRenderer>().color = c;
	}
	
	void Update () {
	
		if(up){
	     	c.a += Time.deltaTime*speed;
			
			// Alpha can pass 1 by one frame's step before turning.
			if(c.a >= 1f){
	     		up=false;
			}
			
	 	}else{
	     	c.a -= Time.deltaTime*speed;
			
			if(c.a <= 0f){
	     		up=true;
			}
	 	}
		
	  	GetComponent<SpriteRenderer>().color = c;

	}
}
