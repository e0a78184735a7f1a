/*
 * Loops the text's alpha from zero to one and back at a fixed rate of two per second, so one full
 * pulse takes about a second.
 */
using UnityEngine;

public class PulseText : MonoBehaviour {

	private Color c;
	 private bool up = true;
	 private float speed = 2f;
	
	void Start(){
	     c = GetComponent<TextMesh>().color;
		c.a = 0;
		GetComponent<TextMesh>().color = c;
	}
	
	void Update () {
	
		if(up){
	     	c.a += Time.deltaTime*speed;
			
			if(c.a >= 1f){
	     		up=false;
			}
			
	 	}else{
	     	c.a -= Time.deltaTime*speed;
			
			if(c.a <= 0f){
	     		up=true;
			}
	 	}
		
	  	GetComponent<TextMesh>().color = c;

	}
}
