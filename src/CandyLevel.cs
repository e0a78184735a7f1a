/*
 * Shows a level panel with up to three stars. The panel can be snapped out of view (zero scale at
 * outPos) or into view (unit scale at inPos), or slid in. SetMoveIn starts the slide, and Update
 * eases position and scale toward inPos and 1 until the panel arrives.
 */
using UnityEngine;

public class CandyLevel : MonoBehaviour
{
	public Vector3 inPos;
	public Vector3 outPos;
	private Vector3 currentPos;
	public GameObject[] stars;
	public int gotStars;
	private bool moveIn = false;
	private Vector3 currentScale;
	private float speed = 5;
	
	// Use this for initialization
	void Start ()
    {
	    
	}
	
	public void SetStars(int value)
    {
		gotStars = value;
		// All three stars are hidden first, so any value outside 1 to 3, including 0, leaves none
		// visible. The stars array needs at least three entries.
		stars[0].SetActive(false);
		stars[1].SetActive(false);
		stars[2].SetActive(false);
		
		switch(gotStars)
        {
			case 1:
			stars[0].SetActive(true);
			break;
			case 2:
			stars[0].SetActive(true);
			stars[1].SetActive(true);
			break;
			case 3:
			stars[0].SetActive(true);
			stars[1].SetActive(true);
			stars[2].SetActive(true);
			break;	
		}
	}
	
	public void SetOut()
    {
		transform.localScale = new Vector3(0,0,0);
		transform.localPosition = outPos;
		GetComponent<BoxCollider>().isTrigger = true;
	}
	
	public void SetIn()
    {
		transform.localScale = new Vector3(1,1,1);
		transform.localPosition = inPos;
		GetComponent<BoxCollider>().isTrigger = false;
	}
	
	public void SetMoveIn()
    {
		moveIn = true;
		// The collider stays a trigger during the slide and turns solid only on arrival, so the
		// panel cannot be clicked while it moves.
		GetComponent<BoxCollider>().isTrigger = true;
	}
	
	void Update ()
    {
		if(moveIn)
			MoveIn();
	}

	void MoveIn()
    {
		currentPos = transform.localPosition;
		currentScale = transform.localScale;

		if( Vector3.Distance(currentPos,inPos) > 0.05f)
        {
			// The step is scaled by time. At 60 fps with speed 5, each frame covers about 8% of
			// the remaining gap.
			currentPos = Vector3.Lerp(currentPos,inPos, Time.deltaTime * speed);
			currentScale = Vector3.Lerp(currentScale,new Vector3(1,1,1), Time.deltaTime * speed);
		}
		else
        {
			// The panel snaps within 0.05 units, since easing alone never reaches the target
			// exactly.
			currentPos = inPos;
			currentScale =  new Vector3(1,1,1);
			moveIn = false;
			GetComponent<BoxCollider>().isTrigger = false;
		}

		transform.localPosition = currentPos;
		transform.localScale = currentScale;
	}
}
