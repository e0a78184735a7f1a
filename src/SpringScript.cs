/*
 * On touching a trigger tagged spring, disables the SpringJoint2D and pushes the body up each
 * frame until local y reaches 0.75, then zeroes velocity and re-enables the joint.
 */
using UnityEngine;

public class SpringScript : MonoBehaviour {

	private bool wasHit;
	public float force = 50f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(wasHit){
			if(transform.localPosition.y < 0.75f){
				GetComponent<Rigidbody2D>().AddForce(new Vector2(0,force));
			}else{
				GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
				GetComponent<SpringJoint2D>().enabled = true;
				wasHit = false;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "spring"){
			wasHit = true;
			GetComponent<SpringJoint2D>().enabled = false;
		}

	}
	
	/// <summary>
	/// Also fires while overlapping, so the joint stays off during contact.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		if(other.gameObject.tag == "spring"){
			wasHit = true;
			GetComponent<SpringJoint2D>().enabled = false;
		}
	}
}
