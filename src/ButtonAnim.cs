/*
 * Animates a sprite button into place in two stages: from outPos to midPos, then to the position
 * it had when Start ran, growing from zero to its starting scale. SetMoveIn and SetMoveOut hide
 * the button at outPos with zero scale and a lowered sorting order. While moveIn is set, Update
 * calls MoveIn each frame until the button arrives.
 */
using UnityEngine;

public class ButtonAnim : MonoBehaviour
{
	private int initSortLayer;
	public Vector3 inPos;
	public Vector3 outPos;
	public Vector3 midPos;
	private Vector3 currentPos;
	private Vector3 currentScale;
	private Vector3 initScale;
	public float speed = 10;

	private bool moveIn=false;
	private bool moveOut = false;
	private bool midReach = false;
	// Use this for initialization
	void Start ()
    {
		// Start must run before SetInitState or SetMoveIn, because they use initSortLayer and
		// inPos captured here; any inPos set in the inspector is replaced by the current local
		// position.
		initScale = transform.localScale;
		inPos = transform.localPosition;
		initSortLayer = this.GetComponent<SpriteRenderer>().sortingOrder;
	}
	
	public void SetInitState()
    {
		transform.localPosition = outPos;
		transform.localScale = new Vector3(0,0,0);
		GetComponent<SpriteRenderer>().sortingOrder = initSortLayer -3;
	}
	
	public void SetMoveIn()
    {
		moveIn = true;
		moveOut = false;
		midReach = false;
		transform.localScale = new Vector3(0,0,0);
		transform.localPosition = outPos;
		GetComponent<BoxCollider>().isTrigger = true;
		GetComponent<SpriteRenderer>().sortingOrder = initSortLayer -3;
	}
	
	public void SetMoveOut()
    {
		moveIn = false;
		moveOut = true;	
		midReach = false;
		GetComponent<BoxCollider>().isTrigger = true;
		transform.localScale = new Vector3(0,0,0);
		transform.localPosition = outPos;
		GetComponent<BoxCollider>().isTrigger = true;
		GetComponent<SpriteRenderer>().sortingOrder = initSortLayer -3;
	}

	void Update ()
    {
		if(moveIn)
			MoveIn();
		else if(moveOut)
			MoveOut();
	}
	
	void MoveIn()
    {
		currentPos = transform.localPosition;
		currentScale = transform.localScale;

		if(!midReach)
        {
			// Each leg ends by snapping once within 0.05 units, because Lerp by a fraction only
			// approaches its target and never lands on it exactly.
			if( Vector3.Distance(currentPos,midPos) > 0.05f)
            {
				// The fraction is fixed per frame, not scaled by time. With speed 10, each frame
				// closes 10% of the remaining gap, so the motion runs faster at higher frame
				// rates.
				currentPos = Vector3.Lerp(currentPos,midPos, speed/100);
				currentScale = Vector3.Lerp(currentScale,initScale, speed/100);
			}
			else 
            {
				currentPos = midPos;
				midReach = true;
				// The sorting order stays 3 below its starting value until midPos, so the button
				// draws behind its neighbours on the first leg.
				GetComponent<SpriteRenderer>().sortingOrder = initSortLayer;
			}
		}
		else
        {
			if( Vector3.Distance(currentPos,inPos) > 0.05f)
            {
				currentPos = Vector3.Lerp(currentPos,inPos, speed/100);
				currentScale = Vector3.Lerp(currentScale,initScale, speed/100);
			}
			else
            {
				currentPos = inPos;
				midReach = false;
				moveIn = false;
				currentScale = initScale;
				// The collider becomes solid only on arrival, so the button cannot be hit while it
				// is moving.
				GetComponent<BoxCollider>().isTrigger = false;
			}
		}
		transform.localPosition = currentPos;
		transform.localScale = currentScale;
	}
	
	void MoveOut() { }
}
